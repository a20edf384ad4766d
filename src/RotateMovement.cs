/*
 * Turns the object about z each frame toward a target 1° ahead, by speed × deltaTime degrees;
 * clockwise makes the step negative, which moves it away from the target instead.
 */
using UnityEngine;

public class RotateMovement : MonoBehaviour
{
	public	bool	clockwise = true;
	public	float	speed = 0.5f;
	
	private void Start () {
		if (clockwise) speed *= -1f;
	}
	
	private void Update () {
		transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(new Vector3(0, 0, transform.rotation.eulerAngles.z + 1f)), speed * Time.deltaTime);
	}
}
