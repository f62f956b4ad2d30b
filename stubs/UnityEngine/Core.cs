// Stand-in for the Unity engine (UnityEngine): maths, time, player prefs, logging, application, screen, input and
// the inspector attributes that the game's scripts use.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	/// <summary>Rotation maths handed on to System.Numerics; Euler angles in degrees, applied z, x, then y, as in Unity.</summary>
	public struct Quaternion
	{
		System.Numerics.Quaternion value;

		public static Quaternion identity { get { return new Quaternion { value = System.Numerics.Quaternion.Identity }; } }

		public static Quaternion Euler(float x, float y, float z)
		{
			const float radians = MathF.PI / 180;
			return new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians) };
		}

		public static Quaternion Inverse(Quaternion rotation) { return new Quaternion { value = System.Numerics.Quaternion.Inverse(rotation.value) }; }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { value = a.value * b.value }; }

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			var v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.value);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public static class Time
	{
		/// <summary>The frame's time times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>Resumes a coroutine after that many seconds of scaled time.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static int GetInt(string key)
		{
			int value;
			return UnityHost.prefs.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { UnityHost.prefs[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>Prints the address; opens nothing.</summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit() { UnityHost.quit = true; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public enum KeyCode { L, P }

	public static class Input
	{
		/// <summary>True in the frame in which the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return UnityHost.keys.Contains(key); }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class TextArea : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
}
