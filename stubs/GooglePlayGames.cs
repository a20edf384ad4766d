// Stand-in of the Play Games plug-in, not the plug-in: the local player is always signed in, and the
// leaderboard keeps the highest score reported per id on this machine only.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public	static	bool	DebugLogEnabled;
		
		private	Dictionary<string, long>	best = new Dictionary<string, long>();
		
		public	static void Activate () {
			Social.Active = new PlayGamesPlatform();
		}
		
		public	ILocalUser	localUser => this;
		
		public	void Authenticate (Action<bool> callback) {
			callback(true);
		}
		public	void ReportScore (long score, string board, Action<bool> callback) {
			best[board] = Math.Max(score, best.GetValueOrDefault(board));
			callback(true);
		}
		public	void ShowLeaderboardUI (string id) {
			Debug.Log("leaderboard " + id + ": " + best.GetValueOrDefault(id));
		}
	}
}
