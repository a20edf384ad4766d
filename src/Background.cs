using UnityEngine;

/// <summary>
/// Switches between the menu and the in-game score.
/// </summary>
public class Background : MonoBehaviour
{
	public	Game	game;
	
	public	void SetMenu () {
		game.mainMenu.SetActive(true);
		game.gameMenu.SetActive(false);
	}
	public	void SetGame () {
		game.mainMenu.SetActive(false);
		game.gameMenu.SetActive(true);
	}
}
