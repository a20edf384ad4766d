/*
 * Shows or hides the rate dialog and stores whether the player rated under the PlayerPrefs key
 * "rated", where 1 means rated. While the dialog is open the hold area is off; once the player has
 * rated, Show only turns the hold area back on.
 */
using UnityEngine;

public class RateDialog : MonoBehaviour
{
	public	Game	game;
	
	private	static readonly	string	ratedPPKey = "rated";
	
	public	bool	rated {
		get {return PlayerPrefs.GetInt(ratedPPKey, 0) == 1;}
		set {
			if (value)
				PlayerPrefs.SetInt(ratedPPKey, 1);
			else
				PlayerPrefs.SetInt(ratedPPKey, 0);
		}
	}
	
	public	void Show () {
		if (rated)
			game.holdArea.GetComponent<BoxCollider2D>().enabled = true;
		else {
			gameObject.SetActive(true);
			game.holdArea.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	public	void Hide () {
		gameObject.SetActive(false);
		game.holdArea.GetComponent<BoxCollider2D>().enabled = true;
	}
}
