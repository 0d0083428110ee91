// Stand-in for the Play Games sign-in and leaderboard service and UnityEngine.Social (not the real
// service): sign-in succeeds as a local player, ReportScore keeps each leaderboard's scores in
// memory, and ShowLeaderboardUI prints the board.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	/// <summary>Goes to the platform that was made active.</summary>
	public static class Social
	{
		/// <summary>
		/// Active is null until PlayGamesPlatform.Activate runs, so Social calls made before that
		/// throw; Unity's Social.Active falls back to a default platform instead.
		/// </summary>
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;
	using UnityEngine;

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();
		public static PlayGamesPlatform Instance { get; private set; }
		public bool authenticated;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			InitializeInstance(null);
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in here always succeeds at once, whereas the real sign-in can fail and reports
			// its result later.
			authenticated = true;
			Debug.Print("sign-in: local player");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!boards.ContainsKey(board)) boards[board] = new List<long>();
			boards[board].Add(score);
			Debug.Print("score: " + score + " to " + board);
			callback(authenticated);
		}

		public void ShowLeaderboardUI(string board)
		{
			List<long> scores = boards.ContainsKey(board) ? new List<long>(boards[board]) : new List<long>();
			scores.Sort((a, b) => b.CompareTo(a));
			Debug.Print("leaderboard " + board + ": " + string.Join(", ", scores));
		}
	}
}
