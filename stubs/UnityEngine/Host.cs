// Stand-in only, no engine API: the host's hooks into the engine stand-in, for the player and the tests.
//   resourcesPath                the folder Resources.Load reads ("DataTable/Foo" is <resourcesPath>/DataTable/Foo.<any extension>)
//   dataPath, persistentDataPath, streamingAssetsPath, temporaryCachePath
//                                the folders Application reports (made when first asked for)
//   playerPrefsFile              where PlayerPrefs are kept between runs (null: in memory only)
//   screenWidth, screenHeight    the screen Screen reports and touches are given on
//   webRedirect                  "http://127.0.0.1:port": where WWW sends a request for any host but this machine;
//                                unset, such a request fails at once and reaches nothing
//   sceneLoader                  sets up the scene of the given name; Application.LoadLevel asks for one, set up at
//                                the start of the next frame after the scene's objects but DontDestroyOnLoad ones end
//   RunFrame(deltaTime)          one frame: the scene change asked for, Start, Update, coroutines, LateUpdate,
//                                end-of-frame coroutines, then what Destroy was given
//   Touch(point)                 a touch at a screen point: down on the next frame, up on the one after
//   androidCall                  what the device's activity does with AndroidJavaObject.Call(method, args) (unset: nothing)
//   quitRequested, Quit()        Application.Quit was called; Quit sends OnApplicationQuit to every script
using System;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		static readonly string s_Root = Path.Combine(Path.GetTempPath(), "UnityPlayer");

		public static string resourcesPath = "Resources";
		public static string dataPath = Path.Combine(s_Root, "Data");
		public static string persistentDataPath = Path.Combine(s_Root, "Persistent");
		public static string streamingAssetsPath = Path.Combine(s_Root, "StreamingAssets");
		public static string temporaryCachePath = Path.Combine(s_Root, "Cache");
		public static string playerPrefsFile;
		public static int screenWidth = 1280, screenHeight = 720;
		public static string webRedirect;
		public static Action<string> sceneLoader;
		public static Action<string, object[]> androidCall;

		public static bool quitRequested { get { return World.s_Quit; } }

		public static void RunFrame(float deltaTime)
		{
			World.Frame(deltaTime);
		}

		public static void Touch(Vector2 point)
		{
			Input.Press(point);
		}

		public static void Quit()
		{
			World.Quit();
		}
	}
}
