// Stand-in for the engine's runtime services: Time, Debug (to the console), Application, Screen, SystemInfo,
// PlayerPrefs (in memory, kept in Host.playerPrefsFile when one is set), Input (the touches Host.Touch
// gives) and the enums and attributes the scripts name.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

		internal static void Advance(float unscaled)
		{
			frameCount++;
			deltaTime = unscaled * timeScale;
			time += deltaTime;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message ?? "Null");
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + (message ?? "Null"));
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + (message ?? "Null"));
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Fixed to the local area network value; Unity reports the device's actual connection
		/// state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string loadedLevelName { get { return World.s_LoadedLevelName; } }
		public static string dataPath { get { return Made(Host.dataPath); } }
		public static string persistentDataPath { get { return Made(Host.persistentDataPath); } }
		public static string streamingAssetsPath { get { return Made(Host.streamingAssetsPath); } }
		public static string temporaryCachePath { get { return Made(Host.temporaryCachePath); } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		static string Made(string folder)
		{
			Directory.CreateDirectory(folder);
			return folder;
		}

		// No browser here: the page is only named in the log.
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		public static void LoadLevel(string name)
		{
			World.s_PendingLevel = name;
		}

		public static void Quit()
		{
			World.s_Quit = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed name, not the name of a graphics device as in Unity.
		/// </summary>
		public static string graphicsDeviceName { get { return "Stand-in"; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		// Each value is kept as text behind a letter for its kind: i, f or s.
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = Host.playerPrefsFile != null && File.Exists(Host.playerPrefsFile)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Host.playerPrefsFile))
						: new Dictionary<string, string>();
				return s_Values;
			}
		}

		static void Set(string key, string value)
		{
			if (value == null)
				Values.Remove(key);
			else
				Values[key] = value;
			// The file is rewritten at every change, while Unity writes its prefs on
			// PlayerPrefs.Save or on quit.
			if (Host.playerPrefsFile != null)
				File.WriteAllText(Host.playerPrefsFile, JsonSerializer.Serialize(Values));
		}

		static string Get(string key, char kind)
		{
			return Values.TryGetValue(key, out string value) && value[0] == kind ? value.Substring(1) : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, 'i');
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "i" + value.ToString(CultureInfo.InvariantCulture));
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, 's') ?? defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, "s" + value);
		}

		public static void DeleteKey(string key)
		{
			Set(key, null);
		}
	}

	// A press from Host.Touch is down on the frame after it is given and up on the frame after that.
	public static class Input
	{
		static Vector2 s_Point;
		static Vector2? s_Pending;
		static int s_DownFrame = -1, s_UpFrame = -1;

		internal static void Press(Vector2 point)
		{
			s_Pending = point;
		}

		internal static void BeginFrame()
		{
			if (s_Pending.HasValue)
			{
				s_Point = s_Pending.Value;
				s_Pending = null;
				s_DownFrame = Time.frameCount;
			}
			else if (s_DownFrame == Time.frameCount - 1)
				s_UpFrame = Time.frameCount;
		}

		public static Vector3 mousePosition { get { return s_Point; } }
		/// <summary>
		/// A press counts as one touch on its down and up frames; Unity counts only real touches
		/// here, not mouse presses.
		/// </summary>
		public static int touchCount { get { return GetMouseButtonDown(0) || GetMouseButtonUp(0) ? 1 : 0; } }

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_DownFrame == Time.frameCount;
		}

		/// <summary>
		/// True only on the frame the press goes down, whereas Unity reports a held button on every
		/// frame until release.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return GetMouseButtonDown(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_UpFrame == Time.frameCount;
		}

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount)
				throw new ArgumentException("Index out of bounds.");
			return new Touch { m_Position = s_Point, m_Phase = GetMouseButtonDown(0) ? TouchPhase.Began : TouchPhase.Ended };
		}

		// No keyboard and no axes here.
		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}
	}

	public struct Touch
	{
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;

		public Vector2 position { get { return m_Position; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Return = 13, Escape = 27, A = 97, KeypadEnter = 271, F8 = 289 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}
