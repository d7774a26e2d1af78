/*
 * Lets the player choose between the battle league and the supercup. Open greys or enables each
 * mode's button from GameManager's unlock flags. It attaches a lock widget to a locked supercup,
 * shows a "new" effect until a per-team PlayerPrefs key is set, and shows deadline effects when a
 * league's next date is near. Start wires both buttons by method name, and a click reports the
 * chosen mode through onClickEnterButton. When a tutorial scene ends, the panel refreshes the
 * supercup lock and may start the next mode-opening tutorial. Cut 4 of that tutorial opens a
 * reward card popup, and the chosen card is sent to the server before the tutorial advances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleLeagueModeSelectPanel : MonoBehaviour {

	/// <summary>
	/// Receives the mode whose enter button was clicked.
	/// </summary>
	public delegate void ClickEnterButton(E_MODETYPE modeType);

	/// <summary>
	/// battle is an alias of original, so both names are the value 0 and compare equal.
	/// </summary>
	public enum E_MODETYPE
	{
		original		= 0,
		battle			= original,		// 배틀 리그 (MainLobby)
		supercup		= 1,
	}

	public ClickEnterButton onClickEnterButton;
	public UIButton battleEnterBtn;
	public UIButton supercupEnterBtn;

	public UISprite deadLineBG1;
	public UISprite deadLineBG3;
	
	public UISprite battleLeagueBgSprite;
	public UISprite battleLeagueLockSprite;

	public UISprite supercupBgSprite;
	public UISprite supercupLockSprite;
	public GameObject battleLeagueBalloonObj;
	public GameObject supercupBalloonObj;
	
	/// <summary>
	/// Effect instances are created on first use and then reused.
	/// </summary>
	private GameObject DeadLineEffect1;
	private GameObject DeadLineEffect2;
	private GameObject DeadLineEffect3;
	
	private GameObject NewEffect1;
	private GameObject NewEffect2;

	/// <summary>
	/// Created at most once, while the supercup is locked.
	/// </summary>
	private ModeLock supercupLock;
	private TutorialPlayerRewardPopup tutorialRewardSelectPopup;
	
	public void Open()
	{
		gameObject.SetActive(true);

		Color disableTextColor2 = new Color(.4f, .4f, .4f);
		Color normalTextColor2 = Color.white;
		GameManager gameManager = GameManager.Instance;
		
		// battle
		bool isUnlocked				= gameManager.isBattleLeagueUnlocked;
		battleLeagueBgSprite.color	= isUnlocked ? normalTextColor2 : disableTextColor2;
		battleLeagueLockSprite.enabled = !isUnlocked;
		battleEnterBtn.isEnabled	= isUnlocked;
		
		// supercup
		isUnlocked				= gameManager.isSupercupUnlocked;
		supercupBgSprite.color	= isUnlocked ? normalTextColor2 : disableTextColor2;
		supercupLockSprite.enabled = !isUnlocked;
		supercupEnterBtn.isEnabled = isUnlocked;
		
		if (isUnlocked == false)
		{
			// The lock sits 50 units above the supercup button, needs GOLDENGOAL_BATTLE, and keeps
			// its balloon shown.
			if (supercupLock == null)
			{
				supercupLock = GameUtils.CreateModeLock(supercupEnterBtn.transform.parent, "SupercupLock");
				supercupLock.transform.localPosition = new Vector3(0f, 50f, -5);
				supercupLock.lockType = ModeLock.LockType.SubMode;
				supercupLock.SetUnlockRequiremnet(ModeLock.Requirement.GOLDENGOAL_BATTLE);
				supercupLock.SetCollider(new Vector3(0f, -75f), new Vector3(162f, 169f));
				supercupLock.autoHideBalloon = false;
			}
		}
		else
		{	
			string isRead  = string.Format("#{0}?supercupintro", gameManager.myTeamName);
			
			// GetInt returns 0 for a missing key, so the "new" effect keeps showing until a
			// nonzero value is stored under "#<team>?supercupintro".
			if (PlayerPrefs.GetInt(isRead) == 0)
			{
				ShowNewEffect(E_MODETYPE.supercup);
			}
		}

		CheckDeadLineEffect();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Coroutine to run with StartCoroutine. modeType 1 is the battle league and 2 the supercup,
	/// unlike E_MODETYPE's 0 and 1, and any other value ends at once. The button is greyed and
	/// disabled during the 1.7 s effect, re-enabled, and the effect is destroyed 0.3 s later.
	/// </summary>
	public IEnumerator PlayUnlockEffect(int modeType)
	{
		Transform effectParent = null;
		Color32 lockedWidgetColor = new Color32(100, 100, 100, 255);
		
		if (modeType == 1)
		{
			battleLeagueBgSprite.color = lockedWidgetColor;
			battleEnterBtn.isEnabled = false;
			effectParent = battleEnterBtn.transform.parent;
		}
		else if (modeType == 2)
		{
			supercupBgSprite.color = lockedWidgetColor;
			supercupEnterBtn.isEnabled = false;
			effectParent = supercupEnterBtn.transform.parent;
		}
		
		if (effectParent == null)
		{
			yield break;
		}
		
		Animator effectAnimator = GameUtils.AddUnlockEffect(effectParent);
		effectAnimator.transform.localScale = new Vector3(1.5f, 1.5f, 1);
		
		yield return new WaitForSeconds(1.7f); // wait for unlock effect play
		
		if (modeType == 1)
		{
			battleLeagueBgSprite.color = Color.white;
			battleEnterBtn.isEnabled = true;
		}
		else if (modeType == 2)
		{
			supercupBgSprite.color = Color.white;
			supercupEnterBtn.isEnabled = true;
		}
		
		yield return new WaitForSeconds(0.3f); // wait for lock widget fade out
		
		GameObject.Destroy(effectAnimator.gameObject);
	}

	void Awake()
	{
		GameManager gameManager = GameManager.Instance;
		// Balloons are set once here, so unlocking a mode later does not hide them until the panel
		// wakes again.
		bool showBalloon = gameManager.configShowTutorial == false;
		
		battleLeagueBalloonObj.SetActive(showBalloon && gameManager.isBattleLeagueUnlocked == false);
		supercupBalloonObj.SetActive(showBalloon && gameManager.isSupercupUnlocked == false);
	}

	void Start () {
		SetupButtonTartgetFuntion();
	}

	private void CheckModeOpenAndTutorial() 
	{
		// CheckModeOpen returns false in every case, so CheckTutorials always runs here.
		bool done = CheckModeOpen();

		if (done == false)
		{
			done = CheckTutorials();
		}
	}

	private void SetupButtonTartgetFuntion()
	{
		UIButtonMessage btnMsg;
		
		// Each button's UIButtonMessage calls this object's method by name, so renaming the Click
		// methods breaks the buttons.
		btnMsg = battleEnterBtn.GetComponent<UIButtonMessage>();
		btnMsg.target = gameObject;
		btnMsg.functionName = "ClickBattleLeagueButton";

		btnMsg = supercupEnterBtn.GetComponent<UIButtonMessage>();
		btnMsg.target = gameObject;
		btnMsg.functionName = "ClickSupercupButton";
	}
	
	private void ClickBattleLeagueButton()
	{
		if (onClickEnterButton != null)
		{
			onClickEnterButton(E_MODETYPE.original);
		}
	}

	private void ClickSupercupButton()
	{
		if (onClickEnterButton != null)
		{
			onClickEnterButton(E_MODETYPE.supercup);
		}
	}
	
	private bool CheckModeOpen() {
		GameManager gameManager = GameManager.Instance;
		string storeMyTeamName = gameManager.myTeamName;
		
		// An unlocked supercup ends enabled whatever the supercupOpen key holds.
		if (gameManager.isSupercupUnlocked == true)
		{
			supercupBgSprite.color = Color.white;
			supercupLockSprite.enabled = false;

			string modeOpenStr = string.Format("#{0}?supercupOpen", storeMyTeamName);
			
			if (PlayerPrefs.GetInt(modeOpenStr) == 0)
			{
				supercupEnterBtn.isEnabled = true;
			}
			else 
			{
				supercupEnterBtn.isEnabled = true;
			}
		}
		else
		{
			supercupBgSprite.color = new Color32(100, 100, 100, 255);
			supercupLockSprite.enabled = true;
			supercupEnterBtn.isEnabled = false;
		}

		return false;
	}
	
	private bool CheckTutorials()
	{
		TutorialManager tutorialMgr = TutorialManager.Instance;
		Tutorial.Category startScenNo = Tutorial.Category.UNKNOWN;
		
		// The battle tutorial takes priority; a scene starts only when no tutorial is running, and
		// true is returned when one started.
		if (tutorialMgr.isLaunchable(Tutorial.Category.OPEN_BATTLE))
		{
			startScenNo = Tutorial.Category.OPEN_BATTLE;
		}
		else if (tutorialMgr.isLaunchable(Tutorial.Category.OPEN_SUPERCUP))
		{
			startScenNo = Tutorial.Category.OPEN_SUPERCUP;
		}
		
		if (tutorialMgr.isRunning() == false && startScenNo != Tutorial.Category.UNKNOWN)
		{
			// Old receivers are cleared before this panel's end and cut callbacks are hooked.
			tutorialMgr.ClearReceiver();
			tutorialMgr.onEndScene = OnEndTutorial;
			tutorialMgr.afterEnterCut = OnEnterTutorialCut;
			tutorialMgr.StartScene(startScenNo, 1, 0);
			return true;
		}

		return false;
	}

	private void OnEnterTutorialCut(int sceneNo, int cutNo)
	{
		Tutorial.Category openCategory = Tutorial.Instance.category;
		
		if (openCategory == Tutorial.Category.OPEN_BATTLE || openCategory == Tutorial.Category.OPEN_SUPERCUP)
		{
			// In either mode-opening tutorial, cut 4 opens the reward card popup.
			if (cutNo == 4)
			{
				OpenTutorialRewardSelectPopup();
			}
		}
	}
	
	private void OnEndTutorial(int sceneNo)
	{
		CheckModeOpenAndTutorial();
	}

	//modeSelect deadline-effect-hide
	void CheckDeadLineEffect()
	{
		bool battleAllianceFlag = false;
		bool battleLeagueAllianceFlag = false;
		bool supercupFlag = false;
		
		// All deadline checks need at least 3 single league games.
		if(GameManager.Instance.myTotalSingleLeagueGameCount.v >= 3)
		{
			DateTime nowTime = GameManager.Instance.GetDateTimeNow();

			TimeSpan targetTime = GameManager.Instance.myFriendBattleLeagueNextDate - nowTime;
			
			// Days == 0 with Hours < 6 is true for under 6 hours left, and also for a date passed
			// by less than a day, since Hours is then negative.
			if(targetTime.Days == 0 && targetTime.Hours < 6)
			{
				battleAllianceFlag = true;
			}
			
			if(GameManager.Instance.myTotalBattleLeagueGameCount.v >= 3) // UI에 뜨는 숫자보다 시간을 10분 뒤로 당겨서 표시한다.
			{
				// A raw 6 h 5 min left becomes 5 h 55 min here, so the supercup deadline flag is
				// set.
				targetTime -= TimeSpan.FromMinutes(10);
				
				if(targetTime.Days == 0 && targetTime.Hours < 6)
				{
					supercupFlag = true;
				}
			}
			
			targetTime = GameManager.Instance.myGroupBattleLeagueNextDate - nowTime;

			if(targetTime.Days == 0 && targetTime.Hours < 6)
			{
				battleLeagueAllianceFlag = true;
			}
		}
		
		// Either battle league date near its deadline lights the battle deadline background and
		// effect.
		if(battleAllianceFlag || battleLeagueAllianceFlag)
		{
			deadLineBG1.enabled = true;
			ShowDeadLineEffect(E_MODETYPE.original);
		}
		else
		{
			deadLineBG1.enabled = false;
		}
		
		if(supercupFlag)
		{
			deadLineBG3.enabled = true;
			ShowDeadLineEffect(E_MODETYPE.supercup);
		}
		else
		{
			deadLineBG3.enabled = false;
		}
	}
	
	void ShowDeadLineEffect(E_MODETYPE modeType)
	{
		// The prefab is loaded on every call; each mode's instance is created once under this
		// panel, at x -189 for battle and x 180 for supercup, and its animation replays each time.
		GameObject effectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_EVENT_SALE_DEADLINE_EF");
		Animator animator = null;
		
		if(modeType == E_MODETYPE.original)
		{
			if(DeadLineEffect1 == null)
			{
				DeadLineEffect1 = (GameObject)GameObject.Instantiate(effectPrefab);
				Vector3 pos;

				pos.x = -189f;
				pos.y = -120f;
				pos.z = -1;
				
				DeadLineEffect1.transform.parent = transform;
				DeadLineEffect1.transform.localScale = new Vector3(1.1f, 1.1f);
				DeadLineEffect1.transform.localRotation = Quaternion.identity;
				DeadLineEffect1.transform.localPosition = pos;
			}
			
			animator = DeadLineEffect1.GetComponent<Animator>();
		}
		else if (modeType == E_MODETYPE.supercup)
		{
			if(DeadLineEffect3 == null)
			{
				DeadLineEffect3 = (GameObject)GameObject.Instantiate(effectPrefab);
				Vector3 pos;
				
				pos.x = 180f;
				pos.y = -120f;
				pos.z = -1;
				
				DeadLineEffect3.transform.parent = transform;
				DeadLineEffect3.transform.localScale = new Vector3(1.1f, 1.1f);
				DeadLineEffect3.transform.localRotation = Quaternion.identity;
				DeadLineEffect3.transform.localPosition = pos;
			}
			
			animator = DeadLineEffect3.GetComponent<Animator>();
		}
		
		if(animator != null)
		{
			animator.Play("UI_DEADLINE_EF");
		}
	}

	void ShowNewEffect(E_MODETYPE modeType)
	{
		Animator animator = null;

		// Only the supercup has a "new" effect; other modes do nothing.
		if(modeType == E_MODETYPE.supercup)
		{
			if(NewEffect2 == null)
			{
				GameObject effectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_HOT_NEW_EF");
				NewEffect2 = (GameObject)GameObject.Instantiate(effectPrefab);
				Vector3 pos;
				
				pos.x = 190f;
				pos.y = 150f;
				pos.z = -1;
				
				NewEffect2.transform.parent = transform;
				NewEffect2.transform.localScale = new Vector3(1, 1, 1);
				NewEffect2.transform.localPosition = pos;
			}
			
			NewEffect2.SetActive(true);
			animator = NewEffect2.GetComponent<Animator>();
		}
		
		if(animator != null)
		{
			animator.Play("UI_NEW_EF");
		}
	}

	void ClickPanelClose(){
		Close();	
	}

	private void OpenTutorialRewardSelectPopup()
	{
		// The popup is built once from the prefab, placed in front at z -50, and given the card
		// selection callback; Open(true) runs on every call, including reuse.
		if (tutorialRewardSelectPopup == null)
		{
			// create
			GameObject prefab = Resource.Load<GameObject>("Prefabs/TutorialPlayerRewardPopup");
			GameObject obj = GameObject.Instantiate(prefab) as GameObject;
			
			Transform trans = obj.transform;
			trans.parent = transform;
			trans.localScale = Vector3.one;
			trans.localRotation = Quaternion.identity;
			trans.localPosition = new Vector3(0, 0, -50);
			
			tutorialRewardSelectPopup = obj.GetComponent<TutorialPlayerRewardPopup>() as TutorialPlayerRewardPopup;
			tutorialRewardSelectPopup.onSelectCard = OnSelectRewardCard;
			tutorialRewardSelectPopup.Open(true);
		}
		
		tutorialRewardSelectPopup.Open(true);
	}

	private void OnSelectRewardCard(int cardCode)
	{
		// The category is read before the request, so the callback applies to the tutorial active
		// when the card was picked.
		Tutorial.Category curTutCategory = Tutorial.Instance.category;
		Tutorial.Reward reward = GameManager.Instance.FindTutorialRewardByCategory(curTutCategory);
		SceneManager.Instance.OpenBaseLoadingPanel();
		// The request sends the category's reward and the chosen card; on success the popup
		// closes, the category's property is set to -1 and the tutorial advances, and the loading
		// panel closes either way.
		NetManager.Instance.TutorialRequest((success, value) =>
		                                    {
    		if (success == true)
    		{
    			tutorialRewardSelectPopup.Close();
    			TutorialManager.Instance.SetProperty(curTutCategory, -1);
    			Tutorial.Instance.Progress(false);
    		}
    		
    		SceneManager.Instance.CloseBaseLoadingPanel();
    	}, (int)reward, cardCode);
	}
}
