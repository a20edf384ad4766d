/*
 * Toggles sound on each press and stores it under the PlayerPrefs key "mute", where 1, the default
 * when unset, means sound on; the setting is applied to the main camera's audio and to the button
 * sprite.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour
{
	public	Sprite	soundOn, soundOff;
	
	private	SpriteRenderer	sprRen;
	
	private	static readonly	string	mutePPKey = "mute";
	
	public	bool	canPlay {
		get {
			return PlayerPrefs.GetInt(mutePPKey, 1) == 1;
		}
		set {
			if (value) {//sound on
				Camera.main.audio.mute = false;
				PlayerPrefs.SetInt(mutePPKey, 1);
				sprRen.sprite = soundOn;
			}else{//sound off
				Camera.main.audio.mute = true;
				PlayerPrefs.SetInt(mutePPKey, 0);
				sprRen.sprite = soundOff;
			}
			
		}
	}
	
	void Awake () {
		sprRen = GetComponent<SpriteRenderer>();
		// Assigning the property to itself applies the stored setting at load.
		canPlay = canPlay;//called just to update the button
	}
	
	private void OnMouseDown () {
		canPlay = !canPlay;
	}
}
