/*
 * Shows one friend entry in the special-mode loan list and handles borrowing that friend's
 * representative player. SetLoanPlayer fills the entry from a MyFriendInfo: profile image, a
 * lazily built player card, emblem, league grade letter and whether the last rental is still
 * within 24 hours. UpdateLoan re-evaluates enabled state, background and button or remaining-time
 * text against the substitute slot and loan selected in GameManager. Clicks reach Request_Loan,
 * which either cancels the current loan or copies the friend's player into
 * GameManager.specialModeLoanPlayerInfo and starts a network request answered by
 * LoanPlayerInfo_fromNet. All cross-entry state lives in GameManager singleton fields.
 */
using UnityEngine;
using System;

public class LoanPlayer : MonoBehaviour {
	/// <summary>
	/// obj_btn is shown when the player can be borrowed and obj_time when a rental is still
	/// counting down.
	/// </summary>
	public GameObject		obj_btn;
	public GameObject		obj_time;
	
	public UISprite spr_LoanSelected = null; 	// 선택된 플레이어임을 표시하는 스프라이트 
	public bool bSelected = false;			// 선택되어있는가?
	public UISprite spr_Background = null; 	// 배경 스프라이트 
	public UISprite spr_Emblem = null; 		// 팀엠블렘
	public UISprite spr_FriendGrade = null; // 친구등급
	public UISprite spr_facebookBack = null;// 페이스북 마크
	
	public UITexture tex_KatalkImage = null;
	
	public UILabel label_Abilty = null;
	public UILabel label_TeamName = null;
	public UILabel label_btnText = null;
	public UILabel label_RemainTime = null;
	public UILabel label_FriendGrade = null;

	/// <summary>
	/// Null until SetLoanPlayer runs; UpdateLoan returns early on null.
	/// </summary>
	[HideInInspector]
	public GameManager.MyFriendInfo friendInfo; 		// 친구정보	
	public bool bLoanedBefore = false;		// 이미 빌려졌는지
	public bool bMyFriend = false;			// 내 친구인가?
	public bool bEnable = true;				// 빌리기가 가능한Player인가?
	public UIButton btn_Loan = null; 			// 빌리기 버튼
	
	public GameObject disabledObject;
	public GameObject playerCardParentObj;
	private CardBaseGlobal playerCardBase;	// 플레이어카드
	
	public int 				nIndex = -1;

	private int 					previousSelectedIndex = -1;

	public UISprite spr_VIPgrade = null;		// VIP등급 이미지

	// Use this for initialization
	void Start () {
		// Same reset as ResetState, applied when the entry first starts.
		bEnable = true;
		bLoanedBefore = false;
		disabledObject.gameObject.SetActive(false);
		
		if(spr_LoanSelected != null)
			spr_LoanSelected.gameObject.SetActive(false);
	}
	
	void Update ()
	{		
	}
	
	void onDestory()
	{
	}
	
	/// <summary>
	/// Builds the card only once and reuses it on later SetLoanPlayer calls. Its UIButtonMessage
	/// routes card clicks to onClick_LoanPlayer on this object, and the layer is copied from this
	/// object.
	/// </summary>
	void MakePlayerCard()
	{
		if(playerCardBase == null)
		{
			GameObject obj = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
			obj = Instantiate(obj) as GameObject;
			playerCardBase = obj.GetComponent<CardBaseGlobal>();
			playerCardBase.transform.parent = playerCardParentObj.transform;
			playerCardBase.transform.localPosition = new Vector3(195, 0, 0);
			playerCardBase.transform.localScale = new Vector3(0.45f, 0.45f, 1);
			playerCardBase.transform.localRotation = Quaternion.identity;
			playerCardBase.gameObject.SetActive(true);
			playerCardBase.gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
			playerCardBase.gameObject.GetComponent<UIButtonMessage>().functionName = "onClick_LoanPlayer";
			playerCardBase.gameObject.AddComponent<UIDragPanelContents>();
			NGUITools.SetLayer(playerCardBase.gameObject, this.gameObject.layer);
		}
	}
	
	public void ResetState()
	{
		bEnable = true;
		bLoanedBefore = false;
		disabledObject.gameObject.SetActive(false);
		
		if(spr_LoanSelected != null)
			spr_LoanSelected.gameObject.SetActive(false);
	}
	
	
	
	//=======================================================================================================
	// 선수 데이터 세팅
	//=======================================================================================================
	public void SetLoanPlayer(int index, ref GameManager.MyFriendInfo fInfo, bool bFriend)
	{
		// Must run before UpdateLoan or any click handler, since they all read friendInfo.
		nIndex = index;						
		friendInfo = fInfo;					// 친구정보 
		bMyFriend = bFriend;				// 친구인지
		
		previousSelectedIndex = -1;
		
		// When no texture is cached, the base texture is stored in friendInfo, so a later
		// SetLoanPlayer on the same info skips the reload; LoadProfileTexture replaces it when
		// loading finishes.
		if(friendInfo.profileTexture != null)//has profile texture
		{
			tex_KatalkImage.mainTexture = fInfo.profileTexture;
		}
		else //no profile texture
		{
			friendInfo.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
			tex_KatalkImage.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
			
			if(friendInfo.bPublicProfileImage)
				KakaoImageManager.Instance.LoadImage(friendInfo.kakaoProfileImageURL, LoadProfileTexture, index.ToString());
		}
		MakePlayerCard();
		playerCardBase.MakePlayerCard(friendInfo.representPlayerCardCode, friendInfo.representPlayerLevel, friendInfo.representPlayerCondition, friendInfo.representPlayerUniformIndex);
		
		GameManager.PlayerInfo info = new GameManager.PlayerInfo();

		// Goalkeepers ("GK") get the home goalkeeper uniform and every other position the home
		// player uniform; a missing card table leaves the uniform as built.
		info.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(friendInfo.representPlayerCardCode);
		if (info != null && info.tableOriginCardInfo != null )
		{
			info.position = info.tableOriginCardInfo.position;
			if (info.tableOriginCardInfo.position == "GK")
			{
				//골키퍼 유니폼을 갖고 온다.
				playerCardBase.ChangePlayerCard_UniformColor(friendInfo.representPlayerUniformIndex, CardBaseGlobal.UniformType.HOME_GOALKEEPER);
			}
			else
			{
				//필드선수 유니폼을 갖고 온다.
				playerCardBase.ChangePlayerCard_UniformColor(friendInfo.representPlayerUniformIndex, CardBaseGlobal.UniformType.HOME_PLAYER);
			}
		}
		

		//=======================================================================================================
		// 엠블렘
		//=======================================================================================================
		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(friendInfo.emblemIndex);
		if( emblem != null)		// 엠블렘 인덱스가 0이다 혹은 버그가 있으면 아래코드 실행하지 않음
			spr_Emblem.spriteName = string.Format("emblem_{0}", emblem.sprite_number);
		
		label_Abilty.text = string.Format("{0}", friendInfo.representPlayerAverageAbility);
		label_TeamName.text = string.Format("{0}", friendInfo.teamName);
		
		
		if(friendInfo.friendType == GameManager.MyFriendInfo.FriendType.Facebook)
			spr_facebookBack.gameObject.SetActive(true);
		else
			spr_facebookBack.gameObject.SetActive(false);
		
		// Starts with the enabled background; UpdateLoan switches between this and the 004 border.
		spr_Background.spriteName = string.Format("{0}","Popup_Special_img_border_back_003");
		
		// A class value with no case leaves the label's previous text.
		switch(fInfo.battleGroupLeagueClassType)
		{
		case(int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_F):
			label_FriendGrade.text = "F";
			break;
		case (int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_E):
			label_FriendGrade.text = "E";
			break;
		case (int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_D):
			label_FriendGrade.text = "D";
			break;
		case (int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_C):
			label_FriendGrade.text = "C";
			break;
		case (int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_B):
			label_FriendGrade.text = "B";
			break;
		case (int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_A):
			label_FriendGrade.text = "A";
			break;
		case (int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_S):
			label_FriendGrade.text = "S";
			break;
		case (int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_R):
			label_FriendGrade.text = "R";
			break;
		case (int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_V):
			label_FriendGrade.text = "V";
			break;
		case (int)((int)GameManager.LeaguClassType.k_nLEAGUE_CLASS_VV):
			label_FriendGrade.text = "VV";
			break;
		}

		// Time left is last rental + 24 hours - now; example: rented 10 hours ago gives 14 hours,
		// so the entry counts as already loaned.
		TimeSpan tempTimeSpan = friendInfo.specialModeFriendRentalLastDate - GameManager.Instance.GetDateTimeNow() + new TimeSpan(24, 0, 0); 
		if(tempTimeSpan.TotalSeconds > 0)
			bLoanedBefore = true;
		else
			bLoanedBefore = false;
		
		obj_btn.SetActive(!bLoanedBefore);
		obj_time.SetActive(bLoanedBefore);
		
		// Set_Selected also runs UpdateLoan, so the entry is refreshed at the end of setup.
		Set_Selected(friendInfo.kakaoId == GameManager.Instance.specialModeSelected_LoanFriend_PID? true:false);
	}
	
	public void UpdateLoan()
	{
		if(friendInfo == null)
			return;
		
		string strImgName = string.Empty;
		// 선수교체에 선택된 인덱스가 있을 경우
		if(0 <= GameManager.Instance.specialModeSelected_SubstituteIndex && GameManager.Instance.specialModeSelected_SubstituteIndex < 11)
		{
			// Only substitute slots 0 to 10 are checked; any other value skips the position check.
			previousSelectedIndex = GameManager.Instance.specialModeSelected_SubstituteIndex;
			GameManager.PlayerCard card = GameManager.Instance.GetPlayerCardTable(friendInfo.representPlayerCardCode);
			GameManager.PlayerInfo info = GameManager.Instance.GetDeckPlayerCardInfo(GameManager.Instance.specialModeSelected_SubstituteIndex);
			if(info != null)
			{
				GameManager.PlayerCard cardSee = GameManager.Instance.GetPlayerCardTable(info.tableOriginCardInfo.index);
				
				bEnable = true;
				// Disabled when positions differ or when GameManager reports the same player
				// already in the best 11.
				if(card.position != cardSee.position || GameManager.Instance.IsThere_SamePlayer_Best11(card.targetNameIndex, cardSee.targetNameIndex) ) // Check just same player's name index
				{
					bEnable = false;
					strImgName = string.Format("{0}", "Popup_Special_img_border_back_004");
					if(spr_Background.spriteName != strImgName)
						spr_Background.spriteName = strImgName;
					if(!disabledObject.gameObject.activeSelf)
						disabledObject.gameObject.SetActive(true);
				}
				else
				{
					//enabled
					strImgName = string.Format("{0}", "Popup_Special_img_border_back_003");
					if(spr_Background.spriteName != strImgName)
						spr_Background.spriteName = strImgName;
					if(disabledObject.gameObject.activeSelf)
						disabledObject.gameObject.SetActive(false);
				}
			}
			else // disabled
			{
				// No deck info for the slot also disables the entry.
				bEnable = false;
				strImgName = string.Format("{0}", "Popup_Special_img_border_back_004");
				if(spr_Background.spriteName != strImgName)
					spr_Background.spriteName = strImgName;
				if(!disabledObject.gameObject.activeSelf)
					disabledObject.gameObject.SetActive(true);
			}
		}
		else
		{
			// With no valid slot the overlay is hidden, but bEnable keeps its previous value.
			if(disabledObject.gameObject.activeSelf)
				disabledObject.gameObject.SetActive(false);
		}
		
		// The friend currently on loan shows system text 2735 regardless of the other branches.
		if(GameManager.Instance.specialModeLoaned_FriendPID == friendInfo.kakaoId)
		{
			label_btnText.text = GameManager.Instance.GetLocalizationSystemTxt(2735);
		}
		else if(bLoanedBefore) // 이미 대여된 플레이어
		{
			// Example: 5.5 hours left shows 5 hours; 30 minutes fails the hour test and shows 30
			// minutes; at one second or less bLoanedBefore clears, and the next call takes the
			// branch below.
			TimeSpan currentTimeSpan = friendInfo.specialModeFriendRentalLastDate - GameManager.Instance.GetDateTimeNow() + new TimeSpan(24, 0, 0);
			
			// 대여가능 시간 갱신
			if (currentTimeSpan.TotalHours > 1)
				label_RemainTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2704), (int)currentTimeSpan.TotalHours);
			else if (currentTimeSpan.TotalMinutes > 1)
				label_RemainTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2705), (int)currentTimeSpan.TotalMinutes);
			else if (currentTimeSpan.TotalSeconds > 1)
				label_RemainTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2706), (int)currentTimeSpan.TotalSeconds);
			else
				bLoanedBefore = false;
			
			strImgName = string.Format("{0}", "Popup_Special_img_border_back_004");
			if(spr_Background.spriteName != strImgName)
				spr_Background.spriteName = strImgName;
		}
		else if (!bLoanedBefore)
		{
			label_btnText.text = GameManager.Instance.GetLocalizationSystemTxt(2734);
			
			strImgName = string.Format("{0}", "Popup_Special_img_border_back_003");
			if(spr_Background.spriteName != strImgName)
				spr_Background.spriteName = strImgName;
		}
	}
	
	

	// 선택되었다는 이미지를 보여줄건가
	public void Set_Selected(bool bSet)
	{
		// Also refreshes the entry through UpdateLoan.
		bSelected = bSet;
		spr_LoanSelected.gameObject.SetActive(bSelected);
		UpdateLoan();
	}	

	/// <summary>
	/// Only selecting writes the PID; clearing leaves the GameManager value unchanged.
	/// </summary>
	public void Set_LoanSelected(bool bSet)
	{
		Set_Selected(bSet);
		if (bSet)
		{
			GameManager.Instance.specialModeSelected_LoanFriend_PID = friendInfo.kakaoId;
		}
	}

	public bool IsSelected()
	{
		return bSelected;
	}	
	// 필드 플레이어 클릭
	public void onClick_FieldPlayer()
	{
		// Sets the loan list sort mode in GameManager; nothing else happens here.
		GameManager.Instance.specialModeLoanListSort = 1;
	}
	
	//=======================================================================================================
	// 선수 빌리기 클릭
	//=======================================================================================================
	public void onClick_LoanPlayer()
	{
		// Card click: unlike onClick_Loan it does not check NetManager busy, and on a missing
		// substitute it also closes the loan tips.
		if(!bEnable)
			return;
		
		if(GameManager.Instance.specialModeSelected_SubstituteIndex < 0 )
		{
			GameManager.Instance.specialModeMapInstance.OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(2712));
			GameManager.Instance.specialModeMapInstance.CloseLoanTips();
			return;
		}
		Request_Loan();
	}
	
	//=======================================================================================================
	// 빌리기 버튼 클릭 처리
	//=======================================================================================================
	public void onClick_Loan()
	{
		// check busy
		if(NetManager.Instance.IsBusy())
		{
			// Ignores clicks while NetManager reports busy.
			return;
		}

		if(!bEnable)
			return;
		
		if(GameManager.Instance.specialModeSelected_SubstituteIndex < 0 )
		{
			GameManager.Instance.specialModeMapInstance.OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(2712));
			return;
		}

		Request_Loan();
	}

	/// <summary>
	/// Needs friendInfo from SetLoanPlayer.
	/// </summary>
	public void Request_Loan()
	{
		GameManager gManager = GameManager.Instance;

		// A disabled entry still passes when it is the friend currently on loan, so cancelling
		// always works; an entry still in its 24-hour window never does.
		if(!bEnable && gManager.specialModeLoaned_FriendPID!= friendInfo.kakaoId)
			return;
		
		if(bLoanedBefore)
			return;
		
		// Clicking the loaned friend again cancels: deselect, restore the changed player, then
		// cancel the request.
		if(gManager.specialModeLoaned_FriendPID == friendInfo.kakaoId)
		{
			Set_LoanSelected(false);

			gManager.specialModeMapInstance.Restore_ChangedPlayer(false);
			

			gManager.CancelLoanRequest();
		}
		else
		{ // 이전에 Loaned 되어있는 친구가 아님
			// The fields copied here become the baseline that LoanPlayerInfo_fromNet compares
			// against the server's card.
			Set_LoanSelected(true);
			gManager.specialModeSelected_LoanPlayer_UID.v = friendInfo.representPlayerUniqueID;
			gManager.specialModeSelected_LoanFriend_PID = friendInfo.kakaoId;

			gManager.specialModeLoanPlayerInfo.uniqId = friendInfo.representPlayerUniqueID;
			gManager.specialModeLoanPlayerInfo.index = friendInfo.representPlayerCardCode;
			gManager.specialModeLoanPlayerInfo.level = friendInfo.representPlayerLevel;
			gManager.specialModeLoanPlayerInfo.condition = friendInfo.representPlayerCondition;

			gManager.specialModeLoanPlayerInfo.plusPoint = friendInfo.representPlayerPlusPoint;

			// The waiting state stays on until LoanPlayerInfo_fromNet clears it.
			gManager.specialModeMapInstance.SetWaiting(true);

			// A unique ID of 0 uses the temp request; the reply handler then matches the friend
			// entry by card code with unique ID 0.
			if(friendInfo.representPlayerUniqueID != 0)
				NetManager.Instance.LoanPlayerInfoRequest(LoanPlayerInfo_fromNet);
			else
				NetManager.Instance.LoanPlayerInfoTempRequest(LoanPlayerInfo_fromNet);
		}
	}

	/// <summary>
	/// Waiting is cleared first on success and failure alike; on failure nothing else changes.
	/// </summary>
	public void LoanPlayerInfo_fromNet(bool bSuccess, int resultValue)
	{
		GameManager.Instance.specialModeMapInstance.SetWaiting(false);

		if(bSuccess)
		{
			// Must be computed before the branches below overwrite uniqId, index and level with
			// the server values.
			bool bAbilityChanged = false;
			GameManager gManager = GameManager.Instance;

			// friendInfo, 캐릭터 정보가 변경됨, 다시 서버로 요청하기 64
			if(gManager.specialModeLoanPlayerInfo.uniqId!= gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID || gManager.specialModeLoanPlayerInfo.index != gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nCode
				||gManager.specialModeLoanPlayerInfo.level != gManager.specialModeLoanPlayerCard.m_nLevel )
			{
				bAbilityChanged = true;
			}

			GameManager.MyFriendInfo changeFriendInfo = null;

			// Result 1 looks the friend up by the selected PID and copies the server card and
			// added abilities into the loan info and the friend's representative fields.
			if(resultValue == 1) // 친구에 대한 정보였다
			{
				if(gManager.myFriendMap.TryGetValue(gManager.specialModeSelected_LoanFriend_PID,out changeFriendInfo))
				{
					gManager.specialModeLoanPlayerInfo.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nCode);
					gManager.specialModeLoanPlayerInfo.level = gManager.specialModeLoanPlayerCard.m_nLevel;
					gManager.specialModeLoanPlayerInfo.condition = gManager.specialModeLoanPlayerCard.m_nCondition;
					gManager.specialModeLoanPlayerInfo.activePotentialIndex = gManager.specialModeLoanPlayerCard.m_nActivePotentialIdx;
					gManager.specialModeLoanPlayerInfo.index = gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nCode;
					gManager.specialModeLoanPlayerInfo.slotIndex = gManager.specialModeLoanPlayerCard.m_nSlot;
					gManager.specialModeLoanPlayerInfo.uniqId = gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID;
					gManager.specialModeLoanPlayerInfo.add_shoot_ability.v = gManager.specialModeLoanPlayerAbilities.m_nShoot;
					gManager.specialModeLoanPlayerInfo.add_dribble_ability.v = gManager.specialModeLoanPlayerAbilities.m_nDribble;
					gManager.specialModeLoanPlayerInfo.add_defensive_ability.v = gManager.specialModeLoanPlayerAbilities.m_nDefense;
					gManager.specialModeLoanPlayerInfo.add_passing_ability.v = gManager.specialModeLoanPlayerAbilities.m_nPass;
					gManager.specialModeLoanPlayerInfo.add_speed_ability.v = gManager.specialModeLoanPlayerAbilities.m_nSpeed;
					gManager.specialModeLoanPlayerInfo.add_stamina_ability.v = gManager.specialModeLoanPlayerAbilities.m_nStrength;
					gManager.specialModeLoanPlayerInfo.add_catch_ability.v = gManager.specialModeLoanPlayerAbilities.m_nCatch;

					changeFriendInfo.representPlayerUniqueID = gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID;
					changeFriendInfo.representPlayerCardCode = gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nCode;
					changeFriendInfo.representPlayerLevel = gManager.specialModeLoanPlayerCard.m_nLevel;
					changeFriendInfo.representPlayerCondition = gManager.specialModeLoanPlayerCard.m_nCondition;
				}
			}
			else if(resultValue == 0) // 임시 유저에 대한 정보였다
			{
				// Result 0 takes the first list entry with the same card code and unique ID 0;
				// added abilities are zeroed.
				changeFriendInfo = gManager.myFriendListIngameAndFacebook.Find(infoa => infoa.representPlayerCardCode == gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nCode &&  infoa.representPlayerUniqueID == 0);

				gManager.specialModeLoanPlayerInfo.tableOriginCardInfo = GameManager.Instance.GetPlayerCardTable(gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nCode);
				gManager.specialModeLoanPlayerInfo.level = gManager.specialModeLoanPlayerCard.m_nLevel;
				gManager.specialModeLoanPlayerInfo.condition = gManager.specialModeLoanPlayerCard.m_nCondition;
				gManager.specialModeLoanPlayerInfo.activePotentialIndex = gManager.specialModeLoanPlayerCard.m_nActivePotentialIdx;
				gManager.specialModeLoanPlayerInfo.index = gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nCode;
				gManager.specialModeLoanPlayerInfo.slotIndex = gManager.specialModeLoanPlayerCard.m_nSlot;
				gManager.specialModeLoanPlayerInfo.uniqId = gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID;
				gManager.specialModeLoanPlayerInfo.add_shoot_ability.v = 0.0f;
				gManager.specialModeLoanPlayerInfo.add_dribble_ability.v = 0.0f;
				gManager.specialModeLoanPlayerInfo.add_defensive_ability.v = 0.0f;
				gManager.specialModeLoanPlayerInfo.add_passing_ability.v = 0.0f;
				gManager.specialModeLoanPlayerInfo.add_speed_ability.v = 0.0f;
				gManager.specialModeLoanPlayerInfo.add_stamina_ability.v = 0.0f;
				gManager.specialModeLoanPlayerInfo.add_catch_ability.v = 0.0f;

				if(changeFriendInfo != null)
				{
					changeFriendInfo.representPlayerUniqueID = gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID;
					changeFriendInfo.representPlayerCardCode = gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nCode;
					changeFriendInfo.representPlayerLevel = gManager.specialModeLoanPlayerCard.m_nLevel;
					changeFriendInfo.representPlayerCondition = gManager.specialModeLoanPlayerCard.m_nCondition;
				}
			}

			// An unchanged player opens the compare popup; a changed one shows text 2713, resets
			// the loan grid and cancels the loan request.
			if(gManager.specialModeMapInstance != null)
			{
				if(!bAbilityChanged) // 선수 정보가 바뀌지 않았다
					gManager.specialModeMapInstance.OpenComparePopup(gManager.specialModeSelected_SubstitutePlayer_ID.v, gManager.specialModeLoanPlayerCard.m_tBaseCard.m_nUniqueID);
				else
				{
					gManager.specialModeMapInstance.OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(2713));
					
					if(gManager.specialModeMapInstance.loan_Grid != null)
						gManager.specialModeMapInstance.loan_Grid.GetComponent<LoanGrid>().ResetLoanObject();
					
					gManager.CancelLoanRequest();
				}
			}

			Debug.Log("수신 성공");
		}
	}

	/// <summary>
	/// Image-load callback; comparing this with null catches a destroyed Unity object, and an
	/// inactive entry returns before storing the texture.
	/// </summary>
	public void LoadProfileTexture(string param, Texture2D texture)
	{
		if(this == null)
			return;
		Debug.Log(string.Format("katalk nick : {0}", friendInfo.kakaoNickName));
		
		if(!gameObject.activeSelf)
			return;
		tex_KatalkImage.gameObject.SetActive(true);
		tex_KatalkImage.mainTexture = texture;
		friendInfo.profileTexture = texture;
	}
	
	/// <summary>
	/// Builds a card with fixed values, only when login has not succeeded.
	/// </summary>
	void for_Test()
	{
		if(NetManager.Instance.bLoginSuccess)
			return;
		
		MakePlayerCard();
		playerCardBase.MakePlayerCard(100000046, 1, 1, 1);
	}
}
