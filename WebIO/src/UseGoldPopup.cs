/*
 * Asks the player to confirm spending gold on a card operation, then carries out the confirmed
 * choice. Each Open method records the operation in OpenType, gets its price from
 * TeamManagingMain, and writes the question into the labels. Later, SubmitButtonDown compares the
 * stored UseGold with the player's gold. If there is enough, it hands off to the matching request;
 * if not, it opens the charge-gold popup. An Open method has to run before submit so that OpenType
 * and UseGold match what the label shows.
 */
using UnityEngine;
using System;

public class UseGoldPopup : MonoBehaviour
{
    /// <summary>
    /// Main question text; the bracketed hex tag colours the price and [-] ends the colouring, in
    /// NGUI label markup.
    /// </summary>
    public UILabel Explain_Label;
    /// <summary>
    /// Secondary note under the question; only the level-up, plus level-up and master evolution
    /// openers show or hide it.
    /// </summary>
    public UILabel ExtendExplain_Label;

    /// <summary>
    /// Picks the branch taken in SubmitButtonDown and in UpdatePotentialRequest.
    /// </summary>
    private TeamManagingMain.PopupType OpenType;
    /// <summary>
    /// Compared against GameManager.Instance.myGold.v on submit; it keeps its value between
    /// openings unless an Open method overwrites it.
    /// </summary>
    private int UseGold;       //사용하려는 pp or goldp

    // Use this for initialization
    void Start()
    {
        // 공용UI 효과음
        SoundManager.Instance.PlaySound(1000, 0, 1, false, 0, null);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenPotentialDev(int grade)
    {
        OpenType = TeamManagingMain.PopupType.POTENTIALDEV;
        // While a tutorial runs, no price is fetched, the text names no amount, and UseGold keeps
        // whatever value it already held.
        if (TutorialManager.Instance.isRunning() == true)
        {
            Explain_Label.text = "[-]골드를 사용하여 잠재력 개발을 진행하시겠습니까?";
        }
        else
        {
            UseGold = TeamManagingMain.Instance.GetPotentialDevGoldCost(grade);      //몇등급부터 되는지는 게임 밸런스 문서를 참조해서 작업해야한다.

            Explain_Label.text = "[477A1C]" + UseGold + "[-]골드를 사용하여 잠재력 개발을 진행하시겠습니까?";
        }
    }
    public void OpenPotentialInit(int grade)
    {
        OpenType = TeamManagingMain.PopupType.POTENTIALINIT;
        UseGold = TeamManagingMain.Instance.GetPotentialInitGoldCost(grade);      //잠재력 초기화 pp

        Explain_Label.text = "[477A1C]" + UseGold + "[-]골드를 사용하여 잠재력 초기화를 진행하시겠습니까?";
    }

    public void OpenLeaderShipDev(int grade)
    {
        OpenType = TeamManagingMain.PopupType.LEADERSHIPDEV;

        UseGold = TeamManagingMain.Instance.GetLeaderShipDevGoldCost(grade);      //지도력 개발 Gold 는 게임 밸런스 문서를 참조해서 작업해야한다.
        //leaderShip
        Explain_Label.text = "[477A1C]" + UseGold + "[-]골드를 사용하여 지도력 개발을 진행하시겠습니까?";
    }


    public void OpenRedistributeAbility(int grade)
    {
        OpenType = TeamManagingMain.PopupType.REDISTRIBUTEABILITY;

        UseGold = TeamManagingMain.Instance.GetRedistributeAbilityCost(grade);     //강화 재분배 Gold 는 게임 밸런스 문서를 참조해서 작업해야한다.
        //leaderShip
        Explain_Label.text = "[477A1C]" + UseGold + "[-]골드를 사용하여 강화 재분배를 진행하시겠습니까?";
    }

    /// <summary>
    /// sale picks the pricing: 0 is the normal price, 1 the discount-coupon price and 2 is free.
    /// Any other value leaves UseGold at 0 and the labels unchanged.
    /// </summary>
    public void OpenLevelup(int sale, int level, int grade, int multiDeckEffectSale = 0)
    {
        // 사용해야 하는 골드
        UseGold = 0;
        OpenType = TeamManagingMain.PopupType.LEVELUPPRICESALE;

        if (sale == 0)      //일반강화.
        {
            // The strengthen tutorial shows no price, so UseGold stays 0 and the gold check on
            // submit always passes.
            if (TutorialManager.Instance.isRunning() == true && TutorialManager.Instance.category == Tutorial.Category.STRENGTHEN)
            {
                Explain_Label.text = "[-]강화를 진행하시겠습니까?";
            }
            else
            {
                UseGold = TeamManagingMain.Instance.GetLevelUpGoldCost(level, grade, false);      //몇등급부터 되는지는 게임 밸런스 문서를 참조해서 작업해야한다.
                // Example: a base cost of 1000 with a deck saving of 100 gives 900.
                UseGold -= multiDeckEffectSale;     // 덱 효과에 의한 강화비용 감소
                Explain_Label.text = "[477A1C]" + UseGold + "골드[-] 를 사용하여\r\n강화를 진행하시겠습니까?";
            }
            // The coupon note is hidden because no coupon applies here.
            ExtendExplain_Label.gameObject.SetActive(false);
        }
        else if (sale == 1)     //할인 강화권.
        {
            UseGold = TeamManagingMain.Instance.GetLevelUpSaleGoldCost(level, grade, false);      //몇등급부터 되는지는 게임 밸런스 문서를 참조해서 작업해야한다.
            // The deck saving is halved with integer division, so 101 becomes 50; a discounted
            // cost of 1000 then gives 950.
            UseGold -= multiDeckEffectSale / 2;     // 덱 효과에 의한 강화비용 감소

            Explain_Label.text = "[477A1C]" + UseGold + "골드[-] 를 사용하여\r\n강화를 진행하시겠습니까?";
            ExtendExplain_Label.gameObject.SetActive(true);
            ExtendExplain_Label.text = "(강화 할인권 적용)";
        }
        else if (sale == 2)     //무료 강화권.
        {
            UseGold = 0;

            Explain_Label.text = "[477A1C]" + UseGold + "골드[-] 를 사용하여\r\n강화를 진행하시겠습니까?";
            ExtendExplain_Label.gameObject.SetActive(true);
            ExtendExplain_Label.text = "(강화 할인권 적용)";
        }
    }
    public void OpenPlusLevelUp(int grade)
    {
        OpenType = TeamManagingMain.PopupType.LEVELUP_PLUSCARD;
        UseGold = TeamManagingMain.Instance.GetPlusLevelUpGoldCost(grade);      //몇등급부터 되는지는 게임 밸런스 문서를 참조해서 작업해야한다.

        Explain_Label.text = "[477A1C]" + UseGold + "골드[-] 를 사용하여\r\n플러스 강화를 진행하시겠습니까?";
        ExtendExplain_Label.gameObject.SetActive(false);
    }

	// 마스터 진화
	public void OpenMasterEvolution(int gold)
	{
		OpenType = TeamManagingMain.PopupType.MASTER_EVOLUTION_GOLD;
		// The gold check on confirm uses the gold argument, the same price the label shows.
		UseGold = gold;

		Explain_Label.text = "[477A1C]" + gold + "골드[-] 를 사용하여\r\n마스터 진화를 진행하시겠습니까?";
		ExtendExplain_Label.gameObject.SetActive(false);
	}

    private void SubmitButtonDown()
    {
        // Ignores presses while a server response is still pending, so a request can't be sent
        // twice.
        if (TeamManagingMain.Instance.bWaitServerReceive == true)
        {
            return;
        }

        // During a tutorial, submit goes ahead only when Progress(false) returns true.
        if (TutorialManager.Instance.isRunning() == true && TutorialManager.Instance.Progress(false) == false)
        {
            return;
        }

        // Gold 체크
        if (UseGold <= GameManager.Instance.myGold.v)
        {
            // Potential and leadership changes first save any pending slot change, then report
            // through UpdatePotentialRequest.
            if (OpenType == TeamManagingMain.PopupType.POTENTIALDEV ||
                OpenType == TeamManagingMain.PopupType.POTENTIALINIT ||
                 OpenType == TeamManagingMain.PopupType.LEADERSHIPDEV)
            {
                // If the slots changed, the server update runs with UpdatePotentialRequest as its
                // callback; otherwise the callback is called straight away as a success with value
                // 0.
                if (TeamManagingMain.Instance.CheckSlotChange() == true)
                {
                    if (TeamManagingMain.Instance.bWaitServerReceive == false)
                    {
                        // 서버에 슬롯 변경 요청
                        TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1L, -1, 0, false, UpdatePotentialRequest);
                    }
                }
                else
                {
                    UpdatePotentialRequest(true, 0);
                }
            }
            else if (OpenType == TeamManagingMain.PopupType.LEVELUPPRICESALE ||
                OpenType == TeamManagingMain.PopupType.LEVELUP_PLUSCARD)
            {
                TeamManagingMain.Instance.PlayerLevelUpPopupScript.PlayerCardLevelUpRequest();
            }
            else if (OpenType == TeamManagingMain.PopupType.MASTER_EVOLUTION_GOLD)
            {
                TeamManagingMain.Instance.MasterEvolutionPopupScript.Evolution();
            }

            // 팀관리 일 경우
            if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
            {
                TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
            }
            //팝업 닫기
            gameObject.SetActive(false);
        }
        else
        {
            // Not enough gold, so the charge popup opens instead and this popup closes without
            // sending any request.
            TeamManagingMain.Instance.OpenChargeGoldPopup();
            gameObject.SetActive(false);
            return;
        }
    }

    /// <summary>
    /// Runs either as the slot-update callback or directly. On success it starts the request that
    /// matches OpenType. Success or not, it ends the wait on the "ChangePlayer" server receive.
    /// </summary>
    private void UpdatePotentialRequest(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
			switch (OpenType)
			{
				case TeamManagingMain.PopupType.POTENTIALDEV:
					TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.UpdatePotentialRequest(0);
					break;
				case TeamManagingMain.PopupType.POTENTIALINIT:
					TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.InitializePotentialRequest(0);
					break;
				case TeamManagingMain.PopupType.LEADERSHIPDEV:
					TeamManagingMain.Instance.CardDetail.ManagerCardDetailPopupScript.UpdatePotentialRequest(0);
					break;
			}
        }

        // 서버 응답 대기 중 종료
        TeamManagingMain.Instance.CompleteServerRecv("ChangePlayer");
    }

    private void AbilityRedistRequest()
    { 
    }

    /// <summary>
    /// Closes without spending gold; in the team-managing scene it restores the selected player's
    /// speech, as submit does.
    /// </summary>
    private void CancelButtonDown()
    {
        // 팀관리 일 경우
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
        }
        //팝업 닫기
        gameObject.SetActive(false);
    }
}
