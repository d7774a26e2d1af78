/*
 * Drives the friendly-match matchmaking panel as a small state machine. StartMatching shows a
 * spinner and records the real time it began, and Update fails the match after 30 real seconds.
 * SuccessMatching shows the enemy team and loads its profile picture through a callback. It then
 * starts a coroutine that, after one second, switches to a countdown. Update shows the whole
 * seconds left and starts the single-game scene when they reach zero. Each transition calls Reset
 * first, which returns the state to NONE and hides the enemy info, spinner, countdown and fail
 * popup.
 */
using UnityEngine;
using System.Collections;

public class FriendlyModePanel : MonoBehaviour
{
    /// <summary>
    /// In NONE, Update does nothing, so no timer runs between transitions.
    /// </summary>
    private enum STATE
    {
        NONE = 0,
        MATCHING = 1,
        COUNTDOWN = 2,
    }
    
    /// <summary>
    /// Both durations are compared against Time.realtimeSinceStartup, so they are not affected by
    /// Time.timeScale.
    /// </summary>
    private const float matchingWaitTotalTime = 30.0f;
    /// <summary>
    /// The first countdown frame shows floor(6 - small) = 5; e.g. after 1.2 s the label reads
    /// floor(4.8) = 4, and reaching 0 starts the game.
    /// </summary>
    private const float countdownTatalTime = 6.0f;
    
    private STATE state = STATE.NONE;
    
    // Matching Info auto
    public GameObject matchInfo;
    
    public UILabel matchInfo_myNameLabel;
    public UILabel matchInfo_myPowerLabel;
    public UITexture matchInfo_myProfileTexture;
    
    public GameObject matchInfo_enemyObj;
    public UILabel matchInfo_enemyNameLabel;
    public UILabel matchInfo_enemyPowerLabel;
    public UITexture matchInfo_enemyProfileTexture;
    
    public GameObject onMatchingObj;
    public GameObject onMatching_rotateObj;
    private float matchingStartTime = 0.0f;
    
    // Countdown
    public GameObject countdownObj;
    public UILabel countdownTxt;
    private float countdownStartTime = 0.0f;
    
    public GameObject failPopup;
    
    
    /// <summary>
    /// Reset does not hide matchInfo or clear its labels; only the sub-objects listed here are
    /// hidden.
    /// </summary>
    public void Reset()
    {
        state = STATE.NONE;
        
        matchInfo_enemyObj.SetActive(false);
        
        onMatchingObj.SetActive(false);
        countdownObj.SetActive(false);
        
        failPopup.SetActive(false);
        
        matchingStartTime = 0.0f;
        countdownStartTime = 0.0f;
    }

    void Update()
    {
        switch(state)
        {
            case STATE.MATCHING:
            {
                // The cast applies to Time.time before the division, so this counts whole
                // 360-second periods. Subtracting them keeps the angle term bounded; e.g.
                // Time.time 725.5 gives 2, then 5.5 s × 300 = 1650, so z is 360 - 1650.
                int rotateValue5 = (int)Time.time / 360;
                
                onMatching_rotateObj.transform.localRotation = Quaternion.Euler(0f, 0f, 360f - (Time.time - (rotateValue5 * 360)) * 300f);
                
                if(Time.realtimeSinceStartup - matchingStartTime >= matchingWaitTotalTime)
                {
                    // FailMatching resets the state to NONE, so the timeout fires once.
                    FailMatching();
                }
            }
            break;
            
            case STATE.COUNTDOWN:
            {
                int flooredCount = Mathf.FloorToInt(countdownTatalTime - (Time.realtimeSinceStartup - countdownStartTime));
                
                countdownTxt.text = flooredCount.ToString();
                
                if(flooredCount <= 0)
                {
                    // StartGame sets the state to NONE, so the scene load is requested only once.
                    StartGame();
                }
            }
            break;
                
            default:
            break;
        }
    }
    
    public void StartMatching()
    {
        Reset();
        
        state = STATE.MATCHING;
        
        onMatchingObj.SetActive(true);
        
        matchingStartTime = Time.realtimeSinceStartup;
        
        matchInfo_myNameLabel.text = GameManager.Instance.myTeamName;
        matchInfo_myPowerLabel.text = GameManager.Instance.GetMyTeamPower().ToString();
        matchInfo_myProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
    }
    
    public void SuccessMatching()
    {
        // Reset sets the state to NONE here, so the matching timeout stops while StartMatch waits
        // its one second.
        Reset();
        
        matchInfo_enemyObj.SetActive(true);
        
        matchInfo_enemyNameLabel.text = GameManager.Instance.enemyTeamName;
        // Replaces the label's text with the enemy team power.
        matchInfo_enemyPowerLabel.text = GameManager.Instance.GetTeamPower(
            GameManager.Instance.gamePlayEnemyTeamCardList,
                GameManager.Instance.enemyTeamFormation.v,
                GameManager.Instance.enemyTeamManagerIndex.v,
                GameManager.Instance.enemyTeamManagerActiveSkill.v,
                GameManager.Instance.enemyTeamUniformIndex.v,
                GameManager.Instance.enemyTeamShoesItemIndex.v,
                GameManager.Instance.enemyTeamMaskItemIndex.v,
                GameManager.Instance.enemyTeamMaskLevel.v,
                GameManager.Instance.enemyTeamSetDeckIndex.v,
                GameManager.Instance.enemyTeamBalance.v).ToString();
        
        // The picture arrives later through LoadProfileTexture, which may run after this panel has
        // been destroyed.
        KakaoImageManager.Instance.LoadImage(GameManager.Instance.enemyKakaoProfileImageURL, LoadProfileTexture, string.Empty, true);
        
        // The countdown state is entered only from StartMatch, after its one-second wait.
        StartCoroutine("StartMatch");
    }
    
    public IEnumerator StartMatch()
    {
        yield return new WaitForSeconds(1f);

        GameManager.Instance.ResetGameMode();
        
        state = STATE.COUNTDOWN;
        
        countdownStartTime = Time.realtimeSinceStartup;
        
        countdownObj.SetActive(true);
    }
    
    public void LoadProfileTexture(string param, Texture2D texture)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a late
        // callback does nothing.
        if(this == null) { return; }
            
        matchInfo_enemyProfileTexture.mainTexture = texture;
                
    }
    
    public void StartGame()
    {
        state = STATE.NONE;
        
        GameManager.Instance.nIsSingleLeagueEndReward = 0;
        
        // The loading panel is opened and the friendly flag and scene type are set before the
        // level load is requested.
        SceneManager.Instance.OpenGameLoadingPanel(true, transform.parent.gameObject);
        
        GameManager.Instance.friendlyModeGame = true;
        GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
        SceneManager.Instance.LoadLevel("SingleActionPlay");
    }
    
    public void FailMatching()
    {
        Reset();
        
        failPopup.SetActive(true);
        
        
    }
    
    public void Close()
    {
        gameObject.SetActive(false);
    }
    
    private void ClickMatchingFailPopupOK()
    {
        // Resetting before closing hides the fail popup, so it is not shown when the panel is
        // opened again.
        Reset();
        
        Close();
    }
}
