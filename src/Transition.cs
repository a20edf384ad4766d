/*
 * Fades a sprite in: Reset sets alpha to 0 and stops the fade, and FadeIn adds 0.04 alpha each
 * physics step until it reaches 1, about 25 steps.
 */
using UnityEngine;

public class Transition : MonoBehaviour
{
	private	static	float	FADE_SPEED = 0.04f;
	
	private	bool	fadingIn;
	private	SpriteRenderer	sprRenderer;

	void Awake () {
		sprRenderer = GetComponent<SpriteRenderer>();
	}
	
	
	public	void FadeIn () {
		this.fadingIn = true;
	}
	public	void Reset () {
		Color col = sprRenderer.color;
		col.a = 0f;
		sprRenderer.color = col;
		
		this.fadingIn = false;
	}
	
	private void FixedUpdate () {
		if (fadingIn) {
			if (sprRenderer.color.a < 1f) {
				Color col = sprRenderer.color;
				col.a += FADE_SPEED;
				sprRenderer.color = col;
			}else if (sprRenderer.color.a >= 1f) {
				fadingIn = false;
			}
		}
	}
}
