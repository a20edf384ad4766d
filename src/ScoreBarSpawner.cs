/*
 * Spawns a score bar labeled with the hundred just reached, such as 200 for a score of 217, and
 * raises BGScroll.speed by 0.003 each time.
 */
using UnityEngine;

public class ScoreBarSpawner : MonoBehaviour
{
	public	GameObject	barPrefab;
	public	Score		score;
	public	Transform	spawn, end;
	
	private	float		timeOfSpawn;
	
	private	static readonly float SPEED_INCR = 0.003f;
	
	private void Start () {
		ScoreBarScroll.endY = end.position.y;
	}
	
	public	bool	tryToSpawn () {
		// Scores of 101 to 125 or 201 to 225 qualify; 100 and 126 don't.
		if (Mathf.Abs(score.score % 100) <= 25 && score.score > 100)
			return SpawnBar();
		return false;
	}
	
	private	bool	SpawnBar () {
		// The cooldown is 25 × speed seconds, such as 2.5 s at a speed of 0.1.
		if (Time.time <= timeOfSpawn + 25f * BGScroll.speed) return false;
		
		timeOfSpawn = Time.time;
		
		BGScroll.speed += SPEED_INCR;
        Vector3 pos = new Vector3(spawn.position.x, spawn.position.y, 0.1f);
        GameObject inst = Instantiate(barPrefab, pos, Quaternion.identity) as GameObject;
        inst.GetComponent<ScoreBarScroll>().SetText((score.score / 100 * 100).ToString());
		return true;
	}
}
