// Stand-in for Google Play Games for Unity: the local user signs in at once; scores are kept per
// leaderboard in memory (the best one of the local user); the leaderboard UI is printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;

		class LocalUser : ILocalUser
		{
			public string id { get { return "local_player"; } }
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Play Games: signed in as " + id);
				callback(true);
			}
		}

		class Score : IScore
		{
			public string leaderboardID { get; set; }
			public string userID { get; set; }
			public long value { get; set; }
		}

		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, Score> boards = new Dictionary<string, Score>();

		/// <summary>Makes the platform Social.Active, once: a platform already active stays (with its user and scores).</summary>
		public static PlayGamesPlatform Activate()
		{
			if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
			return (PlayGamesPlatform)Social.Active;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Score best;
			if (!boards.TryGetValue(board, out best) || score > best.value)
				boards[board] = new Score { leaderboardID = board, userID = user.id, value = score };
			Debug.Log("Play Games: score " + score + " reported to " + board);
			callback(true);
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			Score best;
			callback(boards.TryGetValue(leaderboardID, out best) ? new IScore[] { best } : new IScore[0]);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Play Games leaderboards:" + (boards.Count == 0 ? " (empty)" : ""));
			foreach (var s in boards.Values) Debug.Log("  " + s.leaderboardID + ": " + s.userID + " " + s.value);
		}
	}
}
