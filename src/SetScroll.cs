/*
 * Moves an obstacle set down by BGScroll.speed each physics step while scrolling. The first time
 * it reaches the top-of-screen marker, it schedules the next spawn and destroys itself 5 s later.
 * Each Awake finds the shared spawner and marker again by name.
 */
using UnityEngine;
using System.Collections;

public class SetScroll : MonoBehaviour
{
	private static	ObstacleSpawner	spawner;
	private static	float	screenStartY;
	
	public	float		below;
	
	private bool	alreadyCounted;
	
	private void Awake () {
		//static variables are common for every instantiated object by this script
		spawner = GameObject.Find("Obstacle Spawner [DNM]").GetComponent<ObstacleSpawner>();
		screenStartY = GameObject.Find("Top of Screen [DNM]").transform.position.y;
	}
	
	private void FixedUpdate () {
		if (BGScroll.canScroll) {
			transform.position = new Vector3(transform.position.x, 
			                           		 transform.position.y - BGScroll.speed,
			                           		 transform.position.z);
			
			if (transform.position.y <= screenStartY && !this.alreadyCounted) {
                // At a speed of 0.1 the next set spawns 1 - 0.5 = 0.5 s later; faster scrolling
                // shortens the gap.
                StartCoroutine(WaitAndSpawnObstacle(1f - 5f * BGScroll.speed));
				
                Destroy(gameObject, 5f);
				this.alreadyCounted = true;
				
			}
		}
	}
	
	private	IEnumerator	WaitAndSpawnObstacle (float seconds){
		yield return new WaitForSeconds(seconds);
		spawner.SpawnObstacle();
	}
}
