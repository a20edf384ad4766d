/*
 * Animates the head and runs the nut bonus. Game calls OpenWide at round start, Close for a plain
 * end, or SemiClose with a nut count, which spawns a nut and sets squashPhase to 0. Each later
 * press advances the phase through the squashes and a crack, then on to the next nut or, after the
 * last one, to Close and Game.ShowMenu. A phase of -1 means idle.
 */
using System.Collections;
using UnityEngine;

public class Head : MonoBehaviour
{
    public Game				game;
	public GameObject       nutPrefab;
	public Animator			chin;
	
	private Animator	anim, nut;
	private ExplodingNut	explosion;
	private int nutsToCrack;
	
	private	string	openVar = "open", closeVar = "close", semiVar = "semiClose"; 
	private	string	squash0Var = "squash0", squash1Var = "squash1", squash2Var = "squash2", 
					crackVar = "crack", doneVar = "doneCracking";
	
	private	int		_phase = -1;
	
	private int squashPhase{
		get {return _phase;}
		set {
			_phase = value;
			
			switch(_phase){
			case 0:
				chin.SetTrigger(squash0Var);
				break;
			case 1:
				chin.SetTrigger(squash1Var);
				nut.SetTrigger(squash1Var);
				break;
			case 2:
				chin.SetTrigger(squash2Var);
				nut.SetTrigger(squash2Var);
				break;
			case 3:
				chin.SetTrigger(crackVar);
				explosion.Explode();
				Destroy(nut.gameObject, 0.1f);
				break;
			case 4:
				// With 2 nuts, the first pass here leaves 1 and spawns another nut; the second
				// pass leaves 0 and finishes.
				if ((--nutsToCrack) == 0) {
					chin.SetTrigger(doneVar);
					Close();
					game.ShowMenu();
					// Sets the backing field directly so the switch doesn't run again; -1 stops
					// Update from advancing the phase.
					_phase = -1;
				}else{
					GameObject newNut = Instantiate(nutPrefab) as GameObject;
					nut = newNut.GetComponent<Animator>();
					explosion = newNut.GetComponent<ExplodingNut>();
					squashPhase = 0;
				}
				break;
			default:
				break;
			}
		}
	}
	
	
	void Awake () {
		anim = GetComponent<Animator>();
	}
	public	void OpenWide () {
		anim.SetTrigger(openVar);
		squashPhase = -1;
	}
	public	void Close (){
		anim.SetTrigger(closeVar);
	}
	
	public	void SemiClose (int numberOfNuts) {
		anim.SetTrigger(semiVar);
		StartCoroutine(WaitAndMainBG());
		nutsToCrack = numberOfNuts;
		GameObject newNut = Instantiate(nutPrefab) as GameObject;
		nut = newNut.GetComponent<Animator>();
		explosion = newNut.GetComponent<ExplodingNut>();
		squashPhase = 0;
	}
	private	IEnumerator WaitAndMainBG () {
		yield return new WaitForSeconds(0.3f);
		game.background.SetMenu();
	}
	void Update () {
		if (Input.GetMouseButtonDown(0) && squashPhase != -1)
			squashPhase++;
	}
	
}
