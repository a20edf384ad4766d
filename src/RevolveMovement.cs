/*
 * Spins the object itself, or its children whose names contain "sprite" and "shadow" in any case,
 * about z by speed degrees each physics step, starting from initialRotation; clockwise negates
 * speed.
 */
using UnityEngine;

public class RevolveMovement : MonoBehaviour
{
	private	Transform sword, shadow;
	
	//inspector
	public	int		initialRotation;
	public	float	speed = 1f;
	public	bool	rotateSelf;
	public	bool	clockwise = true;
	
	
	
	void Awake () {
		if (rotateSelf)
			sword = transform;
		else
			foreach (Transform t in this.transform) {
				// A child whose name contains both words is taken as the shadow.
				if (t.name.IndexOf("shadow", System.StringComparison.InvariantCultureIgnoreCase) != -1)
					shadow = t;
				else
					if (t.name.IndexOf("sprite", System.StringComparison.InvariantCultureIgnoreCase) != -1)
						sword = t;
			}
	}
	void Start () {
		if (clockwise) speed *= -1f;
		sword.rotation = Quaternion.Euler(new Vector3(0, 0, initialRotation));
		if (!rotateSelf)
			shadow.rotation = Quaternion.Euler(new Vector3(0, 0, initialRotation));
	}
	
	private void FixedUpdate () {
		// Lerp with t of 1 returns the target, so this adds speed degrees to the current z angle.
		sword.rotation = Quaternion.Lerp(sword.rotation, Quaternion.Euler(new Vector3(0, 0, sword.rotation.eulerAngles.z + speed)), 1f);
		if (!rotateSelf)
			shadow.rotation = Quaternion.Lerp(shadow.rotation, Quaternion.Euler(new Vector3(0, 0, shadow.rotation.eulerAngles.z + speed)), 1f);
	}
}
