// Stand-in for Google Play Games and the Social API it plugs into. Signing in succeeds once the
// platform is activated, unless a run sets it offline. Reported progress and scores are kept per
// id while signed in and refused otherwise, and the achievement and leaderboard screens count how
// often they were asked for.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ReportScore (long score, string board, Action<bool> callback);
		void ShowAchievementsUI ();
		void ShowLeaderboardUI ();
	}
}

namespace UnityEngine {
	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser => Active.localUser;
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) => Active.ReportProgress (achievementID, progress, callback);
		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore (score, board, callback);
		public static void ShowAchievementsUI () => Active.ShowAchievementsUI ();
		public static void ShowLeaderboardUI () => Active.ShowLeaderboardUI ();
	}
}

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build () => new PlayGamesClientConfiguration ();
		}
	}
}

namespace GooglePlayGames {
	using GooglePlayGames.BasicApi;
	using UnityEngine;

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool offline;
		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform ();
		public Dictionary<string, double> progress = new Dictionary<string, double> ();
		public Dictionary<string, long> scores = new Dictionary<string, long> ();
		public int achievementsShown, leaderboardsShown;

		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		public static void InitializeInstance (PlayGamesClientConfiguration configuration) {
			// The configuration is ignored in this stub.
			Instance = new PlayGamesPlatform ();
		}

		public static PlayGamesPlatform Activate () {
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate (Action<bool> callback) {
			// Real sign-in finishes later and the player can cancel it; here the callback runs
			// before Authenticate returns.
			authenticated = !offline;
			callback (authenticated);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			if (authenticated)
				this.progress [achievementID] = progress;
			callback (authenticated);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (authenticated)
				scores [board] = score;
			callback (authenticated);
		}

		public void ShowAchievementsUI () => achievementsShown++;
		public void ShowLeaderboardUI () => leaderboardsShown++;
	}
}
