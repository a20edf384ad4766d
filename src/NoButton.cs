/*
 * Closes the rate dialog without setting rated, so it can appear again at a later death count.
 */
using UnityEngine;

public class NoButton : MonoBehaviour
{
	public	RateDialog	dialog;
	
	private	void OnMouseDown() {
		dialog.Hide();
	}
}
