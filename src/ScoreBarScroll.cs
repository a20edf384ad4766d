/*
 * A score marker that moves down by BGScroll.speed each physics step while scrolling and is
 * destroyed 1 s after passing endY, which ScoreBarSpawner sets. It emits 50 particles from each
 * child system once, when CollisionDetection.pos reaches its height.
 */
using UnityEngine;

public class ScoreBarScroll : MonoBehaviour
{
	public	static float endY;
	
	private	bool	alreadyEmitted;
	
	public	void	SetText (string text) {
		GetComponentInChildren<TextMesh>().text = text;
	}
	
	private void FixedUpdate () {
		if (BGScroll.canScroll) {
			transform.position = new Vector3(transform.position.x, 
			                           		 transform.position.y - BGScroll.speed,
			                           		 transform.position.z);
			
			if (transform.position.y < endY)
				Destroy(gameObject,1f);
		}
	}
	
	private void Update () {
		if (!alreadyEmitted)
			if (CollisionDetection.pos.y >= transform.position.y) {
				foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
					particle.Emit(50);
				alreadyEmitted = true;
			}
	}
}
