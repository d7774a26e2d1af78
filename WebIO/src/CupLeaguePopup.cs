/*
 * Shared popup component for cup-mode prompts: cost display, auto-mode finish, retry, shop and
 * team shortcuts, and bonus reward. Start finds the scheduled cup in cupMap, keeps its rewardcost
 * as needCashCount, and shows it unless SetCost has run. The finish actions call NetManager's
 * auto-end or give-up request and show ShortageInventory, whose result is filled by CupModeEnd on
 * success. The retry and bonus paths compare cash with needCashCount, then open ShortageCash or
 * continue in components found by object name.
 */
using UnityEngine;
using ChaGuPacketLib;

public class CupLeaguePopup : MonoBehaviour
{
    public GameObject Obj;
    public GameObject ShortageCash;
    public GameObject ShortageInventory;
    public UILabel Cash;

    private int needCashCount;
    /// <summary>
    /// Set by SetCost so the cost Start would write does not replace it. ShortageCash is activated
    /// and then given SetCost, and its Start runs later, so this flag keeps the shortfall on the
    /// label.
    /// </summary>
    private bool bSet;

    // Use this for initialization
    void Start()
    {
        GameManager.CupListTable tableData;
        foreach (System.Collections.Generic.KeyValuePair<int, GameManager.CupListTable> table in GameManager.Instance.cupMap)
        {
            // A table entry matches only when index, difficulty and group all equal the
            // schedule's, and only the first match is used. With no match, needCashCount stays 0,
            // so the cash checks always pass.
            if (table.Value.index == GameManager.Instance.m_nSchedule.m_nCupIndex && table.Value.difficulty == GameManager.Instance.m_nSchedule.m_nDifficulty && table.Value.group == GameManager.Instance.m_nSchedule.m_nCup)
            {
                GameManager.Instance.GetCupTable(table.Value.index, out tableData);
                needCashCount = tableData.rewardcost;
                if (Cash != null)
                {
                    if(bSet == false)
                        Cash.text = tableData.rewardcost.ToString();
                }
                break;
            }
        }
       
    }

    public void SetCost(int cost)
    {
        cost.ToString();
        Cash.text = cost.ToString();
        bSet = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void ClickFinish()
    {
        System.DateTime currtime = GameManager.Instance.GetDateTimeNow();
        gameObject.SetActive(false);
       
        GameManager.CupListTable CupTableDate;
        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out CupTableDate);
        int needCash = GameManager.Instance.GetCupFinishNowTable(CupTableDate.finishnow, (int)(GameManager.Instance.m_tEndTime - currtime).TotalSeconds);


        GameManager.CupActInfo ActTableDate;
        GameManager.Instance.GetCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out ActTableDate);
        // Uses the act info and the whole seconds left until m_tEndTime.
        int needItem = GameManager.Instance.GetInitImmediatelyCompleteAutoModeProgress(ActTableDate.index, (int)(GameManager.Instance.m_tEndTime - currtime).TotalSeconds);
        // Only cash is checked here, against needItem, the ball count the auto-end request spends.
        if (needItem > GameManager.Instance.myCash.v)
        {
            gameObject.SetActive(false);
            ShortageCash.SetActive(true);
        }
        else
        {
            // ShortageInventory is shown right away, before the server replies; CupModeEnd fills
            // in its result later.
            NetManager.Instance.CupModeAutoEnd(new NetManager.CallBackFunc(CupModeEnd), 1, 0, GameManager.Instance.m_nSchedule.m_nReplayCnt, needItem);
            Obj.SetActive(false);
            ShortageInventory.SetActive(true);
        }
    }

    private void ClickNowFinish()
    {
        System.DateTime currtime = GameManager.Instance.GetDateTimeNow();
        gameObject.SetActive(false);

        // Elapsed minutes since m_tStartTime, divided by 20 and truncated. Example: 65 minutes
        // gives 3, while under 20 minutes gives 0 and takes the give-up path instead.
        int needItemCount = (int)((currtime - GameManager.Instance.m_tStartTime).TotalMinutes / 20d);

        Debug.LogError(needItemCount);

        if(needItemCount != 0)
        {
            NetManager.Instance.CupModeAutoEnd(new NetManager.CallBackFunc(CupModeEnd), 2, 0, needItemCount, 0);
            ShortageCash.SetActive(false);
            ShortageInventory.SetActive(true);
        }
        else
        {
            NetManager.Instance.CupModeGiveUp(new NetManager.CallBackFunc(NetCupModeGiveUp));
            ShortageCash.SetActive(false);
            ShortageInventory.SetActive(false);
        }
    }

    /// <summary>
    /// On success, logs the give-up with the regular or daily act and level keys; other cup types
    /// and failed requests log nothing.
    /// </summary>
    public void NetCupModeGiveUp(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == (int)CupLeagueManager.eCupLeague.Regular)
                FenretoLogManager.Instance.CupGiveup_Global(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
            else if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == (int)CupLeagueManager.eCupLeague.Daily)
                FenretoLogManager.Instance.CupGiveup_Global(PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct), PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel), PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
        }
    }

    public void CupModeEnd(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            // ShortageInventory must carry a CupLeagueAutoModeResult component.
            ShortageInventory.GetComponent<CupLeagueAutoModeResult>().Set();
        }
    }

    private void ClickClose()
    {
        gameObject.SetActive(false);
    }

    private void ClickReTryOK()
    {
        gameObject.SetActive(false);
        // Example: needCashCount 50 and cash 30 pass 20 to the ShortageCash popup's own
        // CupLeaguePopup, which shows 20.
        if (GameManager.Instance.myCash.v < needCashCount)
        {
            gameObject.SetActive(false);
            ShortageCash.SetActive(true);
            ShortageCash.GetComponent<CupLeaguePopup>().SetCost(needCashCount - GameManager.Instance.myCash.v);
        }
        else
        {
            // Requires an active object named "OtherTeam" holding CupLeagueListEnemy.
            GameObject.Find("OtherTeam").GetComponent<CupLeagueListEnemy>().ClickCupLeagueReGameStart();  
        }
    }

    private void ClickShop()
    {
        GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
        GameManager.Instance.EnterShop();
    }

    private void ClickTeamManager()
    {
        GameManager.Instance.EnterToTeamManagingScene();
    }

    private void ClickBonusReward()
    {
        Check();
    }

    private void Check()
    {
        // The inventory test runs before the cash test. Example: 30 player cards and 5 managers
        // give 30 + 5 − 12 + 2 = 25, which is full at a slot limit of 25, even if cash is also
        // short.
        if (GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - 12 + 2 >= GameManager.Instance.myLimitPlayerSlot.v)
        {
            gameObject.SetActive(false);
            ShortageInventory.SetActive(true);
        }
        else if (needCashCount > GameManager.Instance.myCash.v)
        {
            gameObject.SetActive(false);
            ShortageCash.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            Obj.SetActive(false);
            // Requires an active object named "Reward" holding CupLeagueRewardPopup.
            GameObject.Find("Reward").GetComponent<CupLeagueRewardPopup>().ClickCupLeagueRewardBonusCardOpen();
        }
    }
}
