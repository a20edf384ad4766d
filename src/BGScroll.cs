/*
 * Scrolls the background down by a shared speed on each fixed step while the shared canScroll flag
 * is on, and jumps it back up one height to repeat it. On each of those steps it also asks the bar
 * spawner to try spawning. Speed and flag are static, so resetSpeed must restore the speed between
 * runs.
 */
using UnityEngine;

public class BGScroll : MonoBehaviour
{
	// Declared before speed, which starts from it.
	private	static readonly	float	START_SPEED = 0.04f;
	
	public	static	bool	canScroll;
	public	static	float	speed = START_SPEED;
	
	public	ScoreBarSpawner	barSpawner;
	public	float			height;
	
	public	static void resetSpeed () {
		speed = START_SPEED;
	}
	
	private void FixedUpdate () {
		if (canScroll) {
			transform.position = new Vector3(transform.position.x, 
			                           		 transform.position.y - speed,
			                           		 transform.position.z);
			
			// Jumps back up one height, so the background repeats.
			if (transform.position.y < -height)
				transform.position = new Vector3(transform.position.x, 
				                           		 transform.position.y + height,
				                           		 transform.position.z);
			
			barSpawner.tryToSpawn();
		}
	}
}
