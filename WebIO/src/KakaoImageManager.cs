/*
 * Downloads profile images one request at a time and hands each caller a texture through its
 * delegate. LoadImage queues a request, and Update starts the TryLoadImage coroutine for the head
 * of the queue. The coroutine reads a cached file named from the URL's hash code, or fetches from
 * the web with up to three attempts and caches the result. It then sets loadComplete, and the next
 * Update calls LoadComplete. LoadComplete invokes the head's delegate, falling back to
 * baseProfileTexture, and removes the head. The flags, loadUrl and loadedTexture are shared
 * between Update, the coroutine and LoadComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class KakaoImageManager : MonoBehaviour {

    /// <summary>
    /// The texture passed is baseProfileTexture whenever no image was loaded.
    /// </summary>
    public delegate void LoadCompleteDelegate(string param, Texture2D texture);

    public struct LoadData {
        public string               url;
        public LoadCompleteDelegate del;
        public string               delegateParam;
        public bool                 addRandomUrl;
    }

    /// <summary>
    /// While true, Update will not start another download.
    /// </summary>
    bool                    loading = false;
    /// <summary>
    /// Set by the coroutine and consumed by the next Update, which delivers the result.
    /// </summary>
    bool					loadComplete = false;
    string                  loadUrl = string.Empty;
    public Texture2D		baseProfileTexture = null;      // NotLoaded texture
    Texture2D               loadedTexture = null;           // Loaded texture

    /// <summary>
    /// Index 0 is the request in progress; it stays in the list until LoadComplete removes it.
    /// </summary>
    List<LoadData>          loadList = new List<LoadData>();


    private static KakaoImageManager _instance = null;
    public static KakaoImageManager Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType(typeof(KakaoImageManager)) as KakaoImageManager;

                if (_instance == null) {
                    _instance   = (new GameObject ("KakaoImageManager", typeof(KakaoImageManager))).GetComponent<KakaoImageManager> ();
                }
            }

            return _instance;
        }
    }

    public static string cacheDataPath {
        get {
            return Application.persistentDataPath + "/cache";
        }
    }

    void Awake()
    {
        //	Scene이 넘어가도 지워지지 않도록
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start ()
    {
        baseProfileTexture = Resource.Load<Texture2D>("BaseResourcesForRelease/Kakao/baseprofile");
    }

    void Update()
    {
        // Completion is handled first, so the finished request's delegate runs before the next
        // request is picked in the same frame.
        if (loadComplete) {
            LoadComplete();
        }

        if (false == loading && false == loadComplete && 0 < loadList.Count) {
            loadUrl       = loadList[0].url;
            loadedTexture = null;

            // Invalid Url check
            if (string.IsNullOrEmpty(loadUrl) 
                || (loadUrl.IndexOf("http://") != 0 && loadUrl.IndexOf("https://") != 0))
            {
                // An invalid URL skips the download, so the delegate gets baseProfileTexture and
                // the head is removed at once.
                LoadComplete();
            } else {
                loading       = true;
                loadComplete  = false;
                // Started by name so that ResetAllInfo can stop it with
                // StopCoroutine("TryLoadImage").
                StartCoroutine ("TryLoadImage", loadList[0].addRandomUrl);
            }
        }
    }

    public void ClearData()
    {
        // If the list is emptied during a load, LoadComplete's count checks make the completion
        // invoke nothing.
        loadList.Clear();
    }

    public void ResetAllInfo()
    {
        StopCoroutine ("TryLoadImage");
        loading       = false;
        loadComplete  = false;
        loadedTexture = null;
        loadUrl       = string.Empty;
        ClearData();
    }

    /// <summary>
    /// Load완료되면, 마지막단계 Process -> Caller에게 Texture를 전달하는 부분
    /// </summary>
    void LoadComplete() {

        loadComplete        = false;
            
        if (0 < loadList.Count) {
            if (loadList[0].del != null) {
                loadList[0].del ( loadList[0].delegateParam, ( null == loadedTexture ) ? baseProfileTexture : loadedTexture );
            }
        }

        if (0 < loadList.Count) {
            // The head is removed only after its callback, so a LoadImage call made inside the
            // delegate still inserts behind it.
            loadList.RemoveAt(0);            
        }

        loadedTexture = null;
    }

    /// <summary>
    /// Kakao프로필이미지 다운로드. 특정url에서 이미지를 다운받는 작업.
    /// </summary>
    /// <param name="url"></param>
    /// <param name="del"></param>
    /// <param name="delParam"></param>          
    public void LoadImage(string url, LoadCompleteDelegate del, string delParam = "", bool addRandomUrl = true)
    {
        LoadData loadData;
        loadData.url            = url;
        loadData.del            = del;
        loadData.delegateParam  = delParam;
        loadData.addRandomUrl   = addRandomUrl;

        //	Url 도메인이 'graph.facebook.com'이면, 고정 urlString을 사용한다.
        if ( url != null && url.Contains( "graph.facebook" ) )
            loadData.addRandomUrl = false;

        if ( 0 < loadList.Count ) {
            // Slot 0 is kept for the request in progress. For example, with [A, B] queued, adding
            // C gives [A, C, B], so newer requests run before older waiting ones.
            loadList.Insert(1, loadData);
        } else {
            loadList.Add(loadData);
        }

    }

    /// <summary>
    /// 이미지를 Web에서 file을 다운로드하는 작업. 코루틴 함수로 다른 일을 하다가 다운로드가 되면 처리
    /// </summary>
    /// <param name="addRandomUrl"></param>
    /// <returns></returns>
    IEnumerator TryLoadImage(bool addRandomUrl)
    {
        // Url이 너무 길면, Key값으로 너무 길어서 문제가 생길수 있어서, hashString으로 변경하여 파일명으로 사용
        string hashString   = loadUrl.GetHashCode().ToString();
        // True on a cache hit, so the bytes are not saved again.
        bool   bFiledLoad   = false;

        // 특정 지역폴더에 데이터가 있는지 체크
        if( File.Exists( cacheDataPath + "/" + hashString ) ) {
            bFiledLoad  = true;
            loadUrl     = "file:///" + cacheDataPath + "/" + hashString;
            
        } else if( addRandomUrl ) {
            // A random suffix is added only for web fetches, never for cache file URLs.
            loadUrl     += AssetBundleManager.GetRandomUrlString();
        }
        
        // File이 있으면, Cache파일 Loading, 아니면 원본 웹에서 파일 로딩
        WWW     www     = null;
        int     errorCount = 0;

        // After the loop, www holds the last attempt, whether it succeeded or failed.
        while (errorCount < 3)
        {
            www     = new WWW (loadUrl);

            // Wait for download to complete
            while (!www.isDone) {
                if(www.error != null) {
                    break;
                }

                // Waits one frame between progress checks.
                yield return 0;
            }

            // Retry
            if (www.error != null || !www.isDone) {
                errorCount++;
                continue;
            }
            
            break;
        }

        if (www.error == null && www.isDone) {
            
            // Server에서 로딩해온 파일 Cache로 저장 처리
            if( !bFiledLoad ) {
                // This runs before the empty check; SaveTexture itself skips empty data.
                SaveTexture( hashString, www.bytes );
            }
            

            if (null == www.bytes || 0 == www.bytes.Length) {
                loadedTexture   = null;
            } else {
                loadedTexture   = www.texture;
            }
            
        } else {
            loadedTexture   = null;
        }

        // Both flags are read by the next Update, which then calls LoadComplete.
        loadComplete    = true;
        loading         = false;
    }

    /// <summary>
    /// KakaoImage Caching 파일 저장
    /// </summary>
    void SaveTexture(string fileName, byte[] bytes) {
        
        if (null==bytes || 0==bytes.Length)
            return;
        
        if(!Directory.Exists(cacheDataPath)) {
            Directory.CreateDirectory(cacheDataPath);
        }

        // FileMode.Create overwrites any existing file with the same hash name.
        FileStream          fileStream      = new FileStream( cacheDataPath + "/" + fileName, FileMode.Create, FileAccess.ReadWrite );
        BinaryWriter        br              = new BinaryWriter( fileStream );
        br.Write( bytes );
        br.Close();
        fileStream.Close();
    }

    /// <summary>
    /// Cache 파일 삭제시 호출
    /// </summary>
    public void AllDeleteCachFiles() {

        // 캐시 다운로드용 폴더가 있는지 우선 체크
        DirectoryInfo           strInfo     = new DirectoryInfo( cacheDataPath );
        // Only the files directly in the cache folder are deleted; the folder itself remains.
        if (strInfo.Exists) {

            // 폴더 Delete
            FileInfo[] info = strInfo.GetFiles("*.*");
            foreach( FileInfo infoIndex in info ) {
                File.Delete( cacheDataPath + "/" + infoIndex.Name );
            }
        }
    }
}
