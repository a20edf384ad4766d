/*
 * Activates Google Play Games as the Social platform at start and signs the user in; on success it
 * reports the stored highscore to the leaderboard and ignores the result.
 */
using GooglePlayGames;
using UnityEngine;

public class GooglePlay : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate(success => {
			if (success) {
			   Debug.Log("User successfuly authenticated");
			   //update high score leaderboard
			   Social.ReportScore( PlayerPrefs.GetInt("highscore"), "LEADERBOARD_ID_PLACEHOLDER", (bool reported) => {} );
			} else {
			   Debug.Log("User couldn't authenticate");
			}
		});
	}
}
