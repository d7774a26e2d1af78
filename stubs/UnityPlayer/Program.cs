// Stand-in for the engine's player: the host's part and no more. It sets the engine stand-in's folders, loads
// the client's script assembly (WebIO.dll) by reflection, sets up each scene that Application.LoadLevel asks
// for as one GameObject named after the scene with the scene's main script, and runs frames at a fixed step.
//
// Settings: "--name value" on the command line, else the environment variable UNITYPLAYER_NAME.
//   --webio <file>         the client's script assembly (default: WebIO.dll beside this program)
//   --resources <folder>   the folder Resources.Load reads (default: WebIO/Resources under the repository
//                          root, the first folder above this program that holds Client.sln)
//   --data <folder>        holds the Data, Persistent, StreamingAssets and Cache folders (default: <temp>/UnityPlayer)
//   --prefs <file>         where PlayerPrefs are kept (default: in memory only)
//   --web-redirect <url>   where requests for a host other than this machine go, e.g. http://127.0.0.1:8013
//                          (default: none, such requests fail)
//   --scene <name>         the first scene (default: Startup)
//   --scene-map <list>     more or other scenes, "Name=Script,Name=Script"
//   --step <seconds>       the time of one frame (default: 0.0333)
//   --unpaced 1            runs frames back to back instead of in real time
//   --frames <n>           ends the run after n frames (default: 0, no limit)
//   --seconds <s>          ends the run after s seconds (default: 0, no limit)
//   --touch <list>         touches the screen as a user would, "frame" or "frame@x,y" joined by ';' (default
//                          point: the middle of the screen)
//   --send <list>          "frame@Object:Message" joined by ';': at that frame the object of that name gets the
//                          message, as a tap on a scene button that the UI kit wires to it would send it (the
//                          scenes' files, with that wiring, are not here)
// The run also ends when the client calls Application.Quit. Exit code 0, or 1 when WebIO.dll can't be loaded.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace UnityPlayer
{
	static class Program
	{
		// The scenes the client loads by name and the script each one starts with.
		static readonly Dictionary<string, string> s_Scenes = new Dictionary<string, string>
		{
			{ "Startup", "StartupScene" }, { "TeamCreate", "TeamCreateMain" }, { "MainLobby", "MainLobby" },
			{ "TeamManaging", "TeamManagingMain" }, { "Shop", "ShopScene" }, { "CardBook", "CardBookRoot" },
			{ "TransferMarket", "TransferMarketMain" }, { "SingleLeagueMode", "SingleLeagueScene" },
			{ "BattleLeagueMode", "BattleModeMainUI" }, { "SpecialModeMap", "SpecialModeMap" },
			{ "CupModeList", "CupLeagueScene" }, { "ActCupLobby", "CupLeagueList" }, { "WorldCupMode", "WorldCupModeMain" },
			{ "GoldengoalBattleLobby", "GoldengoalBattleLobby" }, { "SuperCupLeagueLobby", "SuperCupMain" },
			{ "MiniGameLobby", "MiniGameLobbyMain" }, { "MiniGame", "MiniGame" },
			{ "SingleActionPlay", "InitSingleGamePlayScene" }, { "GamePlay", "InitScene" }, { "GameResult", "GameResultPanel" },
		};

		static string[] s_Args;

		static string Setting(string name, string fallback)
		{
			int at = Array.IndexOf(s_Args, "--" + name);
			if (at >= 0 && at + 1 < s_Args.Length)
				return s_Args[at + 1];
			return Environment.GetEnvironmentVariable("UNITYPLAYER_" + name.ToUpperInvariant().Replace('-', '_')) ?? fallback;
		}

		static float Number(string name, string fallback)
		{
			return float.Parse(Setting(name, fallback), CultureInfo.InvariantCulture);
		}

		// As the engine deserialises a scene: each serialised field that refers to an object gets a blank
		// placeholder object (the scene's art is not here), each array or list an empty one, each string "".
		static void FillReferences(Component main, Transform under)
		{
			for (Type t = main.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.GetValue(main) != null || field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)) || field.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					Type ft = field.FieldType;
					object value = null;
					if (ft == typeof(string))
						value = "";
					else if (ft.IsArray)
						value = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						value = Activator.CreateInstance(ft);
					else if (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
					{
						var blank = new GameObject(field.Name);
						blank.transform.parent = under;
						value = ft == typeof(GameObject) ? blank : ft == typeof(Transform) ? blank.transform : (object)blank.AddComponent(ft);
					}
					if (value != null)
						field.SetValue(main, value);
				}
		}

		static int Main(string[] args)
		{
			s_Args = args;
			string here = AppContext.BaseDirectory;
			string root = here;
			while (root != null && !File.Exists(Path.Combine(root, "Client.sln")))
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));

			Assembly scripts;
			try
			{
				scripts = Assembly.LoadFrom(Setting("webio", Path.Combine(here, "WebIO.dll")));
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("The client's scripts can't be loaded: " + e.Message);
				return 1;
			}
			Type[] types;
			try
			{
				types = scripts.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types.Where(t => t != null).ToArray();
			}

			Host.resourcesPath = Setting("resources", Path.Combine(root ?? Directory.GetCurrentDirectory(), "WebIO", "Resources"));
			string data = Setting("data", Path.Combine(Path.GetTempPath(), "UnityPlayer"));
			Host.dataPath = Path.Combine(data, "Data");
			Host.persistentDataPath = Path.Combine(data, "Persistent");
			Host.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
			Host.temporaryCachePath = Path.Combine(data, "Cache");
			Host.playerPrefsFile = Setting("prefs", null);
			Host.webRedirect = Setting("web-redirect", null);
			Host.androidCall = AndroidActivity.Call;
			foreach (string pair in Setting("scene-map", "").Split(',', StringSplitOptions.RemoveEmptyEntries))
				s_Scenes[pair.Split('=')[0].Trim()] = pair.Split('=')[1].Trim();
			Host.sceneLoader = scene =>
			{
				string script = s_Scenes.TryGetValue(scene, out string name) ? name : null;
				Type type = types.FirstOrDefault(t => t.Name == script && typeof(MonoBehaviour).IsAssignableFrom(t));
				if (type == null)
					UnityEngine.Debug.LogError("Scene " + scene + ": no script " + (script ?? "mapped") + " in " + scripts.GetName().Name);
				var go = new GameObject(scene);
				if (type == null)
					return;
				// The scene's file is not here: its script wakes with blank objects for what the scene would hand it.
				go.SetActive(false);
				Component main = go.AddComponent(type);
				FillReferences(main, go.transform);
				// and the UI kit's root that each of its scenes holds
				Type root = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("UIRoot")).FirstOrDefault(t => t != null);
				if (root != null && UnityEngine.Object.FindObjectOfType(root) == null)
					new GameObject("UI Root").AddComponent(root);
				go.SetActive(true);
			};

			// frame -> point
			var touches = new Dictionary<int, Vector2>();
			foreach (string touch in Setting("touch", "").Split(';', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = touch.Split('@');
				string[] xy = parts.Length > 1 ? parts[1].Split(',') : null;
				touches[int.Parse(parts[0])] = xy == null ? new Vector2(Screen.width / 2f, Screen.height / 2f)
					: new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
			}

			var sends = Setting("send", "").Split(';', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split('@', ':')).ToList();

			float step = Number("step", "0.0333"), seconds = Number("seconds", "0");
			int frames = (int)Number("frames", "0");
			bool paced = Setting("unpaced", "0") == "0";
			Application.LoadLevel(Setting("scene", "Startup"));
			Stopwatch clock = Stopwatch.StartNew();
			for (int frame = 1; (frames <= 0 || frame <= frames) && (seconds <= 0f || clock.Elapsed.TotalSeconds < seconds) && !Host.quitRequested; frame++)
			{
				if (touches.TryGetValue(frame, out Vector2 point))
					Host.Touch(point);
				foreach (string[] send in sends.Where(x => int.Parse(x[0]) == frame))
					GameObject.Find(send[1])?.SendMessage(send[2]);
				AndroidActivity.Deliver();
				Host.RunFrame(step);
				TimeSpan due = TimeSpan.FromSeconds(frame * step) - clock.Elapsed;
				if (paced && due > TimeSpan.Zero)
					Thread.Sleep(due);
			}
			Host.Quit();
			return 0;
		}
	}
}
