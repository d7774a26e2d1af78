/*
 * Runs a daily master-card draw popup. SetInfo stores the server state: OpenState, the number of
 * draws used, the drawn player code and whether the last open was today. Open asks the server for
 * fresh info, and InfoResult picks a screen: state 1 shows the start screen with a finger hint,
 * and state 2 shows the drawn card with recruit and give-up buttons. Pressing start sends an open
 * request. GetMasterResult then builds the card and runs a two-stage effect through chained
 * coroutines before the choice buttons appear. Recruit sends choose request 0, give-up sends
 * choose request 1, and each closes the popup on success.
 */
using UnityEngine;
using System.Collections;

public class GetSpecialDayMasterCardPopup : MonoBehaviour {
    public UILabel GetTodayPackEffectExit_Label;
    public UIPanel GetTodayPackEffect_Panel;
    public GameObject ScoutButtonParent;
    public GameObject GetTodayPackEffectExitButtonParent;
    public UIButton Start_Button;
    public UIButton Scout_Button;
    public UIPanel LeftMessage_Panel;
    public UIPanel RightMessage_Panel;
    public UILabel GetTodaypackEffectExplain_Label;
    public UIPanel Finger_Panel;
    public UILabel ScoutButton_Label;
    public UILabel RemainCount_Label;

    private GameObject Today_MasterCard_RoulettePanel_EF = null;
    private Animator Today_MasterCard_RoulettePanel_EF_Anim = null;
    private GameObject Finger_Ani = null;
    private GameObject ClickPoint = null;
    private Animator Finger_Ani_Anim = null;
    /// <summary>
    /// Card view created lazily by LoadResultCard as a child of this popup and reused on later
    /// opens.
    /// </summary>
    private CardBase ResultCard;
    /// <summary>
    /// Server draw state as this class uses it: 0 makes InfoResult close the popup, 1 leads to the
    /// start screen, and 2 leads to the drawn-card screen. It stays -1 until SetInfo runs.
    /// </summary>
    public int OpenState = -1;
    /// <summary>
    /// Draws used out of five. A value of 4 selects the last-day explanation, and 5 switches to the
    /// confirm-only layout.
    /// </summary>
    private int OpenChanceCount;
    private int OpenPlayerCode;
    /// <summary>
    /// True when the last open date falls on the current local calendar day; set by SetInfo.
    /// </summary>
    private bool isToday;
	// Use this for initialization
	void Start () {
	    
	}

	// Update is called once per frame
	void Update () {
	    
	}
    /// <summary>
    /// In state 1 with a draw already made today, Open refuses with a notice before sending any
    /// request. Otherwise it disables the lobby button while the info request is in flight, and
    /// InfoResult enables it again.
    /// </summary>
    public void Open()
    {
        GetTodayPackEffect_Panel.gameObject.SetActive(false);
        if (OpenState == 1 && isToday)
        {
            GameManager.Instance.mainLobby.OpenNormalPopup("오늘은 이미 마스터 뽑기를 진행 하셨습니다.\n내일 다시 이용해 주세요", NormalPopup.ButtonsStyle.Ok);
            gameObject.SetActive(false);
            return;
        }
        if(GameManager.Instance.mainLobby.GetTodayMaster_Button != null)
        {
            GameManager.Instance.mainLobby.GetTodayMaster_Button.isEnabled = false;
        }
        NetManager.Instance.TodaySpecialInfoRequest(InfoResult);
    }
    /// <summary>
    /// Re-enables the lobby button first, even on failure. Only states 1 and 2 reach the final
    /// SetActive(true). State 0, a draw already made today and a failed request all return with the
    /// popup hidden.
    /// </summary>
    void InfoResult(bool bSuccess, int resultValue)
    {
        GameManager.Instance.mainLobby.GetTodayMaster_Button.isEnabled = true;
        if (bSuccess)
        {
            if (OpenState == 0)
            {
                gameObject.SetActive(false);
                return;
            }
            else if(OpenState == 1)
            { 
                if (isToday)
                {
                    GameManager.Instance.mainLobby.OpenNormalPopup("오늘은 이미 마스터 뽑기를 진행 하셨습니다.\n내일 다시 이용해 주세요", NormalPopup.ButtonsStyle.Ok);
                    gameObject.SetActive(false);
                    return;
                }
                FirstOpen();
            }
            else if(OpenState == 2)
            {
                FirstOpenSecondStep();
            }
            
        }
        else
        {
            // On failure the popup is kept closed.
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
    }
    void UpdateRemainCountLabel()
    {
        // Shows 5 minus the draws used, so OpenChanceCount 2 shows 3 remaining redraws. The
        // bracketed hex codes are NGUI colour markup, and [-] ends each colour.
        RemainCount_Label.text = "[03ffff]마스터 재뽑기 남은 횟수:[-][f6ff00]" + (5 - OpenChanceCount).ToString() + "[-][03ffff]회[-]";
    }
    /// <summary>
    /// Open and InfoResult branch on the values stored here, so these values need to be set before
    /// the popup is opened.
    /// </summary>
    public void SetInfo(int openState, int openChanceCount, int openPlayerCode, System.DateTime LastOpenDate)
    {
        this.OpenState = openState;
        this.OpenChanceCount = openChanceCount;
        this.OpenPlayerCode = openPlayerCode;
        // Compares the short date strings of local now and LastOpenDate. Two times on the same
        // calendar day match whatever their hour.
        if (System.DateTime.Now.ToShortDateString().CompareTo(LastOpenDate.ToShortDateString()) == 0)
        {
            isToday = true;
        }
        else
        {
            isToday = false;
        }
        
        UpdateRemainCountLabel();
        //처음 접속일시 오픈된 카드가 있고, LastOpenDate가 오늘이 아니면 화면 상단의 버튼에 New 말풍선 붙이기
        if(openState == 1 && isToday == false)
        {
            GameManager.Instance.mainLobby.AttachNewMarkGetTodayMasterButton();
        }
    }
    /// <summary>
    /// Builds the start screen: the start button and a centred exit button, any earlier result card
    /// hidden, the side message panels hidden, and the finger hint loaded and playing. At
    /// OpenChanceCount 4 the explanation switches to the last-day text.
    /// </summary>
    void FirstOpen()
    {
        Start_Button.gameObject.SetActive(true);
        GetTodayPackEffectExitButtonParent.gameObject.SetActive(true);
        GetTodayPackEffectExitButtonParent.transform.localPosition = new Vector3(0f, -294f, 0f);
        Scout_Button.gameObject.SetActive(false);
        GetTodayPackEffect_Panel.gameObject.SetActive(true);

        if (ResultCard != null)
        {
            ResultCard.gameObject.SetActive(false);
        }
        GetTodayPackEffectExit_Label.text = "나가기";
        if(OpenChanceCount == 4)
        {
            GetTodaypackEffectExplain_Label.text = "오늘은 뽑기 마지막 날, 꼭 원하는 선수를 영입하시길!";
        }
        else
        {
            GetTodaypackEffectExplain_Label.text = "[ffffff]5일 동안 하루에 한번! 위시 마스터를 뽑을 기회를 드립니다[-].\n[fff000]오늘뽑은 선수가 맘에 들지 않는다면 과감하게 포기하고 내일의 기회를 노리세요![-]";
        }
        LeftMessage_Panel.gameObject.SetActive(false);
        RightMessage_Panel.gameObject.SetActive(false);

        LoadPrefab();      
    }
    /// <summary>
    /// Builds the drawn-card screen for state 2 without running the draw effect. It fills the card
    /// from OpenPlayerCode and lays out the buttons as WaitEffect1 does. At count 5 the scout
    /// button sits alone in the centre as a confirm button. Otherwise the scout button sits left at
    /// x -83 and the exit button, relabelled as give-up, sits right at x 88.
    /// </summary>
    void FirstOpenSecondStep()
    {
        LoadResultCard();
        GetTodayPackEffect_Panel.gameObject.SetActive(true);
        Start_Button.gameObject.SetActive(false);
        Scout_Button.gameObject.SetActive(true);
        if (ResultCard != null)
        {
            ResultCard.MakePlayerCard(OpenPlayerCode, 1, 2, (int)GameManager.Instance.myTeamUniformIndex, false, 0f, 0);
            ResultCard.gameObject.SetActive(true);
        }
        
        if (OpenChanceCount == 5)
        {
            ScoutButtonParent.transform.localPosition = new Vector3(0f, -294f, 0f);
            Scout_Button.gameObject.SetActive(true);
            ScoutButton_Label.text = "확인";
            GetTodayPackEffectExitButtonParent.gameObject.SetActive(false);
            GetTodaypackEffectExplain_Label.text = "축하드립니다~ 해당 선수가 지급되었습니다.";
        }
        else
        {
            ScoutButtonParent.transform.localPosition = new Vector3(-83f, -294f, 0f);
            Scout_Button.gameObject.SetActive(true);
            ScoutButton_Label.text = "선수영입";
            GetTodayPackEffectExitButtonParent.gameObject.SetActive(true);
            GetTodayPackEffectExitButtonParent.transform.localPosition = new Vector3(88f, -294f, 0f);
            GetTodayPackEffectExit_Label.text = "포기하기";
            GetTodaypackEffectExplain_Label.text = "[ffffff]오늘의 마스터 카드를 뽑으셨습니다!\n해당 선수를 영입하시겠습니까?[-]";
        }
    }

    /// <summary>
    /// Creates the finger and click-point hint objects once under Finger_Panel and caches them.
    /// Later calls only reactivate them and replay their animations. The finger is driven by an
    /// Animator, and the click point by the legacy Animation component with a queued clip.
    /// </summary>
    void LoadPrefab()
    {
        if (Finger_Ani == null)
        {
            GameObject tempPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Finger_Ani");
            if (tempPrefab != null)
            {
                Finger_Ani = Object.Instantiate(tempPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                Finger_Ani.name = "Finger_Ani";
                Finger_Ani.transform.parent = Finger_Panel.transform;
                Finger_Ani.transform.localPosition = new Vector3(37f, -5f, 0f);
                Finger_Ani.transform.localRotation = Quaternion.Euler(0f, 0f, 45f);
                Finger_Ani.transform.localScale = Vector3.one;
            }
        }

        if (Finger_Ani != null)
        {
            Finger_Ani.gameObject.SetActive(true);
        }

        if (Finger_Ani_Anim == null)
        {
            Finger_Ani_Anim = Finger_Ani.GetComponent<Animator>();
        }
        if (Finger_Ani_Anim != null)
        {
            Finger_Ani_Anim.Play("Finger_Ani_click");
        }

        if (ClickPoint == null)
        {
            GameObject tempPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/ClickPoint");
            if (tempPrefab != null)
            {
                ClickPoint = Object.Instantiate(tempPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                ClickPoint.name = "ClickPoint";
                ClickPoint.transform.parent = Finger_Panel.transform;
                ClickPoint.transform.localPosition = new Vector3(0f, 31f, 50f);
                ClickPoint.transform.localScale = new Vector3(749f, 749f, 1f);
                ClickPoint.transform.localRotation = Quaternion.identity;
            }
        }
        if (ClickPoint != null)
        {
            ClickPoint.gameObject.SetActive(true);
        }
        Animation clickPoint_ani = ClickPoint.GetComponent<Animation>();
        if (clickPoint_ani != null)
        {
            clickPoint_ani.PlayQueued("ClickPoint");
        }
    }

    /// <summary>
    /// Creates the roulette effect once as a child of this popup and leaves it inactive with its
    /// Animator playback stopped. EffectStart activates it and plays its looping clip right after
    /// this call.
    /// </summary>
    void LoadEffectPrefab()
    {
        if (Today_MasterCard_RoulettePanel_EF == null)
        {
            GameObject tempPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Today_MasterCard_RoulettePanel_EF");
            if (tempPrefab != null)
            {
                Today_MasterCard_RoulettePanel_EF = Object.Instantiate(tempPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                Today_MasterCard_RoulettePanel_EF.name = tempPrefab.name;
                Today_MasterCard_RoulettePanel_EF.transform.parent = gameObject.transform;
                Today_MasterCard_RoulettePanel_EF.transform.localPosition = new Vector3(0f, 0f, 0f);
                Today_MasterCard_RoulettePanel_EF.transform.localScale = Vector3.one;
                Today_MasterCard_RoulettePanel_EF.transform.localRotation = Quaternion.identity;
            }
        }

        if (Today_MasterCard_RoulettePanel_EF != null)
        {
            Today_MasterCard_RoulettePanel_EF.SetActive(false);
        }

        if (Today_MasterCard_RoulettePanel_EF_Anim == null)
        {
            Today_MasterCard_RoulettePanel_EF_Anim = Today_MasterCard_RoulettePanel_EF.GetComponent<Animator>();
        }
        if (Today_MasterCard_RoulettePanel_EF_Anim != null)
        {
            Today_MasterCard_RoulettePanel_EF_Anim.StopPlayback();
        }
    }

    /// <summary>
    /// Instantiates the card prefab once, raised 25 units and scaled to 0.75, then hides it on
    /// every call. The card stays hidden until a caller fills and shows it.
    /// </summary>
    void LoadResultCard()
    {
        if (ResultCard == null)
        {
            GameObject cardObj = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            cardObj = Instantiate(cardObj) as GameObject;
            ResultCard = cardObj.GetComponent<CardBase>();

            ResultCard.transform.parent = transform;
            ResultCard.transform.localPosition = new Vector3(0, 25f, 0);
            ResultCard.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
            ResultCard.transform.localRotation = Quaternion.identity;
        }
        ResultCard.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the start button and the hint so a second press can't send a second open request while
    /// one is pending. The card object is created before the reply, so GetMasterResult can fill it.
    /// </summary>
    void StartButtonDown()
    {
        Start_Button.gameObject.SetActive(false);
        Finger_Panel.gameObject.SetActive(false);
        LoadResultCard();
        SceneManager.Instance.OpenBaseLoadingPanel();
        NetManager.Instance.TodaySpecialOpenRequest(GetMasterResult);   
    }
    /// <summary>
    /// On success the card is built but kept hidden until WaitEffect0 reveals it partway through
    /// the effect, and the New mark and the loading panel are removed. On failure the start button
    /// and hint return so the user can try again.
    /// </summary>
    void GetMasterResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            if (ResultCard != null)
            {
                ResultCard.MakePlayerCard(OpenPlayerCode, 1, 2, (int)GameManager.Instance.myTeamUniformIndex, false, 0f, 0);
                ResultCard.gameObject.SetActive(false);
            }

            EffectStart();
            GameManager.Instance.mainLobby.DetachNewMarkGetTodayMasterButton();
            SceneManager.Instance.CloseBaseLoadingPanel();
        }
        else
        {
            SceneManager.Instance.CloseBaseLoadingPanel();
            Start_Button.gameObject.SetActive(true);
            Finger_Panel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// At count 5 no request is sent: the popup shows the recruit notice, hides the lobby draw
    /// button and closes. Otherwise it sends choose request 0 behind the loading panel.
    /// </summary>
    void ScoutButtonDown()
    {
        if (OpenChanceCount == 5)
        {
            GameManager.Instance.mainLobby.OpenNormalPopup("선수를 영입했습니다. 우편함을 확인해주세요.", NormalPopup.ButtonsStyle.Ok);
            GameManager.Instance.mainLobby.GetTodayMaster_Button.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
        else
        {
            SceneManager.Instance.OpenBaseLoadingPanel();
            NetManager.Instance.TodaySpecialChooseRequest(ScoutResult, 0);
        }
    }
    /// <summary>
    /// Success shows the notice, hides the lobby draw button and closes. On failure only the
    /// loading panel closes, so the popup and its buttons remain for another try.
    /// </summary>
    void ScoutResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            GameManager.Instance.mainLobby.OpenNormalPopup("선수를 영입했습니다. 우편함을 확인해주세요.", NormalPopup.ButtonsStyle.Ok);
            GameManager.Instance.mainLobby.GetTodayMaster_Button.gameObject.SetActive(false);
            gameObject.SetActive(false);
            SceneManager.Instance.CloseBaseLoadingPanel();
        }
        else
        {
            SceneManager.Instance.CloseBaseLoadingPanel();
        }
    }

    /// <summary>
    /// In state 1 this button only closes the popup. In any other state it is the give-up action:
    /// it sends choose request 1 and closes once the reply succeeds.
    /// </summary>
    void GetTodayPackEffectExitButtonDown()
    {
        if(OpenState == 1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            SceneManager.Instance.OpenBaseLoadingPanel();
            NetManager.Instance.TodaySpecialChooseRequest(AbandonResult, 1);
        }
    }
    void AbandonResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            gameObject.SetActive(false);
            SceneManager.Instance.CloseBaseLoadingPanel();
        }
        else
        {
            SceneManager.Instance.CloseBaseLoadingPanel();
        }
    }

    /// <summary>
    /// Hides the start and exit buttons so nothing can be pressed during the effect, then plays the
    /// looping roulette. WaitEffect0 and WaitEffect1 chain the pick stage and the final layout,
    /// about 2.5 seconds in all. Deactivating the popup during the waits stops these coroutines.
    /// </summary>
    void EffectStart()
    {
        Start_Button.gameObject.SetActive(false);
        GetTodayPackEffectExitButtonParent.gameObject.SetActive(false);

        LoadEffectPrefab();

        Today_MasterCard_RoulettePanel_EF.gameObject.SetActive(true);
        Today_MasterCard_RoulettePanel_EF_Anim.Play("Today_MasterCard_RoulettePanel_EF_Looping");
        StartCoroutine(WaitEffect0());
    }

    /// <summary>
    /// After 1.5 seconds, switches the roulette to its pick clip and reveals the card built in
    /// GetMasterResult.
    /// </summary>
    IEnumerator WaitEffect0()
    {
        yield return new WaitForSeconds(1.5f);
        Today_MasterCard_RoulettePanel_EF_Anim.StopPlayback();
        Today_MasterCard_RoulettePanel_EF_Anim.Play("Today_MasterCard_RoulettePanel_EF_Pick");
        ResultCard.gameObject.SetActive(true);  
        StartCoroutine(WaitEffect1());
    }

    /// <summary>
    /// After another second, hides the effect and lays out the final buttons as FirstOpenSecondStep
    /// does. The non-final case differs in two ways: it restores the five-day explanation text and
    /// shows both side message panels.
    /// </summary>
    IEnumerator WaitEffect1()
    {
        yield return new WaitForSeconds(1f);
        Today_MasterCard_RoulettePanel_EF.gameObject.SetActive(false);
        if(OpenChanceCount == 5)
        {
            ScoutButtonParent.transform.localPosition = new Vector3(0f, -294f, 0f);
            Scout_Button.gameObject.SetActive(true);
            ScoutButton_Label.text = "확인";
            GetTodayPackEffectExitButtonParent.gameObject.SetActive(false);
            GetTodaypackEffectExplain_Label.text = "축하드립니다~ 해당 선수가 지급되었습니다.";
        }
        else
        {
            ScoutButtonParent.transform.localPosition = new Vector3(-83f, -294f, 0f);
            Scout_Button.gameObject.SetActive(true);
            ScoutButton_Label.text = "선수영입";
            GetTodayPackEffectExitButtonParent.gameObject.SetActive(true);
            GetTodayPackEffectExitButtonParent.transform.localPosition = new Vector3(88f, -294f, 0f);
            GetTodayPackEffectExit_Label.text = "포기하기";
            GetTodaypackEffectExplain_Label.text = "[ffffff]5일 동안 하루에 한번! 위시 마스터를 뽑을 기회를 드립니다[-].\n[fff000]오늘뽑은 선수가 맘에 들지 않는다면 과감하게 포기하고 내일의 기회를 노리세요![-]";
            LeftMessage_Panel.gameObject.SetActive(true);
            RightMessage_Panel.gameObject.SetActive(true);


        }
    }
}
