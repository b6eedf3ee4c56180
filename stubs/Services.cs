// Stand-in for Unity's static services and small types: Time (a clock the host steps), Input
// (touches and keys the host injects), Application (an Android device in English), Debug, Random,
// and the yield instructions. Only the members the game's scripts call.
using System;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Engine.Routine routine;
		internal Coroutine(Engine.Routine routine) { this.routine = routine; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Loads here complete at once; a coroutine yielding one resumes on the next frame.</summary>
	public class AsyncOperation : YieldInstruction { }

	public static class Time
	{
		static float scale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance(float frameTime)
		{
			frameCount++;
			unscaledDeltaTime = frameTime;
			realtimeSinceStartup += frameTime;
			deltaTime = frameTime * scale;
			time += deltaTime;
		}

		internal static void Rewind()
		{
			time = 0; deltaTime = 0; unscaledDeltaTime = 0; realtimeSinceStartup = 0; frameCount = 0; scale = 1f;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static KeyCode[] down = new KeyCode[0];

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static bool GetKeyDown(KeyCode key) { return Array.IndexOf(down, key) >= 0; }

		internal static void Apply(Touch[] touches, KeyCode[] keys)
		{
			current = touches;
			down = keys;
		}
	}

	public enum RuntimePlatform { Android = 11 }

	public enum SystemLanguage
	{
		Chinese, English, French, German, Indonesian, Italian, Japanese, Korean, Russian, Spanish, Thai, Vietnamese
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string dataPath { get { return Engine.DataPath; } }
		public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
		public static string loadedLevelName { get { return Engine.LoadedLevel; } }
		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static int seed { set { rng = new System.Random(value); } }
		/// <summary>The upper bound is excluded (unless it equals the lower one).</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>Both bounds are included.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
