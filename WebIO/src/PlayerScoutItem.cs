/*
 * Displays one card that is being scouted. SetPlayerCard builds a player or manager card the first
 * time it is needed, and the cost, cancel-cost, duration and finish-time setters fill in the rest.
 * SetScouting binds a scouter from the transfer market's list and shows the in-progress overlay.
 * UpdateTime takes the current time from its caller, redraws the countdown and bar, and returns
 * false once the finish time has passed, switching the item to its completed state. The duration
 * from SetScoutingTime both caps the countdown and divides it for the bar.
 */
using UnityEngine;
using System;

/// <summary>
/// 임시 카드
/// </summary>
public class PlayerScoutItem : MonoBehaviour
{	
	//선수카드 스크립트
	CardBaseGlobal CardBase;

	public GameObject objScout; // 스카우팅 참여 중
	public GameObject objScoutSuccess; // 스카우트 완료
	
	public UISprite spScoutCharacter; // 스카우트 중인 캐릭터	
	public UISprite spGoldIcon;
	public UILabel lbGold;
	
	public UILabel lbTime;
	public UILabel lbTimeBack;
	public UISlider uiTimeBar;
	
	/// <summary>
	/// Together with mPlayerSlotIndex, lets SetPlayerCard skip rebuilding a card that is already
	/// shown.
	/// </summary>
	int mPlayerCardIndex;
	int mPlayerSlotIndex;
	int mScoutingCost;
	int mScoutingTime_sec;
	int mScoutingCancelCost;
	
	bool bManager ; //감독카드 보유 여부
    public bool IsManager {
		get { return bManager;  }
	}
	
    public int PlayerCardIndex {
		get { return mPlayerCardIndex; }
	}
    public int PlayerSlotIndex {
		get { return mPlayerSlotIndex; }
	}
    /// <summary>
    /// Uses the manager flag given to SetPlayerCard to pick which card data to read, and returns an
    /// empty string before any card has been built.
    /// </summary>
    public string PlayerName {
		get {
			if (CardBase != null) {
				if (IsManager) {
					return CardBase.ManagerCardData.name;
				}
				else {
					return CardBase.PlayerCardData.targetName;
				}
			}
			return string.Empty;
		}
	}
    public int ScoutingCost {
		get { return mScoutingCost; }
	}
    public int ScoutingTime {
		get { return mScoutingTime_sec; }
	}
    public int ScoutingCancelCost {
		get { return mScoutingCancelCost; }
	}
	
	
	ScouterInfo mScouter;
    public ScouterInfo Scouter {
		get { return mScouter; }
	}
	
	int mScouterSlotIndex; // 스카우터 슬롯 확인
    public int ScouterSlotIndex {
		get { return mScouterSlotIndex; }
	}
	
	bool mIsScouting;
    public bool IsScouting {
		get { return mIsScouting; }
	}
	
	bool mIsScouted;
    public bool IsScouted {
		get { return mIsScouted; }
	}
	
	//서버 스카우팅 종료 시간
	DateTime mScoutingFinishTime;
	public DateTime ScoutingFinishTime {
		get { return mScoutingFinishTime; }
	}
	
	
	// 남은 시간
	int mRemainTotalTime_sec;	
	
    public void SetEnable(bool enable)
    {
        gameObject.SetActive(enable);
    }
	
	//	#. 프리팹 꺼내기 Res -> Instantiate
	void PlayerCardLoad()
	{
		// The card object is created once and then reused by every later SetPlayerCard call.
		if(CardBase == null)
		{
			GameObject originalobj = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
			GameObject itemobj = Instantiate(originalobj) as GameObject;
			if(itemobj != null)
			{
				itemobj.transform.parent = gameObject.transform;
				itemobj.transform.localPosition = new Vector3(2f, 50f, -60f);
				itemobj.transform.localScale =  new Vector3(0.71f ,0.71f, 1f);
				itemobj.transform.localRotation = Quaternion.identity;
				
				// Card Base Script
				CardBase = itemobj.GetComponent<CardBaseGlobal>();
				
				////THis is Player Card Box Collider Disabled
				BoxCollider coll = itemobj.GetComponent<BoxCollider>();
				coll.enabled = false;   //  collider
				// Copies this item's layer onto the card and its children so both sit on the same
				// layer.
				NGUITools.SetLayer(itemobj, gameObject.layer);
			}
		}
		
	}
	
	//  ManageCard,  SelectionManageCard  모두에서 호출 필요함
	public void SetPlayerCard(int playerCardIndex, int playerSlotIndex, bool manager = false)
	{
		// Skips the rebuild when the card already exists and both indices match.
		if(CardBase != null && mPlayerCardIndex == playerCardIndex && mPlayerSlotIndex == playerSlotIndex)
		{
			return;
		}
		
		PlayerCardLoad();

		bManager = manager;
		// 미리 꺼놓기
		gameObject.SetActive(true);
		// Hides both overlays so a reused item does not keep the previous card's scouting state.
		objScout.SetActive(false);
		objScoutSuccess.SetActive(false);
		
		if(manager)
		{
			CardBase.MakeManagerCard(playerCardIndex);
		}
		else
		{
			CardBase.MakePlayerCard(playerCardIndex, 1, 0, 
							GameManager.Instance.GetMyCurrentEquipUniformCode(), false,0.0f, 0);
		}
		
		mPlayerCardIndex = playerCardIndex;
		mPlayerSlotIndex = playerSlotIndex;
		// Resets both flags so a new card starts idle, even if the previous one was being scouted.
		mIsScouting = false;
		mIsScouted = false;
		
		SetEnable(true);
	}
	
	//cost =gold
	public void SetCost_Gold(int gold)
	{
		spGoldIcon.spriteName = "Scout_icon_card_gold_001";
		// mScoutingCost starts at 0, so without the else branch a first call with 0 would leave
		// the label unset. A repeat call with the same nonzero amount only changes the icon.
		if(mScoutingCost != gold)
		{
			lbGold.text = gold.ToString();
			mScoutingCost = gold;
		}
		else if(mScoutingCost == 0)
		{
			lbGold.text ="0";
		}
	}
	
	//cost = cash
	public void SetCost_Cash(int cash)
	{
		// Shares mScoutingCost and lbGold with SetCost_Gold, so whichever setter is called last
		// decides both the icon and the amount.
		spGoldIcon.spriteName = "Scout_icon_card_ball_001";
		if(mScoutingCost != cash)
		{
			lbGold.text = cash.ToString();
			mScoutingCost = cash;
		}
		else if(mScoutingCost == 0)
		{
			lbGold.text ="0";
		}
		
	}
	
	// 캔슬 비용
	public void SetCost_CancelCost(int gold)
	{
		mScoutingCancelCost = gold;
	}
	
	
	// 스카우팅 시간 세팅(초단위)
	public void SetScoutingTime(int time_sec)
	{
		mScoutingTime_sec = time_sec;
	}
	
	// 스카우팅 종료 시간 세팅
	public void SetScoutingFinishTime(DateTime time)
	{
		mScoutingFinishTime = time;
		// Redraws at once. A finish time already in the past marks the item completed and sets its
		// cost to 0.
		UpdateTime(GameManager.Instance.GetDateTimeNow()); //바로 업데이트
	}
	
	// 스카우트 중
	public void SetScouting(int scouterSlotIdx)
	{
		mIsScouting = true;
		mScouterSlotIndex = scouterSlotIdx;
		// The slot index is used directly as the index into the transfer market's scouter array.
		mScouter = TransferMarketMain.Instance.scouterInfo[scouterSlotIdx];
		
		objScout.SetActive(true);
		objScoutSuccess.SetActive(false);
		
		spScoutCharacter.spriteName = mScouter.tableData.spriteName;
		
		// If SetScoutingFinishTime has not run yet, the finish time is DateTime's default, so this
		// update treats scouting as already finished.
		UpdateTime(GameManager.Instance.GetDateTimeNow()); // Update the remain time now.
	}
	
	public bool UpdateTime(DateTime timeNow)
	{	
		TimeSpan remainTime = mScoutingFinishTime - timeNow;
		
		// 스카우팅이 완료되면
		if(remainTime.TotalSeconds <= 0)
		{
			// Example: finish at 10:00:00 and now 10:00:05 gives -5 s, so the item is completed.
			// SetCost_Cash(0) then switches to the ball icon and shows 0, whatever currency was
			// set before. Every later call repeats this and returns false.
			CompleteScouting();
			
			//cost remove~
			SetCost_Cash(0);
			
			return false;
		}
		
		// The cast truncates, so 90.7 s shows as 90. The cap keeps the bar from going over full:
		// 4000 s left with a 3600 s duration shows 3600.
		mRemainTotalTime_sec = (int)remainTime.TotalSeconds;
		if(mRemainTotalTime_sec > mScoutingTime_sec)
		{
			mRemainTotalTime_sec = mScoutingTime_sec;
		}
		
		String remainTimeStr = StringUtil.MakeTimeString(mRemainTotalTime_sec);
		lbTime.text = remainTimeStr;
		lbTimeBack.text = remainTimeStr;
		
		UpdateTimeSliderValue();
		
		return true;
	}
	
	
	private void UpdateTimeSliderValue() {
		// Example: 1800 s left of 3600 gives 0.5. Only values below 0 are clamped.
		float value = (float)mRemainTotalTime_sec / (float)mScoutingTime_sec;
		if (value < 0f) value = 0f;
		uiTimeBar.sliderValue = value;
	}
	
	
	/// <summary>
	/// 스카우트 완료시 호출
	/// </summary>
	public void CompleteScouting()
	{
		objScoutSuccess.SetActive(true);
		
		mIsScouted = true;
		uiTimeBar.sliderValue = 0;
		
		// Writes the all-zero time directly instead of calling StringUtil.MakeTimeString.
		string timeStr = string.Format("{0:00}:{1:00}:{2:00}", 0,0,0);
		lbTime.text = timeStr;
		lbTimeBack.text = timeStr;
	}
}
