/*
 * Downloads asset bundles from a web server into a local cache folder and opens them on request.
 * DownloadVersionAsset fetches a version list into downloadList and the name-to-hash maps; once
 * IsCompleteDownloadVersionAsset is true, DownloadAllAssets splits the entries into cached files,
 * opened from disk, and missing ones, fetched by WebDownloadAssets and written by SaveAssetBundle.
 * Both paths raise downCount, and whichever finishes last moves downState to completion, which
 * IsDownLoading and the count getters expose. Bundles whose names start with '1', '2' or 'a' are
 * held in fields; the rest are opened lazily by GetAssetBundle and kept in a map.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 유니티에 AssetBundle 을 웹서버에서 다운로드 후 로딩을 대행하는 역활
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
	/// <summary>
	/// 싱글톤 스타일을 쓰고있다. 반드시 인스턴스를 얻어서 쓰도록. Singleton
	/// </summary>
	private static AssetBundleManager _instance = null;
	/// <summary>
	/// Returns the instance found in the loaded scenes or, if there is none, one on a GameObject
	/// created here; Awake then keeps it across scene loads.
	/// </summary>
	public static AssetBundleManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType( typeof( AssetBundleManager ) ) as AssetBundleManager;
				if (_instance == null)
				{
					_instance = new GameObject( "AssetBundleManager" , typeof( AssetBundleManager ) ).GetComponent<AssetBundleManager>();
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Request for the file being fetched now; it is nulled between files and after failures, which
	/// is how GetCurrentDownFileProgress tells whether a transfer is active.
	/// </summary>
	private WWW www = null;
	
	public string baseURL = string.Empty;
	/// <summary>
	/// File name to the hash string decrypted from the version file; this hash is the version value
	/// that IsFileCached compares with PlayerPrefs.
	/// </summary>
	private Dictionary<string , string> assetBundleVersionMap = new Dictionary<string, string>();
	/// <summary>
	/// Bundles opened on demand by GetAssetBundle, keyed by requested name and released by
	/// UnloadAssetBundle or the network-error reset.
	/// </summary>
	private Dictionary<string , AssetBundle> unCompressedAssetBundleMap = new Dictionary<string, AssetBundle>();
	
	private List<string> downloadList = new List<string>();
	/// <summary>
	/// Subset of downloadList that StartDownLoadAssetBundle found missing from the cache and hands
	/// to WebDownloadAssets.
	/// </summary>
	private List<string> webDownList = new List<string>();
	/// <summary>
	/// Completion is declared once downCount reaches totalDownCount; the local and web coroutines
	/// both increment downCount, so whichever ends last sets the final state.
	/// </summary>
	private int downCount = 0;
	private int totalDownCount = 0;

    //  MD5 Hash Matching
	private Dictionary<string, string> md5Map = new Dictionary<string, string>();
	
	/// <summary>
	/// Order: NONE, DOWNLOADING_VERSION_FILE, COMPLETE_VERSION_FILE, DOWNLOADING_ALL_FILES, then
	/// COMPLETE_ALL_FILES when bNeedAddScene is set or COMPLETE otherwise; Update turns
	/// COMPLETE_ALL_FILES into COMPLETE.
	/// </summary>
	private enum DownLoadState
	{
		NONE							,
		DOWNLOADING_VERSION_FILE		,
		COMPLETE_VERSION_FILE			,
		DOWNLOADING_ALL_FILES			,
		COMPLETE_ALL_FILES				,
		INIT_INFO_FILES                 ,
		COMPLETE						,
	}
	private bool bNeedAddScene = false;
	private DownLoadState downState = DownLoadState.NONE;

    private AssetBundle dataTableAssetBundle = null;
    /// <summary>
    /// The first character of a bundle name selects its handling: '1' data table, '2' shader, 'a'
    /// base script; these live in fields rather than in unCompressedAssetBundleMap.
    /// </summary>
    public static string dataTableAssetBundleName = "1_datatable.unity3d";
    private AssetBundle shaderAssetBundle = null;
    public static string shaderAssetBundleName = "2_shader.unity3d";
    private AssetBundle baseScriptAssetBundle = null;

    // faceicon  atlas bundle 
    public static string faceManagerNGUICombineAssetBundleName = "u_4_ManagerFaceCombine.unity3d";
    public static string facePlayer1NGUICombineAssetBundleName = "u_4_Player1FaceCombine.unity3d";
    public static string facePlayer2NGUICombineAssetBundleName = "u_4_Player2FaceCombine.unity3d";
    public static string facePlayerSNGUICombineAssetBundleName = "u_4_PlayerSFaceCombine.unity3d";
    public static string facePlayerAniNGUICombineAssetBundleName = "u_4_PlayerAniFaceCombine.unity3d";
    public static string facePlayerEventGUICombineAssetBundleName = "u_4_PlayerEventFaceCombine.unity3d";

	// card atlas bundle  
	public static string cardManagerOwnerNGUICombineAssetBundleName = "u_4_CardManagerOwnerCombine.unity3d";
	public static string cardTeamManagerNGUICombineAssetBundleName = "u_4_CardTeamManagerCombine.unity3d";
	public static string cardETCNGUICombineAssetBundleName = "u_4_CardETCCombine.unity3d";
	public static string cardTutorialNGUICombineAssetBundleName = "u_4_TutorialCombine.unity3d";

    // effect bundle
    public static string effectAssetBundleName = "u_7_effect.unity3d";

	public static string soundBGMAssetBundleName = "u_8_bgm.unity3d";
	public static string soundMENTAssetBundleName = "u_8_ment.unity3d";
	public static string soundWAVAssetBundleName = "u_8_wav.unity3d";

	public static string soundMENTAssetBundleBaseNameTemplate = "Ment.{0}.unity3d";

    /// <summary>
    /// Fills the template with 1.EN, giving Ment.1.EN.unity3d.
    /// </summary>
    public static string GetGlobalLocalMentBundleName()
    {
		return string.Format( soundMENTAssetBundleBaseNameTemplate , "1.EN" );    	
    }

    /// <summary>
    /// A folder under persistent storage when bundles are in use; otherwise a relative project
    /// folder.
    /// </summary>
    public static string cacheDataPath
    {
        get
        {
            if (Resource.useAssetBundle)
                return Application.persistentDataPath + "/assetbundle_cache";
            else
                return "AssetBundles/SoundPack/Android";
        }
    }
	
		/// <summary>
		/// Classification looks only at the first character; null or empty names match no class.
		/// </summary>
		private static bool IsNameForDataTableBundle(string assetBundleName)
		{
			if( string.IsNullOrEmpty(assetBundleName) )
                return false;

              return assetBundleName[0] == '1';
		}

		private static bool IsNameForShaderBundle(string assetBundleName)
		{
			if( string.IsNullOrEmpty(assetBundleName) )
                return false;

              return assetBundleName[0] == '2';
		}
		
		private static bool IsNameForBaseScriptBundle(string assetBundleName)
		{
			if( string.IsNullOrEmpty(assetBundleName) )
                return false;

              return assetBundleName[0] == 'a';
		}

	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}
	
	// Use this for initialization
	private void Start()
	{
      
	}
	
	// Update is called once per frame
	private void Update()
	{
      // After all files finish with bNeedAddScene set, this moves on to COMPLETE within the same
      // frame.
      if (Resource.useAssetBundle)
      {
         
         if (downState == DownLoadState.COMPLETE_ALL_FILES)
         {
            downState = DownLoadState.INIT_INFO_FILES;
            downState = DownLoadState.COMPLETE;
         }
      }
	}

    /// <summary>
    /// When set, WebDownloadAssets counts each pending web file as finished without fetching or
    /// saving it.
    /// </summary>
    public static bool skipAssetBundleDonwload = false;
    /// <summary>
    /// Needed whenever a download fails, since both failure paths call its
    /// ShowReachabilityRetryPanel.
    /// </summary>
    public StartupScene startupScene = null;

    /// <summary>
    /// Returns to NONE so DownloadVersionAsset can start over. Clearing the version map matters
    /// because rereading the version file uses Dictionary.Add, which throws on a repeated name. The
    /// data table bundle and md5Map are left as they are.
    /// </summary>
    public void GotoFirstSceneByNetworkError()
    {
        www = null;

        downCount = 0;
        totalDownCount = 0;
        bNeedAddScene = false;

        downState = DownLoadState.NONE;

        downloadList.Clear();
        webDownList.Clear();
        assetBundleVersionMap.Clear();

        // Unload(false) frees bundle data but keeps objects already loaded from it.
        foreach (KeyValuePair<string, AssetBundle> keys in unCompressedAssetBundleMap)
        {
            if (keys.Value != null)
            {
                keys.Value.Unload(false);
            }
        }
        unCompressedAssetBundleMap.Clear();

        if (shaderAssetBundle != null)
        {
            shaderAssetBundle.Unload(false);
            shaderAssetBundle = null;
        }
        
        if (baseScriptAssetBundle != null)
        {
            baseScriptAssetBundle.Unload(false);
            baseScriptAssetBundle = null;
        }


    }

	/// <summary>
	/// Unload(true) also destroys every object loaded from the data table bundle, so none of them
	/// may be used afterwards.
	/// </summary>
	public void UnloadAssetBundleForInitList()
	{
		if (dataTableAssetBundle != null)
		{
            dataTableAssetBundle.Unload(true);
            dataTableAssetBundle = null;
        }
	}

    /// <summary>
    /// Releases only the on-demand bundles; data table, shader and base script bundles stay loaded.
    /// </summary>
    public void UnloadAssetBundle()
    {
        foreach (KeyValuePair<string, AssetBundle> keys in unCompressedAssetBundleMap)
        {
            if (keys.Value != null)
            {
                keys.Value.Unload(false);
            }
        }
        unCompressedAssetBundleMap.Clear();

		System.GC.Collect();
    }

	/// <summary>
	/// Decides whether a file can skip the web download. Names containing Ment count as cached
	/// while the downloadAnnounceSnd preference is 0 or when the name lacks EN, so they are not
	/// fetched then. Any other file is cached only if PlayerPrefs under its file name holds the
	/// expected version and the file exists.
	/// </summary>
	private bool IsFileCached(string fileName, string filePath, string version)
	{
		if(fileName.Contains("Ment") == true)
		{
            int downloadAnnounceSnd = PlayerPrefs.GetInt("downloadAnnounceSnd", 0);
			if(downloadAnnounceSnd == 0 )
				return true;
			string lan = "EN";

			if(fileName.Contains(lan) == false)
				return true;
		}
		if( PlayerPrefs.GetString(Path.GetFileName(fileName)) == version && File.Exists(filePath) == true)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// 웹서버에서 다운로드 시작 , RAM 절약을 위해 파일을 LocalStorage에 저장까지 처리
	/// </summary>
	public void StartDownLoadAssetBundle(bool needAddScene)
	{
		downState = DownLoadState.DOWNLOADING_ALL_FILES;
		bNeedAddScene = needAddScene;
		downCount = 0;
		totalDownCount = downloadList.Count;
		webDownList.Clear();
		for (int i = 0; i < downloadList.Count; i++)
		{
			string version = string.Empty;
			string fileName = downloadList[i];
			if (this.assetBundleVersionMap.TryGetValue(fileName, out version))
			{
				// A listed name is checked in its .unity3d form, so 3_x.zip is looked for as
				// cacheDataPath/3_x.unity3d.
				string targetPath = cacheDataPath + "/" +  Path.GetFileNameWithoutExtension(fileName) + ".unity3d";
				if (IsFileCached(fileName , targetPath , version)) // 해당 번들이 다운 받아져 있을 때
				{
                    // Cached data table, shader and base script bundles still have to be opened,
                    // so they stay in the total and are loaded from disk.
                    if (fileName[0] == '1' || fileName[0] == '2' || fileName[0] == 'a')
                    {
                        StartCoroutine(LocalDownloadAsset(fileName, false));
                    }
                    else
                    {
                        // Other cached bundles need no work now because GetAssetBundle opens them
                        // later, so they leave the total.
                        totalDownCount--;
                    }
				}
				else
				{
					webDownList.Add( fileName );
				}
				version = string.Empty;
			}
			else
			{
				 Debug.Log("############# Error 1 ##############");	
			}
		}
		// Example: five entries, three cached ordinary bundles and two to fetch give a total of 2,
		// so completion waits on the web coroutine; five cached ordinary bundles give 0 and
		// complete here.
		if( totalDownCount == 0 )
		{
			 if(bNeedAddScene)
             {
                 downState = DownLoadState.COMPLETE_ALL_FILES;
						  }
             else
             {
                 downState = DownLoadState.COMPLETE;
             }
		}
		else if( webDownList.Count > 0 )
		{
			// When nothing needs fetching but the total is above 0, completion comes from the
			// LocalDownloadAsset coroutines.
			StartCoroutine( WebDownloadAssets() );
		}
	}
	
	/// <summary>
	/// Also true in COMPLETE_VERSION_FILE and COMPLETE_ALL_FILES; only NONE and COMPLETE give
	/// false.
	/// </summary>
	public bool IsDownLoading()
	{
		if (downState == DownLoadState.NONE || downState == DownLoadState.COMPLETE)
			return false;
		
		return true;
	}
	
	public bool IsCompleteDownloadVersionAsset()
	{
		return downState == DownLoadState.COMPLETE_VERSION_FILE;
	}
	
	/// <summary>
	/// Applies the same test as StartDownLoadAssetBundle without changing state; names absent from
	/// the version map are skipped and an empty list gives true.
	/// </summary>
	public bool IsAllCachedAssetBundles()
	{
		for (int i = 0; i < downloadList.Count; i++)
		{
			string version = string.Empty;
			string fileName = downloadList[i];
			if (this.assetBundleVersionMap.TryGetValue(fileName, out version))
			{
				string targetPath = cacheDataPath + "/" +  Path.GetFileNameWithoutExtension(fileName) + ".unity3d";
				if (IsFileCached(fileName , targetPath , version) == false)// 해당 번들이 다운 받아져 있지 않을 때
				{
					return false;
				}
				version = string.Empty;
			}  
		}
		
		return true;
	}
	
	public int GetTotalDownFileCount()
	{
		return totalDownCount;
	}
	
	public int GetCompleteDownFileCount()
	{
		return downCount;
	}
	
	/// <summary>
	/// Writes progress only while a request exists without error; otherwise returns false and
	/// leaves getProgress unchanged.
	/// </summary>
	public bool GetCurrentDownFileProgress(ref float getProgress)
	{
		if (www != null && www.error == null)
		{
			getProgress = www.progress;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Starts only from NONE, so repeated calls are ignored until GotoFirstSceneByNetworkError
	/// resets the state; without bundles it marks COMPLETE at once.
	/// </summary>
	public void DownloadVersionAsset()
	{
        if (!Resource.useAssetBundle)
        {
           downState = DownLoadState.COMPLETE;
           return;
        }
		if (downState != DownLoadState.NONE)
			return;
		
		downState = DownLoadState.DOWNLOADING_VERSION_FILE;
		downCount = 0;
		// The version file is the one file counted at this stage.
		totalDownCount = 1;
		bNeedAddScene = true;

		this.md5Map.Clear();

		StartCoroutine(DownloadVersionFileAndMakeDownloadList());
	}
	
	/// <summary>
	/// Acts only once the version list is ready; in any other state the call is ignored.
	/// </summary>
	public void DownloadAllAssets()
	{
       if (!Resource.useAssetBundle)
       {
         downState = DownLoadState.COMPLETE;
         return;
       }
		if (downState != DownLoadState.COMPLETE_VERSION_FILE)
			return;
		
		StartDownLoadAssetBundle( bNeedAddScene );
	} 
  
	 
	/// <summary>
	/// 다운로드가 완료된 AssetBundle을 로딩하는 함수.
	/// </summary>
	public UnityEngine.Object GetAsset(string assetBundleName, string assetName , System.Type systemTypeInstance )
	{
		// Returns null for empty names or when the bundle cannot be obtained; otherwise asks the
		// bundle for the named asset of the given type.
		if (string.IsNullOrEmpty(assetBundleName) || string.IsNullOrEmpty(assetName))
			return null;
		
		AssetBundle assetBundle = GetAssetBundle(assetBundleName);
        if (assetBundle == null)
			return null;
		
          UnityEngine.Object getObject = (assetBundle as UnityEngine.AssetBundle).Load( assetName , systemTypeInstance );
		
		return getObject;
	}
	
	/// <summary>
	/// 다운로드된 AssetBundle을 가져오는 함수
	/// </summary>
    public AssetBundle GetAssetBundle(string assetBundleName)
    {
        // Lookup order: data table field, shader field, base script field, the on-demand map, then
        // opening the file from the cache folder.
        if (string.IsNullOrEmpty(assetBundleName))
            return null;

        // The data table field is returned even when null, while shader and base script requests
        // fall through to the map and the file when their field is empty.
        if (IsNameForDataTableBundle(assetBundleName))
        {
            return dataTableAssetBundle;
        }

        if (IsNameForShaderBundle(assetBundleName) && shaderAssetBundle != null)
        {
            return shaderAssetBundle;
        }

        if (IsNameForBaseScriptBundle(assetBundleName) && baseScriptAssetBundle != null)
        {
            return baseScriptAssetBundle;
        }


        AssetBundle assetBundle = null;
        if (unCompressedAssetBundleMap.TryGetValue(assetBundleName, out assetBundle))
        {
            return assetBundle;
        }
        else
        {
            // Names without .unity3d can only come from the map; otherwise null is returned.
            if (assetBundleName.Contains(".unity3d"))
            {
                assetBundle = AssetBundle.CreateFromFile(cacheDataPath + "/" + assetBundleName);
                if (assetBundle != null)
                {
                    unCompressedAssetBundleMap.Add(assetBundleName, assetBundle);
                }
            }
        }

        return assetBundle;
    }

    /// <summary>
    /// Fetches each missing file in turn, saves it and opens data table, shader and base script
    /// bundles. On failure it shows the retry panel and ends, leaving downState at
    /// DOWNLOADING_ALL_FILES.
    /// </summary>
    private IEnumerator WebDownloadAssets()
    {
        while (!Caching.ready)
            yield return null;

        for (int i = 0; i < webDownList.Count; i++)
        {


            if (skipAssetBundleDonwload) //jump!!
            {
                downCount++;
                continue;
            }

            string version = string.Empty;
            string fileName = webDownList[i];

            if (this.assetBundleVersionMap.TryGetValue(fileName, out version))
            {
                using (www = new WWW(baseURL + fileName + GetRandomUrlString()))
                {
                    // Polls once per frame and stops early on a request error or lost
                    // connectivity, so the check below can tell failure from success.
                    while (!www.isDone)
                    {
                        if (www.error != null)
                            break;

                        if (Application.internetReachability == NetworkReachability.NotReachable)
                            break;

						yield return 0;
                    }

                    if (www.error != null || www.isDone == false || Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        Debug.Log("WWW web download Error 2 : " + baseURL + fileName + " " + www.error + " " + (Application.internetReachability == NetworkReachability.NotReachable ? "IUnreachable" : "IReachable"));
                        i--;							
						startupScene.ShowReachabilityRetryPanel();
                        www = null;
                        yield break;
                    }

                    string getFileName = Path.GetFileName(fileName);

                    // Bytes go to disk before any bundle is opened, because the shader and base
                    // script branches read the saved file, not the request.
                    SaveAssetBundle(getFileName, www.bytes);

                    // The data table bytes are hashed and compared with the expected hash; a
                    // mismatch or missing entry empties md5Map, which later makes CheckDataMD5
                    // return false.
                    if (fileName[0] == '1')
                    {
                        string getMD5 = string.Empty;
                        if (md5Map.TryGetValue(getFileName, out getMD5))
                        {
                            if (getMD5 != GetMD5Hash(www.bytes))
                            {
                                this.md5Map.Clear();
                            }
                        }
                        else
                        {
                            this.md5Map.Clear();
                        }

                        if (dataTableAssetBundle != null)
                        {
                            dataTableAssetBundle.Unload(false);
                            dataTableAssetBundle = null;
                        }
                        dataTableAssetBundle = www.assetBundle;
                    }
                    else if (fileName[0] == '2')
                    {
                        shaderAssetBundle = AssetBundle.CreateFromFile(cacheDataPath + "/" + Path.GetFileNameWithoutExtension(fileName) + ".unity3d");
                        shaderAssetBundle.LoadAll();
                    }
					else if( fileName[0] == 'a' )
					{
						baseScriptAssetBundle = AssetBundle.CreateFromFile( cacheDataPath + "/" +  Path.GetFileNameWithoutExtension(fileName) + ".unity3d" );
                        baseScriptAssetBundle.LoadAll();
					}
                    downCount++;
                }
                www = null;
                System.GC.Collect();
                // Recording the version under the file name lets IsFileCached skip this file next
                // time.
                PlayerPrefs.SetString(fileName, version);
                version = string.Empty;

            }
        } // END for (int i = 0 ; i < webDownList.Count ; i ++ )

        // Declares completion only if this coroutine finishes last; otherwise the last
        // LocalDownloadAsset does.
        if (downCount >= totalDownCount)
        {
            System.GC.Collect();
            if (bNeedAddScene)
                downState = DownLoadState.COMPLETE_ALL_FILES;
            else
                downState = DownLoadState.COMPLETE;
        }
    }
	
	/// <summary>
	/// Opens a cached core bundle from disk and counts it toward completion; a name missing from
	/// the version map only logs and is not counted.
	/// </summary>
	private IEnumerator LocalDownloadAsset(string fileName , bool addMap) // 로컬에 저장된 파일 로딩
	{
		string version = string.Empty;
        if (this.assetBundleVersionMap.TryGetValue(fileName, out version))
		{
            if (fileName[0] == '1')
            {
                WWW localWWW = null;

                // The data table is read through a file URL so its bytes can be hashed; on a read
                // error the request restarts with a suffix and polling continues.
                string downloadPath = "file:///" + cacheDataPath + "/" + fileName;
                using (localWWW = new WWW(downloadPath))
                {
                    while (!localWWW.isDone)
                    {
                        if (localWWW.error != null)
                        {
                            Debug.Log("WWW local download Error 3 : " + baseURL + fileName + " " + localWWW.error);
                            localWWW = new WWW(downloadPath + GetRandomUrlString());
                        }
			yield return 0;
                    }

                    string getMD5 = string.Empty;
                    if (md5Map.TryGetValue(fileName, out getMD5))
                    {
                        // A mismatch empties md5Map and blanks the stored version, so IsFileCached
                        // reports the file as not cached next run and it is fetched again.
                        if (getMD5 != GetMD5Hash(localWWW.bytes))
                        {
                            this.md5Map.Clear();
                            PlayerPrefs.SetString(Path.GetFileName(fileName), string.Empty);
                        }
                    }
                    else
                    {
                        this.md5Map.Clear();
                    }

                    if (dataTableAssetBundle != null)
                    {
                        dataTableAssetBundle.Unload(false);
                        dataTableAssetBundle = null;
                    }

                    dataTableAssetBundle = localWWW.assetBundle;
                }
            }
			else if (fileName[0] == '2')
			{
                shaderAssetBundle = AssetBundle.CreateFromFile(cacheDataPath + "/" + Path.GetFileNameWithoutExtension(fileName) + ".unity3d");
                shaderAssetBundle.LoadAll();
			}
			else if( fileName[0] == 'a' )
			{
				baseScriptAssetBundle = AssetBundle.CreateFromFile( cacheDataPath + "/" +  Path.GetFileNameWithoutExtension(fileName) + ".unity3d" );
                baseScriptAssetBundle.LoadAll();
			}
			downCount ++;
			version = string.Empty;
		}	
		else
		{
			Debug.Log("존재하지 않는 파일 : " + fileName);
		}
		
		if (downCount >= totalDownCount)
		{
			if(bNeedAddScene)
				downState = DownLoadState.COMPLETE_ALL_FILES;
			else
				downState = DownLoadState.COMPLETE;
		}
	}
	
	/// <summary>
	/// 웹에서 버젼파일을 다운받고 다운로드 리스트를 만든다.
	/// </summary>
	private IEnumerator DownloadVersionFileAndMakeDownloadList()
	{	
		// Fetches version.bytes, fills downloadList and both hash maps, and sets
		// COMPLETE_VERSION_FILE. The loop makes one attempt; on failure it shows the retry panel
		// and ends, leaving DOWNLOADING_VERSION_FILE until GotoFirstSceneByNetworkError resets it.
		string url = baseURL + "version.bytes";

		while (true)
		{
		    www = new WWW(url + GetRandomUrlString());

		    while (!www.isDone)
		    {
		        if (www.error != null)
		            break;

		        if (Application.internetReachability == NetworkReachability.NotReachable)
		            break;

		        yield return 0;
		    }

		    if (www.error != null || www.isDone == false || Application.internetReachability == NetworkReachability.NotReachable)
		    {
		        Debug.Log("WWW version.bytes error. " + www.error + " " + (Application.internetReachability == NetworkReachability.NotReachable ? "IUnreachable" : "IReachable"));

                startupScene.ShowReachabilityRetryPanel();
                yield break;
		    }

		    break;
		} // while(true)
		
		
		this.md5Map.Clear();
		
		MemoryStream ms = new MemoryStream(www.bytes);
		BinaryReader br = new BinaryReader(ms);
		
		// Layout: Int32 header, Int32 record count, then per record a length-prefixed name, an
		// Int32 and a length-prefixed encrypted hash; the header and per-record Int32 only advance
		// the stream.
		int versionFileVersion = br.ReadInt32();
		byte[] key = System.Text.Encoding.Default.GetBytes("REPLACE_WITH_32_BYTE_KEY_VALUE__");
		byte[] iv = System.Text.Encoding.Default.GetBytes("REPLACE_16B_IV__");
		
		int listCount = br.ReadInt32();
		for (int i = 0; i <listCount; i++)
		{
			string readFileName = br.ReadString(); //파일명
			int readFileVersion = br.ReadInt32(); //버젼
			string readMD5 = br.ReadString(); //MD5

			// The hash is stored encrypted and is decrypted with the fixed key and IV before use.
			readMD5 = PacketLib.Crypt.Decrypt(readMD5, key, iv);
			
            // Dictionary.Add throws if a name repeats, within the file or left from an earlier
            // run.
            assetBundleVersionMap.Add(readFileName, readMD5);
			downloadList.Add(readFileName);

			this.md5Map.Add(readFileName, readMD5);
				
		}
		
		if (br != null)
		{
			br.Close();
			br = null;
		}
		
		if (ms != null)
		{
			ms.Close();
			ms = null;
		}
		
		www = null;		
		
		downState = DownLoadState.COMPLETE_VERSION_FILE;
	}
	
	/// <summary>
	/// 웹에서 다운로드한 File을 LocalStorage에 저장
	/// </summary>
	private void SaveAssetBundle(string fileName , byte[] bytes) // 웹에서 다운로드한 파일을 로컬에 저장
	{
		// Null or empty data writes nothing; the cache folder is created when missing.
		if( bytes == null || bytes.Length == 0 )
			return;
		
		if( Directory.Exists(cacheDataPath) == false )
		{
			Directory.CreateDirectory(cacheDataPath);
		}
		
		string extension = Path.GetExtension(fileName);
		bool bAssetBundle = false;
		
		// A .zip named with a leading 4 or 5 is stored unchanged; other .zip files are unpacked,
		// .unity3d files stored as is, and other extensions not saved.
		if (extension == ".zip")
		{
			if (fileName[0] == '4' ||fileName[0] == '5')
				bAssetBundle = true;
		}
		
		if (extension == ".unity3d" || bAssetBundle == true )
		{
			FileStream fs = new FileStream(cacheDataPath + "/" + fileName, FileMode.Create, FileAccess.Write);
			BinaryWriter bw = new BinaryWriter(fs);
			bw.Write(bytes);
			bw.Close();
			fs.Close();
		}
		else if (extension == ".zip")
		{
			// The entry is copied in 1 MiB chunks into name-without-extension plus .unity3d, so
			// 3_x.zip becomes 3_x.unity3d.
			MemoryStream memoryStream = new MemoryStream(bytes);
			ZipInputStream zipStream = new ZipInputStream(memoryStream);
			byte[] data = new byte[1024 * 1024];

			ZipEntry theEntry = zipStream.GetNextEntry(); //zip파일 안에 파일을 읽는다. 우리는 안에 파일이 하나이므로 이렇게 한번만 호출

			var outfs = File.Create(cacheDataPath + "/" +
				Path.GetFileNameWithoutExtension(fileName) + ".unity3d");
			while (true)
			{
				int size = zipStream.Read(data, 0, data.Length);
				if (size <= 0)
				{
					break;
				}
				outfs.Write(data, 0, size);
			}
			outfs.Close();
			zipStream.Close();
			memoryStream.Close();
		}
	}
	
	/// <summary>
	/// Returns the MD5 as 32 lowercase hex characters, two per byte.
	/// </summary>
	public static string GetMD5Hash(byte[] bs)
	{		
		MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();

		bs = md5CSP.ComputeHash(bs);
		StringBuilder sb = new StringBuilder();
        foreach (byte b in bs)
        {
            sb.Append(b.ToString("x2").ToLower());
        }

		return sb.ToString();
	}
	
	/// <summary>
	/// True when no data table mismatch emptied md5Map since the version file was read; success
	/// clears the map, so a second call returns false.
	/// </summary>
	public bool CheckDataMD5()
	{
		if( md5Map.Count > 0 )
		{
			md5Map.Clear();
			
			return true;
		}

        return false;
	}
	
	public static bool enableRandomUrlString = true;
	/**
	 * 캐싱 방지를 위해 무작위 URL문자열 ? 뒤에 붙여 리턴
	 */
	public static string GetRandomUrlString()
    {   
		if( enableRandomUrlString == false )
			return string.Empty;
			
        DateTime now = DateTime.Now;
        // The parts are joined without padding, so the query changes every millisecond but split
        // values can read alike.
        string randString = string.Format("?p={0}{1}{2}{3}{4}{5}{6}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);

        return randString;
    }
}
