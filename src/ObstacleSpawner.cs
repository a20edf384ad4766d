/*
 * Places the next obstacle set above the top-of-screen marker as a child of container; it is
 * usually a random obstacle and sometimes a random bonus. Game calls it with true at round start,
 * and SetScroll calls it as each set passes the top.
 */
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour
{
    public GameObject[]	obstacles;
	public GameObject[] bonuses;
    public Transform container;
	public	Score	score;
	
	private	int			setNumber;
	private	float		screenStartY;
	private float		timeOfBonus;

    private	readonly	int BONUS_SCORE = 300;
	
    private void Awake () {
		screenStartY = GameObject.Find("Top of Screen [DNM]").transform.position.y;
	}
	
    public void SpawnObstacle (bool resetCounter = false) {
		if (resetCounter) setNumber = 0;

		GameObject thisSet = RandomObstacle();
		
		Vector3	startPos = transform.position;
		startPos.y = screenStartY + 2 * thisSet.GetComponent<SetScroll>().below;
		if (setNumber == 1) startPos.y -= 5f;
	
        GameObject inst = Instantiate(thisSet, startPos, Quaternion.identity) as GameObject;
		inst.transform.parent = container;
        inst.SetActive(true);
	}
    
	
	private	GameObject	RandomObstacle () {
		setNumber ++;
		
		//spawn bonus once in a while
		if (score.score > BONUS_SCORE / 2f && (score.score % BONUS_SCORE <= 20)
			&& (Time.time >= timeOfBonus + 5f)) {
			timeOfBonus = Time.time;
			return bonuses[Random.Range(0, bonuses.Length)];
		}
			
		return obstacles[Random.Range(0, obstacles.Length)];
	}
}
