// Stand-in for the engine's Social API and the Google Play Games sign-in service, not the service:
// sign-in succeeds for a local player, the best score per leaderboard and the achievements
// reported at 100 % are kept in memory, and the two screens print them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		void ReportProgress(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		IAchievement CreateAchievement();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
		public static IAchievement CreateAchievement() => Active.CreateAchievement();
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; private set; }

		public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		public readonly List<string> achievements = new List<string>();

		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		public static PlayGamesPlatform Activate()
		{
			Instance ??= new PlayGamesPlatform();
			UnityEngine.Social.Active = Instance;
			return Instance;
		}

		/// <summary>
		/// Forgets the player and what was reported, as a new device would.
		/// </summary>
		public static void Reset() => Instance = null;

		public void SignOut() => authenticated = false;

		/// <summary>
		/// Sign-in always succeeds, at once and inside this call, with no screen, unlike Play
		/// Games, which can fail or be cancelled.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			UnityEngine.Debug.Log("Signed in as the local player");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated && (!bestScores.TryGetValue(board, out long best) || score > best)) bestScores[board] = score;
			callback(authenticated);
		}

		public IAchievement CreateAchievement() => new Achievement { platform = this };

		/// <summary>
		/// Prints the list to the log instead of opening a screen, and does so whether or not the
		/// player is signed in.
		/// </summary>
		public void ShowAchievementsUI() =>
			UnityEngine.Debug.Log("Achievements unlocked: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));

		public void ShowLeaderboardUI(string board) =>
			UnityEngine.Debug.Log("Leaderboard " + board + ": best " + (bestScores.TryGetValue(board, out long best) ? best : 0));

		class Achievement : IAchievement
		{
			internal PlayGamesPlatform platform;
			public string id { get; set; }
			public double percentCompleted { get; set; }

			public void ReportProgress(Action<bool> callback)
			{
				if (platform.authenticated && percentCompleted >= 100 && !platform.achievements.Contains(id)) platform.achievements.Add(id);
				callback(platform.authenticated);
			}
		}
	}
}
