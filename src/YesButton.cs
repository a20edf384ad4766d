/*
 * Opens the store link, marks the game as rated so the dialog stops appearing, and closes it.
 */
using UnityEngine;

public class YesButton : MonoBehaviour
{
	public	RateDialog	dialog;
	
	private	void OnMouseDown () {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		dialog.rated = true;
		dialog.Hide();
	}
}
