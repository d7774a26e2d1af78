/*
 * Fills a 28-day VIP attendance calendar from the reward tables for one grade, stamps the days
 * already attended, and animates today's stamp a second after opening. OpenPanel uses the player's
 * own grade and stores today's cash, social and item rewards in fields. ClickCloseButton and
 * ClickRewardPopupCloseButton later read those fields. The grade buttons redraw the calendar for
 * another grade without touching them. InitData runs once, attaching the last-day effect and
 * capturing the base label scale that is used to squeeze long reward names.
 */
using UnityEngine;
using System.Collections;

public class VipAttendanceCalendarPanel : MonoBehaviour {
	
	public MainLobby mainLobby;
	public UISprite spr_vipGrade;
	public UISprite[] spr_GradeBtnBack;
	
	public UISprite[] dayBgSprite;
	public UISprite[] dayStampSprite;
	public UILabel[] dayLabel;
	public UISprite[] dayRewardSprite;
	public UISprite[] rewardCountSprite;
	
	public GameObject rewardParentObj;
	public GameObject rewardTypeObj1;
	public GameObject rewardTypeObj2;
	public ItemCardBase bonusItemCard;
	public UILabel rewardLabel;
	
	public UILabel rewardMonthLabel;
	public UILabel rewardDayLabel;
	
	public GameObject lastDayEffectParentObj;
	
	/// <summary>
	/// Holds today's item that is neither cash nor social point; while the code stays 0,
	/// ClickCloseButton shows the text-only layout.
	/// </summary>
	private int rewardItemCode = 0;
	private int rewardItemCount = 0;
	private int rewardCashCount = 0;
	private int rewardSocialCount = 0;
	
	/// <summary>
	/// Captured from the first day label in InitData; each day label is reset to it before
	/// measuring.
	/// </summary>
	private Vector3 labelBaseScale = Vector3.one;
	/// <summary>
	/// Widest scaled printed width a day name may take before it is squeezed horizontally.
	/// </summary>
	private float maxWidth = 130f;
	
	private bool bInit = false;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void InitData(){
		
		// Re-running would spawn another effect and could capture an already squeezed scale from
		// dayLabel[0].
		if(bInit == true)
			return;
		
		bInit = true;
		
		GameObject SkillTimer = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_dayLast_EF");
		
		if(SkillTimer != null)
		{
			SkillTimer = Instantiate(SkillTimer) as GameObject;
			SkillTimer.transform.parent 		= lastDayEffectParentObj.transform;
			SkillTimer.transform.localPosition 	= new Vector3(0, -10, 0);	
			SkillTimer.transform.localScale 	= Vector3.one;
			SkillTimer.transform.localRotation 	= Quaternion.identity;
			SkillTimer.SetActive(true);
		}
		
		labelBaseScale = dayLabel[0].transform.localScale;
	}
	
	public void OpenPanel(){
		
		InitData();
		
	    GameManager.VipAttendanceRewardTable tableInfo = null;
		for(int i = 0; i < 28; i++)
		{
			// attendanceDay is 1-based, and today is left unstamped so ShowStampPanel can animate
			// it; for example, day 5 stamps indexes 0 to 3.
			if(i < GameManager.Instance.attendanceDay - 1)
			{
				dayStampSprite[i].gameObject.SetActive(true);
			}
			else
			{
				dayStampSprite[i].gameObject.SetActive(false);
			}
			
			tableInfo = GameManager.Instance.GetVipAttendanceRewardTable(GameManager.Instance.GetVipAttendanaceGrade(), i+1);
			if(tableInfo != null)
			{
				dayLabel[i].text			= tableInfo.itemName;
				
				Vector3 tempScale = labelBaseScale;
				dayLabel[i].transform.localScale = tempScale;
				Vector2 size = dayLabel[i].font.CalculatePrintedSize(dayLabel[i].text, false, UIFont.SymbolStyle.None) * labelBaseScale.x;
				// Example: base x scale 1 and printed width 195, so 195 / 130 = 1.5 and x scale
				// becomes about 0.667, fitting 130.
				if(size.x > maxWidth)
				{
					tempScale.x /= (size.x / maxWidth);
				}
				dayLabel[i].transform.localScale = tempScale;
				
				dayRewardSprite[i].spriteName = tableInfo.spriteName;
				dayRewardSprite[i].MakePixelPerfect();
				// The 80% shrink is applied after MakePixelPerfect, so it starts from that size
				// each time.
				dayRewardSprite[i].transform.localScale *= 0.8f;
				// An empty countName hides the count badge for that day.
				if(tableInfo.countName.Length > 0)
				{
					rewardCountSprite[i].spriteName = tableInfo.countName;
					rewardCountSprite[i].gameObject.SetActive(true);
				}
				else
				{
					rewardCountSprite[i].gameObject.SetActive(false);
				}
			}
		}
		
		System.DateTime currentTime = GameManager.Instance.GetDateTimeNow();
		rewardMonthLabel.text = string.Format("{0}월", currentTime.Month);
		rewardDayLabel.text			= GameManager.Instance.attendanceDay.ToString();
		
		tableInfo = GameManager.Instance.GetVipAttendanceRewardTable(GameManager.Instance.GetVipAttendanaceGrade(), GameManager.Instance.attendanceDay);
		if(tableInfo != null)
		{
			// Sorts the three reward slots by type: cash and social point counts go to their own
			// fields, and any other positive code becomes the single item reward, with a later
			// slot overwriting an earlier one.
			for(int i = 0; i < 3; i++)
			{	
				GameManager.BaseItemCard.ITEM_TYPE item_type = GameManager.BaseItemCard.GetItemTypeByItemCode(tableInfo.itemCode[i]);
				if(tableInfo.itemCode[i] > 0 && item_type != GameManager.BaseItemCard.ITEM_TYPE.CASH && item_type != GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
				{
					rewardItemCode = tableInfo.itemCode[i];
					rewardItemCount = tableInfo.itemCount[i];
				}
				else if(item_type == GameManager.BaseItemCard.ITEM_TYPE.CASH)
				{
					rewardCashCount = tableInfo.itemCount[i];
				}
				else if(item_type == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
				{
					rewardSocialCount = tableInfo.itemCount[i];
				}
			}
		}
		
		// Kept hidden until ClickCloseButton fills and shows the summary.
		rewardParentObj.SetActive(false);
		
		if(GameManager.Instance.VIPgrade.v > 0 && spr_vipGrade != null)
		{
			spr_vipGrade.spriteName = string.Format("VIP_Market02_Grade0{0}", GameManager.Instance.VIPgrade.v);
		}
		setGradeBtnBackground(GameManager.Instance.GetVipAttendanaceGrade());
		this.gameObject.SetActive(true);
		StartCoroutine(ShowStampPanel());
	}
	
	/// <summary>
	/// Adds one mail for each reward kind with a positive count, so at most three, then refreshes
	/// the lobby badges and popups before hiding the panel.
	/// </summary>
	void ClickRewardPopupCloseButton(){
		
		if(rewardItemCount > 0)
		{
			GameManager.Instance.myMailTotalCount.v += 1;
		}
		if(rewardCashCount > 0)
		{
			GameManager.Instance.myMailTotalCount.v += 1;
		}
		if(rewardSocialCount > 0)
		{
			GameManager.Instance.myMailTotalCount.v += 1;
		}
		mainLobby.UpdateSubMenuBtnNewEffect();
		
		mainLobby.ShowPopups();
		
		this.gameObject.SetActive(false);
		
		GameManager.Instance.bCheckEvent_CashItemPayment = true;
		
	}
	
	IEnumerator ShowStampPanel(){
		
		yield return new WaitForSeconds(1.0f);
		
		// Clamp keeps the index in 0 to 27; for example, day 30 stamps index 27 and day 0 stamps
		// index 0.
		int dayIndex = Mathf.Clamp(GameManager.Instance.attendanceDay - 1, 0, 27);
		dayStampSprite[dayIndex].gameObject.SetActive(true);
		
		// The stamp animation lives on the stamp's parent object.
		Animator stampAnimator = dayStampSprite[dayIndex].transform.parent.GetComponent<Animator>();
		stampAnimator.Play("stamp");
	}
	
	void ClickCloseButton(){
		
		// A positive item code selects the card layout with a spawned item card; otherwise only
		// cash and social points are listed.
		if(rewardItemCode > 0)
		{
			rewardTypeObj1.SetActive(true);
			rewardTypeObj2.SetActive(false);
			rewardParentObj.SetActive(true);

			GameObject prefabObj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
			GameObject PrefabGameObj = Instantiate(prefabObj) as GameObject;
			PrefabGameObj.transform.parent 	=	rewardTypeObj1.transform;
			PrefabGameObj.transform.localPosition	= new Vector3(65f, 72f, 1f);
			PrefabGameObj.transform.localScale		= new Vector3(0.6f, 0.6f, 1f);
			PrefabGameObj.transform.localRotation	= Quaternion.identity;
			
			bonusItemCard = PrefabGameObj.GetComponent<ItemCardBase>();
			bonusItemCard.MakeCard(rewardItemCode, rewardItemCount, CardBase.UniformType.HOME_PLAYER);
			
			string rewardName = string.Empty;
			
			GameManager.BaseItemCard.ITEM_TYPE item_type = GameManager.BaseItemCard.GetItemTypeByItemCode(rewardItemCode);
				
			// Gold and ball point rewards use fixed wording; other items look up the card name,
			// which stays empty if no card is found.
			if(item_type == GameManager.BaseItemCard.ITEM_TYPE.GOLD)
			{
			   rewardLabel.text = string.Format("[00f0ff]차구볼 {0}개와 {1}우정 포인트[-],\n[00f0ff]{2} 골드[-]가 지급되었습니다.", rewardCashCount, rewardSocialCount, rewardItemCount);
			}
			else if(item_type == GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT)
			{
				rewardLabel.text = string.Format("[00f0ff]차구볼 {0}개와 {1}우정 포인트[-],\n[00f0ff]휘슬 {2}개[-]가 지급되었습니다.", rewardCashCount, rewardSocialCount, rewardItemCount);
			}
			else
			{
				GameManager.BaseItemCard baseItemCard = GameManager.Instance.GetBaseItemCard(rewardItemCode);
				if(baseItemCard != null)
				{
					rewardName = baseItemCard.GetItemName();	
				}
			
				rewardLabel.text = string.Format("[00f0ff]차구볼 {0}개와 {1}우정 포인트[-],\n[00f0ff][{2}] {3}장[-]이 지급되었습니다.", rewardCashCount, rewardSocialCount, rewardName, rewardItemCount);
			}
		}
		else
		{
			rewardTypeObj1.SetActive(false);
			rewardTypeObj2.SetActive(true);
			rewardParentObj.SetActive(true);
			
			rewardLabel.text = string.Format("[00f0ff]차구볼 {0}개와 {1}우정 포인트[-]가 지급됩니다.", rewardCashCount, rewardSocialCount);
		}
	}
	
	void onClick_GradeButton1(){
		setGradeBtnBackground(1);
		ShowVipAttendanceReward(1);
	}
	void onClick_GradeButton2(){
		setGradeBtnBackground(2);
		ShowVipAttendanceReward(2);
	}
	void onClick_GradeButton3(){
		setGradeBtnBackground(3);
		ShowVipAttendanceReward(3);
	}
	
	/// <summary>
	/// index is a 1-based grade from 1 to 3; all three backgrounds are set to disabled before the
	/// chosen one is marked active.
	/// </summary>
	void setGradeBtnBackground(int index){
		for(int i = 0; i < 3; i++)
		{
			spr_GradeBtnBack[i].spriteName = string.Format("VIP_Attendance_Menu_Disable");
		}
		
		spr_GradeBtnBack[index-1].spriteName = string.Format("VIP_Attendance_Menu_Active");
	}
	
	public void ShowVipAttendanceReward(int grade){
		
		GameManager.VipAttendanceRewardTable tableInfo = null;
		for(int i = 0; i < 28; i++)
		{
			// Unlike OpenPanel, today is included here, and stamps appear only when viewing the
			// player's own grade.
			if(i < GameManager.Instance.attendanceDay && grade == GameManager.Instance.GetVipAttendanaceGrade())
			{
				dayStampSprite[i].gameObject.SetActive(true);
			}
			else
			{
				dayStampSprite[i].gameObject.SetActive(false);
			}
			
			tableInfo = GameManager.Instance.GetVipAttendanceRewardTable(grade, i+1);
			if(tableInfo != null)
			{
				// Labels are not rescaled here, so each keeps the scale from the last OpenPanel
				// pass.
				dayLabel[i].text			= tableInfo.itemName;
				dayRewardSprite[i].spriteName = tableInfo.spriteName;
				dayRewardSprite[i].MakePixelPerfect();
				dayRewardSprite[i].transform.localScale *= 0.8f;
				if(tableInfo.countName.Length > 0)
				{
					rewardCountSprite[i].spriteName = tableInfo.countName;
					rewardCountSprite[i].gameObject.SetActive(true);
				}
				else
				{
					rewardCountSprite[i].gameObject.SetActive(false);
				}
			}
		}
		
		System.DateTime currentTime = GameManager.Instance.GetDateTimeNow();
		rewardMonthLabel.text = string.Format("{0}월", currentTime.Month);
		rewardDayLabel.text			= GameManager.Instance.attendanceDay.ToString();
		
		rewardParentObj.SetActive(false);
		
		if(GameManager.Instance.VIPgrade.v > 0 && spr_vipGrade != null)
		{
			spr_vipGrade.spriteName			= string.Format("VIP_Market02_Grade0{0}", GameManager.Instance.VIPgrade.v);
		}
		
		this.gameObject.SetActive(true);
	}
}
