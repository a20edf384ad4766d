/*
 * Adds one point every freq seconds while Game is playing. The score setter raises the PlayerPrefs
 * highscore when it is beaten, updates the texts (blank at 0) and reports the stored highscore to
 * the leaderboard.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	private	float		timeTillInc;
	public	TextMesh	menuScore, menuHighscore, ingameScore;
	public	Game		game;
	public	float		freq = 0.1f;
	
    private readonly	string highscoreKey = "highscore";
	
	
	private	int			_score;
	
	public	int		score {
		get {return this._score;}
		set {
			// This runs before the highscore update below, so it reports the previous best.
			Social.ReportScore( PlayerPrefs.GetInt(highscoreKey), "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {} );
			
			this._score = value;
			
			if (value > this.highscore)
				this.highscore = value;
            
			string s;
			if (this._score != 0)
				s = value.ToString();
			else
				s = string.Empty;
				
			this.ingameScore.text = menuScore.text = s;
		}
	}
	public 	int		highscore {
		get {return PlayerPrefs.GetInt(highscoreKey, 0);}
		set {
			
			PlayerPrefs.SetInt(highscoreKey, value);
			
			Social.ReportScore( PlayerPrefs.GetInt(highscoreKey, 0), "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {} );
			menuHighscore.text = "Best: " + value;
		}
	}
	
	
	void Start () {
		Social.ReportScore( PlayerPrefs.GetInt(highscoreKey, 0), "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {} );
		
		
		// Read only once, so later speed increases from ScoreBarSpawner don't change the interval.
		freq = BGScroll.speed;
		this.timeTillInc = this.freq;
	}
	
	void Update () {
		timeTillInc -= Time.deltaTime;
		if (timeTillInc <= 0f) {
			this.IncreaseScore();
			this.timeTillInc = this.freq;
			
		}
		
	}
	
	private	void IncreaseScore() {
		if (game.currentState == Game.States.playing)
			this.score ++;
	}
}
