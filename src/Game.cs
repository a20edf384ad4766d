  /*
   * Runs the round cycle through States. ShowGame sets up a round, Update starts it on a press and
   * ends it on release, and EndGame fades out and clears obstacles, blood and score bars. It then
   * either closes the head and calls ShowMenu, or hands the bonus nuts to Head, which calls
   * ShowMenu after the last one. The currentState setter shows snow only in the menu and the
   * instructions only in tappedPlay.
   */
  using UnityEngine;
  using System.Collections;

public class Game : MonoBehaviour {
    public	Head head;
	public	Background	background;
	public	Score		score;
	public	ObstacleSpawner	spawner;
	public	Transition	transition;
	public	RateDialog	rate;
	
	public	GameObject	snow, instructions, mainMenu, gameMenu, holdArea, cursor;
	public	Transform	obstacles;
	
	
	private	int		deathCounter;
	private	bool	holding;
	private States _currState;
	/// <summary>
	/// If this is nonzero when a round ends, WaitAndCloseHead goes to the nut bonus instead of a
	/// plain close; ShowGame resets it to 0.
	/// </summary>
	[HideInInspector]
	public	int		bonusNuts;
	
	private	float	timeOfShow;
	
	
	private	static readonly int	AD_FREQ = 3;// every n deaths will show an ad
	private	static readonly int RATE_FREQ = 7;// every n deaths will show a rate dialog
	
	
	public enum States{ inMenu, tappedPlay, playing, transitionToMenu, bonus };
	public States currentState {
		get {return _currState;}	
		set {
			_currState = value;
			
			//snow
			if (value == States.inMenu) StartSnowing();
			else StopSnow();
			
			if (value == States.tappedPlay) instructions.SetActive(true);
			else instructions.SetActive(false);
		}
	}
	private void Start () {
        // Assigning each property to itself runs its setter, which redraws the score and best
        // texts from the stored values.
        score.score = score.score;
        score.highscore = score.highscore;
		
		currentState = States.inMenu;
		background.SetMenu();
		holding = false;
		
		currentState = States.inMenu;
		cursor.GetComponent<TrailRenderer>().enabled = false;
		
		transition.Reset();
	}
	
	
	private void Update () {
		if (currentState == States.playing) {//during the game
			
			if (holding && Input.GetMouseButtonUp(0))
				EndGame();
			
		}else if (currentState == States.tappedPlay) {
			
			// ShowGame is called from a tap in the same frame, so Time.time still equals
			// timeOfShow and that tap can't start the round; a button that stays held starts it
			// only after 0.1 s.
			if (Input.GetMouseButtonDown(0) && Time.time > this.timeOfShow)
				StartGame();
			else
				if (Input.GetMouseButton(0) && Time.time > this.timeOfShow + 0.1f)
					StartGame();
			
		}
	}
	
	
	public void ShowGame () {
		currentState = States.tappedPlay;
		// Turned off so taps during the round don't call ShowGame again; ShowMenu or RateDialog
		// turns it back on.
		holdArea.GetComponent<BoxCollider2D>().enabled = false;
		head.OpenWide();
		
		//get the background and snow ready
		background.SetGame();
		
		//reset stuff
	    score.score = 0;
		// Passing true resets the spawner's set counter, so the first set of the round is placed 5
		// units lower.
		spawner.SpawnObstacle(true);
		bonusNuts = 0;
		
		this.timeOfShow = Time.time;
		transition.Reset();
	}
	
	private void StartGame (){
		currentState = States.playing;
		BGScroll.canScroll = true;
		BGScroll.resetSpeed();
		cursor.GetComponent<TrailRenderer>().enabled = true;
		cursor.GetComponent<CircleCollider2D>().enabled = true;
		holding = true;
	}
	
	
	public void EndGame () {//called by the collision script when hit
		currentState = States.transitionToMenu;
		transition.FadeIn();
		BGScroll.canScroll = false;
		cursor.GetComponent<TrailRenderer>().enabled = false;
		cursor.GetComponent<CircleCollider2D>().enabled = false;
		holding = false;
		StartCoroutine(WaitAndCloseHead());
	}
	
	private IEnumerator WaitAndCloseHead () {
		yield return new WaitForSeconds(0.45f);
		
		foreach (Transform child in obstacles)
			Destroy(child.gameObject);
		
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Blood"))
			Destroy(go);
		
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Score Bar"))
			Destroy(go);
		
		//close the head
		if (bonusNuts == 0)
			CloseHead();
		else
			CloseWithNut();
		
	}
	
	private void CloseHead () {
		head.Close();
		StartCoroutine(WaitAndShowMenu());
	}
	
	private IEnumerator WaitAndShowMenu () {
		yield return new WaitForSeconds(0.6f);
		ShowMenu();
	}
	public void ShowMenu () {
		currentState = States.inMenu;
		background.SetMenu();
		
		//Ads and rating
		bool enable = true;
		deathCounter++;
		// A death count divisible by both values, such as 21, shows the ad and skips the rate
		// dialog.
		if (deathCounter % AD_FREQ == 0)
			Ads.FullScreen();
		else
			if (deathCounter % RATE_FREQ == 0) {
				rate.Show();
				enable = false;
			}
		
		// When the rate dialog opens, the hold area stays off until the dialog hides.
		if (enable)
			holdArea.GetComponent<BoxCollider2D>().enabled = true;
	}
	private void CloseWithNut () {
		currentState = States.bonus;
		head.SemiClose(bonusNuts);
	}
	
	private void StartSnowing () {
		snow.SetActive(true);
		snow.particleSystem.Play();
		foreach(Transform t in snow.transform)
			t.particleSystem.Play();
	}
	private void StopSnow () {
		snow.SetActive(false);
	}
	
	
}
