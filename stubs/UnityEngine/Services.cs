// Stand-in for the engine's (Unity 3.x/4.x) static services: Time, Input, Screen, Application,
// Resources, Debug, WWW and the Social sign-in service (nobody is signed in). The host sets the
// clock, the input and the save folder; see Host.cs.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 60f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape, Return, Space }

	public static class Input
	{
		// Set by the host each frame.
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		internal static bool mouseHeld, mouseWasHeld;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// Fixed to Android here, unlike Unity, which reports the platform the player actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int loadedLevel { get; internal set; }
		static string dataFolder = Path.Combine(Path.GetTempPath(), "save");
		// The save folder, chosen by the host (created if missing).
		public static string persistentDataPath
		{
			// Unlike Unity's read-only property, this one can be set, and its getter creates the
			// folder.
			get { Directory.CreateDirectory(dataFolder); return dataFolder; }
			set { dataFolder = Path.GetFullPath(value); }
		}
		/// <summary>
		/// Gives the save folder here; in Unity, dataPath is the game's own data folder.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }
		public static void LoadLevel(int level) { Host.RequestLevel(level); }
		public static AsyncOperation LoadLevelAsync(int level) { return Host.RequestLevel(level); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		/// <summary>
		/// Only prints and sets the host's flag; Unity closes the running player instead.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); Host.quitRequested = true; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		// The host registers what the game's Resources folder holds.
		public static void Register(string path, Object asset) { registered[path] = asset; }
		public static Object Load(string path) { Object o; return registered.TryGetValue(path, out o) ? o : null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	// The sign-in service: nobody is signed in, no score is loaded, no board is shown.
	public static class Social
	{
		class LocalUser : ILocalUser { public bool authenticated { get { return false; } } }
		static readonly ILocalUser user = new LocalUser();
		public static ILocalUser localUser { get { return user; } }
		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Console.WriteLine("Social.LoadScores " + leaderboardID + ": not signed in"); callback(new IScore[0]); }
		public static void ShowLeaderboardUI() { Console.WriteLine("Social.ShowLeaderboardUI: not signed in"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { bool authenticated { get; } }
	public interface IScore { long value { get; } }
}
