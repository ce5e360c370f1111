// Stand-in for Unity's engine: Debug, PlayerPrefs, Application, SystemInfo, Screen and the Social API.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and only ints are kept, unlike Unity, which stores
		/// PlayerPrefs across runs.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		static PlayerPrefs()
		{
			EngineHost.AddResetHook(DeleteAll);
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static string identifier { get { return "game.package"; } }
		public static int targetFrameRate = -1;

		/// <summary>
		/// Only logs the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static readonly string deviceUniqueIdentifier = Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)));
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1920 by 1080 screen, unlike Unity, which reports the real display size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public string userName { get { return ""; } }
		}

		class Score : IScore
		{
			public long value { get; set; }
			public string leaderboardID { get; set; }
		}

		static readonly List<Score> scores = new List<Score>();
		static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		static Social()
		{
			EngineHost.AddResetHook(() =>
			{
				scores.Clear();
				progress.Clear();
			});
		}

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores.Add(new Score { value = score, leaderboardID = board });
			callback?.Invoke(true);
		}

		public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback)
		{
			progress[achievementID] = progressValue;
			callback?.Invoke(true);
		}

		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			callback(scores.FindAll(s => s.leaderboardID == board).ToArray());
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Leaderboard: " + string.Join(", ", scores.ConvertAll(s => s.leaderboardID + " " + s.value)));
		}

		public static void ShowAchievementsUI()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, double> p in progress)
			{
				lines.Add(p.Key + " " + p.Value);
			}
			Debug.Log("Achievements: " + string.Join(", ", lines));
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
	}

	public interface IScore
	{
		long value { get; }
		string leaderboardID { get; }
	}
}
