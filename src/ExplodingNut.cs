using UnityEngine;

public class ExplodingNut : MonoBehaviour
{
	public	ParticleSystem	shells;
	
	/// <summary>
	/// The shells leave the nut, which Head destroys 0.1 s later, and go 2 s after bursting.
	/// </summary>
	public	void Explode () {
		shells.transform.parent = null;
		shells.Play();
		Destroy(shells.gameObject, 2f);
	}
}
