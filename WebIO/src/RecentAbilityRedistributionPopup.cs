/*
 * Lets the player redistribute the stat points a player card gained in its latest successful
 * normal level-up (type 0) or plus level-up (type 1), or hand off to a full redistribution.
 * Initialize stores the card and type, sets the label texts, then takes the seven recent stat
 * gains from TeamManagingMain's saved copy or asks NetManager for them. Saved values pass through
 * SetRecentLevelupAblility, which fills the stat fields, derives UpLevel, saves them back and sets
 * the redistribute button. The button handlers pass these fields and a redistribution type to
 * TeamManagingMain's popups and hide this one, so the fields must be filled before
 * RedistributionButtonDown reads them.
 */
using UnityEngine;

public class RecentAbilityRedistributionPopup : MonoBehaviour
{
    long PlayerCardID;
    /// <summary>
    /// Stays -1 until Initialize; only 0 (normal) and 1 (plus) pick a branch anywhere below.
    /// </summary>
    int LevelUpType = -1;
    /// <summary>
    /// Derived from the seven stat gains in SetRecentLevelupAblility, differently per level-up
    /// type.
    /// </summary>
    int UpLevel;
    int Catch;
    int Defence;
    int Dribble;
    int Pass;
    int Shoot;
    int Speed;
    int Strength;

    #region Custom
    public UILabel RecentAbilityRedistributionTitle_Label;
    public UILabel RecentAbilityRedistributionExplain0_Label;
    public UILabel RecentAbilityRedistributionExplain1_Label;
    public UIButton Redistribution_Button;
    public UIButton AllRedistribution_Button;
    #endregion

    #region Function MonoBehaviour
    void Start()
    {

    }

    void Update()
    {

    }
    #endregion

    #region Function
    public void Initialize(long playerCardID, int levelUpType)
    {
        PlayerCardID = playerCardID;
        LevelUpType = levelUpType;

        // Any other type leaves the labels as they were.
        if (levelUpType == 0)
        {
            RecentAbilityRedistributionTitle_Label.text = "진행할 [ffec45]재분배[-] 과정을 선택해주세요.";
            RecentAbilityRedistributionExplain0_Label.text = "가장 마지막에 성공한 [abf50c]강화[-] 과정에서\n얻은 능력치를 재분배합니다.";
            RecentAbilityRedistributionExplain1_Label.text = "처음부터 현재 시도까지 [abf50c]강화[-] 과정에서\n얻은 모든 능력치를 재분배합니다.\n\n[B0C4DE](전체 재분배 직후에는 일반 재분배 이용불가)[-]";
        }
        else if (levelUpType == 1)
        {
            RecentAbilityRedistributionTitle_Label.text = "진행할 [ffec45]플러스 재분배[-] 과정을 선택해주세요.";
            RecentAbilityRedistributionExplain0_Label.text = "가장 마지막에 성공한 [abf50c]플러스 강화[-] 과정에서\n얻은 능력치를 재분배합니다.";
            RecentAbilityRedistributionExplain1_Label.text = "처음부터 현재 시도까지 [abf50c]플러스 강화[-] 과정에서\n얻은 모든 능력치를 재분배합니다.\n\n[B0C4DE](전체 재분배 직후에는 일반 재분배 이용불가)[-]";
        }

        // Must come after PlayerCardID and LevelUpType are set, since the request reads both
        // fields.
        RecentRedistributeAbilityRequest();
    }

    // 최근 강화 재분배 결과 요청
    private void RecentRedistributeAbilityRequest()
    {
        bool bSave = false;
        if (LevelUpType == 0)
        {
            // The bool picks the saved set: false for normal level-ups, true for plus level-ups.
            bSave = TeamManagingMain.Instance.IsSavedRecentLevelupStat(false, PlayerCardID);
        }
        else if (LevelUpType == 1)
        {
            bSave = TeamManagingMain.Instance.IsSavedRecentLevelupStat(true, PlayerCardID);
        }
        

        if (!bSave)
        {
            // Input stays blocked until a successful reply; on failure the callback does nothing,
            // so the block is not lifted here.
            TeamManagingMain.Instance.TouchBlock(true);
            NetManager.Instance.RecentRedistributeAbilityRequest(RecentRedistributeAbilityResult, PlayerCardID, LevelUpType);
        }
        else
        {
            int[] piStatValue = null;
            if (LevelUpType == 0)
            {
                TeamManagingMain.Instance.GetSavedRecentLevelupStat(false, PlayerCardID, out piStatValue);
            }
            else if (LevelUpType == 1)
            {
                TeamManagingMain.Instance.GetSavedRecentLevelupStat(true, PlayerCardID, out piStatValue);
            }

            // The array is read in the order catch, defence, dribble, pass, shoot, speed,
            // strength, the same order SaveRecentLevelupStat is given, and needs at least seven
            // entries.
            if (piStatValue != null)
            {
                SetRecentLevelupAblility(PlayerCardID, piStatValue[0], piStatValue[1], piStatValue[2], piStatValue[3], piStatValue[4], piStatValue[5], piStatValue[6]);
            }
        }
    }

    //최근 강화 재분배 결과 수신
    private void RecentRedistributeAbilityResult(bool bSuccess, int resultValue)
    {
        // Only shows the popup and lifts the touch block; this callback does not fill the stat
        // fields.
        if (bSuccess)
        {
            gameObject.SetActive(true);
            TeamManagingMain.Instance.TouchBlock(false);
        }
    }

    private void RedistributionButtonDown()
    {
        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(PlayerCardID);
        if (playerInfo != null)
        {
            bool bKeeper = false;
            // Goalkeeper cards are flagged so the result popup can be set up for a keeper.
            if (playerInfo.tableOriginCardInfo.position == "GK")
            {
                bKeeper = true;
            }
            TeamManagingMain.Instance.OpenLevelupResultPopup(true);
            TeamManagingMain.Instance.LevelupResultPopupScript.Initialize(bKeeper, 0);

            if (LevelUpType == 0)
            {
                // The value before the level-up is the current added total minus the recent gain,
                // e.g. add_dribble 12 and Dribble 3 gives 9. Strength is subtracted from the
                // stamina total.
                TeamManagingMain.Instance.BeforeLevelup_DribbleAdd = playerInfo.add_dribble_ability.v - Dribble;
                TeamManagingMain.Instance.BeforeLevelup_DefenceAdd = playerInfo.add_defensive_ability.v - Defence;
                TeamManagingMain.Instance.BeforeLevelup_StaminaAdd = playerInfo.add_stamina_ability.v - Strength;
                TeamManagingMain.Instance.BeforeLevelup_PassAdd = playerInfo.add_passing_ability.v - Pass;
                TeamManagingMain.Instance.BeforeLevelup_ShootAdd = playerInfo.add_shoot_ability.v - Shoot;
                TeamManagingMain.Instance.BeforeLevelup_SpeedAdd = playerInfo.add_speed_ability.v - Speed;
                TeamManagingMain.Instance.BeforeLevelup_CatchAdd = playerInfo.add_catch_ability.v - Catch;

                // Redistribution types used here: 0 recent normal, 1 all normal, 2 recent plus, 3
                // all plus.
                TeamManagingMain.Instance.AbilityRedistributeType = 0;
                TeamManagingMain.Instance.LevelupResultPopupScript.SetRecent(PlayerCardID, Catch, Defence, Dribble, Pass, Shoot, Speed, Strength, UpLevel);
            }
            else if (LevelUpType == 1)
            {
                TeamManagingMain.Instance.BeforePlusLevelup_DribbleAdd = playerInfo.plus_add_dribble_ability.v - Dribble;
                TeamManagingMain.Instance.BeforePlusLevelup_DefenceAdd = playerInfo.plus_add_defensive_ability.v - Defence;
                TeamManagingMain.Instance.BeforePlusLevelup_StaminaAdd = playerInfo.plus_add_stamina_ability.v - Strength;
                TeamManagingMain.Instance.BeforePlusLevelup_PassAdd = playerInfo.plus_add_passing_ability.v - Pass;
                TeamManagingMain.Instance.BeforePlusLevelup_ShootAdd = playerInfo.plus_add_shoot_ability.v - Shoot;
                TeamManagingMain.Instance.BeforePlusLevelup_SpeedAdd = playerInfo.plus_add_speed_ability.v - Speed;
                TeamManagingMain.Instance.BeforePlusLevelup_CatchAdd = playerInfo.plus_add_catch_ability.v - Catch;

                TeamManagingMain.Instance.AbilityRedistributeType = 2;
                TeamManagingMain.Instance.LevelupResultPopupScript.SetPlusRecent(PlayerCardID, Catch, Defence, Dribble, Pass, Shoot, Speed, Strength, UpLevel);
            }
        }
        // Hides the popup even when the card info was not found and nothing was handed over.
        gameObject.SetActive(false);
    }

    public void SetRecentLevelupAblility(long id, int _catch, int _defence, int _dribble, int _pass, int _shoot, int _speed, int _strength)
    {
        // On an id mismatch the fields keep their old values, yet the popup is still shown below.
        if (id == PlayerCardID)
        {
            Debug.Log((_catch + _defence + _dribble + _pass + _shoot + _speed + _strength));
            Catch = _catch;
            Defence = _defence;
            Dribble = _dribble;
            Pass = _pass;
            Shoot = _shoot;
            Speed = _speed;
            Strength = _strength;

            if (LevelUpType == 0)
            {
                // A normal level-up counts as half the summed gains, with integer division: gains
                // totalling 7 give UpLevel 3, and a card now at level 10 is recorded as 7 before
                // the level-up.
                UpLevel = (_catch + _defence + _dribble + _pass + _shoot + _speed + _strength) / 2;

                GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
                if (playerInfo != null)
                {
                    TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelBeforeLevelUpRequest = playerInfo.level - UpLevel;
                }
                // Saves the values so the next Initialize for this card and type can skip the
                // network request.
                TeamManagingMain.Instance.SaveRecentLevelupStat(false, PlayerCardID, Catch, Defence, Dribble, Pass, Shoot, Speed, Strength);

                // A sum of zero or less leaves nothing to redistribute, so the button is disabled.
                if (UpLevel <= 0)
                {
                    Redistribution_Button.isEnabled = false;
                }
                else
                {
                    Redistribution_Button.isEnabled = true;
                }
            }
            else if (LevelUpType == 1)
            {
                // A plus level-up uses the full sum as its point count, e.g. gains totalling 7
                // give 7 points.
                UpLevel = _catch + _defence + _dribble + _pass + _shoot + _speed + _strength;
                TeamManagingMain.Instance.PlayerLevelUpPopupScript.PlusItemCardAddPoint = UpLevel;
                TeamManagingMain.Instance.SaveRecentLevelupStat(true, PlayerCardID, Catch, Defence, Dribble, Pass, Shoot, Speed, Strength);

                if (UpLevel <= 0)
                {
                    Redistribution_Button.isEnabled = false;
                }
                else
                {
                    Redistribution_Button.isEnabled = true;
                }
            }
        }

        gameObject.SetActive(true);
    }

    private void AllRedistributionButtonDown()
    {
        TeamManagingMain.Instance.OpenUseItemPopup(true);
        // The full redistribution is handled by the item popup; this popup only records which type
        // it is.
        TeamManagingMain.Instance.UseItemPopupScript.OpenRedistributeAbility(1);
        if (LevelUpType == 0)
        {
            TeamManagingMain.Instance.AbilityRedistributeType = 1;
        }
        else if (LevelUpType == 1)
        {
            TeamManagingMain.Instance.AbilityRedistributeType = 3;
        }
        gameObject.SetActive(false);
    }

    private void CancelButtonDown()
    {
        // Closes without changing any shared TeamManagingMain state.
        gameObject.SetActive(false);
    }
    #endregion
}
