/*
 * Builds a result panel that compares a player card's abilities before and after a level-up, a
 * plus level-up or an ability redistribution, and lights up an effect for each ability that rose.
 * Initialize resets the panel and creates its card view. One of Set, SetPlus, SetRecent or
 * SetPlusRecent then reads the card from GameManager and writes original values, result values and
 * "(+n)" deltas into paired labels, picking a branch from the shared
 * TeamManagingMain.Instance.AbilityRedistributeType. SetAbilityChange fills the AbilityChangeCheck
 * flags, and RedistributeEffectStart reads them to switch light groups on or off. The submit
 * handler closes the panel, destroys the effect and sets the shared type to -2.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour whose public labels, sprites and button are wired in the scene. The setter methods
/// dereference them without null checks, so they must all be assigned before Initialize or any Set
/// method runs.
/// </summary>
public class LevelUpResult_Panel : MonoBehaviour {
	/// <summary>
	/// Written by Initialize from AbilityRedistributeType, and overwritten by SetRecent and
	/// SetPlusRecent with their own fixed title.
	/// </summary>
	public UILabel ResultTitle_Label;
	/// <summary>
	/// Left column: each *Original_Label shows an ability as it was before the change, as a
	/// truncated integer.
	/// </summary>
	public UILabel DefenceOriginal_Label;
	public UILabel DefenceAddOriginal_Label;
	public UILabel DribbleOriginal_Label;			// 실제는 캐칭
	public UILabel DribbleAddOriginal_Label;		// 실제는 캐칭
	public UILabel HealthOriginal_Label;
	public UILabel HealthAddOriginal_Label;

	public UILabel PassOriginal_Label;
	public UILabel PassAddOriginal_Label;
	public UILabel ShootOriginal_Label;
	public UILabel ShootAddOriginal_Label;
	public UILabel SpeedOriginal_Label;
	public UILabel SpeedAddOriginal_Label;
	/// <summary>
	/// Shows "NLV" on the level paths (Set, SetRecent) and "+N" on the plus paths (SetPlus,
	/// SetPlusRecent).
	/// </summary>
	public UILabel LevelOriginal_Label;

	/// <summary>
	/// Right column: each *Result_Label shows the current total, and each *AddResult_Label shows
	/// "(+n)" only when that ability rose.
	/// </summary>
	public UILabel DefenceResult_Label;
	public UILabel DefenceAddResult_Label;
	public UILabel DribbleResult_Label;				// 실제는 캐칭
	public UILabel DribbleAddResult_Label;			// 실제는 캐칭
	public UILabel HealthResult_Label;
	public UILabel HealthAddResult_Label;

	public UILabel PassResult_Label;
	public UILabel PassAddResult_Label;
	public UILabel ShootResult_Label;
	public UILabel ShootAddResult_Label;
	public UILabel SpeedResult_Label;
	public UILabel SpeedAddResult_Label;
	public UILabel LevelResult_Label;

	/// <summary>
	/// Headings over the dribble row. Initialize renames them for keepers, because the setters put
	/// catch values in that row for "GK" cards.
	/// </summary>
	public UILabel DribbleOriginalTitle_Label;
	public UILabel DribbleResultTitle_Label;

	/// <summary>
	/// Up arrows, one per displayed row. Initialize hides them all, and a setter shows one only
	/// when that row's delta is greater than zero.
	/// </summary>
	public UISprite DefenceUp_Sprite;
	public UISprite DribbleUp_Sprite;
	public UISprite HealthUp_Sprite;
	public UISprite PassUp_Sprite;
	public UISprite ShootUp_Sprite;
	public UISprite SpeedUp_Sprite;

	/// <summary>
	/// Shown on the level-up branches and by both Recent methods, and hidden on the
	/// full-redistribution branches (types 1 and 3).
	/// </summary>
	public UIButton ReDistribution_Button;

	/// <summary>
	/// Effect instance created on first use by RedistributeEffectStart and destroyed by the submit
	/// handler. After destruction Unity's == null test is true, so the next start builds a fresh
	/// one.
	/// </summary>
	GameObject LevelUpResult_Panel_Redistribution_ef;
	/// <summary>
	/// Card view created once by Initialize and reused on later openings. Set and SetPlus call it
	/// without a check, so Initialize must run before them.
	/// </summary>
	CardBase ResultCard;

	/// <summary>
	/// Pre-change add values stored by SetBeforeAddAbility and returned only by
	/// GetBeforeAddAbility; no display method in this class reads them.
	/// </summary>
	int Before_DefenceAdd;
	int Before_DribbleAdd;
	int Before_HealthAdd;
	int Before_PassAdd;
	int Before_ShootAdd;
	int Before_SpeedAdd;
	int Before_Catch;

	/// <summary>
	/// Indexed by ability, not by label order: 0 stamina, 1 shoot, 2 dribble or catch, 3 pass, 4
	/// defence, 5 speed. RedistributeEffectStart maps these to light groups A through F.
	/// </summary>
	bool[] AbilityChangeCheck = new bool[6];
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Prepares the panel for a new result. bKeeper only changes the dribble-row headings; the
	/// setters decide catch versus dribble independently from the card's position field.
	/// </summary>
	public void Initialize(bool bKeeper)
	{
		// Clears arrows left over from the previous showing. A setter will switch on only the rows
		// that rose.
		DefenceUp_Sprite.gameObject.SetActive(false);
		DribbleUp_Sprite.gameObject.SetActive(false);
		HealthUp_Sprite.gameObject.SetActive(false);
		PassUp_Sprite.gameObject.SetActive(false);
		ShootUp_Sprite.gameObject.SetActive(false);
		SpeedUp_Sprite.gameObject.SetActive(false);

		// -1 is the level-up title, 0 and 2 share one redistribution title, and 1 and 3 share the
		// full-redistribution title. Any other value, such as the -2 left by submit, keeps
		// whatever title was there before.
		if(TeamManagingMain.Instance.AbilityRedistributeType == -1)
		{
			ResultTitle_Label.text = "강화성공";
		}
		else if(TeamManagingMain.Instance.AbilityRedistributeType == 0 || TeamManagingMain.Instance.AbilityRedistributeType == 2)
		{
			ResultTitle_Label.text = "재분배 완료";
		}
		else if(TeamManagingMain.Instance.AbilityRedistributeType == 1 || TeamManagingMain.Instance.AbilityRedistributeType == 3)
		{
			ResultTitle_Label.text = "전체 재분배 완료";
		}

		// Only the headings change here. The numbers come from the setters, which check
		// tableOriginCardInfo.position == "GK" themselves.
		if(bKeeper)
		{
			DribbleOriginalTitle_Label.text = "캐칭";
			DribbleResultTitle_Label.text	= "캐칭";
		}
		else
		{
			DribbleOriginalTitle_Label.text = "드리블";
			DribbleResultTitle_Label.text	= "드리블";
		}

		// card
		if(ResultCard == null)
		{
			// Loads the card prefab through Resource.Load, instantiates it, and parents it to this
			// panel. It is placed 140 units down the panel's local y axis at 0.65 scale, with no
			// rotation.
			GameObject go = Resource.Load<GameObject>("Prefabs/CardBaseObject");
			go = Instantiate(go) as GameObject;
			ResultCard = go.GetComponent<CardBase>();
			ResultCard.transform.parent = this.gameObject.transform;
			ResultCard.transform.localPosition = new Vector3(0,-140,0);
			ResultCard.transform.localScale = new Vector3(0.65f,0.65f,1.0f);
			ResultCard.transform.localRotation = Quaternion.identity;
			ResultCard.gameObject.SetActive(true);
		}

		// Raises the shared wait flag on TeamManagingMain. Nothing in this class sets it back to
		// false.
		TeamManagingMain.Instance.bWaitAbilityRedistribution = true;
	}

	/// <summary>
	/// 다시 돌아가기전 적용 되어있던 챔피언 능력치 수치를 보낸다
	/// To. LevelUpPopup
	/// </summary>
	public void SetBeforeAddAbility(int DefenceAdd, int DribbleAdd, int HealthAdd, int PassAdd, int ShootAdd, int SpeedAdd, int CatchAdd)
	{
		// Stored in parameter order: defence, dribble, health, pass, shoot, speed, catch.
		// GetBeforeAddAbility returns them in a different order.
		Before_DefenceAdd = DefenceAdd;
		Before_DribbleAdd = DribbleAdd;
		Before_HealthAdd = HealthAdd;
		Before_PassAdd = PassAdd;
		Before_ShootAdd = ShootAdd;
		Before_SpeedAdd = SpeedAdd;
		Before_Catch = CatchAdd;
	}

	/// <summary>
	/// 재분배 준비할때 원래 능력치 수치를 가져온다
	/// From. TeamMangingMain
	/// </summary>
	public int[] GetBeforeAddAbility()
	{
		// Index order is shoot, dribble, defence, pass, speed, catch, health. For example,
		// SetBeforeAddAbility(1,2,3,4,5,6,7) comes back as {5,2,1,4,6,7,3}, so callers must index
		// by this layout.
		int[] AbilityAdds = new int[7];
		AbilityAdds[0] = Before_ShootAdd;
		AbilityAdds[1] = Before_DribbleAdd;
		AbilityAdds[2] = Before_DefenceAdd;
		AbilityAdds[3] = Before_PassAdd;
		AbilityAdds[4] = Before_SpeedAdd;
		AbilityAdds[5] = Before_Catch;
		AbilityAdds[6] = Before_HealthAdd;
		return AbilityAdds;
	}

	/// <summary>
	/// 재분배 결과창 능력치 수치 셋팅(강화 후)
	/// </summary>
	public void Set(long id)
	{
		// Fills the panel after a normal level-up (types -1 and 0) or a full redistribution (type
		// 1). The card's current add_* fields are compared against a reference to get each row's
		// delta.
		GameManager.PlayerInfo card = GameManager.Instance.GetMyPlayerCardInfo(id);
		// An unknown id leaves the panel untouched: no labels, arrows, button or card view are
		// changed.
		if(card == null) return;

		// The deltas start at zero. If the type matches neither branch, they stay zero, so every
		// arrow and "(+n)" label is hidden, and the original labels, defence result and button
		// keep their previous state.
		float DefenceAdd_Difference = 0;
		float DribbleAdd_Difference = 0;
		float HealthAdd_Difference = 0;
		float PassAdd_Difference = 0;
		float ShootAdd_Difference = 0;
		float SpeedAdd_Difference = 0;
		float CatchAdd_Difference = 0;

		// 강화
		if(TeamManagingMain.Instance.AbilityRedistributeType == -1
			|| TeamManagingMain.Instance.AbilityRedistributeType == 0)
		{
			// Before-level comes from the level-up popup's recorded request level, and after-level
			// comes from the refreshed card. For example, 7 and 9 show "7LV" and "9LV".
			LevelOriginal_Label.text = TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelBeforeLevelUpRequest.ToString() + "LV";
			LevelResult_Label.text = card.level.ToString() + "LV";

			// Snapshot of the card's add values taken by TeamManagingMain before the level-up
			// request. These serve as both the original column and the subtraction base for each
			// delta.
			float DefenceAdd = TeamManagingMain.Instance.BeforeLevelup_DefenceAdd;
			float CatchAdd = TeamManagingMain.Instance.BeforeLevelup_CatchAdd;
			float DribbleAdd = TeamManagingMain.Instance.BeforeLevelup_DribbleAdd;
			float StaminaAdd = TeamManagingMain.Instance.BeforeLevelup_StaminaAdd;
			float PassAdd = TeamManagingMain.Instance.BeforeLevelup_PassAdd;
			float ShootAdd = TeamManagingMain.Instance.BeforeLevelup_ShootAdd;
			float SpeedAdd = TeamManagingMain.Instance.BeforeLevelup_SpeedAdd;

			// Original is the table base plus the snapshot add, truncated toward zero. For
			// example, a base of 50 plus 12.8 gives (int)62.8, shown as "62".
			DefenceOriginal_Label.text = ((int)(card.tableOriginCardInfo.defensive_ability + DefenceAdd)).ToString();
			// Keepers show catch in the dribble row; every other position shows dribble.
			if(card.tableOriginCardInfo.position == "GK")
			{
				DribbleOriginal_Label.text = ((int)(card.tableOriginCardInfo.catch_ability + CatchAdd)).ToString();
			}
			else
			{
				DribbleOriginal_Label.text = ((int)(card.tableOriginCardInfo.dribble_ability + DribbleAdd)).ToString();
			}
			HealthOriginal_Label.text = ((int)(card.tableOriginCardInfo.stamina_ability + StaminaAdd)).ToString();
			PassOriginal_Label.text = ((int)(card.tableOriginCardInfo.passing_ability + PassAdd)).ToString();
			ShootOriginal_Label.text = ((int)(card.tableOriginCardInfo.shoot_ability + ShootAdd)).ToString();
			SpeedOriginal_Label.text = ((int)(card.tableOriginCardInfo.speed_ability + SpeedAdd)).ToString();

			//result
			DefenceResult_Label.text = ((int)(card.tableOriginCardInfo.defensive_ability + card.add_defensive_ability.v)).ToString();

			// Delta is the current add minus the snapshot. For example, an add of 15.8 against a
			// snapshot of 12.8 gives 3.0, shown as "(+3)".
			DefenceAdd_Difference = card.add_defensive_ability.v - DefenceAdd;
			CatchAdd_Difference = card.add_catch_ability.v - CatchAdd;
			DribbleAdd_Difference = card.add_dribble_ability.v - DribbleAdd;
			HealthAdd_Difference = card.add_stamina_ability.v - StaminaAdd;
			PassAdd_Difference = card.add_passing_ability.v - PassAdd;
			ShootAdd_Difference = card.add_shoot_ability.v - ShootAdd;
			SpeedAdd_Difference = card.add_speed_ability.v - SpeedAdd;
			// 강화에 경우만 재분배 버튼 활성화.
			ReDistribution_Button.gameObject.SetActive(true);
		}
		// 재분배
		else if(TeamManagingMain.Instance.AbilityRedistributeType == 1)
		{
			// 원본 수치는 강화 전의 능력치로 출력.
			LevelOriginal_Label.text = card.level.ToString() + "LV";
			// Redistribution does not change level, so both level labels show the same value.
			LevelResult_Label.text = card.level.ToString() + "LV";

			// On this branch the original column shows the bare table base, without any add value.
			DefenceOriginal_Label.text = ((int)(card.tableOriginCardInfo.defensive_ability)).ToString();
			if(card.tableOriginCardInfo.position == "GK")
			{
				DribbleOriginal_Label.text = ((int)(card.tableOriginCardInfo.catch_ability)).ToString();
			}
			else
			{
				DribbleOriginal_Label.text = ((int)(card.tableOriginCardInfo.dribble_ability)).ToString();
			}
			HealthOriginal_Label.text = ((int)(card.tableOriginCardInfo.stamina_ability)).ToString();
			PassOriginal_Label.text = ((int)(card.tableOriginCardInfo.passing_ability)).ToString();
			ShootOriginal_Label.text = ((int)(card.tableOriginCardInfo.shoot_ability)).ToString();
			SpeedOriginal_Label.text = ((int)(card.tableOriginCardInfo.speed_ability)).ToString();

			//result
			DefenceResult_Label.text = ((int)(card.tableOriginCardInfo.defensive_ability + card.add_defensive_ability.v)).ToString();
			
			// Delta is the add value minus the plus_add value for each ability. A result of zero
			// or below hides that row's arrow.
			DefenceAdd_Difference = card.add_defensive_ability.v - card.plus_add_defensive_ability.v;
			CatchAdd_Difference = card.add_catch_ability.v - card.plus_add_catch_ability.v;
			DribbleAdd_Difference = card.add_dribble_ability.v - card.plus_add_dribble_ability.v;
			HealthAdd_Difference = card.add_stamina_ability.v - card.plus_add_stamina_ability.v;
			PassAdd_Difference = card.add_passing_ability.v - card.plus_add_passing_ability.v;
			ShootAdd_Difference = card.add_shoot_ability.v - card.plus_add_shoot_ability.v;
			SpeedAdd_Difference = card.add_speed_ability.v - card.plus_add_speed_ability.v;
			// 재분배의 경우 재분배 버튼 사용 X
			ReDistribution_Button.gameObject.SetActive(false);
		}

		// Only strictly positive deltas are shown, and the cast truncates. A delta of 0.6 passes
		// the test but prints "(+0)", while 0 or any negative value hides both the arrow and the
		// label.
		if(DefenceAdd_Difference > 0)
		{
			DefenceUp_Sprite.gameObject.SetActive(true);
			DefenceAddResult_Label.gameObject.SetActive(true);
			DefenceAddResult_Label.text = "(+" + (int)DefenceAdd_Difference + ")";
		}
		else
		{
			DefenceUp_Sprite.gameObject.SetActive(false);
			DefenceAddResult_Label.gameObject.SetActive(false);
		}
		
		// The GK choice is repeated here because the result total and the delta must both come
		// from catch fields for keepers.
		if(card.tableOriginCardInfo.position == "GK")
		{
			DribbleResult_Label.text = ((int)(card.tableOriginCardInfo.catch_ability + card.add_catch_ability.v)).ToString();

			if(CatchAdd_Difference > 0)
			{
				DribbleUp_Sprite.gameObject.SetActive(true);
				DribbleAddResult_Label.gameObject.SetActive(true);
				DribbleAddResult_Label.text = "(+" + (int)CatchAdd_Difference + ")";
			}
			else
			{
				DribbleUp_Sprite.gameObject.SetActive(false);
				DribbleAddResult_Label.gameObject.SetActive(false);
			}
		}
		else
		{
			DribbleResult_Label.text = ((int)(card.tableOriginCardInfo.dribble_ability + card.add_dribble_ability.v)).ToString();
		
			if(DribbleAdd_Difference > 0)
			{
				DribbleUp_Sprite.gameObject.SetActive(true);
				DribbleAddResult_Label.gameObject.SetActive(true);
				DribbleAddResult_Label.text = "(+" + (int)DribbleAdd_Difference + ")";
			}
			else
			{
				DribbleUp_Sprite.gameObject.SetActive(false);
				DribbleAddResult_Label.gameObject.SetActive(false);
			}
		}

		// From here on, result totals are written whatever the branch, always as table base plus
		// add, truncated.
		HealthResult_Label.text = ((int)(card.tableOriginCardInfo.stamina_ability + card.add_stamina_ability.v)).ToString();
		if(HealthAdd_Difference > 0)
		{
			HealthUp_Sprite.gameObject.SetActive(true);
			HealthAddResult_Label.gameObject.SetActive(true);
			HealthAddResult_Label.text = "(+" + (int)HealthAdd_Difference + ")";
		}
		else
		{
			HealthUp_Sprite.gameObject.SetActive(false);
			HealthAddResult_Label.gameObject.SetActive(false);
		}

		PassResult_Label.text = ((int)(card.tableOriginCardInfo.passing_ability + card.add_passing_ability.v)).ToString();
		if(PassAdd_Difference > 0)
		{
			PassUp_Sprite.gameObject.SetActive(true);
			PassAddResult_Label.gameObject.SetActive(true);
			PassAddResult_Label.text = "(+" + (int)PassAdd_Difference + ")";
		}
		else
		{
			PassUp_Sprite.gameObject.SetActive(false);
			PassAddResult_Label.gameObject.SetActive(false);
		}

		ShootResult_Label.text = ((int)(card.tableOriginCardInfo.shoot_ability + card.add_shoot_ability.v)).ToString();
		if(ShootAdd_Difference > 0)
		{
			ShootUp_Sprite.gameObject.SetActive(true);
			ShootAddResult_Label.gameObject.SetActive(true);
			ShootAddResult_Label.text = "(+" + (int)ShootAdd_Difference + ")";
		}
		else
		{
			ShootUp_Sprite.gameObject.SetActive(false);
			ShootAddResult_Label.gameObject.SetActive(false);
		}
			
		SpeedResult_Label.text = ((int)(card.tableOriginCardInfo.speed_ability + card.add_speed_ability.v)).ToString();
		if(SpeedAdd_Difference > 0)
		{
			SpeedUp_Sprite.gameObject.SetActive(true);
			SpeedAddResult_Label.gameObject.SetActive(true);
			SpeedAddResult_Label.text = "(+" + (int)SpeedAdd_Difference + ")";
		}
		else
		{
			SpeedUp_Sprite.gameObject.SetActive(false);
			SpeedAddResult_Label.gameObject.SetActive(false);
		}

		// Logs the raw float deltas, so fractional parts appear in the log even though the labels
		// show truncated integers.
		string playerAddString = string.Empty;
		playerAddString += ("add_defensive_ability : " + DefenceAdd_Difference + "\r\n");
		playerAddString += ("add_catch_ability : " + CatchAdd_Difference + "\r\n");
		playerAddString += ("add_dribble_ability : " + DribbleAdd_Difference + "\r\n");
		playerAddString += ("add_stamina_ability : " + HealthAdd_Difference + "\r\n");
		playerAddString += ("add_passing_ability : "  + PassAdd_Difference + "\r\n");
		playerAddString += ("add_shoot_ability : " + ShootAdd_Difference + "\r\n");
		playerAddString += ("add_speed_ability : " + SpeedAdd_Difference + "\r\n");

		Debug.Log(playerAddString);

		// card
		ResultCard.MakePlayerCard(card, TeamManagingMain.Instance.ChangeUniform, false);
	}

	/// <summary>
	/// 재분배 결과창 능력치 수치 셋팅(플러스 강화 후)
	/// </summary>
	public void SetPlus(long id)
	{
		// Plus counterpart of Set: covers a plus level-up (types -1 and 2) and a plus
		// redistribution (type 3). Deltas come from the card's plus_add_* fields.
		GameManager.PlayerInfo card = GameManager.Instance.GetMyPlayerCardInfo(id);
		// An unknown id leaves the panel unchanged, as in Set.
		if(card == null) return;
		float DefenceAdd_Difference = 0;
		float DribbleAdd_Difference = 0;
		float HealthAdd_Difference = 0;
		float PassAdd_Difference = 0;
		float ShootAdd_Difference = 0;
		float SpeedAdd_Difference = 0;
		float CatchAdd_Difference = 0;

		// 강화
		if(TeamManagingMain.Instance.AbilityRedistributeType == -1
			|| TeamManagingMain.Instance.AbilityRedistributeType == 2)
		{
			// Before-value is the current plus point minus the points the item card added. For
			// example, plusPoint 5 with 2 added shows "+3" then "+5".
			LevelOriginal_Label.text = "+" + (card.plusPoint - TeamManagingMain.Instance.PlayerLevelUpPopupScript.PlusItemCardAddPoint).ToString();
			LevelResult_Label.text = "+" + card.plusPoint;

			// Snapshot of the plus add values taken by TeamManagingMain before the plus level-up
			// request.
			float DefenceAdd = TeamManagingMain.Instance.BeforePlusLevelup_DefenceAdd;
			float CatchAdd = TeamManagingMain.Instance.BeforePlusLevelup_CatchAdd;
			float DribbleAdd = TeamManagingMain.Instance.BeforePlusLevelup_DribbleAdd;
			float StaminaAdd = TeamManagingMain.Instance.BeforePlusLevelup_StaminaAdd;
			float PassAdd = TeamManagingMain.Instance.BeforePlusLevelup_PassAdd;
			float ShootAdd = TeamManagingMain.Instance.BeforePlusLevelup_ShootAdd;
			float SpeedAdd = TeamManagingMain.Instance.BeforePlusLevelup_SpeedAdd;

			DefenceOriginal_Label.text = ((int)(card.tableOriginCardInfo.defensive_ability + DefenceAdd)).ToString();
			if(card.tableOriginCardInfo.position == "GK")
			{
				DribbleOriginal_Label.text = ((int)(card.tableOriginCardInfo.catch_ability + CatchAdd)).ToString();
			}
			else
			{
				DribbleOriginal_Label.text = ((int)(card.tableOriginCardInfo.dribble_ability + DribbleAdd)).ToString();
			}
			HealthOriginal_Label.text = ((int)(card.tableOriginCardInfo.stamina_ability + StaminaAdd)).ToString();
			PassOriginal_Label.text = ((int)(card.tableOriginCardInfo.passing_ability + PassAdd)).ToString();
			ShootOriginal_Label.text = ((int)(card.tableOriginCardInfo.shoot_ability + ShootAdd)).ToString();
			SpeedOriginal_Label.text = ((int)(card.tableOriginCardInfo.speed_ability + SpeedAdd)).ToString();

			
			//result
			DefenceResult_Label.text = ((int)(card.tableOriginCardInfo.defensive_ability + card.add_defensive_ability.v)).ToString();
			
			// Deltas here subtract the snapshot from plus_add_* values, while the result labels
			// below still use table base plus add_*. The shown total and the "(+n)" therefore come
			// from different fields.
			DefenceAdd_Difference = card.plus_add_defensive_ability.v - DefenceAdd;
			CatchAdd_Difference = card.plus_add_catch_ability.v - CatchAdd;
			DribbleAdd_Difference = card.plus_add_dribble_ability.v - DribbleAdd;
			HealthAdd_Difference = card.plus_add_stamina_ability.v - StaminaAdd;
			PassAdd_Difference = card.plus_add_passing_ability.v - PassAdd;
			ShootAdd_Difference = card.plus_add_shoot_ability.v - ShootAdd;
			SpeedAdd_Difference = card.plus_add_speed_ability.v - SpeedAdd;
			// 재분배의 경우만 재분배 버튼 활성화.
			ReDistribution_Button.gameObject.SetActive(true);
		}
		// 재분배
		else if(TeamManagingMain.Instance.AbilityRedistributeType == 3)
		{
			// Plus redistribution leaves plusPoint unchanged, so both labels show the same "+N".
			LevelOriginal_Label.text = "+" + card.plusPoint.ToString();
			LevelResult_Label.text = "+" + card.plusPoint.ToString();
			DefenceOriginal_Label.text = ((int)(card.tableOriginCardInfo.defensive_ability)).ToString();
			if(card.tableOriginCardInfo.position == "GK")
			{
				DribbleOriginal_Label.text = ((int)(card.tableOriginCardInfo.catch_ability)).ToString();
			}
			else
			{
				DribbleOriginal_Label.text = ((int)(card.tableOriginCardInfo.dribble_ability)).ToString();
			}
			HealthOriginal_Label.text = ((int)(card.tableOriginCardInfo.stamina_ability)).ToString();
			PassOriginal_Label.text = ((int)(card.tableOriginCardInfo.passing_ability)).ToString();
			ShootOriginal_Label.text = ((int)(card.tableOriginCardInfo.shoot_ability)).ToString();
			SpeedOriginal_Label.text = ((int)(card.tableOriginCardInfo.speed_ability)).ToString();
			//result
			DefenceResult_Label.text = ((int)(card.tableOriginCardInfo.defensive_ability + card.add_defensive_ability.v)).ToString();

			// Deltas are the plus_add values themselves, not differences. Any positive plus bonus
			// shows as a gain; for example, 4.5 prints "(+4)".
			DefenceAdd_Difference = card.plus_add_defensive_ability.v;
			CatchAdd_Difference = card.plus_add_catch_ability.v;
			DribbleAdd_Difference = card.plus_add_dribble_ability.v;
			HealthAdd_Difference = card.plus_add_stamina_ability.v;
			PassAdd_Difference = card.plus_add_passing_ability.v;
			ShootAdd_Difference = card.plus_add_shoot_ability.v;
			SpeedAdd_Difference = card.plus_add_speed_ability.v;
			// 재분배의 경우 재분배 버튼 사용 X
			ReDistribution_Button.gameObject.SetActive(false);
		}

		// Same rule as in Set: the arrow and "(+n)" appear only for a delta strictly above zero,
		// with the value truncated.
		if(DefenceAdd_Difference > 0)
		{
			DefenceUp_Sprite.gameObject.SetActive(true);
			DefenceAddResult_Label.gameObject.SetActive(true);
			DefenceAddResult_Label.text = "(+" + (int)DefenceAdd_Difference + ")";
		}
		else
		{
			DefenceUp_Sprite.gameObject.SetActive(false);
			DefenceAddResult_Label.gameObject.SetActive(false);
		}
		
		// Keeper check again, so the result total and the delta both use catch for "GK" cards.
		if(card.tableOriginCardInfo.position == "GK")
		{
			DribbleResult_Label.text = ((int)(card.tableOriginCardInfo.catch_ability + card.add_catch_ability.v)).ToString();
			if(CatchAdd_Difference > 0)
			{
				DribbleUp_Sprite.gameObject.SetActive(true);
				DribbleAddResult_Label.gameObject.SetActive(true);
				DribbleAddResult_Label.text = "(+" + (int)CatchAdd_Difference + ")";
			}
			else
			{
				DribbleUp_Sprite.gameObject.SetActive(false);
				DribbleAddResult_Label.gameObject.SetActive(false);
			}
		}
		else
		{
			DribbleResult_Label.text = ((int)(card.tableOriginCardInfo.dribble_ability + card.add_dribble_ability.v)).ToString();
			if(DribbleAdd_Difference > 0)
			{
				DribbleUp_Sprite.gameObject.SetActive(true);
				DribbleAddResult_Label.gameObject.SetActive(true);
				DribbleAddResult_Label.text = "(+" + (int)DribbleAdd_Difference + ")";
			}
			else
			{
				DribbleUp_Sprite.gameObject.SetActive(false);
				DribbleAddResult_Label.gameObject.SetActive(false);
			}
		}
		// Result totals are written on every path, from table base plus add_*, and not from
		// plus_add_*.
		HealthResult_Label.text = ((int)(card.tableOriginCardInfo.stamina_ability + card.add_stamina_ability.v)).ToString();
		if(HealthAdd_Difference > 0)
		{
			HealthUp_Sprite.gameObject.SetActive(true);
			HealthAddResult_Label.gameObject.SetActive(true);
			HealthAddResult_Label.text = "(+" + (int)HealthAdd_Difference + ")";
		}
		else
		{
			HealthUp_Sprite.gameObject.SetActive(false);
			HealthAddResult_Label.gameObject.SetActive(false);
		}

		PassResult_Label.text = ((int)(card.tableOriginCardInfo.passing_ability + card.add_passing_ability.v)).ToString();
		if(PassAdd_Difference > 0)
		{
			PassUp_Sprite.gameObject.SetActive(true);
			PassAddResult_Label.gameObject.SetActive(true);
			PassAddResult_Label.text = "(+" + (int)PassAdd_Difference + ")";
		}
		else
		{
			PassUp_Sprite.gameObject.SetActive(false);
			PassAddResult_Label.gameObject.SetActive(false);
		}

		ShootResult_Label.text = ((int)(card.tableOriginCardInfo.shoot_ability + card.add_shoot_ability.v)).ToString();
		if(ShootAdd_Difference > 0)
		{
			ShootUp_Sprite.gameObject.SetActive(true);
			ShootAddResult_Label.gameObject.SetActive(true);
			ShootAddResult_Label.text = "(+" + (int)ShootAdd_Difference + ")";
		}
		else
		{
			ShootUp_Sprite.gameObject.SetActive(false);
			ShootAddResult_Label.gameObject.SetActive(false);
		}
			
		SpeedResult_Label.text = ((int)(card.tableOriginCardInfo.speed_ability + card.add_speed_ability.v)).ToString();
		if(SpeedAdd_Difference > 0)
		{
			SpeedUp_Sprite.gameObject.SetActive(true);
			SpeedAddResult_Label.gameObject.SetActive(true);
			SpeedAddResult_Label.text = "(+" + (int)SpeedAdd_Difference + ")";
		}
		else
		{
			SpeedUp_Sprite.gameObject.SetActive(false);
			SpeedAddResult_Label.gameObject.SetActive(false);
		}

		// Logs the float deltas computed above, in the same format as Set.
		string playerAddString = string.Empty;
		playerAddString += ("add_defensive_ability : " + DefenceAdd_Difference + "\r\n");
		playerAddString += ("add_catch_ability : " + CatchAdd_Difference + "\r\n");
		playerAddString += ("add_dribble_ability : " + DribbleAdd_Difference + "\r\n");
		playerAddString += ("add_stamina_ability : " + HealthAdd_Difference + "\r\n");
		playerAddString += ("add_passing_ability : " + PassAdd_Difference + "\r\n");
		playerAddString += ("add_shoot_ability : " + ShootAdd_Difference + "\r\n");
		playerAddString += ("add_speed_ability : " + SpeedAdd_Difference + "\r\n");
		
		Debug.Log(playerAddString);

		// card
		ResultCard.MakePlayerCard(card, TeamManagingMain.Instance.ChangeUniform, false);
	}

	/// <summary>
	/// 최근 재분배 결과 셋팅
	/// _catch : 캐칭 수치
	/// _defence : 수비 수치
	/// _dribble : 드리블 수치
	/// _pass : 패스 수치
	/// _shoot : 슈팅 수치
	/// _speed : 스피드 수치
	/// _strength : 스테미너 수치
	/// upLevel : 어디까지 강화를 했는지
	/// </summary>
	public void SetRecent(long id, int _catch
		, int _defence
		, int _dribble
		, int _pass
		, int _shoot
		, int _speed
		, int _strength,int uplevel)
	{
		// Shows a redistribution the caller already knows about: the deltas arrive as integers,
		// and the original column is derived by subtracting them from the card's current totals.
		GameManager.PlayerInfo card =  GameManager.Instance.GetMyPlayerCardInfo(id) ;
		if(card == null) return;

		// uplevel is subtracted to rebuild the earlier level. For example, level 10 with uplevel 2
		// shows "8LV" then "10LV".
		LevelOriginal_Label.text = (card.level - uplevel).ToString() + "LV";
		LevelResult_Label.text = card.level.ToString() + "LV";

		// Current totals are table base plus add_*, each truncated to int before any subtraction.
		int nowDefence = (int)(card.tableOriginCardInfo.defensive_ability + card.add_defensive_ability.v);
		int nowCatch = (int)(card.tableOriginCardInfo.catch_ability + card.add_catch_ability.v);
		int nowDribble = (int)(card.tableOriginCardInfo.dribble_ability + card.add_dribble_ability.v);
		int nowPass = (int)(card.tableOriginCardInfo.passing_ability + card.add_passing_ability.v);
		int nowShoot = (int)(card.tableOriginCardInfo.shoot_ability + card.add_shoot_ability.v);
		int nowSpeed = (int)(card.tableOriginCardInfo.speed_ability + card.add_speed_ability.v);
		int nowStamina = (int)(card.tableOriginCardInfo.stamina_ability + card.add_stamina_ability.v);

		// Original equals current minus the passed delta. For example, a current total of 62 with
		// _defence 3 shows 59. A negative delta makes the original exceed the current value.
		DefenceOriginal_Label.text = (nowDefence-_defence).ToString();

		if(card.tableOriginCardInfo.position == "GK")
		{
			DribbleOriginal_Label.text = (nowCatch-_catch).ToString();
		}
		else
		{
			DribbleOriginal_Label.text = (nowDribble-_dribble).ToString();
		}
		
		HealthOriginal_Label.text = (nowStamina-_strength).ToString();
		PassOriginal_Label.text = (nowPass-_pass).ToString();
		ShootOriginal_Label.text = (nowShoot-_shoot).ToString();
		SpeedOriginal_Label.text = (nowSpeed-_speed).ToString();

		//result
		DefenceResult_Label.text = nowDefence.ToString();
		// The deltas are already ints, so no truncation happens here. Only values above zero show
		// the arrow and "(+n)".
		if(_defence > 0)
		{
			DefenceUp_Sprite.gameObject.SetActive(true);
			DefenceAddResult_Label.gameObject.SetActive(true);
			DefenceAddResult_Label.text = "(+" + _defence + ")";
		}
		else
		{
			DefenceUp_Sprite.gameObject.SetActive(false);
			DefenceAddResult_Label.gameObject.SetActive(false);
		}
		

		// Keepers show catch values and the _catch delta; other positions use dribble and
		// _dribble.
		if(card.tableOriginCardInfo.position == "GK")
		{
			DribbleResult_Label.text = nowCatch.ToString();
			if(_catch > 0)
			{
				DribbleUp_Sprite.gameObject.SetActive(true);
				DribbleAddResult_Label.gameObject.SetActive(true);
				DribbleAddResult_Label.text = "(+" + _catch + ")";
			}
			else
			{
				DribbleUp_Sprite.gameObject.SetActive(false);
				DribbleAddResult_Label.gameObject.SetActive(false);
			}
		}
		else
		{
			DribbleResult_Label.text = nowDribble.ToString();
			if(_dribble > 0)
			{
				DribbleUp_Sprite.gameObject.SetActive(true);
				DribbleAddResult_Label.gameObject.SetActive(true);
				DribbleAddResult_Label.text = "(+" + _dribble + ")";
			}
			else
			{
				DribbleUp_Sprite.gameObject.SetActive(false);
				DribbleAddResult_Label.gameObject.SetActive(false);
			}
		}

		HealthResult_Label.text = nowStamina.ToString();
		if(_strength > 0)
		{
			HealthUp_Sprite.gameObject.SetActive(true);
			HealthAddResult_Label.gameObject.SetActive(true);
			HealthAddResult_Label.text = "(+" + _strength + ")";
		}
		else
		{
			HealthUp_Sprite.gameObject.SetActive(false);
			HealthAddResult_Label.gameObject.SetActive(false);
		}

		PassResult_Label.text = nowPass.ToString();
		if(_pass > 0)
		{
			PassUp_Sprite.gameObject.SetActive(true);
			PassAddResult_Label.gameObject.SetActive(true);
			PassAddResult_Label.text = "(+" + _pass + ")";
		}
		else
		{
			PassUp_Sprite.gameObject.SetActive(false);
			PassAddResult_Label.gameObject.SetActive(false);
		}

		ShootResult_Label.text = nowShoot.ToString();
		if(_shoot > 0)
		{
			ShootUp_Sprite.gameObject.SetActive(true);
			ShootAddResult_Label.gameObject.SetActive(true);
			ShootAddResult_Label.text = "(+" + _shoot + ")";
		}
		else
		{
			ShootUp_Sprite.gameObject.SetActive(false);
			ShootAddResult_Label.gameObject.SetActive(false);
		}
			
		SpeedResult_Label.text = nowSpeed.ToString();
		if(_speed > 0)
		{
			SpeedUp_Sprite.gameObject.SetActive(true);
			SpeedAddResult_Label.gameObject.SetActive(true);
			SpeedAddResult_Label.text = "(+" + _speed + ")";
		}
		else
		{
			SpeedUp_Sprite.gameObject.SetActive(false);
			SpeedAddResult_Label.gameObject.SetActive(false);
		}

		// Logs the integer deltas received from the caller.
		string playerAddString = string.Empty;
		playerAddString += ("add_defensive_ability : " + _defence + "\r\n");
		playerAddString += ("add_catch_ability : " + _catch + "\r\n");
		playerAddString += ("add_dribble_ability : " + _dribble + "\r\n");
		playerAddString += ("add_stamina_ability : " + _strength + "\r\n");
		playerAddString += ("add_passing_ability : " + _pass + "\r\n");
		playerAddString += ("add_shoot_ability : " + _shoot + "\r\n");
		playerAddString += ("add_speed_ability : " + _speed + "\r\n");
		Debug.Log(playerAddString);

		// card
		if(ResultCard != null)
		{
			// The null guard lets this method run before Initialize has created the card view.
			ResultCard.MakePlayerCard(card, TeamManagingMain.Instance.ChangeUniform, false);
		}

		// Always enabled here, whatever AbilityRedistributeType holds.
		ReDistribution_Button.gameObject.SetActive(true);

		// Replaces the title set by Initialize. If Initialize runs afterwards with a type from -1
		// to 3, it overwrites this text.
		ResultTitle_Label.text = "마지막 재분배 상태"; 
	}

	/// <summary>
	/// 최근 플러스 재분배 결과 셋팅
	/// _catch : 캐칭 수치
	/// _defence : 수비 수치
	/// _dribble : 드리블 수치
	/// _pass : 패스 수치
	/// _shoot : 슈팅 수치
	/// _speed : 스피드 수치
	/// _strength : 스테미너 수치
	/// upLevel : 어디까지 강화를 했는지
	/// </summary>
	public void SetPlusRecent(long id, int _catch
		, int _defence
		, int _dribble
		, int _pass
		, int _shoot
		, int _speed
		, int _strength,int uplevel)
	{
		// Plus counterpart of SetRecent: the caller passes integer deltas, and the original column
		// is rebuilt by subtraction.
		GameManager.PlayerInfo card =  GameManager.Instance.GetMyPlayerCardInfo(id) ;
		if(card == null) return;

		// For example, plusPoint 6 with uplevel 1 shows "+5" then "+6".
		LevelOriginal_Label.text = "+" + (card.plusPoint - uplevel).ToString();
		LevelResult_Label.text = "+" + card.plusPoint.ToString();

		// Unlike SetRecent, current totals here are table base plus plus_add_*, truncated to int.
		int nowDefence = (int)(card.tableOriginCardInfo.defensive_ability + card.plus_add_defensive_ability.v);
		int nowCatch = (int)(card.tableOriginCardInfo.catch_ability + card.plus_add_catch_ability.v);
		int nowDribble = (int)(card.tableOriginCardInfo.dribble_ability + card.plus_add_dribble_ability.v);
		int nowPass = (int)(card.tableOriginCardInfo.passing_ability + card.plus_add_passing_ability.v);
		int nowShoot = (int)(card.tableOriginCardInfo.shoot_ability + card.plus_add_shoot_ability.v);
		int nowSpeed = (int)(card.tableOriginCardInfo.speed_ability + card.plus_add_speed_ability.v);
		int nowStamina = (int)(card.tableOriginCardInfo.stamina_ability + card.plus_add_stamina_ability.v);

		// Original equals current minus the passed delta, per ability.
		DefenceOriginal_Label.text = (nowDefence-_defence).ToString();

		if(card.tableOriginCardInfo.position == "GK")
		{
			DribbleOriginal_Label.text = (nowCatch-_catch).ToString();
		}
		else
		{
			DribbleOriginal_Label.text = (nowDribble-_dribble).ToString();
		}
		
		HealthOriginal_Label.text = (nowStamina-_strength).ToString();
		PassOriginal_Label.text = (nowPass-_pass).ToString();
		ShootOriginal_Label.text = (nowShoot-_shoot).ToString();
		SpeedOriginal_Label.text = (nowSpeed-_speed).ToString();

		//result
		DefenceResult_Label.text = nowDefence.ToString();
		// Only positive deltas show an arrow and a "(+n)" label.
		if(_defence > 0)
		{
			DefenceUp_Sprite.gameObject.SetActive(true);
			DefenceAddResult_Label.gameObject.SetActive(true);
			DefenceAddResult_Label.text = "(+" + _defence + ")";
		}
		else
		{
			DefenceUp_Sprite.gameObject.SetActive(false);
			DefenceAddResult_Label.gameObject.SetActive(false);
		}
		

		if(card.tableOriginCardInfo.position == "GK")
		{
			DribbleResult_Label.text = nowCatch.ToString();
			if(_catch > 0)
			{
				DribbleUp_Sprite.gameObject.SetActive(true);
				DribbleAddResult_Label.gameObject.SetActive(true);
				DribbleAddResult_Label.text = "(+" + _catch + ")";
			}
			else
			{
				DribbleUp_Sprite.gameObject.SetActive(false);
				DribbleAddResult_Label.gameObject.SetActive(false);
			}
		}
		else
		{
			DribbleResult_Label.text = nowDribble.ToString();
			if(_dribble > 0)
			{
				DribbleUp_Sprite.gameObject.SetActive(true);
				DribbleAddResult_Label.gameObject.SetActive(true);
				DribbleAddResult_Label.text = "(+" + _dribble + ")";
			}
			else
			{
				DribbleUp_Sprite.gameObject.SetActive(false);
				DribbleAddResult_Label.gameObject.SetActive(false);
			}
		}

		HealthResult_Label.text = nowStamina.ToString();
		if(_strength > 0)
		{
			HealthUp_Sprite.gameObject.SetActive(true);
			HealthAddResult_Label.gameObject.SetActive(true);
			HealthAddResult_Label.text = "(+" + _strength + ")";
		}
		else
		{
			HealthUp_Sprite.gameObject.SetActive(false);
			HealthAddResult_Label.gameObject.SetActive(false);
		}

		PassResult_Label.text = nowPass.ToString();
		if(_pass > 0)
		{
			PassUp_Sprite.gameObject.SetActive(true);
			PassAddResult_Label.gameObject.SetActive(true);
			PassAddResult_Label.text = "(+" + _pass + ")";
		}
		else
		{
			PassUp_Sprite.gameObject.SetActive(false);
			PassAddResult_Label.gameObject.SetActive(false);
		}

		ShootResult_Label.text = nowShoot.ToString();
		if(_shoot > 0)
		{
			ShootUp_Sprite.gameObject.SetActive(true);
			ShootAddResult_Label.gameObject.SetActive(true);
			ShootAddResult_Label.text = "(+" + _shoot + ")";
		}
		else
		{
			ShootUp_Sprite.gameObject.SetActive(false);
			ShootAddResult_Label.gameObject.SetActive(false);
		}
			
		SpeedResult_Label.text = nowSpeed.ToString();
		if(_speed > 0)
		{
			SpeedUp_Sprite.gameObject.SetActive(true);
			SpeedAddResult_Label.gameObject.SetActive(true);
			SpeedAddResult_Label.text = "(+" + _speed + ")";
		}
		else
		{
			SpeedUp_Sprite.gameObject.SetActive(false);
			SpeedAddResult_Label.gameObject.SetActive(false);
		}

		// Logs the integer deltas received from the caller.
		string playerAddString = string.Empty;
		playerAddString += ("add_defensive_ability : " + _defence + "\r\n");
		playerAddString += ("add_catch_ability : " + _catch + "\r\n");
		playerAddString += ("add_dribble_ability : " + _dribble + "\r\n");
		playerAddString += ("add_stamina_ability : " + _strength + "\r\n");
		playerAddString += ("add_passing_ability : "  + _pass + "\r\n");
		playerAddString += ("add_shoot_ability : " + _shoot + "\r\n");
		playerAddString += ("add_speed_ability : " + _speed + "\r\n");
		Debug.Log(playerAddString);

		if(ResultCard!= null)
		{
			// card
			ResultCard.MakePlayerCard(card, TeamManagingMain.Instance.ChangeUniform, false);
		}

		// Always enabled, as in SetRecent.
		ReDistribution_Button.gameObject.SetActive(true);

		// Same fixed title as SetRecent. A later Initialize call may overwrite it.
		ResultTitle_Label.text = "마지막 재분배 상태";
	}

	/// <summary>
	/// 재분배 버튼 눌렀을 때.
	/// 0 : 적용된 재분배 결과 중 편집
	/// </summary>
	private void ReDistributionButtonDown()
	{
		// While a tutorial runs, the click counts only if the tutorial accepts this step;
		// otherwise it is ignored.
		if( TutorialManager.Instance.isRunning() )
		{
			if( !TutorialManager.Instance.Progress() )
				return;
		}

		// Opens the item popup first, so that UseItemPopupScript is ready before its redistribute
		// view is requested with mode 0.
		TeamManagingMain.Instance.OpenUseItemPopup(true);
		TeamManagingMain.Instance.UseItemPopupScript.OpenRedistributeAbility(0);
	}

	/// <summary>
	/// 완료 눌렀을 때
	/// </summary>
	private void LevelUpResultSubmiButtonDown()
	{
		// Same tutorial gate as the redistribute button.
		if( TutorialManager.Instance.isRunning() )
		{
			if( !TutorialManager.Instance.Progress() )
				return;
		}

		// Lets the level-up popup close itself, when that popup exists.
		if(TeamManagingMain.Instance.PlayerLevelUpPopupScript != null)
		{
			TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelUpResultClose();
		}
		
		// Destroys the effect at once. The field then compares equal to null, so
		// RedistributeEffectStart creates a new instance next time.
		DestroyImmediate(LevelUpResult_Panel_Redistribution_ef);
		
		// Hides the panel and puts the shared type at -2, a value that no branch in this class
		// handles.
		this.gameObject.SetActive(false);
		TeamManagingMain.Instance.AbilityRedistributeType = -2;
	}

	/// <summary>
	/// 능력치 변화 있는지 체크
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetAbilityChange(long id)
	{
		// Computes the same deltas as Set and SetPlus without touching any label, and records only
		// whether each ability rose. RedistributeEffectStart reads these flags afterwards.
		GameManager.PlayerInfo card =  GameManager.Instance.GetMyPlayerCardInfo(id);
		
		// The deltas default to zero, so any branch that assigns nothing leaves every flag false.
		float DefenceAdd_Difference = 0;
		float DribbleAdd_Difference = 0;
		float HealthAdd_Difference = 0;
		float PassAdd_Difference = 0;
		float ShootAdd_Difference = 0;
		float SpeedAdd_Difference = 0;
		float CatchAdd_Difference = 0;
		
		// 강화
		if(TeamManagingMain.Instance.AbilityRedistributeType == -1
		   || TeamManagingMain.Instance.AbilityRedistributeType == 0)
		{
			// Same snapshot-based deltas as the level-up branch of Set.
			float DefenceAdd = TeamManagingMain.Instance.BeforeLevelup_DefenceAdd;
			float CatchAdd = TeamManagingMain.Instance.BeforeLevelup_CatchAdd;
			float DribbleAdd = TeamManagingMain.Instance.BeforeLevelup_DribbleAdd;
			float StaminaAdd = TeamManagingMain.Instance.BeforeLevelup_StaminaAdd;
			float PassAdd = TeamManagingMain.Instance.BeforeLevelup_PassAdd;
			float ShootAdd = TeamManagingMain.Instance.BeforeLevelup_ShootAdd;
			float SpeedAdd = TeamManagingMain.Instance.BeforeLevelup_SpeedAdd;
			
			DefenceAdd_Difference = card.add_defensive_ability.v - DefenceAdd;
			CatchAdd_Difference = card.add_catch_ability.v - CatchAdd;
			DribbleAdd_Difference = card.add_dribble_ability.v - DribbleAdd;
			HealthAdd_Difference = card.add_stamina_ability.v - StaminaAdd;
			PassAdd_Difference = card.add_passing_ability.v - PassAdd;
			ShootAdd_Difference = card.add_shoot_ability.v - ShootAdd;
			SpeedAdd_Difference = card.add_speed_ability.v - SpeedAdd;
		}
		// 재분배
		else if(TeamManagingMain.Instance.AbilityRedistributeType == 1)
		{
			// Type 1 takes the raw add values as deltas, whereas Set's type-1 branch subtracts
			// plus_add. The flags can therefore differ from the arrows shown.
			DefenceAdd_Difference = card.add_defensive_ability.v;
			CatchAdd_Difference = card.add_catch_ability.v;
			DribbleAdd_Difference = card.add_dribble_ability.v;
			HealthAdd_Difference = card.add_stamina_ability.v;
			PassAdd_Difference = card.add_passing_ability.v;
			ShootAdd_Difference = card.add_shoot_ability.v;
			SpeedAdd_Difference = card.add_speed_ability.v;
		}
		// 플러스 강화
		else if(TeamManagingMain.Instance.AbilityRedistributeType == 2)
		{			
			// Same snapshot-based deltas as the plus level-up branch of SetPlus.
			float DefenceAdd = TeamManagingMain.Instance.BeforePlusLevelup_DefenceAdd;
			float CatchAdd = TeamManagingMain.Instance.BeforePlusLevelup_CatchAdd;
			float DribbleAdd = TeamManagingMain.Instance.BeforePlusLevelup_DribbleAdd;
			float StaminaAdd = TeamManagingMain.Instance.BeforePlusLevelup_StaminaAdd;
			float PassAdd = TeamManagingMain.Instance.BeforePlusLevelup_PassAdd;
			float ShootAdd = TeamManagingMain.Instance.BeforePlusLevelup_ShootAdd;
			float SpeedAdd = TeamManagingMain.Instance.BeforePlusLevelup_SpeedAdd;

			DefenceAdd_Difference = card.plus_add_defensive_ability.v - DefenceAdd;
			CatchAdd_Difference = card.plus_add_catch_ability.v - CatchAdd;
			DribbleAdd_Difference = card.plus_add_dribble_ability.v - DribbleAdd;
			HealthAdd_Difference = card.plus_add_stamina_ability.v - StaminaAdd;
			PassAdd_Difference = card.plus_add_passing_ability.v - PassAdd;
			ShootAdd_Difference = card.plus_add_shoot_ability.v - ShootAdd;
			SpeedAdd_Difference = card.plus_add_speed_ability.v - SpeedAdd;
			
		}
		// 플러스 재분배
		else if(TeamManagingMain.Instance.AbilityRedistributeType == 3)
		{
		}

		// Type 3 and any unlisted type reach here with all deltas at zero, so every flag is set
		// false.
		if(DefenceAdd_Difference > 0)
		{
			// Defence drives flag 4, which lights group E.
			AbilityChangeCheck[4] = true;
		}
		else
		{
			AbilityChangeCheck[4] = false;
		}
		
		// The dribble slot flag follows catch for keepers and dribble otherwise.
		if(card.tableOriginCardInfo.position == "GK")
		{
			if(CatchAdd_Difference > 0)
			{
				AbilityChangeCheck[2] = true;
			}
			else
			{
				AbilityChangeCheck[2] = false;
			}
		}
		else
		{
			if(DribbleAdd_Difference > 0)
			{
				AbilityChangeCheck[2] = true;
			}
			else
			{
				AbilityChangeCheck[2] = false;
			}
		}
		
		// Stamina drives flag 0, which lights group A.
		if(HealthAdd_Difference > 0)
		{
			AbilityChangeCheck[0] = true;
		}
		else
		{
			AbilityChangeCheck[0] = false;
		}
		
		if(PassAdd_Difference > 0)
		{
			AbilityChangeCheck[3] = true;
		}
		else
		{
			AbilityChangeCheck[3] = false;
		}
		
		if(ShootAdd_Difference > 0)
		{
			AbilityChangeCheck[1] = true;
		}
		else
		{
			AbilityChangeCheck[1] = false;
		}
		
		if(SpeedAdd_Difference > 0)
		{
			AbilityChangeCheck[5] = true;
		}
		else
		{
			AbilityChangeCheck[5] = false;
		}
	}
	
	// 강화 최종 연출 담당 함수
	public void RedistributeEffectStart()
	{
		// 강화창에 연출을 맡게 될 오브젝트를 Resource.Load
		if(LevelUpResult_Panel_Redistribution_ef == null)
		{
			// Loaded and instantiated only once per panel lifetime, then parented at the panel
			// origin with unit scale and no rotation.
			LevelUpResult_Panel_Redistribution_ef = Resource.Load<GameObject>("Graphic/Effect/Prefab/LevelUpResult_Panel_Redistribution_EF");
			LevelUpResult_Panel_Redistribution_ef = Instantiate(LevelUpResult_Panel_Redistribution_ef) as GameObject;
			LevelUpResult_Panel_Redistribution_ef.transform.parent = this.gameObject.transform;
			LevelUpResult_Panel_Redistribution_ef.transform.localPosition = Vector3.zero;
			LevelUpResult_Panel_Redistribution_ef.transform.localScale = Vector3.one;
			LevelUpResult_Panel_Redistribution_ef.transform.localRotation = Quaternion.identity;
		}
		
		// Turning the object off then on re-enables its components on each call, including a
		// repeat call while it is already active.
		LevelUpResult_Panel_Redistribution_ef.gameObject.SetActive(false);
		LevelUpResult_Panel_Redistribution_ef.gameObject.SetActive(true);
		
		// Light groups are only adjusted when the effect root has an Animator. Without one, the
		// children keep their last state.
		Animator RedistributeEffectAnimation = LevelUpResult_Panel_Redistribution_ef.GetComponent<Animator> ();
		
		// 재분배 연출 재생
		if(RedistributeEffectAnimation != null)
		{
			// Scans direct children only; deeper descendants are not matched.
			for(int i = 0; i<LevelUpResult_Panel_Redistribution_ef.transform.childCount; i++)
			{
				Transform Light = LevelUpResult_Panel_Redistribution_ef.transform.GetChild(i);
				// Each letter group of three lights follows one AbilityChangeCheck flag, from A=0
				// to F=5. Children with other names are left as they are.
				switch(Light.name)
				{
				case "light_A01":
				case "light_A02":
				case "light_A03":
					if(AbilityChangeCheck[0])
					{
						Light.gameObject.SetActive(true);
					}
					else
					{
						Light.gameObject.SetActive(false);
					}
					break;
				case "light_B01":
				case "light_B02":
				case "light_B03":
					if(AbilityChangeCheck[1])
					{
						Light.gameObject.SetActive(true);
					}
					else
					{
						Light.gameObject.SetActive(false);
					}
					break;
				case "light_C01":
				case "light_C02":
				case "light_C03":
					if(AbilityChangeCheck[2])
					{
						Light.gameObject.SetActive(true);
					}
					else
					{
						Light.gameObject.SetActive(false);
					}
					break;
				case "light_D01":
				case "light_D02":
				case "light_D03":
					if(AbilityChangeCheck[3])
					{
						Light.gameObject.SetActive(true);
					}
					else
					{
						Light.gameObject.SetActive(false);
					}
					break;
				case "light_E01":
				case "light_E02":
				case "light_E03":
					if(AbilityChangeCheck[4])
					{
						Light.gameObject.SetActive(true);
					}
					else
					{
						Light.gameObject.SetActive(false);
					}
					break;
				case "light_F01":
				case "light_F02":
				case "light_F03":
					if(AbilityChangeCheck[5])
					{
						Light.gameObject.SetActive(true);
					}
					else
					{
						Light.gameObject.SetActive(false);
					}
					break;
				}
			}
		}
	}
	
	// 연출 끝난 후 메서드
	public void RedistributeEffectEnd()
	{
		// Hands control back to TeamManagingMain once the effect has finished. This class itself
		// never calls this method.
		TeamManagingMain.Instance.RedistributeAbilityProcess();
	}
}
