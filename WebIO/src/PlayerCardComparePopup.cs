/*
 * Shows two player cards side by side in an NGUI popup and compares their stats row by row. A
 * caller runs Initialize, then either SetComparePlayersInfo for two of the user's own cards or
 * SetCompareLoanPlayerInfo for one own card against the loan player held by GameManager. Both
 * store the card IDs and PlayerInfo objects, create the card views lazily through LoadPrefab, and
 * end in SetCompareAvility, which fills the "Out" widgets from the first player and the "In"
 * widgets from the second. The bShowAddAbility flag, flipped by CompareButtonDown, decides whether
 * added ability values count. The submit and change handlers clear selection state on
 * TeamManagingMain and then deactivate the popup.
 */
using UnityEngine;

public class PlayerCardComparePopup : MonoBehaviour
{
    /// <summary>
    /// These three values index col_ability inside IsSetLabelColor, so that array needs at least
    /// three entries. The lower side of a stat gets label_red, the higher side label_white, and a
    /// tie gives both sides label_gray.
    /// </summary>
    private const int label_white = 0;
    private const int label_gray = 1;
    private const int label_red = 2;

    /// <summary>
    /// Both views are created on first need by LoadPrefab and reused afterwards. MainPlayerCard
    /// sits under MainPlayerCardObject and shows the first player; SubPlayerCard sits under
    /// SubPlayerCardObject and shows the second.
    /// </summary>
    private CardBaseGlobal MainPlayerCard;
    private CardBaseGlobal SubPlayerCard;

    public GameObject MainPlayerCardObject;
    public GameObject SubPlayerCardObject;

    /// <summary>
    /// The "In" widgets always describe the second player (Player2Info). SetCompareAvility writes
    /// the values into the labels and the up, down or middle icons into the sprites.
    /// </summary>
    public UILabel InPlayerTendencyDefence_Label;
    public UILabel InPlayerTendencyDribble_Label;
    public UILabel InPlayerTendencyPass_Label;
    public UILabel InPlayerTendencyShoot_Label;
    public UILabel InPlayerTendencySpeed_Label;
    public UILabel InPlayerTendencyAvg_Label;
    public UILabel InPlayerTendencyStamina_Label;
    public UILabel InPlayerTendencyPoten_Label;
    public UILabel InPlayerTendencyCaptainSkill_Label;
    public UISprite InPlayerTendencyDefence_Sprite;
    public UISprite InPlayerTendencyDribble_Sprite;
    public UISprite InPlayerTendencyPass_Sprite;
    public UISprite InPlayerTendencyShoot_Sprite;
    public UISprite InPlayerTendencySpeed_Sprite;
    public UISprite InPlayerTendencyStamina_Sprite;
    /// <summary>
    /// The colour and text of the In arrow are set per selection state in SetComparePlayersInfo,
    /// and only the text is set in SetCompareLoanPlayerInfo.
    /// </summary>
    public UISprite InArrow_Sprite;
    public UISprite InText_Sprite;
    public UILabel InArrow_Text;

    /// <summary>
    /// The "Out" widgets mirror the "In" set but always describe the first player (Player1Info).
    /// </summary>
    public UILabel OutPlayerTendencyDefence_Label;
    public UILabel OutPlayerTendencyDribble_Label;
    public UILabel OutPlayerTendencyPass_Label;
    public UILabel OutPlayerTendencyShoot_Label;    
    public UILabel OutPlayerTendencySpeed_Label;    
    public UILabel OutPlayerTendencyAvg_Label;
    public UILabel OutPlayerTendencyStamina_Label;
    public UILabel OutPlayerTendencyPoten_Label;
    public UILabel OutPlayerTendencyCaptainSkill_Label;
    public UISprite OutPlayerTendencyDefence_Sprite;
    public UISprite OutPlayerTendencyDribble_Sprite;
    public UISprite OutPlayerTendencyPass_Sprite;
    public UISprite OutPlayerTendencyShoot_Sprite;
    public UISprite OutPlayerTendencySpeed_Sprite;
    public UISprite OutPlayerTendencyStamina_Sprite;
    public UISprite OutArrow_Sprite;
    public UISprite OutText_Sprite;
    public UILabel OutArrow_Text;
    
    /// <summary>
    /// SetCompareAvility rewrites these row titles on every call. The dribble title switches text
    /// when both players are keepers, so it matches the values shown in that row.
    /// </summary>
    public UILabel TendencyTitleAvg_Label;    
    public UILabel TendencyTitleDefence_Label;
    public UILabel TendencyTitleDribble_Label;    
    public UILabel TendencyTitlePass_Label;     
    public UILabel TendencyTitleShoot_Label;
    public UILabel TendencyTitleSpeed_Label;
    public UILabel TendencyTitleStamina_Label;

    /// <summary>
    /// SetComparePlayersInfo disables this button when both cards are sub players and enables it
    /// otherwise.
    /// </summary>
    public UIButton ChangePlayer_Button;    

    /// <summary>
    /// A value of -1 means no ID has been given. SetCompareLoanPlayerInfo only fills the second
    /// card when Player2CardID is zero or more.
    /// </summary>
    private long Player1CardID = -1;
    private long Player2CardID = -1;
    
    /// <summary>
    /// Each field stays null until a matching card is found. SetCompareAvility returns early while
    /// either one is null, so the labels keep whatever they showed before.
    /// </summary>
    private GameManager.PlayerInfo Player1Info = null;
    private GameManager.PlayerInfo Player2Info = null;

    /// <summary>
    /// When true, each stat includes the player's add_*_ability value and the average comes from
    /// GameManager.GetAverageAbility. When false, only the base table values and the local average
    /// are used. Initialize resets it to true.
    /// </summary>
    private bool bShowAddAbility = true;

    public UILabel Title1_Label;
    public UILabel CompareButton_Label;

    private void Start()
    {
		// Because Unity calls Start once per component instance, hiding and showing the popup
		// again with SetActive does not replay this sound.
		SoundManager.Instance.PlaySound(1000, 0f);
    }

    private void Update () 
	{
	
	}

    /// <summary>
    /// Puts the popup back into the with-additions mode and writes the matching title and button
    /// text. These strings must stay identical to the true branch of CompareButtonDown so that
    /// toggling back and forth shows consistent text. SetCompareLoanPlayerInfo replaces
    /// Title1_Label afterwards, so calling Initialize after it would restore the default title.
    /// </summary>
    public void Initialize()
    {
        bShowAddAbility = true;
        // The bracketed hex codes are NGUI colour markup; [-] ends the colour. The button label
        // puts a second, differently coloured localized line after the newline.
        Title1_Label.text = string.Format("[FAAFD4]{0}[-]", GameManager.Instance.GetLocalizationSystemTxt(2504));
        CompareButton_Label.text = string.Format("{0}\n[336CC8]{1}[-]", GameManager.Instance.GetLocalizationSystemTxt(2508), GameManager.Instance.GetLocalizationSystemTxt(2507));
        
    }

    /// <summary>
    /// Compares one of the user's cards with GameManager.specialModeLoanPlayerInfo. The first card
    /// is found by scanning myAllPlayerCardMap for myPlayerID. The second card is always taken from
    /// the GameManager field, and loanPlayerID only acts as a presence check (zero or more). The
    /// arrows are switched on with fixed texts and their colours are left unchanged.
    /// </summary>
    public void SetCompareLoanPlayerInfo(long myPlayerID, long loanPlayerID)
    {
        Title1_Label.text = GameManager.Instance.GetLocalizationSystemTxt(2512);

        Player1CardID = myPlayerID;
        Player2CardID = loanPlayerID;

        // Only this path activates the arrows. SetComparePlayersInfo recolours them but depends on
        // whatever active state they already have.
        InArrow_Sprite.gameObject.SetActive(true);
        OutArrow_Sprite.gameObject.SetActive(true);
        
        OutArrow_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2509);
        InArrow_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2511);

        // Must run before the null checks below, because it is what creates MainPlayerCard and
        // SubPlayerCard.
        LoadPrefab();

        // The uniform depends on the scene: TEAM_MANAGING uses TeamManagingMain.ChangeUniform, and
        // any other scene uses GameManager.myUniformDeckCode cast to int. SetCompareAvility
        // repeats the same choice.
        int uniformIndex = 0;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            uniformIndex = TeamManagingMain.Instance.ChangeUniform;
        }
        else
        {
            uniformIndex = (int)GameManager.Instance.myUniformDeckCode;
        }

        bool bComplete_1 = false;
        bool bComplete_2 = false;
        // The scan runs only if both views exist. It stops on the iteration after MakePlayerCard
        // reports success for Player1CardID. Player1Info is assigned on a key match whatever
        // MakePlayerCard returns.
        if (MainPlayerCard != null && SubPlayerCard != null)
        {
            foreach (var data in GameManager.Instance.myAllPlayerCardMap)
            {
                // The as cast yields null for any map value that is not a GameManager.PlayerInfo.
                GameManager.PlayerInfo player = data.Value as GameManager.PlayerInfo;

                if (bComplete_1 == true)
                    break;

                if (data.Key == Player1CardID)
                {
                    bComplete_1 = MainPlayerCard.MakePlayerCard(player, uniformIndex); 
                    Player1Info = player;
                }
            }
        }

        // With a negative ID, Player2Info keeps its value from any earlier call, or null on a
        // fresh popup; SetCompareAvility then exits early.
        if (Player2CardID >= 0)
        {
            // Relies on LoadPrefab above having created SubPlayerCard, because this call sits
            // outside the null check used for the first card.
            SubPlayerCard.MakePlayerCard(GameManager.Instance.specialModeLoanPlayerInfo, uniformIndex);
            Player2Info = GameManager.Instance.specialModeLoanPlayerInfo;
        }

        // Rebuilds both cards again with the same uniform rule and fills every stat label.
        SetCompareAvility();
    }

    /// <summary>
    /// Compares two of the user's own cards during team management. It stores both IDs, then
    /// returns with nothing else changed if either ID is not found by GetMyPlayerCardInfo. If both
    /// IDs are the same card, it hides the popup. Otherwise it sets the arrows, builds both cards,
    /// fills the stats and sets the change button.
    /// </summary>
    public void SetComparePlayersInfo(long player1CardID, long player2CardID)
    {
        Player1CardID = player1CardID;
        Player2CardID = player2CardID;        

        // The IDs are already stored at this point, so an early return still leaves them in place
        // for later handlers.
        if (IsPlayerVsPlayer(Player1CardID, Player2CardID) == false)
            return;

        // This check runs after the existence test, so two equal valid IDs close the popup without
        // touching any label.
        if (Player1CardID == Player2CardID)
        {
            this.gameObject.SetActive(false);
            return;
        }

        // Arrow states by list membership: both in the selection gives col_Arrow[0] and text 2509
        // on both arrows. First selected and second a sub switches only the In arrow to
        // col_Arrow[1] and 2510. Both subs gives col_Arrow[1] and 2510 on both. Any other pairing,
        // such as a sub first and a selected card second, leaves the arrows as they were.
        // col_Arrow needs at least two entries.
        if (TeamManagingMain.Instance.SelectionPlayerScript.IsSelectionPlayer(Player1CardID) && 
            TeamManagingMain.Instance.SelectionPlayerScript.IsSelectionPlayer(Player2CardID))
        {
            InArrow_Sprite.color = col_Arrow[0];
            OutArrow_Sprite.color = col_Arrow[0];            
            
            InArrow_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2509);
            OutArrow_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2509);
        }
        else if (TeamManagingMain.Instance.SelectionPlayerScript.IsSelectionPlayer(Player1CardID) &&
                 TeamManagingMain.Instance.AllPlayerScript.IsSubPlayer(Player2CardID))
        {
            InArrow_Sprite.color = col_Arrow[1];
            OutArrow_Sprite.color = col_Arrow[0];            

            InArrow_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2510);
            OutArrow_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2509);
        }
        else if (TeamManagingMain.Instance.AllPlayerScript.IsSubPlayer(Player1CardID) &&
                 TeamManagingMain.Instance.AllPlayerScript.IsSubPlayer(Player2CardID))
        {
            InArrow_Sprite.color = col_Arrow[1];
            OutArrow_Sprite.color = col_Arrow[1];            

            InArrow_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2510);
            OutArrow_Text.text = GameManager.Instance.GetLocalizationSystemTxt(2510);
        }

        // Card views are created here if missing, before the null check below.
        LoadPrefab();

        bool bComplete_1 = false;
        bool bComplete_2 = false;
        // Builds both cards in a single pass over the map. This loop always uses ChangeUniform,
        // but SetCompareAvility then remakes both cards with its scene-based uniform index, so
        // that later choice is what stays on screen.
        if (MainPlayerCard != null && SubPlayerCard != null)
        {
            foreach (var data in GameManager.Instance.myAllPlayerCardMap)
            {
                GameManager.PlayerInfo player = data.Value as GameManager.PlayerInfo;

                // The check sits at the top of each iteration, so the loop ends on the iteration
                // after the second successful build, not inside it.
                if (bComplete_1 == true && bComplete_2 == true)
                    break;

                if (data.Key == Player1CardID)
                {                    
                    bComplete_1 = MainPlayerCard.MakePlayerCard(player, TeamManagingMain.Instance.ChangeUniform); 
                    Player1Info = player;
                }
                else if (data.Key == Player2CardID)
                {                    
                    bComplete_2 = SubPlayerCard.MakePlayerCard(player, TeamManagingMain.Instance.ChangeUniform);
                    Player2Info = player;
                }
            }            
        }

        SetCompareAvility();

        // Both branches write the button state, so a disabled state from an earlier comparison is
        // always cleared when the pair is not two subs.
        if (TeamManagingMain.Instance.AllPlayerScript.IsSubPlayer(Player1CardID) && 
            TeamManagingMain.Instance.AllPlayerScript.IsSubPlayer(Player2CardID))
        {
            ChangePlayer_Button.isEnabled = false;
        }
        else
        {
            ChangePlayer_Button.isEnabled = true;
        }
    }

    public void RestoreLoanPlayer_SpecialMode()
    {
    }

    /// <summary>
    /// Creates each card view once and does nothing on later calls. Assigning transform.parent
    /// keeps the world transform, which is why the local position, scale and rotation are reset
    /// afterwards. The view is scaled to 0.65 in X and Y, and its layer is set to match the slot's
    /// layer.
    /// </summary>
    private void LoadPrefab()
    {                        
        if (MainPlayerCard == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            go.transform.parent = MainPlayerCardObject.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
            go.transform.localRotation = Quaternion.identity;

            // GetComponent returns null if the prefab has no CardBaseGlobal, and every caller
            // checks the card for null before using it.
            MainPlayerCard = go.GetComponent<CardBaseGlobal>();
            NGUITools.SetLayer(go, MainPlayerCardObject.layer);
        }

        if (SubPlayerCard == null)
        {            
            GameObject prefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            go.transform.parent = SubPlayerCardObject.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
            go.transform.localRotation = Quaternion.identity;

            SubPlayerCard = go.GetComponent<CardBaseGlobal>();
            NGUITools.SetLayer(go, MainPlayerCardObject.layer);
        }
    }

    /// <summary>
    /// Computes and shows every stat for both players. It first rebuilds both card views, then sums
    /// each base table value with its addition (or zero when additions are off). It writes the
    /// numbers, average, potential and captain-skill text, and finally sets the icon and colour of
    /// each row by comparing the two integer results.
    /// </summary>
    private void SetCompareAvility()
    {
        // Guards every member access below, since either side may not have been found yet.
        if (Player1Info == null || Player2Info == null)
            return;

        bool bIsGK = false;
        // Only when both players are "GK" does the dribble row use catch ability. A keeper
        // compared with an outfield player keeps dribble on both sides.
        if (Player1Info.tableOriginCardInfo.position.CompareTo("GK") == 0
            && Player2Info.tableOriginCardInfo.position.CompareTo("GK") == 0)
        {
            bIsGK = true;
        }        

        int uniformIndex = 0;
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            uniformIndex = TeamManagingMain.Instance.ChangeUniform;
        }
        else
        {
            uniformIndex = (int)GameManager.Instance.myUniformDeckCode;
        }

        // Both cards are rebuilt on every call, including each toggle from CompareButtonDown.
        if (MainPlayerCard != null)
        {
            MainPlayerCard.MakePlayerCard(Player1Info, uniformIndex);
        }

        if (SubPlayerCard != null)
        {
            SubPlayerCard.MakePlayerCard(Player2Info, uniformIndex);
        }
        
        // The additions default to zero, so with bShowAddAbility false each sum below reduces to
        // the table value alone.
        float p1_add_defensive_ability = 0;
        float p1_add_catch_ability = 0;
        float p1_add_dribble_ability = 0;
        float p1_add_passing_ability = 0;
        float p1_add_shoot_ability = 0;
        float p1_add_speed_ability = 0;
        float p1_add_stamina_ability = 0;

        float p2_add_defensive_ability = 0;
        float p2_add_catch_ability = 0;
        float p2_add_dribble_ability = 0;
        float p2_add_passing_ability = 0;
        float p2_add_shoot_ability = 0;
        float p2_add_speed_ability = 0;
        float p2_add_stamina_ability = 0;

        if (bShowAddAbility)
        {
            // Both the catch and the dribble additions are read, but only one of each pair is used
            // below, chosen by bIsGK.
            p1_add_defensive_ability = Player1Info.add_defensive_ability.v;
            p1_add_catch_ability = Player1Info.add_catch_ability.v;
            p1_add_dribble_ability = Player1Info.add_dribble_ability.v;
            p1_add_passing_ability = Player1Info.add_passing_ability.v;
            p1_add_shoot_ability = Player1Info.add_shoot_ability.v;
            p1_add_speed_ability = Player1Info.add_speed_ability.v;
            p1_add_stamina_ability = Player1Info.add_stamina_ability.v;

            p2_add_defensive_ability = Player2Info.add_defensive_ability.v;
            p2_add_catch_ability = Player2Info.add_catch_ability.v;
            p2_add_dribble_ability = Player2Info.add_dribble_ability.v;
            p2_add_passing_ability = Player2Info.add_passing_ability.v;
            p2_add_shoot_ability = Player2Info.add_shoot_ability.v;
            p2_add_speed_ability = Player2Info.add_speed_ability.v;
            p2_add_stamina_ability = Player2Info.add_stamina_ability.v;
        }

        // The int cast truncates toward zero. For example, a table value of 72 plus an addition of
        // 3.6 gives 75.6, shown as 75; with additions off it shows 72.
        int p1_defensive_ability = (int)(Player1Info.tableOriginCardInfo.defensive_ability + p1_add_defensive_ability);
        int p1_dribble_ability = 0;
        // For two keepers the dribble variables hold catch values, so the dribble labels, arrows
        // and colours all compare catch ability.
        if (bIsGK)
        {
            p1_dribble_ability = (int)(Player1Info.tableOriginCardInfo.catch_ability + p1_add_catch_ability);
        }
        else
        {
            p1_dribble_ability = (int)(Player1Info.tableOriginCardInfo.dribble_ability + p1_add_dribble_ability);
        }        
        int p1_passing_ability = (int)(Player1Info.tableOriginCardInfo.passing_ability + p1_add_passing_ability);
        int p1_shoot_ability = (int)(Player1Info.tableOriginCardInfo.shoot_ability + p1_add_shoot_ability);
        int p1_speed_ability = (int)(Player1Info.tableOriginCardInfo.speed_ability + p1_add_speed_ability);
        int p1_stamina_ability = (int)(Player1Info.tableOriginCardInfo.stamina_ability + p1_add_stamina_ability);

        int p2_defensive_ability = (int)(Player2Info.tableOriginCardInfo.defensive_ability + p2_add_defensive_ability);
        int p2_dribble_ability = 0;
        if (bIsGK)
        {
            p2_dribble_ability = (int)(Player2Info.tableOriginCardInfo.catch_ability + p2_add_catch_ability);
        }
        else
        {
            p2_dribble_ability = (int)(Player2Info.tableOriginCardInfo.dribble_ability + p2_add_dribble_ability);
        }                
        int p2_passing_ability = (int)(Player2Info.tableOriginCardInfo.passing_ability + p2_add_passing_ability);
        int p2_shoot_ability = (int)(Player2Info.tableOriginCardInfo.shoot_ability + p2_add_shoot_ability);
        int p2_speed_ability = (int)(Player2Info.tableOriginCardInfo.speed_ability + p2_add_speed_ability);
        int p2_stamina_ability = (int)(Player2Info.tableOriginCardInfo.stamina_ability + p2_add_stamina_ability);

        // The Out column always shows the first player, the one given as myPlayerID or
        // player1CardID.
        OutPlayerTendencyDefence_Label.text = p1_defensive_ability.ToString();
        OutPlayerTendencyDribble_Label.text = p1_dribble_ability.ToString();
        OutPlayerTendencyPass_Label.text = p1_passing_ability.ToString();
        OutPlayerTendencyShoot_Label.text = p1_shoot_ability.ToString();        
        OutPlayerTendencySpeed_Label.text = p1_speed_ability.ToString();        
        OutPlayerTendencyStamina_Label.text = p1_stamina_ability.ToString();

        // Averages are floored, so 70.8 shows as 70. The source switches with the flag so the
        // average agrees with the stat rows above it.
        if (bShowAddAbility)
        {
            OutPlayerTendencyAvg_Label.text = Mathf.FloorToInt(GameManager.Instance.GetAverageAbility(Player1Info)).ToString();
        }
        else
        {
            OutPlayerTendencyAvg_Label.text = Mathf.FloorToInt(GetAverageAbility_withoutAddAbility(Player1Info)).ToString();
        }        

        // Falls back to a fixed localized text when GetPotentialTable finds no row for the
        // player's potential index.
        GameManager.PotentialTable potentialStar = GameManager.Instance.GetPotentialTable(Player1Info.GetPotentialIndex());
        if (potentialStar != null)
        {
            OutPlayerTendencyPoten_Label.text = potentialStar.name;
        }
        else
        {
            OutPlayerTendencyPoten_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1571);
        }

        // Both sides always get the same localized captain-skill text, whoever the players are.
        OutPlayerTendencyCaptainSkill_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1570);


        // The In column always shows the second player.
        InPlayerTendencyDefence_Label.text = p2_defensive_ability.ToString();
        InPlayerTendencyDribble_Label.text = p2_dribble_ability.ToString();
        InPlayerTendencyPass_Label.text = p2_passing_ability.ToString();
        InPlayerTendencyShoot_Label.text = p2_shoot_ability.ToString();
        InPlayerTendencySpeed_Label.text = p2_speed_ability.ToString();
        InPlayerTendencyStamina_Label.text = p2_stamina_ability.ToString();

        if (bShowAddAbility)
        {
            InPlayerTendencyAvg_Label.text = Mathf.FloorToInt(GameManager.Instance.GetAverageAbility(Player2Info)).ToString();
        }
        else
        {
            InPlayerTendencyAvg_Label.text = Mathf.FloorToInt(GetAverageAbility_withoutAddAbility(Player2Info)).ToString();
        }

        potentialStar = GameManager.Instance.GetPotentialTable(Player2Info.GetPotentialIndex());
        if (potentialStar != null)
        {
            InPlayerTendencyPoten_Label.text = potentialStar.name;            
        }
        else
        {
            InPlayerTendencyPoten_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1571);
        }


        InPlayerTendencyCaptainSkill_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1570);

        // Each stat row follows the same rule: the higher side gets Icon_up with label_white, the
        // lower side gets Icon_down with label_red, and a tie gets Icon_middle with label_gray on
        // both. For example, defence 80 against 75 gives Out up and white, In down and red. The
        // three integer tests cover every outcome, so exactly one branch runs.
        if (p1_defensive_ability < p2_defensive_ability)
        {
            OutPlayerTendencyDefence_Sprite.spriteName = "Icon_down";
            InPlayerTendencyDefence_Sprite.spriteName = "Icon_up";            
            IsSetLabelColor(OutPlayerTendencyDefence_Label, label_red);
            IsSetLabelColor(InPlayerTendencyDefence_Label, label_white);
        }
        else if (p1_defensive_ability > p2_defensive_ability)
        {
            OutPlayerTendencyDefence_Sprite.spriteName = "Icon_up";
            InPlayerTendencyDefence_Sprite.spriteName = "Icon_down";
            IsSetLabelColor(OutPlayerTendencyDefence_Label, label_white);
            IsSetLabelColor(InPlayerTendencyDefence_Label, label_red);
        }
        else if (p1_defensive_ability == p2_defensive_ability)
        {
            OutPlayerTendencyDefence_Sprite.spriteName = "Icon_middle";
            InPlayerTendencyDefence_Sprite.spriteName = "Icon_middle";
            IsSetLabelColor(OutPlayerTendencyDefence_Label, label_gray);
            IsSetLabelColor(InPlayerTendencyDefence_Label, label_gray);
        }

        // Dribble row; it compares catch ability instead when bIsGK is true.
        if (p1_dribble_ability < p2_dribble_ability)
        {
            OutPlayerTendencyDribble_Sprite.spriteName = "Icon_down";
            InPlayerTendencyDribble_Sprite.spriteName = "Icon_up";
            IsSetLabelColor(OutPlayerTendencyDribble_Label, label_red);
            IsSetLabelColor(InPlayerTendencyDribble_Label, label_white);
        }
        else if (p1_dribble_ability > p2_dribble_ability)
        {
            OutPlayerTendencyDribble_Sprite.spriteName = "Icon_up";
            InPlayerTendencyDribble_Sprite.spriteName = "Icon_down";
            IsSetLabelColor(OutPlayerTendencyDribble_Label, label_white);
            IsSetLabelColor(InPlayerTendencyDribble_Label, label_red);
        }
        else if (p1_dribble_ability == p2_dribble_ability)
        {
            OutPlayerTendencyDribble_Sprite.spriteName = "Icon_middle";
            InPlayerTendencyDribble_Sprite.spriteName = "Icon_middle";
            IsSetLabelColor(OutPlayerTendencyDribble_Label, label_gray);
            IsSetLabelColor(InPlayerTendencyDribble_Label, label_gray);
        }

        // Passing row, using the same rule.
        if (p1_passing_ability < p2_passing_ability)
        {
            OutPlayerTendencyPass_Sprite.spriteName = "Icon_down";
            InPlayerTendencyPass_Sprite.spriteName = "Icon_up";
            IsSetLabelColor(OutPlayerTendencyPass_Label, label_red);
            IsSetLabelColor(InPlayerTendencyPass_Label, label_white);
        }
        else if (p1_passing_ability > p2_passing_ability)
        {
            OutPlayerTendencyPass_Sprite.spriteName = "Icon_up";
            InPlayerTendencyPass_Sprite.spriteName = "Icon_down";
            IsSetLabelColor(OutPlayerTendencyPass_Label, label_white);
            IsSetLabelColor(InPlayerTendencyPass_Label, label_red);
        }
        else if (p1_passing_ability == p2_passing_ability)
        {
            OutPlayerTendencyPass_Sprite.spriteName = "Icon_middle";
            InPlayerTendencyPass_Sprite.spriteName = "Icon_middle";
            IsSetLabelColor(OutPlayerTendencyPass_Label, label_gray);
            IsSetLabelColor(InPlayerTendencyPass_Label, label_gray);
        }

        // Shooting row, using the same rule.
        if (p1_shoot_ability < p2_shoot_ability)
        {
            OutPlayerTendencyShoot_Sprite.spriteName = "Icon_down";
            InPlayerTendencyShoot_Sprite.spriteName = "Icon_up";
            IsSetLabelColor(OutPlayerTendencyShoot_Label, label_red);
            IsSetLabelColor(InPlayerTendencyShoot_Label, label_white);
        }
        else if (p1_shoot_ability > p2_shoot_ability)
        {
            OutPlayerTendencyShoot_Sprite.spriteName = "Icon_up";
            InPlayerTendencyShoot_Sprite.spriteName = "Icon_down";
            IsSetLabelColor(OutPlayerTendencyShoot_Label, label_white);
            IsSetLabelColor(InPlayerTendencyShoot_Label, label_red);
        }
        else if (p1_shoot_ability == p2_shoot_ability)
        {
            OutPlayerTendencyShoot_Sprite.spriteName = "Icon_middle";
            InPlayerTendencyShoot_Sprite.spriteName = "Icon_middle";
            IsSetLabelColor(OutPlayerTendencyShoot_Label, label_gray);
            IsSetLabelColor(InPlayerTendencyShoot_Label, label_gray);
        }

        // Speed row, using the same rule.
        if (p1_speed_ability < p2_speed_ability)
        {
            OutPlayerTendencySpeed_Sprite.spriteName = "Icon_down";
            InPlayerTendencySpeed_Sprite.spriteName = "Icon_up";
            IsSetLabelColor(OutPlayerTendencySpeed_Label, label_red);
            IsSetLabelColor(InPlayerTendencySpeed_Label, label_white);
        }
        else if (p1_speed_ability > p2_speed_ability)
        {
            OutPlayerTendencySpeed_Sprite.spriteName = "Icon_up";
            InPlayerTendencySpeed_Sprite.spriteName = "Icon_down";            
            IsSetLabelColor(OutPlayerTendencySpeed_Label, label_white);
            IsSetLabelColor(InPlayerTendencySpeed_Label, label_red);
        }
        else if (p1_speed_ability == p2_speed_ability)
        {
            OutPlayerTendencySpeed_Sprite.spriteName = "Icon_middle";
            InPlayerTendencySpeed_Sprite.spriteName = "Icon_middle";            
            IsSetLabelColor(OutPlayerTendencySpeed_Label, label_gray);
            IsSetLabelColor(InPlayerTendencySpeed_Label, label_gray);
        }

        // Stamina row, using the same rule.
        if (p1_stamina_ability < p2_stamina_ability)
        {
            OutPlayerTendencyStamina_Sprite.spriteName = "Icon_down";
            InPlayerTendencyStamina_Sprite.spriteName = "Icon_up";            
            IsSetLabelColor(OutPlayerTendencyStamina_Label, label_red);
            IsSetLabelColor(InPlayerTendencyStamina_Label, label_white);
        }
        else if (p1_stamina_ability > p2_stamina_ability)
        {
            OutPlayerTendencyStamina_Sprite.spriteName = "Icon_up";
            InPlayerTendencyStamina_Sprite.spriteName = "Icon_down";            
            IsSetLabelColor(OutPlayerTendencyStamina_Label, label_white);
            IsSetLabelColor(InPlayerTendencyStamina_Label, label_red);
        }
        else if (p1_stamina_ability == p2_stamina_ability)
        {
            OutPlayerTendencyStamina_Sprite.spriteName = "Icon_middle";
            InPlayerTendencyStamina_Sprite.spriteName = "Icon_middle";            
            IsSetLabelColor(OutPlayerTendencyStamina_Label, label_gray);
            IsSetLabelColor(InPlayerTendencyStamina_Label, label_gray);
        }

        // Runs after every spriteName change so that each icon widget is resized to the pixel size
        // of its newly assigned sprite.
        InPlayerTendencyDefence_Sprite.MakePixelPerfect();
        InPlayerTendencyDribble_Sprite.MakePixelPerfect();
        InPlayerTendencyPass_Sprite.MakePixelPerfect();
        InPlayerTendencyShoot_Sprite.MakePixelPerfect();        
        InPlayerTendencySpeed_Sprite.MakePixelPerfect();        
        InPlayerTendencyStamina_Sprite.MakePixelPerfect();
        OutPlayerTendencyDefence_Sprite.MakePixelPerfect();
        OutPlayerTendencyDribble_Sprite.MakePixelPerfect();
        OutPlayerTendencyPass_Sprite.MakePixelPerfect();
        OutPlayerTendencyShoot_Sprite.MakePixelPerfect();        
        OutPlayerTendencySpeed_Sprite.MakePixelPerfect();        
        OutPlayerTendencyStamina_Sprite.MakePixelPerfect();

        // The titles are rewritten on every call, so the dribble title always follows the current
        // bIsGK.
        TendencyTitleAvg_Label.text = GameManager.Instance.GetLocalizationSystemTxt(2503);
        TendencyTitleDefence_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1511);
        TendencyTitlePass_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1510);
        TendencyTitleShoot_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1509);
        TendencyTitleSpeed_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1512);
        TendencyTitleStamina_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1508);
        if (bIsGK)
        {
            TendencyTitleDribble_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1506);
        }
        else
        {
            TendencyTitleDribble_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1507);
        }
    }

    /// <summary>
    /// Adds all seven base table stats, catch and dribble included, with no additions, and divides
    /// by 6.0. For example, speed 70, shoot 60, passing 65, defensive 50, stamina 75, catch 10 and
    /// dribble 60 sum to 390, giving 65.0. The caller floors the result.
    /// </summary>
    private float GetAverageAbility_withoutAddAbility(GameManager.PlayerInfo playerInfo)
    {
        float nlValue = 0;
        
        nlValue += playerInfo.tableOriginCardInfo.speed_ability;
        nlValue += playerInfo.tableOriginCardInfo.shoot_ability;
        nlValue += playerInfo.tableOriginCardInfo.passing_ability;
        nlValue += playerInfo.tableOriginCardInfo.defensive_ability;
        nlValue += playerInfo.tableOriginCardInfo.stamina_ability;
        nlValue += playerInfo.tableOriginCardInfo.catch_ability;
        nlValue += playerInfo.tableOriginCardInfo.dribble_ability;

        return nlValue / 6.0f;
    }

    /// <summary>
    /// Set in the Inspector. SetComparePlayersInfo reads col_Arrow at indices 0 and 1, and
    /// IsSetLabelColor reads col_ability at indices 0 to 2.
    /// </summary>
    public Color[] col_Arrow;
    public Color[] col_ability;

	/// <summary>
	/// Closes the popup without swapping anyone. It clears the compare flag and the selection on
	/// TeamManagingMain before deactivating the popup, and shows the selection speech again only in
	/// TEAM_MANAGING.
	/// </summary>
	private void SubmitButtonDown()
    {
        TeamManagingMain.Instance.bPlayerCompare = false;
        TeamManagingMain.Instance.ClearSelectionCard();

        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
        }

        this.gameObject.SetActive(false);
    }    

    /// <summary>
    /// True only when both IDs resolve to the user's own cards. The loan comparison never calls
    /// this, because its second player is not looked up through GetMyPlayerCardInfo.
    /// </summary>
    private bool IsPlayerVsPlayer(long player1ID, long player2ID)
    {
        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(player1ID);
        GameManager.PlayerInfo playerInfo2 = GameManager.Instance.GetMyPlayerCardInfo(player2ID);

        if (playerInfo != null && playerInfo2 != null)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Swaps the compared players, then closes the popup. With a main index below zero nothing is
    /// swapped. With a sub index, that sub and the main slot are exchanged. Otherwise two main
    /// slots are exchanged, using the second selected card index, and nothing happens when that
    /// index is -1.
    /// </summary>
    private void PlayerChangeButtonDown()
    {
        int subIndex = TeamManagingMain.Instance.GetSelectSubPlayerIndex();
        int mainIndex = TeamManagingMain.Instance.GetSelectMainPlayerIndex();

        if (mainIndex >= 0)
        {
            if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SPECIAL_MODE_1)
            {
                // Runs only in SPECIAL_MODE_1, and before any slot change.
                RestoreLoanPlayer_SpecialMode();
            }

            if (subIndex >= 0)
            {
                TeamManagingMain.Instance.TryChangePlayerCardSlot(mainIndex, subIndex);
            }
            else
            {
                int change_CardIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetSecondSelectedCardIndex();

                if (change_CardIndex > -1)
                {
                    TeamManagingMain.Instance.TryChangeMainPlayerCardSlot(mainIndex, change_CardIndex);
                }
            }
        }

        

        // This cleanup runs whether or not a swap was attempted, so the popup always closes with
        // the selection cleared.
        TeamManagingMain.Instance.bPlayerChange = false;
        TeamManagingMain.Instance.ClearSelectionCard();

        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
        }

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Flips the added-ability mode, recomputes every stat, then updates the title and button. The
    /// title uses different colour markup and text in each mode. The button's first line stays the
    /// same while its second line alternates between two texts.
    /// </summary>
    private void CompareButtonDown()
    {
        bShowAddAbility = !bShowAddAbility;

        SetCompareAvility();

        if (bShowAddAbility)
        {
            Title1_Label.text = string.Format("[FAAFD4]{0}[-]", GameManager.Instance.GetLocalizationSystemTxt(2504));
            CompareButton_Label.text = string.Format("{0}\n[336CC8]{1}[-]", GameManager.Instance.GetLocalizationSystemTxt(2508), GameManager.Instance.GetLocalizationSystemTxt(2507));
            
        }
        else
        {
            Title1_Label.text = string.Format("[A6C8FF]{0}[-]", GameManager.Instance.GetLocalizationSystemTxt(2505));
            CompareButton_Label.text = string.Format("{0}\n[336CC8]{1}[-]",GameManager.Instance.GetLocalizationSystemTxt(2508), GameManager.Instance.GetLocalizationSystemTxt(2506));
            
        }
    }

    /// <summary>
    /// col_ability must hold an entry at the given index; an index past its end throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void IsSetLabelColor(UILabel lb, int index)
    {
        lb.color = col_ability[index];
    }

    #region Skill_infomation

    /// <summary>
    /// A single panel, created on first use by LoadSkillInformation as a child of this popup and
    /// shared by both click handlers.
    /// </summary>
    private SkillInformationScript skillInformation;

    /// <summary>
    /// Instantiates the skill panel at most once and places it at local (-635, 0, -100) with unit
    /// scale. It attaches an EscapeEventObject aimed at the panel's Click_Close, calls Click_Close
    /// right away, and matches the popup's layer. If the instance is null, the field stays null and
    /// the next call tries again.
    /// </summary>
    private void LoadSkillInformation()
    {
        if (skillInformation == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/TeamManaging/New/SkillInformation");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;

            if (go != null)
            {
                go.gameObject.transform.parent = this.transform;
                go.gameObject.transform.localPosition = new Vector3(-635, 0, -100);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                skillInformation = go.GetComponent<SkillInformationScript>();

                EscapeEventObject cec = go.AddComponent<EscapeEventObject>();
                cec.target = go;
                cec.functionName = "Click_Close";
                cec.order = 140;

                skillInformation.Click_Close();

                NGUITools.SetLayer(go, this.gameObject.layer);
            }
        }
    }

    /// <summary>
    /// Toggles the shared skill panel for the first player. An active panel is closed; an inactive
    /// one is initialized with Player1Info. Because the panel is shared, a click here while it
    /// shows the second player's skills closes it rather than switching players. Nothing opens
    /// while Player1Info is null.
    /// </summary>
    private void Click_SkillInofmation_Left()
    {
        LoadSkillInformation();

        if (skillInformation != null)
        {
            if (skillInformation.gameObject.activeSelf == true)
            {
                skillInformation.Click_Close();
            }
            else
            {
                if (Player1Info != null)
                    skillInformation.Initialize(Player1Info, true);
            }
        }
    }

    /// <summary>
    /// Mirrors the left handler for Player2Info and shares the same panel and the same close-first
    /// behaviour.
    /// </summary>
    private void Click_SkillInofmation_Right()
    {
        LoadSkillInformation();

        if (skillInformation != null)
        {
            if (skillInformation.gameObject.activeSelf == true)
            {
                skillInformation.Click_Close();
            }
            else
            {
                if (Player2Info != null)
                    skillInformation.Initialize(Player2Info, true);
            }
        }
    }

    #endregion Skill_infomation
}
