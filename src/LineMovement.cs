/*
 * Moves the object between pointA and pointB at speed units per second, heading first to B if
 * moveToBFirst and to A otherwise. Without teleport it goes back and forth. With teleport,
 * reaching the first target jumps it to the other point, so it travels one way in a loop.
 */
using UnityEngine;

public class LineMovement : MonoBehaviour
{
	public	bool		moveToBFirst, teleport;
	public	Transform	pointA, pointB;
	public	float		speed = 10f;
	
	private	bool		moveToA = true;
	
	private	static readonly	float	TRESHOLD = 0.05f;
	
	
	void Start () {
		moveToA = !moveToBFirst;
	}
	
	void Update () {
		if (moveToA)
			transform.position = Vector2.MoveTowards(transform.position, pointA.position, speed * Time.deltaTime);
		else
			transform.position = Vector2.MoveTowards(transform.position, pointB.position, speed * Time.deltaTime);
		
		if (Vector2.Distance(transform.position, pointA.position) < TRESHOLD)
			if (teleport && !moveToBFirst)
				transform.position = pointB.position;
			else				
				moveToA = false;
		else
			if (Vector2.Distance(transform.position, pointB.position) < TRESHOLD)
				if (teleport && moveToBFirst)
					transform.position = pointA.position;
				else
					moveToA = true;
		
	}
}
