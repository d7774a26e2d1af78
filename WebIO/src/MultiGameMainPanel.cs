/*
 * Runs the lobby panel for multiplayer matches. It shows the ticket count and the win, draw, loss
 * and give-up records for random, friend and invite matches, and starts each kind of match through
 * MultiGameManager. Every match button first requires a positive ticket count and no remaining
 * wait until nextMinGameDate. After that it starts random matching, opens the friend list in
 * MainLobby, or opens the input popup for an invite. Success opens the spinning wait popup, and
 * failure opens a shared NormalPopup created on first use, whose status text tells which path
 * failed.
 */
using UnityEngine;
using System;

public class MultiGameMainPanel : MonoBehaviour
{

    public enum WaitPopupType
    {
        FIND_TEAM = 0,  //팀을 찾는 중
        INVITE_TEAM,    //보냈는데 수락하기 기다리는 중
        START_GAME,     //경기를 시작한다.
    }

    public MainLobby mainLobby;

    //메인 패널
    public UIButton randomMatchButton;
    public UIButton friendMatchButton;
    public UIButton inviteMatchButton;
    public UIButton closeMatchButton;
    public UILabel ticketCountLabel;
    public UILabel randomGameLabel;
    public UILabel friendGameLabel;
    public UILabel inviteGameLabel;

    //기다리는 팝업
    public GameObject waitPopupParentObj;
    public GameObject waitPopupRotateObj;
    public UILabel waitPopupLabel;

    //초대장 입력요청 팝업
    public GameObject inputPopupParentObj;
    public UIInput inputPopupInput;

    //일반 팝업
    public NormalPopup normalPopup;

    //멀티게임 소개 팝업
    public GameObject introParentObj;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (waitPopupParentObj.activeSelf)
        {
            // The cast applies to Time.time before the division, so cycle counts whole 360-second
            // spans, and subtracting them keeps the elapsed part between 0 and 360. The angle then
            // drops 300 degrees per second; at 10.5 s it is 360 - 3150 = -2790, which Euler
            // accepts as is.
            int cycle = (int)Time.time / 360;
            waitPopupRotateObj.transform.localRotation = Quaternion.Euler(0, 0, 360f - (Time.time - (cycle * 360f)) * 300f);
        }
    }

    //패널 시작
    public void OpenPanel()
    {
        gameObject.SetActive(true);

        waitPopupParentObj.SetActive(false);
        inputPopupParentObj.SetActive(false);

        //게임 소개
        int introCheck = PlayerPrefs.GetInt("$MultiGameIntro" + GameManager.Instance.myTeamName, 0);
        if (introCheck == 0)
        {
            PlayerPrefs.SetInt("$MultiGameIntro" + GameManager.Instance.myTeamName, 1);
            OpenIntroPanel();
        }

        ticketCountLabel.text = GameManager.Instance.myMultiGameTicketCount.v.ToString();
        // Win, draw and loss counts on the first line, then the give-up count in color markup on
        // the second line; all three match kinds use the same layout.
        randomGameLabel.text = string.Format("{0}승 {1}무 {2}패\n[9ddf46](기권패: {3})[-]",
                                                    GameManager.Instance.myMultiGameRandomWinCount,
                                                    GameManager.Instance.myMultiGameRandomDrawCount,
                                                    GameManager.Instance.myMultiGameRandomLoseCount,
                                                    GameManager.Instance.myMultiGameRandomGiveUpCount);
        friendGameLabel.text = string.Format("{0}승 {1}무 {2}패\n[9ddf46](기권패: {3})[-]",
                                                    GameManager.Instance.myMultiGameFriendWinCount,
                                                    GameManager.Instance.myMultiGameFriendDrawCount,
                                                    GameManager.Instance.myMultiGameFriendLoseCount,
                                                    GameManager.Instance.myMultiGameFriendGiveUpCount);
        inviteGameLabel.text = string.Format("{0}승 {1}무 {2}패\n[9ddf46](기권패: {3})[-]",
                                                    GameManager.Instance.myMultiGameInviteWinCount,
                                                    GameManager.Instance.myMultiGameInviteDrawCount,
                                                    GameManager.Instance.myMultiGameInviteLoseCount,
                                                    GameManager.Instance.myMultiGameInviteGiveUpCount);
    }

    //패널 닫기
    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    //게임 소개 팝업	
    private void OpenIntroPanel()
    {
        // Created from the prefab on first use, then reused.
        if (introParentObj == null)
        {
            //팝업 띄우기 
            GameObject obj = Resource.Load<GameObject>("Prefabs/MainLobby/MultiGameIntroPanel");
            introParentObj = Instantiate(obj) as GameObject;
            introParentObj.transform.parent = transform;
            introParentObj.transform.localPosition = new Vector3(0, 0, 0);
            introParentObj.transform.localScale = Vector3.one;
            introParentObj.transform.localRotation = Quaternion.identity;
            introParentObj.SetActive(true);

            //확인 버튼 이벤트 연결
            Transform tempTrans = introParentObj.transform.FindChild("OkButton");
            if (tempTrans != null)
            {
                UIButtonMessage uiButtonMessage = tempTrans.GetComponent<UIButtonMessage>();
                if (uiButtonMessage != null)
                {
                    // Points the OK button's message at this panel's GameObject so that the click
                    // is handled here.
                    uiButtonMessage.target = gameObject;
                }

            }
        }

        introParentObj.SetActive(true);
    }

    private void ClickIntroOkButton()
    {
        if (introParentObj != null)
        {
            introParentObj.SetActive(false);
        }
    }

    //랜덤한 상대와 경기하기
    private void ClickRandomMatchingButton()
    {
        if (GameManager.Instance.myMultiGameTicketCount.v <= 0)
        {
            OpenNormalPopup("게임을 이용하시려면 [468b0b]\"티켓\"[-]이 필요 합니다.\n티켓이 충전되면 다시 이용하시기 바랍니다.", string.Empty);
            return;
        }

        // The time left until nextMinGameDate; a positive value blocks starting a match.
        TimeSpan ts = MultiGameManager.Instance.nextMinGameDate.Subtract(GameManager.Instance.GetDateTimeNow());
        if (ts.TotalSeconds > 0)
        {
            // More than one minute is reported in whole minutes, truncated, and anything less in
            // seconds. So 90 s left shows 1 minute, and exactly 60 s shows 60 seconds.
            if (ts.TotalMinutes > 1)
            {
                OpenNormalPopup(string.Format("이전 경기가 완료처리 되지 않아 지금 경기를 시작 할 수 없습니다.\n{0}분 후 다시 시도 해 주시기 바랍니다.", (int)ts.TotalMinutes), string.Empty);
            }
            else
            {
                OpenNormalPopup(string.Format("이전 경기가 완료처리 되지 않아 지금 경기를 시작 할 수 없습니다.\n{0}초 후 다시 시도 해 주시기 바랍니다.", (int)ts.TotalSeconds), string.Empty);
            }
            return;
        }


        if (MultiGameManager.Instance.StartRandomMatching(true))
        {
            OpenWaitPopup(WaitPopupType.FIND_TEAM);
        }
        else
        {
            // Status 1 marks the random path, 2 the friend path and 3 the invite input.
            OpenNormalPopup("경기를 진행할 수 없는 상황 입니다.", "상태 : 1");
        }
    }

    //친구목록에서 선택해서 경기하기
    private void ClickFriendMatchingButton()
    {
        if (GameManager.Instance.myMultiGameTicketCount.v <= 0)
        {
            OpenNormalPopup("게임을 이용하시려면 [468b0b]\"티켓\"[-]이 필요 합니다.\n티켓이 충전되면 다시 이용하시기 바랍니다.", string.Empty);
            return;
        }

        TimeSpan ts = MultiGameManager.Instance.nextMinGameDate.Subtract(GameManager.Instance.GetDateTimeNow());
        if (ts.TotalSeconds > 0)
        {
            if (ts.TotalMinutes > 1)
            {
                OpenNormalPopup(string.Format("이전 경기가 완료처리 되지 않아 지금 경기를 시작 할 수 없습니다.\n{0}분 후 다시 시도 해 주시기 바랍니다.", (int)ts.TotalMinutes), string.Empty);
            }
            else
            {
                OpenNormalPopup(string.Format("이전 경기가 완료처리 되지 않아 지금 경기를 시작 할 수 없습니다.\n{0}초 후 다시 시도 해 주시기 바랍니다.", (int)ts.TotalSeconds), string.Empty);
            }
            return;
        }

        //친구 목록을 띄워 선택하여 경기 가능하도록 한다.
        OpenFriendListPopup();
    }

    //초대장 입력해서 경기하기(친구가 아닌경우 직접 입력해서 경기함)
    private void ClickInviteMatchingButton()
    {
        if (GameManager.Instance.myMultiGameTicketCount.v <= 0)
        {
            OpenNormalPopup("게임을 이용하시려면 [468b0b]\"티켓\"[-]이 필요 합니다.\n티켓이 충전되면 다시 이용하시기 바랍니다.", string.Empty);
            return;
        }

        TimeSpan ts = MultiGameManager.Instance.nextMinGameDate.Subtract(GameManager.Instance.GetDateTimeNow());
        if (ts.TotalSeconds > 0)
        {
            if (ts.TotalMinutes > 1)
            {
                OpenNormalPopup(string.Format("이전 경기가 완료처리 되지 않아 지금 경기를 시작 할 수 없습니다.\n{0}분 후 다시 시도 해 주시기 바랍니다.", (int)ts.TotalMinutes), string.Empty);
            }
            else
            {
                OpenNormalPopup(string.Format("이전 경기가 완료처리 되지 않아 지금 경기를 시작 할 수 없습니다.\n{0}초 후 다시 시도 해 주시기 바랍니다.", (int)ts.TotalSeconds), string.Empty);
            }
            return;
        }

        //초대장을 입력하는 팝업을 띄운다.
        OpenInputPopup();
    }

    //초대장 입력 요청을 수락한딘,
    private void ClickInputPopupOkButton()
    {
        // Empty input just closes the popup without starting anything. Otherwise the typed text
        // goes in the same argument that the friend path fills with a team name, with 2 instead of
        // 1.
        if (!string.IsNullOrEmpty(inputPopupInput.text))
        {
            if (MultiGameManager.Instance.StartInviteMatching(true, inputPopupInput.text, 2))
            {
                OpenWaitPopup(WaitPopupType.INVITE_TEAM);
            }
            else
            {
                OpenNormalPopup("경기를 진행할 수 없는 상황 입니다.", "상태 : 3");
            }
        }

        // Closes in every case, after any wait or error popup has been opened.
        inputPopupParentObj.SetActive(false);
    }

    //초대장 입력 요청을 취소한다.
    private void ClickInputPopupCancelButton()
    {
        inputPopupParentObj.SetActive(false);
    }

    //UIInput의 onSubmit 이벤트
    private void OnSubmitInputPopup(string inputString)
    {

    }

    //초대장 입력 요청 팝업을 띄운다.
    private void OpenInputPopup()
    {
        inputPopupParentObj.SetActive(true);
        inputPopupInput.text = string.Empty;
    }

    //팝업 종류에 맞게 띄운다.
    public void OpenWaitPopup(WaitPopupType popupType)
    {
        // The label is set by type, and an unknown type keeps the previous text. While this popup
        // is active, Update spins waitPopupRotateObj.
        waitPopupParentObj.SetActive(true);

        if (popupType == WaitPopupType.FIND_TEAM)
        {
            waitPopupLabel.text = "대전 상대를\n찾고 있습니다.";
        }
        else if (popupType == WaitPopupType.INVITE_TEAM)
        {
            waitPopupLabel.text = "초대 메세지를\n보내고 있습니다.";
        }
        else if (popupType == WaitPopupType.START_GAME)
        {
            waitPopupLabel.text = "[ff0000]대전 상대 발견[-]\n경기가 시작 됩니다.";
        }
    }

    //대기 팝업을 닫는다.
    public void CloseWaitPopup()
    {
        waitPopupParentObj.SetActive(false);
    }

    //일반 팝업을 알맞게 띄운다.
    private void OpenNormalPopup(string text1, string text2)
    {
        // Created once under this panel. The Ok style and callback are set only here, so later
        // calls just reopen the popup with new text.
        if (normalPopup == null)
        {
            GameObject obj = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
            obj = Instantiate(obj) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;
            obj.SetActive(true);

            normalPopup = obj.GetComponent<NormalPopup>();
            normalPopup.buttonsStyle = NormalPopup.ButtonsStyle.Ok;
            normalPopup.onClickOkButton = ClickNormalPopupOkButton;
        }

        normalPopup.OpenPopup(text1, text2);
    }

    //일반 팝업에서 확인버튼을 누른경우
    private void ClickNormalPopupOkButton(NormalPopup.Button buttonType)
    {
        // Only the Ok button closes it.
        if (buttonType == NormalPopup.Button.Ok)
        {
            normalPopup.ClosePopup();
        }
    }

    //친구 목록 팝업 띄우기
    private void OpenFriendListPopup()
    {
        mainLobby.OpenFriendCommunityPanel();
    }

    //친구와 멀티게임하기
    public void ChallengeFriendMultiGame(GameManager.MyFriendInfo friendInfo)
    {
        // A null friend does nothing.
        if (friendInfo == null) return;

        // Sends the friend's team name with value 1. This method checks neither tickets nor the
        // wait time; ClickFriendMatchingButton checks both before it opens the friend list.
        if (MultiGameManager.Instance.StartInviteMatching(true, friendInfo.teamName, 1))
        {
            OpenWaitPopup(WaitPopupType.INVITE_TEAM);
        }
        else
        {
            OpenNormalPopup("경기를 진행할 수 없는 상황 입니다.", "상태 : 2");
        }
    }
}
