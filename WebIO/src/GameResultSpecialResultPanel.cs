/*
 * Shows the result screen of a special-mode stage: three mission rows with stars, reward item
 * cards, gold amounts and an effect prefab, revealed by timed coroutines while an Animator plays
 * the panel animation. OpenPanel builds the screen once through InitPanel, locks the quit button
 * for 2.5 seconds and then offers a reward-item popup. Data comes from GameManager's reward fields
 * and special-stage table. Quitting either leaves gameplay or, after a loss and a 30% roll, hands
 * over to GameResultScoutPanel.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameResultSpecialResultPanel : MonoBehaviour
{
	public const string GOLD_SPRITE_DEFAULT = "AllRight_Goldicon";
	public const string GOLD_SPRITE_DOUBLE = "AllRight_Goldicon02";

	public const string MISSION_BG_SPRITE_DEFAULT = "Special_AllLeft_Default_List";
	public const string MISSION_BG_SPRITE_SUCCESS = "Special_AllLeft_Success_List";
	
	public GameResultPanel resultPanel;
	public GameResultScoutPanel gameResultScoutPanel;
	
	/// <summary>
	/// Guards InitPanel so the effect prefab and reveal coroutines are created only on the first
	/// OpenPanel.
	/// </summary>
	private bool bInit;
	public UILabel[] missionLabel;
	public UISprite[] missionSprite;
	public GameObject[] obj_missionStar;
	
	public GameObject rewardGoldBackObj;
	public UISprite rewardGoldSprite;
	public UILabel rewardBaseGoldLabel;
	public UILabel rewardLuckyGoldLabel;
	
	public ItemCardBase[] rewardItemCard;
	
	public UIButton quitButton;
	
	public Animator animAnimator;
	public RuntimeAnimatorController animController;
	
	public GameObject GetItemPopup;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	public void OpenPanel()
	{
		if (!bInit)
		{
			InitPanel();
		}
		
		// Quit stays disabled until WaitAnimation finishes at 2.5 s, after the last reveal timing
		// of 1.9 s.
		quitButton.isEnabled = false;
		
		StartCoroutine(WaitAnimation());
	}

	IEnumerator WaitAnimation()
	{
		yield return new WaitForSeconds(2.5f);
		
		quitButton.isEnabled = true;

		OpenGetMaskMaterialPopup();
	}

	void OpenGetMaskMaterialPopup()
	{
		var comp = GetItemPopup.GetComponent<GetRewardItemPopup>();
		if (comp != null)
		{
			// A code of 0 means no new item, so the popup opens only for a nonzero code.
			if (GameManager.Instance.newPupOnItme.m_nCode != 0)
			{
				comp.OpenbyResultGame(GameManager.Instance.newPupOnItme.m_nCode);
			}
		}
	}
	
	void InitPanel()
	{
		bInit = true;
		GameManager gm = GameManager.Instance;
		// The stage table is used only for the mission text of the three rows.
		GameManager.SpecialStage ssStageTable = gm.GetSpecialStageTable(gm.specialModeStageIndex.v);
		
		if (gm.rewardGameGold > 0)
		{
			SoundManager.Instance.PlaySound(1054);
		}
		
		// With the final gold boost active, the backing object and the double gold icon are shown;
		// MakePixelPerfect then resizes the sprite to the chosen image.
		if (BoostManager.finalGoldUp)
		{
			rewardGoldBackObj.SetActive(true);
			rewardGoldSprite.spriteName = GOLD_SPRITE_DOUBLE;
		}
		else
		{
			rewardGoldBackObj.SetActive(false);
			rewardGoldSprite.spriteName = GOLD_SPRITE_DEFAULT;
		}
		rewardGoldSprite.MakePixelPerfect();
		// Gold labels start empty and are filled by SetRewardGoldAni 1.2 seconds later.
		rewardBaseGoldLabel.text = string.Empty;
		rewardLuckyGoldLabel.text = string.Empty;

		GameObject effectobj = CreateEffect();
		
		// Row i succeeds when rewardItemCode[i] is positive; rows 0 to 2 map to effect children
		// Card01 to Card03 and their particle systems.
		for (int i = 0; i < 3; i++)
		{
			if (gm.rewardItemCode[i] > 0)
			{
				missionSprite[i].spriteName = MISSION_BG_SPRITE_SUCCESS;
				
				// Stars appear staggered by 0.38 s per row: 0, 0.38 and 0.76 s.
				StartCoroutine(SetStarAni(i));
				
				// The card is built with its object active and then hidden, and stays invisible
				// until SetCardAni shows it at 1.9 s.
				rewardItemCard[i].gameObject.SetActive(true);
				rewardItemCard[i].MakeCard(gm.rewardItemCode[i], gm.rewardItemCount[i],CardBase.UniformType.HOME_PLAYER);
				rewardItemCard[i].gameObject.SetActive(false);
				
				StartCoroutine(SetCardAni(i));

				if(i == 0)
				{
					effectobj.transform.Find("Card01").gameObject.SetActive(true);
					effectobj.transform.Find("First_Particle System").gameObject.SetActive(true);
				}
				else if(i == 1)
				{
					effectobj.transform.Find("Card02").gameObject.SetActive(true);
					effectobj.transform.Find("Secend_Particle System").gameObject.SetActive(true);
				}
				else if(i == 2)
				{
					effectobj.transform.Find("Card03").gameObject.SetActive(true);
					effectobj.transform.Find("Third_Particle System").gameObject.SetActive(true);
				}
				
			}
			else
			{
				missionSprite[i].spriteName = MISSION_BG_SPRITE_DEFAULT;
				obj_missionStar[i].SetActive(false);
				rewardItemCard[i].gameObject.SetActive(false);

				if(i == 0)
				{
					effectobj.transform.Find("Card01").gameObject.SetActive(false);
					effectobj.transform.Find("First_Particle System").gameObject.SetActive(false);
				}
				else if(i == 1)
				{
					effectobj.transform.Find("Card02").gameObject.SetActive(false);
					effectobj.transform.Find("Secend_Particle System").gameObject.SetActive(false);
				}
				else if(i == 2)
				{
					effectobj.transform.Find("Card03").gameObject.SetActive(false);
					effectobj.transform.Find("Third_Particle System").gameObject.SetActive(false);
				}
			}
			
			// Mission text is set for every row, whether or not it succeeded.
			missionLabel[i].text = SpecialMode_StageInfoPopup.GetClearTypeString(ssStageTable, i);
		}

		animAnimator.runtimeAnimatorController = animController;
		// Plays the named state on layer 0 from its start, normalized time 0.
		animAnimator.Play("40_SpecialResultPanel", 0, 0);
		
		StartCoroutine(SetRewardGoldAni());
		
		CheckMultiDeckEffect();
	}

	IEnumerator SetStarAni(int index)
	{
		yield return new WaitForSeconds(index * 0.38f);
		obj_missionStar[index].SetActive(true);
	}
	
	IEnumerator SetRewardGoldAni()
	{
		// 게임 골드
		yield return new WaitForSeconds(1.2f);
		rewardBaseGoldLabel.text = GameManager.Instance.rewardGameGold.ToString();
		// Localization entry 3053 serves as a format string with rewardFieldGold as its argument.
		rewardLuckyGoldLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3053), GameManager.Instance.rewardFieldGold);
	}
	
	IEnumerator SetCardAni(int index)
	{
		yield return new WaitForSeconds(1.9f);
		rewardItemCard[index].gameObject.SetActive(true);
	}

	void ClickQuitButton()
	{
		bool scoutCheck = false;
		
		// Scout advice needs all of these: a loss, Random.Range(0, 100) below 30 (a 30% chance),
		// neither club-owner nor rival mission complete, and a league round below the schedule
		// count.
		if(GameManager.Instance.myTeamScore.v < GameManager.Instance.enemyTeamScore.v &&
			UnityEngine.Random.Range(0, 100) < 30 &&
		   !MissionManager.Instance.clubOwnerMissionComplete &&
		   !MissionManager.Instance.rivalMissionComplete &&
		   GameManager.Instance.mySingleLeagueRound < GameManager.Instance.singleLeagueMatchScheduleList.Count)
		{
			scoutCheck = true;
		}
		
		if(scoutCheck)
		{
			gameResultScoutPanel.OpenPanel();
			
			// This panel hides itself; if the scout panel finds no advice, it calls LeaveGamePlay
			// instead of showing.
			this.gameObject.SetActive(false);
		}
		else
		{
			quitButton.isEnabled = false;

			GameManager.Instance.LeaveGamePlay(false);
		}
	}
	
	GameObject CreateEffect()
	{
		GameObject effectPos = null;
		
		// Returns null if the prefab does not load; otherwise the instance is parented here with
		// local position, scale and rotation reset so it lines up with the panel.
		GameObject thisObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/SpecialResultPanel_EF");
		
		if (thisObj != null)
		{
			thisObj = GameObject.Instantiate(thisObj) as GameObject;
			thisObj.name = "SpecialResultPanel_EF";
			thisObj.transform.parent = this.transform;
			thisObj.transform.localPosition = Vector3.zero;
			thisObj.transform.localScale = Vector3.one;
			thisObj.transform.localRotation = Quaternion.identity;
			thisObj.SetActive(true);
			
			effectPos = thisObj;
		}
		
		return effectPos;
	}
	
	public void CheckMultiDeckEffect()
	{
		var deckTable = (GameManager.MultiSetDeckTable)null;

		// The tooltip applies only to special-mode games in SINGLE_MINIMAP_MODE whose active
		// multi-set deck has effect type 17.
		if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE &&
		    GameManager.Instance.specialModeGame)
		{
			deckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(17);
		}

		if (deckTable != null)
		{
			var tooltipPanelPrafab = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
			if (tooltipPanelPrafab != null)
			{
				var effectTooltip = (GameObject)GameObject.Instantiate(tooltipPanelPrafab);
				effectTooltip.transform.parent = this.transform;
				effectTooltip.transform.localPosition = new Vector3(410, 298, -2);
				effectTooltip.transform.localScale = Vector3.one;
				effectTooltip.transform.localRotation = Quaternion.identity;
				
				var tooltipComponent = effectTooltip.GetComponent<MultiSetDeckTooltip>();
				if (tooltipComponent != null)
				{
					// Shows the deck's function_explanation text with no alignment.
					tooltipComponent.OpenTooltip(deckTable.function_explanation, MultiSetDeckTooltip.Align.NONE);
				}
			}
		}
	}
}
