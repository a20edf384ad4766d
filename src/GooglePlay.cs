using GooglePlayGames;
using UnityEngine;

public class GooglePlay : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		PlayGamesPlatform.DebugLogEnabled = true;
		// Makes Play Games the Social.Active platform, which LeadButton casts to.
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate(success => {
			if (success) {
			   Debug.Log("User successfuly authenticated");
			} else {
			   Debug.Log("User couldn't authenticate");
			}
		});
		
		//update high score leaderboard
		Social.ReportProgress( "LEADERBOARD_ID_PLACEHOLDER", PlayerPrefs.GetInt("highscore"), (bool success) => {} );
	}
}
