/*
 * Keeps one persistent SceneManager that changes scenes and owns the shared loading panels and
 * popups. LoadLevel blocks back navigation and button clicks and shows a loading panel. A
 * coroutine then unloads asset bundles, waits for downloads, runs onLeaveScene and loads the
 * scene. OnLevelWasLoaded closes the scene notice popup, may reopen it, and frees clicks four
 * frames later. Popups are made lazily from prefabs; the notice and mission popups hang under the
 * screen cover's UIAnchor, so MakeScreenCover must run before them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Returns the cached instance, or else the first SceneManager found in the scene, or else one
    /// on a new GameObject; Awake then marks that object to survive scene loads.
    /// </summary>
    static public SceneManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(SceneManager)) as SceneManager;

                if (_instance == null)
                    _instance = new GameObject("SceneManager", typeof(SceneManager)).GetComponent<SceneManager>();
            }
            
            return _instance;
        }
    }
    
    static SceneManager _instance;
    /// <summary>
    /// Static and set only in OnDestroy; nothing here resets it to false.
    /// </summary>
    public static bool destroyThis = false;
    /// <summary>
    /// Created once by MakeScreenCover and kept across scene loads; OnDestroy and
    /// GotoFirstSceneByNetworkError destroy it.
    /// </summary>
    GameObject screenCoverObj;
    public OnLeaveScene onLeaveScene;
    public BaseLoadingPanel baseLoadingPanel;
    public GameLoadingPanel gameLoadingPanel;
    public GuideLoadingPanel guideLoadingPanel;
    public GuideGameLoadingPanel guideGameLoadingPanel;
    public SceneNoticePopup sceneNoticePopup;
    public MissionCompleteNotification missionCompleteNotification;
    public NormalPopup normalPopup;
    
    Dictionary<string, Dictionary<string, bool>> sceneAssetBundleMap = new Dictionary<string, Dictionary<string, bool>>();
    Dictionary<string, Dictionary<int, KeyValuePair<string, string>>> sceneLinkPrefabMap = new Dictionary<string, Dictionary<int, KeyValuePair<string, string>>>();
    
    public delegate void OnLeaveScene();
    /// <summary>
    /// Set by LoadLevelCoroutine to the scene passed to LoadLevel, then handed to
    /// Application.LoadLevel.
    /// </summary>
    public string saveSceneName = string.Empty;
    
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Starts with no handlers, so LoadLevelCoroutine skips the call until something
        // subscribes.
        onLeaveScene = null;
    }
    
    void OnDestroy()
    {
        destroyThis = true;
        
        if (screenCoverObj != null)
            Destroy(screenCoverObj);
            
        screenCoverObj = null;
    }
    
    public void GotoFirstSceneByNetworkError()
    {
        sceneAssetBundleMap.Clear();
        sceneLinkPrefabMap.Clear();
        // Clears the maps, the saved scene name and five panel references; baseLoadingPanel and
        // normalPopup are kept.
        saveSceneName = string.Empty;
        
        gameLoadingPanel = null;
        guideLoadingPanel = null;
        guideGameLoadingPanel = null;
        sceneNoticePopup = null;
        missionCompleteNotification = null;
        
        if (screenCoverObj != null)
            Destroy(screenCoverObj);
            
        screenCoverObj = null;
    }
    
    void OnLevelWasLoaded(int level)
    {
        // Undoes the back block that LoadLevel set before the load.
        TopBarMenu.bCantBack = false;
        
        // Closes any notice still open from the previous scene before deciding whether to show it
        // here; the Startup scene never shows it.
        CloseSceneNoticePopup();
        
        if (Application.loadedLevelName != "Startup")
            OpenSceneNoticePopup();
            
        // Button clicks stay blocked until this coroutine finishes.
        StartCoroutine(WaitLevelWasLoaded());
    }
    
    public void CloseSceneNoticePopup()
    {
        if (sceneNoticePopup != null)
            sceneNoticePopup.Close();
    }
    
    public void OpenSceneNoticePopup()
    {
        // Shows only if the popup exists and the loaded scene is the configured one; the stored
        // date and count are kept per scene name.
        if (sceneNoticePopup != null && Application.loadedLevelName == GameManager.Instance.sceneNoticePopupOpenSceneName)
        {
            System.DateTime now = System.DateTime.Now;
            int lastDate = PlayerPrefs.GetInt(string.Format("$scenenoticepopupdate={0}", Application.loadedLevelName), 20140101);
            int openCount = PlayerPrefs.GetInt(string.Format("$scenenoticepopupcount={0}", Application.loadedLevelName), 0);
            // Packs the date as an int with the year first, then two digits each for month and
            // day; month 12 and day 31 give the low digits 1231.
            int nowDate = now.Year * 10000 + now.Month * 100 + now.Day;
            
            // The count is never reset. With a limit of 2 on one day: count 0 shows, 1 shows, 2
            // does not; on a later day the date differs, so it shows once more and the count
            // becomes 3.
            if (lastDate != nowDate || openCount < GameManager.Instance.sceneNoticePopupOpenDayCount)
            {
                sceneNoticePopup.Open(SceneNoticePopup.ButtonsStyle.Confirm,
                                       GameManager.Instance.sceneNoticePopupText1,
                                       GameManager.Instance.sceneNoticePopupText2,
                                       GameManager.Instance.sceneNoticePopupUrl,
                                       (SceneNoticePopup.ButtonClickAction)GameManager.Instance.sceneNoticePopupOpenType,
                                       SceneNoticePopup.ButtonClickAction.Close);
                
                
                PlayerPrefs.SetInt(string.Format("$scenenoticepopupdate={0}", Application.loadedLevelName), nowDate);
                PlayerPrefs.SetInt(string.Format("$scenenoticepopupcount={0}", Application.loadedLevelName), openCount + 1);
            }
        }            
    }
    
    IEnumerator WaitLevelWasLoaded()
    {
        // Waits four frames after the load before button clicks may go through again.
        for (int blockFrame = 4; blockFrame > 0; --blockFrame)
            yield return 0;
            
        UIButtonMessage.blockSendClickMessage = false;
    }
    
    public void LoadLevel(string sceneName)
    {
        // Steps run in this order before the coroutine: reset the top bar, block back and clicks,
        // collect garbage, show a loading panel, clear escape handlers.
        GameManager.Instance.ResetTopBarValue();
        
        TopBarMenu.bCantBack = true;
        
        UIButtonMessage.blockSendClickMessage = true;
        
        System.GC.Collect();
        
        // The base panel opens only when no game or guide loading panel is already showing.
        if (IsOpenGameLoadingPanel() == false)
            OpenBaseLoadingPanel();
            
        EscapeEventManager.Instance.Clear();
        
        StartCoroutine(LoadLevelCoroutine(sceneName));
    }
    
    IEnumerator LoadLevelCoroutine(string sceneName)
    {
        // Yields one frame, so everything below runs on a later frame than the LoadLevel call.
        yield return 0;
                
        saveSceneName = sceneName;
        
        // Unloads bundles, then polls each frame until no download is in progress, so the scene
        // does not load while one runs.
        AssetBundleManager.Instance.UnloadAssetBundle();
        
        while (AssetBundleManager.Instance.IsDownLoading())
            yield return null;
        
        //씬이 변경되기 직전에 해야할 일들을 처리한다.
        if (onLeaveScene != null)
            onLeaveScene();
            
        Application.LoadLevel(saveSceneName);
        
        // Called right after the load request, in the same frame.
        Resources.UnloadUnusedAssets();
    }
    
    public void MakeScreenCover()
    {
        // Makes at most one cover; if the prefab fails to load, screenCoverObj stays null.
        if (screenCoverObj != null)
            return;
            
        GameObject prefab = Resources.Load<GameObject>("BaseResourcesForRelease/ScreenCover/ScreenCoverCamera");
        
        if (prefab != null)
        {
            screenCoverObj = Instantiate(prefab) as GameObject;
            screenCoverObj.name = "ScreenCoverCamera";
            screenCoverObj.transform.localPosition = Vector3.zero;
            
            DontDestroyOnLoad(screenCoverObj);
        }
    }
    
    public void OpenBaseLoadingPanel()
    {        
        //이미 로딩창이 오픈되어 있으면 리턴
        if (IsOpenGameLoadingPanel() == true)
            return;
        
        // Needs a baseLoadingPanel assigned from outside; with none, nothing opens.
        if (baseLoadingPanel != null)
            baseLoadingPanel.OpenPanel();
    }
    
    public void CloseBaseLoadingPanel()
    {
        if (baseLoadingPanel != null)
            baseLoadingPanel.ClosePanel();
    }
    
    public bool IsOpenGameLoadingPanel()
    {
        // Missing panels count as closed; a true result from any of the three makes the method
        // true.
        bool bOpen = false;        
        
        if (gameLoadingPanel != null)
            bOpen = gameLoadingPanel.IsOpenPanel();
            
        // guideLoadingPanel, then the tip panel, count as open only if no panel before them is open.
        if (!bOpen && guideLoadingPanel != null)
            bOpen = guideLoadingPanel.isActive;
        if (!bOpen && guideGameLoadingPanel != null)
            bOpen = guideGameLoadingPanel.gameObject.activeSelf;
        
        
        return bOpen;
    }

    public void OpenGameLoadingPanel(bool bAutoCreate = false, GameObject parentObj = null)
    {
        CloseBaseLoadingPanel();

        // GV(105001) works as a chance: at 0.7, a roll of 0.5 opens the game loading panel and a
        // roll of 0.8 opens the guide tip panel.
        float randomvalue = Random.Range(0f, 1f);

        if (GameManager.Instance.GV(105001) > randomvalue)
        {
            // Creates a panel only when the field is empty, bAutoCreate is true and a parent is
            // given; it is placed at local z -710 under that parent.
            if (gameLoadingPanel == null && bAutoCreate == true && parentObj != null)
            {
                GameObject prefab = Resource.Load<GameObject>("Prefabs/New_GameLoadingPanel");

                if (prefab != null)
                {
                    prefab = Instantiate(prefab) as GameObject;
                    prefab.transform.parent = parentObj.transform;
                    prefab.transform.localPosition = new Vector3(0, 0, -710);
                    prefab.transform.localScale = Vector3.one;
                    prefab.transform.localRotation = Quaternion.identity;
                    
                    gameLoadingPanel = prefab.GetComponent<GameLoadingPanel>();
                }
            }
            
            if (gameLoadingPanel != null)
                gameLoadingPanel.OpenPanel();
        }
        else
        {
            if (guideGameLoadingPanel == null && bAutoCreate == true && parentObj != null)
            {
                GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/GuideGameLoadingPanel");
                if (prefab != null)
                {
                    prefab = Instantiate(prefab) as GameObject;
                    prefab.transform.parent = parentObj.transform;
                    prefab.transform.localPosition = new Vector3(0, 0, -710);
                    prefab.transform.localScale = Vector3.one;
                    prefab.transform.localRotation = Quaternion.identity;

                    guideGameLoadingPanel = prefab.GetComponent<GuideGameLoadingPanel>();
                }
            }

            // The tip panel is shown through TipActive; CloseGameLoadingPanel hides it by
            // deactivating its object, which IsOpenGameLoadingPanel checks through activeSelf.
            if (guideGameLoadingPanel != null)
                guideGameLoadingPanel.TipActive();
        }
    }
    
    public void CloseGameLoadingPanel()
    {
        if (gameLoadingPanel != null)
            gameLoadingPanel.ClosePanel();
            
        if (guideLoadingPanel != null)
            guideLoadingPanel.ClosePanel();
            
        if (guideGameLoadingPanel != null)
            guideGameLoadingPanel.gameObject.SetActive(false);
    }
    
    public bool MakeSceneNoticePopup()
    {
        // Needs MakeScreenCover to have run first, because the new popup is parented under the
        // cover's UIAnchor.
        if (sceneNoticePopup == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/SceneNoticePopup");
            if (prefab != null)
            {
                GameObject obj = Instantiate(prefab) as GameObject;
                Transform tr = obj.transform;
                tr.parent = screenCoverObj.GetComponentInChildren<UIAnchor>().transform;
                tr.localScale = Vector3.one;
                tr.localRotation = Quaternion.identity;
                tr.localPosition = Vector3.zero;
                
                sceneNoticePopup = obj.GetComponent<SceneNoticePopup>();
                // Closed at once so the popup starts hidden until OpenSceneNoticePopup opens it.
                sceneNoticePopup.Close();
            }
        }
        
        // True when a popup exists, whether made now or earlier.
        return sceneNoticePopup != null;
    }
    
    public void MakeMissionCompleteNotificationPopup()
    {
        if (missionCompleteNotification == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/MissionCompleteNotificationPanel");
            if (prefab != null)
            {
                GameObject obj = Instantiate(prefab) as GameObject;
                Transform tr = obj.transform;
                tr.parent = screenCoverObj.GetComponentInChildren<UIAnchor>().transform;
                tr.localScale = Vector3.one;
                tr.localRotation = Quaternion.identity;
                // Like the notice popup, this needs the screen cover first; it sits at local z 110
                // and is cleared so it starts empty.
                tr.localPosition = new Vector3(0f, 0f, 110f);
                
                missionCompleteNotification = obj.GetComponent<MissionCompleteNotification>();
                missionCompleteNotification.Clear();
            }
        }
    }
    
    /// <summary>
    /// Does nothing until MakeMissionCompleteNotificationPopup has made the panel.
    /// </summary>
    public void CompleteMission(GameManager.MissionTable completeMission)
    {      
        if (missionCompleteNotification != null)
            missionCompleteNotification.CompleteMission(completeMission);
    }
    
    public void CloseCompleteMissionPopup()
    {
        if (missionCompleteNotification != null)
            missionCompleteNotification.Clear();
    }
    
    
    
    public void OpenNormalConfirmCancelPopup(string text1, string text2, System.Action<NormalPopup.Button> onConfirm, System.Action<NormalPopup.Button> onCancel)
    {
        // One NormalPopup is made on first use and reused for every later call.
        if (normalPopup == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
            prefab = Instantiate(prefab) as GameObject;
            normalPopup = prefab.GetComponent<NormalPopup>();
        }
        
        GameObject obj = normalPopup.gameObject;
        // Reparented under the NGUI camera transform on every call, placed at local z -550, and
        // given that parent's layer through NGUITools.SetLayer.
        obj.transform.parent = KakaoFenreto.FindNGUICameraTransform(false);
        obj.transform.localPosition = new Vector3(0, 0, -550);
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(obj, obj.transform.parent.gameObject.layer);
        
        // Each wrapped callback closes the popup before calling the caller's action; either action
        // may be null.
        normalPopup.OpenConfirmCancelPopup(
            text1, text2,
            (btn) =>
            {
                normalPopup.ClosePopup();
                
                if (onConfirm != null)
                    onConfirm(btn);
            },
            (btn) =>
            {
                normalPopup.ClosePopup();
                
                if (onCancel != null)
                    onCancel(btn);
            });
    }
    
    public void OpenNormalOkPopup(string text1, string text2, System.Action<NormalPopup.Button> onOK)
    {
        if (normalPopup == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
            prefab = Instantiate(prefab) as GameObject;
            normalPopup = prefab.GetComponent<NormalPopup>();
        }
        
        // Same reuse and placement as the confirm-cancel popup, with one OK action that may be
        // null.
        GameObject obj = normalPopup.gameObject;
        obj.transform.parent = KakaoFenreto.FindNGUICameraTransform(false);
        obj.transform.localPosition = new Vector3(0, 0, -550);
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(obj, obj.transform.parent.gameObject.layer);
        
        normalPopup.OpenOkPopup(
            text1, text2,
            (btn) =>
            {
                normalPopup.ClosePopup();
                
                if (onOK != null)
                    onOK(btn);
            });
    }
}
