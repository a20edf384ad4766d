/*
 * Pressing this collider opens the Google Play Games leaderboard UI through the active Social
 * platform.
 */
using UnityEngine;

public class LeadButton : MonoBehaviour
{
	private void OnMouseDown () {
		(Social.Active as GooglePlayGames.PlayGamesPlatform).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
	}
}
