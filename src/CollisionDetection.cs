using UnityEngine;

/// <summary>
/// Follows the finger. A nut touched is kept; any other obstacle ends the run.
/// </summary>
public class CollisionDetection : MonoBehaviour
{
	public	static	Vector3	pos;
	public	Game	game;
	
	private void Update () {
		pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		pos.z = 0f;
		transform.position = pos;
	}
	
	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Bonus") {
			game.bonusNuts++;
			Destroy(other.gameObject);
		}else
			game.EndGame();
	}
}
