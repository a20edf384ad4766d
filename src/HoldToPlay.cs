/*
 * Pressing this collider calls Game.ShowGame, which then turns the collider off for the round.
 */
using UnityEngine;

public class HoldToPlay : MonoBehaviour
{
	public	Game	game;
	
	private void OnMouseDown () {
		game.ShowGame();
	}
}
