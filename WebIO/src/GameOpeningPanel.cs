/*
 * Shows a five-second pre-match opening screen whose layout depends on the current game mode, then
 * hides itself. OpenPanel reads mode flags on the GameManager singleton and hands off to one
 * Open*Panel method. That method fills emblems, names, team power and rank labels, requests
 * profile pictures, activates its own panel root and deactivates the other three, optionally
 * attaches a shared particle effect, plays the League_Opening animation and starts the
 * WaitClosePanel coroutine. Downloaded pictures come back asynchronously through
 * LoadProfileTexture, which routes each texture by a short key string. The effect instance lives
 * in one field: CreateEffect makes it, and DestroyEffect releases it after the wait, which also
 * hides any mode mark and deactivates the whole object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The four panel roots and a few optional objects are null-checked before use, but the other
/// assigned references are used directly. A mode's widgets must therefore be wired before that mode
/// opens.
/// </summary>
public class GameOpeningPanel : MonoBehaviour
{
    /// <summary>
    /// Root objects of the four layouts. Every Open method activates its own root and deactivates
    /// the other three, skipping any root that is unassigned.
    /// </summary>
    public GameObject singleLeagueOpeningPanelObj;
    public GameObject specialLeagueOpeningPanelObj;
    public GameObject battleLeagueOpeningPanelObj;
    public GameObject multiLeagueOpeningPanelObj;
    /// <summary>
    /// One animator per layout. The chosen animator receives animatorController and restarts the
    /// League_Opening state on every show.
    /// </summary>
    public Animator singleLeagueAnimator;
    public Animator specialLeagueAnimator;
    public Animator battleLeagueAnimator;
    public Animator multiLeagueAnimator;
    /// <summary>
    /// Shared controller assigned to whichever layout animator is about to play, so all four
    /// layouts run the same animation states.
    /// </summary>
    public RuntimeAnimatorController animatorController;
    /// <summary>
    /// Single-layout widgets, reused by the single league, cup, world cup, collaboration and
    /// friendly openings.
    /// </summary>
    public UISprite singleMyEmblemSprite;
    public UISprite singleEnemyEmblemSprite;
    public UILabel singleMyRankLabel;
    public UILabel singleEnemyRankLabel;
    public UITexture singleMyProfileTexture;
    public UISprite singleEnemyProfileSprite;
    public UISprite singleLeagueTypeSprite;
    public UILabel singleMyTeamNameLabel;
    public UILabel singleEnemyTeamNameLabel;
    public UILabel singleMyTeamPowerLabel;
    public UILabel singleEnemyTeamPowerLabel;
    /// <summary>
    /// When assigned, this object gates effect creation in the special, friendly and cup openings,
    /// and the cup opening also activates it.
    /// </summary>
    public GameObject actTrophy;
    /// <summary>
    /// Trophy container whose local position and scale the cup opening sets per cup category. The
    /// cup and flag sprites take their atlas from the atlas loaded for that category.
    /// </summary>
    public GameObject cupObj;
    public UISprite cupSprite;
    public UISprite flagSprite;
    /// <summary>
    /// Holds the Animator that the CUP category drives with a UI_flagNN state; the DAILYCUP
    /// category deactivates the whole object instead.
    /// </summary>
    public GameObject FlagAni;

    /// <summary>
    /// Enemy profile picture and Facebook badge used only by the friendly opening. The other
    /// single-layout openings hide this picture whenever it is assigned.
    /// </summary>
    public UITexture friendlyModeEnemyProfileTexture;
    public UISprite friendlyModeEnemyFacebookIcon;


    /// <summary>
    /// Special-stage widgets. The face sprites show each side's representative player, and the
    /// uniform sprites are tinted with each side's home top colour.
    /// </summary>
    public UITexture specialMyProfileTexture;
    public UISprite specialEnemyProfileSprite;
    public UILabel specialMyTeamNameLabel;
    public UILabel specialEnemyTeamNameLabel;
    public UILabel specialMyTeamPowerLabel;
    public UILabel specialEnemyTeamPowerLabel;
    public UISprite specialMyPlayerFaceSprite;
    public UISprite specialMyPlayerUniformSprite;
    public UISprite specialEnemyPlayerFaceSprite;
    public UISprite specialEnemyPlayerUniformSprite;
    /// <summary>
    /// Battle-layout widgets. During super cup matches the class sprite, shield and class text are
    /// hidden and superCupMark is shown in their place.
    /// </summary>
    public UISprite battleMyEmblemSprite;
    public UISprite battleEnemyEmblemSprite;
    public UILabel battleMyRankLabel;
    public UILabel battleEnemyRankLabel;
    public UITexture battleMyProfileTexture;
    public UITexture battleEnemyProfileTexture;
    public UILabel battleMyTeamNameLabel;
    public UILabel battleEnemyTeamNameLabel;
    public UILabel battleMyTeamPowerLabel;
    public UILabel battleEnemyTeamPowerLabel;
    public UISprite battleLeagueClassSprite;
    public GameObject battleLeagueShiled;
    public GameObject battleLeagueClassText;
    /// <summary>
    /// Multi-layout widgets. Both profile textures start as the base texture and are filled
    /// asynchronously through LoadProfileTexture.
    /// </summary>
    public UISprite multiMyEmblemSprite;
    public UISprite multiEnemyEmblemSprite;
    public UITexture multiMyProfileTexture;
    public UITexture multiEnemyProfileTexture;
    public UILabel multiMyTeamNameLabel;
    public UILabel multiEnemyTeamNameLabel;
    public UILabel multiMyTeamPowerLabel;
    public UILabel multiEnemyTeamPowerLabel;
    /// <summary>
    /// Objects hidden by the world cup, collaboration and friendly openings before each one shows
    /// its own mark. Null entries are skipped.
    /// </summary>
    public GameObject[] group1;
    public GameObject[] group2;
    public GameObject[] group3;
    /// <summary>
    /// Mode marks. Each is activated by its own opening and deactivated in WaitClosePanel if the
    /// matching mode flag is still set when the wait ends.
    /// </summary>
    public GameObject superCupMark;
    public GameObject worldCupMark;
    public GameObject collaboMark;
    public GameObject friendlyMatchMark;


    // 이펙트
    private GameObject openingEffect;


	// Use this for initialization
	void Start () {
    
	}



	// Update is called once per frame
	void Update (){
    	
	}


    /// <summary>
    /// Loads the Opening_EF prefab and instantiates it when no instance exists, parents it under
    /// the layout that matches the current mode, and resets its local transform. The field first
    /// holds the prefab asset and is then overwritten with the clone, so when the load succeeds
    /// only the clone is ever reparented. A second call before DestroyEffect does not create
    /// another instance; it just reparents the existing one. If the mode is neither minimap mode,
    /// the parent is left unchanged.
    /// </summary>
    private void CreateEffect()
    {
        if(openingEffect == null)
        {
            openingEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Opening_EF") as GameObject;
            if (openingEffect != null)
            {
                // Renaming removes the "(Clone)" suffix that Unity adds to instantiated objects.
                openingEffect = Instantiate(openingEffect) as GameObject;
                openingEffect.name = "Opening_EF";
            }
        }

        // Multi and special matches get the effect under their own layouts. Other single minimap
        // matches with the special flag clear, including cup, world cup, collaboration and
        // friendly matches, fall through to the single layout.
        if(GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
        {
            if(MultiGameManager.IsMultiGame())
            {
                openingEffect.transform.parent = multiLeagueOpeningPanelObj.transform;
            }
            else 
            if(GameManager.Instance.specialModeGame == true)
            {
                openingEffect.transform.parent = specialLeagueOpeningPanelObj.transform;
            }
            else
            {
                openingEffect.transform.parent = singleLeagueOpeningPanelObj.transform;
            }
        }
        else
        if(GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
        {
            openingEffect.transform.parent = battleLeagueOpeningPanelObj.transform;
        }
        
        // Resetting local position, scale and rotation after reparenting puts the effect at the
        // layout's origin at unit scale, whatever transform the prefab was authored with.
        openingEffect.transform.localPosition = Vector3.zero;
        openingEffect.transform.localScale = Vector3.one;
        openingEffect.transform.localRotation = Quaternion.identity;

        openingEffect.SetActive(true);
    }

    /// <summary>
    /// Detaches and destroys the effect instance, then clears the field so the next CreateEffect
    /// loads and instantiates a fresh one. It does nothing when no effect exists.
    /// </summary>
    private void DestroyEffect()
    {
        if(openingEffect == null)
        {
            return;
        }

        // Unparenting removes the effect from the panel hierarchy at once, because Destroy only
        // takes effect at the end of the frame.
        openingEffect.transform.parent = null;
        Destroy(openingEffect);
        openingEffect = null;
    }
    
    /// <summary>
    /// Entry point. It picks one opening by checking the GameManager flags in a fixed priority
    /// order, so when several flags are set the earliest branch wins; for example, a multi game
    /// that is also flagged friendly still opens the multi layout. In battle minimap mode the
    /// battle layout opens, and in any other mode no panel opens.
    /// </summary>
    public void OpenPanel()
    {
        if(GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
        {
            if(MultiGameManager.IsMultiGame() == true)
            {
                OpenMultiLeaguePanel();
            }
            else if(GameManager.Instance.friendlyModeGame == true)
            {
                OpenFriendlyModePanel();
            }
            else if (GameManager.Instance.worldcupModeGame == true)
            {
                OpenWorldcupPanel();
            }
            else if (GameManager.Instance.collaboMonsterGame == true ||
                GameManager.Instance.collaboAnimationGame == true)
            {
                OpenCollaboMonsterPanel();
            }
            else if (GameManager.Instance.specialModeGame == true)
            {
                OpenSpecialModePanel();
            }
            else if (GameManager.Instance.cupModeGame == true)
            {
                OpenCupModePanel();
            }
            else
            {
                OpenSingleLeaguePanel();
            }
        }
        else
        if(GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
        {
            OpenBattleLeaguePanel();
        }

        // Sound 1315 plays after whichever branch ran, including when no panel was opened.
        SoundManager.Instance.PlaySound(1315);
    }

    /// <summary>
    /// Fills the single layout for a world cup match: both emblems, the player's own profile
    /// picture, the enemy's representative player face taken from the world cup team table, names
    /// and power values. It then hides the shared groups in favour of the world cup mark before it
    /// activates and animates the layout.
    /// </summary>
    void OpenWorldcupPanel()
    {
        GameManager gm = GameManager.Instance;

        GameManager.Emblem myEmblemTable = gm.GetEmblemTable(gm.myEmblem.v);
        if (myEmblemTable != null)
        {
            // Emblem sprites are named "emblem_" plus the table's sprite number, so sprite number
            // 12 gives emblem_12. An emblem index with no table row leaves the previous sprite in
            // place.
            singleMyEmblemSprite.spriteName = "emblem_" + myEmblemTable.sprite_number.ToString();
            singleMyEmblemSprite.MakePixelPerfect();
        }

        GameManager.Emblem enemyEmblemTable = gm.GetEmblemTable(gm.enemyTeamEmblemIndex.v);
        if (enemyEmblemTable != null)
        {
            singleEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblemTable.sprite_number.ToString();
            singleEnemyEmblemSprite.MakePixelPerfect();
        }

        // The base texture shows at once as a placeholder. LoadImage later calls
        // LoadProfileTexture with the key smy, which swaps in the downloaded picture.
        singleMyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "smy", true);
        // The friendly-mode enemy picture sits in the same single layout, so it is hidden here to
        // stop a friendly match's picture from showing.
        if (friendlyModeEnemyProfileTexture != null)
        {
            friendlyModeEnemyProfileTexture.gameObject.SetActive(false);
        }

        GameManager.WorldcupTeamTable enemyTeamTable = gm.GetWorldcupTeamTable(gm.worldcupModeEnemyTeamIndex);
        if (enemyTeamTable != null)
        {
            GameManager.PlayerCard enemyRepPlayerTable = gm.GetPlayerCardTable(enemyTeamTable.representPlayerCode);
            if (enemyRepPlayerTable != null)
            {
                // The face atlas is a prefab loaded by path, and the sprite inside it is the face
                // name plus "_C"; a face name abc gives abc_C. A missing table row, prefab or
                // atlas leaves the previous enemy face unchanged.
                string path = GameManager.Instance.GetFaceSpritePath(enemyRepPlayerTable.facename);
                GameObject obj = Resource.Load<GameObject>(path) as GameObject;
                if(obj != null)
                {
                    UIAtlas enemyFaceAtlas = obj.GetComponent<UIAtlas>();
                    if(enemyFaceAtlas != null)
                    {
                        singleEnemyProfileSprite.atlas = enemyFaceAtlas;
                        singleEnemyProfileSprite.spriteName = enemyRepPlayerTable.facename + "_C";
                        singleEnemyProfileSprite.MakePixelPerfect();
                        // Scaling after MakePixelPerfect makes the face appear at 0.29 times the
                        // size that call produced.
                        singleEnemyProfileSprite.transform.localScale *= 0.29f;
                    }
                }

            }
        }

        singleMyTeamNameLabel.text = gm.myTeamName;
        singleEnemyTeamNameLabel.text = gm.enemyTeamName;
        GameManager.ManagerInfo myTeamManagerInfo = gm.GetDeckManagerCardInfo();
        // The player's own power is computed with a balance factor of 1.0. Enemy powers computed
        // from card lists elsewhere pass the enemy's balance value instead.
        singleMyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v,
            myTeamManagerInfo.tableOriginCardInfo.index, myTeamManagerInfo.activeSkillCount,
            gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v, 1.0f);
        // The world cup enemy power comes from its team table and is truncated to an integer
        // before display, so 1532.8 shows as 1532.
        singleEnemyTeamPowerLabel.text = ((int)gm.GetWorldcupTeamPower(enemyTeamTable)).ToString();

        // Hides group1 to group3 and shows worldCupMark; WaitClosePanel hides the mark again once
        // the wait ends.
        SetWorldCupOpening();

        if (singleLeagueOpeningPanelObj != null)
        {
            singleLeagueOpeningPanelObj.SetActive(true);
        }

        if (specialLeagueOpeningPanelObj != null)
        {
            specialLeagueOpeningPanelObj.SetActive(false);
        }

        if (battleLeagueOpeningPanelObj != null)
        {
            battleLeagueOpeningPanelObj.SetActive(false);
        }

        if (multiLeagueOpeningPanelObj != null)
        {
            multiLeagueOpeningPanelObj.SetActive(false);
        }

        // The object must be active before StartCoroutine, because Unity cannot start a coroutine
        // on an inactive GameObject.
        gameObject.SetActive(true);
        CreateEffect();

        // Assigning the controller and playing from normalized time 0 on layer 0 restarts the
        // opening animation from its first frame on every show.
        singleLeagueAnimator.runtimeAnimatorController = animatorController;
        singleLeagueAnimator.Play("League_Opening", 0, 0);

        // Keeps the panel up for five seconds, then tears it down.
        StartCoroutine(WaitClosePanel());
    }


    /// <summary>
    /// Follows the same flow as the world cup opening, except that the enemy face and power come
    /// from the collaboration team table selected by collaboTeamIndex, and the collaboration mark
    /// is shown.
    /// </summary>
    void OpenCollaboMonsterPanel()
    {
        GameManager gm = GameManager.Instance;

        GameManager.Emblem myEmblemTable = gm.GetEmblemTable(gm.myEmblem.v);
        if (myEmblemTable != null)
        {
            singleMyEmblemSprite.spriteName = "emblem_" + myEmblemTable.sprite_number.ToString();
            singleMyEmblemSprite.MakePixelPerfect();
        }

        GameManager.Emblem enemyEmblemTable = gm.GetEmblemTable(gm.enemyTeamEmblemIndex.v);
        if (enemyEmblemTable != null)
        {
            singleEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblemTable.sprite_number.ToString();
            singleEnemyEmblemSprite.MakePixelPerfect();
        }

        singleMyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "smy", true);
        if (friendlyModeEnemyProfileTexture != null)
        {
            friendlyModeEnemyProfileTexture.gameObject.SetActive(false);
        }

        GameManager.CollaboTeamTable enemyTeamTable = gm.GetCollaboTeamTable(gm.collaboTeamIndex);
        if (enemyTeamTable != null)
        {
            GameManager.PlayerCard enemyRepPlayerTable = gm.GetPlayerCardTable(enemyTeamTable.representPlayerCode);
            if (enemyRepPlayerTable != null)
            {
                string path = GameManager.Instance.GetFaceSpritePath(enemyRepPlayerTable.facename);
                GameObject obj = Resource.Load<GameObject>(path) as GameObject;
                if (obj != null)
                {
                    UIAtlas enemyFaceAtlas = obj.GetComponent<UIAtlas>();
                    if (enemyFaceAtlas != null)
                    {
                        singleEnemyProfileSprite.atlas = enemyFaceAtlas;
                        singleEnemyProfileSprite.spriteName = enemyRepPlayerTable.facename + "_C";
                        singleEnemyProfileSprite.MakePixelPerfect();
                        singleEnemyProfileSprite.transform.localScale *= 0.29f;
                    }
                }

            }
        }

        singleMyTeamNameLabel.text = gm.myTeamName;
        singleEnemyTeamNameLabel.text = gm.enemyTeamName;
        GameManager.ManagerInfo myTeamManagerInfo = gm.GetDeckManagerCardInfo();
        singleMyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v,
            myTeamManagerInfo.tableOriginCardInfo.index, myTeamManagerInfo.activeSkillCount,
            gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v, 1.0f);
        // Truncated to an integer in the same way as the world cup power.
        singleEnemyTeamPowerLabel.text = ((int)gm.GetCollaboTeamPower(enemyTeamTable)).ToString();

        // Hides the shared groups and shows collaboMark in their place.
        SetCollaboMonsterOpening();

        if (singleLeagueOpeningPanelObj != null)
        {
            singleLeagueOpeningPanelObj.SetActive(true);
        }

        if (specialLeagueOpeningPanelObj != null)
        {
            specialLeagueOpeningPanelObj.SetActive(false);
        }

        if (battleLeagueOpeningPanelObj != null)
        {
            battleLeagueOpeningPanelObj.SetActive(false);
        }

        if (multiLeagueOpeningPanelObj != null)
        {
            multiLeagueOpeningPanelObj.SetActive(false);
        }

        gameObject.SetActive(true);
        CreateEffect();

        singleLeagueAnimator.runtimeAnimatorController = animatorController;
        singleLeagueAnimator.Play("League_Opening", 0, 0);

        StartCoroutine(WaitClosePanel());
    }


    /// <summary>
    /// Fills the special-stage layout. The stage row for specialModeStageIndex names a team number,
    /// and that team's representative card supplies the enemy face for both the profile sprite and
    /// the player face sprite. The player's representative card supplies the player's own face, and
    /// each side's uniform home top colour tints its uniform sprite. The effect is created only
    /// when actTrophy is assigned.
    /// </summary>
    void OpenSpecialModePanel()
    {
        GameManager gm = GameManager.Instance;

        specialMyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        // The key pmy routes the downloaded picture to specialMyProfileTexture.
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "pmy", true);

        GameManager.SpecialStage specialStage = gm.GetSpecialStageTable(gm.specialModeStageIndex.v);
        GameManager.SpecialStageTeam stageTeam = gm.GetSpecialStageTeamTable(specialStage.teamNumber);

        if (stageTeam != null)
        {
            string path = GameManager.Instance.GetFaceSpritePath(stageTeam.repCardName);
            GameObject obj = Resource.Load<GameObject>(path) as GameObject;
            if (obj != null)
            {
                UIAtlas atlas = obj.GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    specialEnemyProfileSprite.atlas = atlas;
                    specialEnemyProfileSprite.spriteName = stageTeam.repCardName + "_C";
                    specialEnemyProfileSprite.MakePixelPerfect();
                    // Only the profile sprite is shrunk; the enemy player face sprite keeps its
                    // pixel-perfect size.
                    specialEnemyProfileSprite.transform.localScale *= 0.29f;
                    specialEnemyPlayerFaceSprite.atlas = atlas;
                    specialEnemyPlayerFaceSprite.spriteName = stageTeam.repCardName + "_C";
                    specialEnemyPlayerFaceSprite.MakePixelPerfect();
                }
            }
        }

        specialMyTeamNameLabel.text = gm.myTeamName;
        specialEnemyTeamNameLabel.text = gm.enemyTeamName;

        GameManager.ManagerInfo myTeamManagerInfo = gm.GetDeckManagerCardInfo();
        specialMyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v,
            myTeamManagerInfo.tableOriginCardInfo.index, myTeamManagerInfo.activeSkillCount,
            gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v, 1.0f);

        // The enemy power uses the enemy card list, formation, manager, equipment indices and the
        // enemy's balance value.
        specialEnemyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayEnemyTeamCardList, gm.enemyTeamFormation.v,
            gm.enemyTeamManagerIndex.v, gm.enemyTeamManagerActiveSkill.v,
            gm.enemyTeamUniformIndex.v, gm.enemyTeamShoesItemIndex.v, gm.enemyTeamMaskItemIndex.v, gm.enemyTeamMaskLevel.v,
            gm.enemyTeamSetDeckIndex.v, gm.enemyTeamBalance.v);

        GameManager.PlayerInfo myRepPlayerInfo = gm.GetMyRepresentPlayerCardInfo();
        if (myRepPlayerInfo != null)
        {
            string path = GameManager.Instance.GetFaceSpritePath(myRepPlayerInfo.tableOriginCardInfo.facename);
            GameObject obj = Resource.Load<GameObject>(path) as GameObject;
            if (obj != null)
            {
                UIAtlas atlas = obj.GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    specialMyPlayerFaceSprite.atlas = atlas;
                    specialMyPlayerFaceSprite.spriteName = myRepPlayerInfo.tableOriginCardInfo.facename + "_C";
                    specialMyPlayerFaceSprite.MakePixelPerfect();
                }
            }
        }

        GameManager.ItemUniformCard itemUniformCard = gm.GetItemUniformCard(gm.myTeamUniformIndex.v);
        if (itemUniformCard != null)
        {
            // homeTop holds the colour components as x, y and z. The three-argument Color
            // constructor sets alpha to 1, so (1, 0, 0) tints the uniform opaque red.
            specialMyPlayerUniformSprite.color = new Color((float)itemUniformCard.homeTop.x, (float)itemUniformCard.homeTop.y, (float)itemUniformCard.homeTop.z);
        }

        // The same local is reused for the enemy uniform; if no row is found, that sprite keeps
        // its previous tint.
        itemUniformCard = gm.GetItemUniformCard(gm.enemyTeamUniformIndex.v);
        if (itemUniformCard != null)
        {
            specialEnemyPlayerUniformSprite.color = new Color((float)itemUniformCard.homeTop.x, (float)itemUniformCard.homeTop.y, (float)itemUniformCard.homeTop.z);
        }

        if (singleLeagueOpeningPanelObj != null)
        {
            singleLeagueOpeningPanelObj.SetActive(false);
        }

        if (specialLeagueOpeningPanelObj != null)
        {
            specialLeagueOpeningPanelObj.SetActive(true);
        }

        if (battleLeagueOpeningPanelObj != null)
        {
            battleLeagueOpeningPanelObj.SetActive(false);
        }

        if (multiLeagueOpeningPanelObj != null)
        {
            multiLeagueOpeningPanelObj.SetActive(false);
        }

        gameObject.SetActive(true);
        // The effect is created only when actTrophy is assigned in the Inspector.
        if (actTrophy != null)
        {
            CreateEffect();
        }
        

        specialLeagueAnimator.runtimeAnimatorController = animatorController;
        specialLeagueAnimator.Play("League_Opening", 0, 0);

        StartCoroutine(WaitClosePanel());
    }

    /// <summary>
    /// Fills the multi layout from live opponent data: both emblems, both profile pictures, names
    /// and powers. Unlike the single layout, the emblem sprites here are not resized with
    /// MakePixelPerfect.
    /// </summary>
    void OpenMultiLeaguePanel()
    {
        GameManager gm = GameManager.Instance;

        GameManager.Emblem myEmblemTable = gm.GetEmblemTable(gm.myEmblem.v);
        if(myEmblemTable != null)
        {
            multiMyEmblemSprite.spriteName = "emblem_" + myEmblemTable.sprite_number.ToString();
        }

        GameManager.Emblem enemyEmblemTable = gm.GetEmblemTable(gm.enemyTeamEmblemIndex.v);
        if (enemyEmblemTable != null)
        {
            multiEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblemTable.sprite_number.ToString();
        }

        multiMyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "mmy", true);
        // The enemy picture starts as the base texture and stays that way when
        // enemyKakaoProfileImageURL is null or empty. Otherwise the key men routes the download to
        // it.
        multiEnemyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        if (string.IsNullOrEmpty(gm.enemyKakaoProfileImageURL) == false)
        {
            KakaoImageManager.Instance.LoadImage(gm.enemyKakaoProfileImageURL, LoadProfileTexture, "men", true);
        }

        multiMyTeamNameLabel.text = gm.myTeamName;
        multiEnemyTeamNameLabel.text = gm.enemyTeamName;
        GameManager.ManagerInfo myTeamManagerInfo = gm.GetDeckManagerCardInfo();
        // With no manager info, the player's power label keeps whatever text it had before.
        if (myTeamManagerInfo != null)
        {
            multiMyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v,
                myTeamManagerInfo.tableOriginCardInfo.index, myTeamManagerInfo.activeSkillCount,
                gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v, 1.0f);
        }
        multiEnemyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayEnemyTeamCardList, gm.enemyTeamFormation.v,
            gm.enemyTeamManagerIndex.v, gm.enemyTeamManagerActiveSkill.v,
            gm.enemyTeamUniformIndex.v, gm.enemyTeamShoesItemIndex.v, gm.enemyTeamMaskItemIndex.v, gm.enemyTeamMaskLevel.v, gm.enemyTeamSetDeckIndex.v,
            gm.enemyTeamBalance.v);

        if (singleLeagueOpeningPanelObj != null)
        {
            singleLeagueOpeningPanelObj.SetActive(false);
        }

        if (specialLeagueOpeningPanelObj != null)
        {
            specialLeagueOpeningPanelObj.SetActive(false);
        }

        if (battleLeagueOpeningPanelObj != null)
        {
            battleLeagueOpeningPanelObj.SetActive(false);
        }

        if (multiLeagueOpeningPanelObj != null)
        {
            multiLeagueOpeningPanelObj.SetActive(true);
        }

        gameObject.SetActive(true);
        CreateEffect();

        multiLeagueAnimator.runtimeAnimatorController = animatorController;
        multiLeagueAnimator.Play("League_Opening", 0, 0);

        StartCoroutine(WaitClosePanel());
    }

    /// <summary>
    /// Fills the single layout for a friendly match: emblems, both profile pictures, the Facebook
    /// badge, names and powers, and empties both rank labels. For the player's own power it uses
    /// GetMyTeamPower rather than the detailed GetTeamPower call, and SetFriendlyModeOpening puts
    /// the friendly match mark in place of the shared groups.
    /// </summary>
    void OpenFriendlyModePanel()
    {
        GameManager gm = GameManager.Instance;

        GameManager.Emblem myEmblemTable = gm.GetEmblemTable( gm.myEmblem.v );
        if (myEmblemTable != null)
        {
            singleMyEmblemSprite.spriteName = "emblem_" + myEmblemTable.sprite_number.ToString();
        }
        
        singleMyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "smy", true);

        singleMyTeamNameLabel.text = GameManager.Instance.myTeamName;
        singleMyTeamPowerLabel.text = GameManager.Instance.GetMyTeamPower().ToString();
        // Cleared so that a rank from an earlier single league opening does not stay in the label.
        singleMyRankLabel.text = string.Empty;

        GameManager.Emblem enemyEmblemTable = gm.GetEmblemTable(gm.enemyTeamEmblemIndex.v);
        if (enemyEmblemTable != null)
        {
            singleEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblemTable.sprite_number.ToString();
        }

        friendlyModeEnemyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        // Among the single-layout openings, this is the only one that shows the shared enemy
        // picture; the others hide it.
        friendlyModeEnemyProfileTexture.gameObject.SetActive(true);
        if (string.IsNullOrEmpty(gm.enemyKakaoProfileImageURL) == false)
        {
            KakaoImageManager.Instance.LoadImage(gm.enemyKakaoProfileImageURL, LoadProfileTexture, "fen", true);
        }

        // The badge is set in both directions, so the previous match's badge state never carries
        // over.
        if (gm.enemyIsFacebookUser == true)
        {
            friendlyModeEnemyFacebookIcon.gameObject.SetActive(true);
        }
        else
        {
            friendlyModeEnemyFacebookIcon.gameObject.SetActive(false);
        }
        
        singleEnemyTeamNameLabel.text = GameManager.Instance.enemyTeamName;
        singleEnemyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayEnemyTeamCardList, gm.enemyTeamFormation.v,
            gm.enemyTeamManagerIndex.v, gm.enemyTeamManagerActiveSkill.v,
            gm.enemyTeamUniformIndex.v, gm.enemyTeamShoesItemIndex.v, gm.enemyTeamMaskItemIndex.v, gm.enemyTeamMaskLevel.v, gm.enemyTeamSetDeckIndex.v, gm.enemyTeamBalance.v).ToString();
        singleEnemyRankLabel.text = string.Empty;

        SetFriendlyModeOpening();
        
        if (singleLeagueOpeningPanelObj != null)
        {
            singleLeagueOpeningPanelObj.SetActive(true);
        }

        if (specialLeagueOpeningPanelObj != null)
        {
            specialLeagueOpeningPanelObj.SetActive(false);
        }

        if (battleLeagueOpeningPanelObj != null)
        {
            battleLeagueOpeningPanelObj.SetActive(false);
        }

        if (multiLeagueOpeningPanelObj != null)
        {
            multiLeagueOpeningPanelObj.SetActive(false);
        }

        gameObject.SetActive(true);
        // The effect is created only when actTrophy is assigned.
        if (actTrophy != null)
        {
            CreateEffect();
        }
        
        singleLeagueAnimator.runtimeAnimatorController = animatorController;
        singleLeagueAnimator.Play("League_Opening", 0, 0);

        StartCoroutine(WaitClosePanel());
    }

    /// <summary>
    /// Default single league opening. The enemy face comes from the single league team table chosen
    /// by GetMatchTeamIndex, and the method also sets a grade mark, both powers and both league
    /// ranks.
    /// </summary>
    void OpenSingleLeaguePanel()
    {
        GameManager gm = GameManager.Instance;

        GameManager.Emblem myEmblemTable = gm.GetEmblemTable(gm.myEmblem.v);
        if (myEmblemTable != null)
        {
            singleMyEmblemSprite.spriteName = "emblem_" + myEmblemTable.sprite_number.ToString();
        }

        GameManager.Emblem enemyEmblemTable = gm.GetEmblemTable(gm.enemyTeamEmblemIndex.v);
        if (enemyEmblemTable != null)
        {
            singleEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblemTable.sprite_number.ToString();
        }

        singleMyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "smy", true);
        if(friendlyModeEnemyProfileTexture != null)
        {
            friendlyModeEnemyProfileTexture.gameObject.SetActive(false);
        }

        GameManager.SingleLeagueTeamTable singleLeagueTeamTable = gm.GetSingleLeagueTeamTable(gm.GetMatchTeamIndex());
        if (singleLeagueTeamTable != null)
        {
            string path = GameManager.Instance.GetFaceSpritePath(singleLeagueTeamTable.repCardName);
            GameObject obj = Resource.Load<GameObject>(path) as GameObject;
            if(obj != null)
            {
                UIAtlas atlas = obj.GetComponent<UIAtlas>();
                if(atlas != null)
                {
                    singleEnemyProfileSprite.atlas = atlas;
                    singleEnemyProfileSprite.spriteName = singleLeagueTeamTable.repCardName + "_C";
                    singleEnemyProfileSprite.MakePixelPerfect();
                    singleEnemyProfileSprite.transform.localScale *= 0.29f;
                }
            }

        }

        // Grades 0 to 4 map to Opening_Single_Mark01 to Opening_Single_Mark05, so grade 2 shows
        // Mark03. Any other grade keeps the previous sprite name.
        switch (gm.mySingleLeagueGrade)
        {
            case 0:
                singleLeagueTypeSprite.spriteName = "Opening_Single_Mark01";
                break;
            case 1:
                singleLeagueTypeSprite.spriteName = "Opening_Single_Mark02";
                break;
            case 2:
                singleLeagueTypeSprite.spriteName = "Opening_Single_Mark03";
                break;
            case 3:
                singleLeagueTypeSprite.spriteName = "Opening_Single_Mark04";
                break;
            case 4:
                singleLeagueTypeSprite.spriteName = "Opening_Single_Mark05";
                break;
        }
        singleLeagueTypeSprite.MakePixelPerfect();
        singleMyTeamNameLabel.text = gm.myTeamName;
        singleEnemyTeamNameLabel.text = gm.enemyTeamName;

        GameManager.ManagerInfo myTeamManagerInfo = gm.GetDeckManagerCardInfo();

        singleMyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v,
            myTeamManagerInfo.tableOriginCardInfo.index, myTeamManagerInfo.activeSkillCount,
            gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v, 1.0f);
        singleEnemyTeamPowerLabel.text = gm.GetTeamPower( gm.gamePlayEnemyTeamCardList, gm.enemyTeamFormation.v,
            gm.enemyTeamManagerIndex.v, gm.enemyTeamManagerActiveSkill.v,
            gm.enemyTeamUniformIndex.v, gm.enemyTeamShoesItemIndex.v, gm.enemyTeamMaskItemIndex.v, gm.enemyTeamMaskLevel.v, gm.enemyTeamSetDeckIndex.v, gm.enemyTeamBalance.v);

        // Ranks are 1-based positions in singleLeagueTeamRankingList. Team index 0 marks the
        // player's entry, and the enemy is matched by its table index. With team indices 3, 0, 5
        // and an enemy index of 5, myRank is 2 and enemyRank is 3. A team that is not found keeps
        // rank 0, which is still written into the label.
        int myRank = 0;
        int enemyRank = 0;
        for (int i = 0; i < gm.singleLeagueTeamRankingList.Count; i++)
        {
            if (myRank == 0)
            {
                if(gm.singleLeagueTeamRankingList[i].m_nTeamIndex == 0)
                {
                    myRank = i + 1;
                    // continue skips the enemy check for the entry just matched as the player's
                    // own.
                    continue;
                }
            }

            if (enemyRank == 0 && singleLeagueTeamTable != null)
            {
                if(gm.singleLeagueTeamRankingList[i].m_nTeamIndex == singleLeagueTeamTable.index)
                {
                    enemyRank = i + 1;
                }
            }
        }

        // System text 705 is the format string, and the rank is its argument.
        singleMyRankLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(705), myRank);
        singleEnemyRankLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(705), enemyRank);

        if (singleLeagueOpeningPanelObj != null)
        {
            singleLeagueOpeningPanelObj.SetActive(true);
        }

        if (specialLeagueOpeningPanelObj != null)
        {
            specialLeagueOpeningPanelObj.SetActive(false);
        }

        if (battleLeagueOpeningPanelObj != null)
        {
            battleLeagueOpeningPanelObj.SetActive(false);
        }

        if (multiLeagueOpeningPanelObj != null)
        {
            multiLeagueOpeningPanelObj.SetActive(false);
        }

        gameObject.SetActive(true);
        
        CreateEffect();

        
        singleLeagueAnimator.runtimeAnimatorController = animatorController;
        singleLeagueAnimator.Play("League_Opening", 0, 0);
        
        StartCoroutine(WaitClosePanel());
    }

    /// <summary>
    /// Cup opening on the single layout. It hides the grade mark and rank labels, looks up the act
    /// row for the scheduled act and difficulty, loads the trophy atlas for the cup category,
    /// places the trophy and picks the flag display. The CUP category drives an animated flag,
    /// while DAILYCUP shows a static flag sprite.
    /// </summary>
    void OpenCupModePanel()
    {
        GameManager gm = GameManager.Instance;

        GameManager.Emblem myEmblemTable = gm.GetEmblemTable(gm.myEmblem.v);
        if (myEmblemTable != null)
        {
            singleMyEmblemSprite.spriteName = "emblem_" + myEmblemTable.sprite_number.ToString();
        }

        GameManager.Emblem enemyEmblemTable = gm.GetEmblemTable(gm.enemyTeamEmblemIndex.v);
        if (enemyEmblemTable != null)
        {
            singleEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblemTable.sprite_number.ToString();
        }

        singleMyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "smy", true);
        if (friendlyModeEnemyProfileTexture != null)
        {
            friendlyModeEnemyProfileTexture.gameObject.SetActive(false);
        }

        GameManager.CupTeamTable cupTeamTable = gm.GetCupTeamTable(gm.cupModeEnemyTeamIndex);
        if (cupTeamTable != null)
        {
            string path = GameManager.Instance.GetFaceSpritePath(cupTeamTable.repCardName);
            GameObject obj = Resource.Load<GameObject>(path) as GameObject;
            if (obj != null)
            {
                UIAtlas atlas = obj.GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    singleEnemyProfileSprite.atlas = atlas;
                    singleEnemyProfileSprite.spriteName = cupTeamTable.repCardName + "_C";
                    singleEnemyProfileSprite.MakePixelPerfect();
                    singleEnemyProfileSprite.transform.localScale *= 0.29f;
                }
            }
            
        }

        // The grade mark does not apply to cup matches, so the sprite is disabled.
        singleLeagueTypeSprite.enabled = false;
        

        GameManager.CupActInfo tableRow;
        // tableRow is an out parameter filled for the scheduled act index and difficulty. Its
        // atlas, centercup, topcup and flag names drive the rest of this method.
        GameManager.Instance.GetCupActInfoTable(GameManager.Instance.m_nSchedule.m_nActIndex,(int)GameManager.Instance.m_nSchedule.m_nDifficulty, out tableRow);
        

        if (actTrophy != null)
        {
            actTrophy.SetActive(true);
        }

        GameObject targetAtlas = null;
        UIAtlas atlasObj = null;
        // The two categories keep their atlases in different resource folders, and the loaded
        // atlas then feeds both the cup sprite and the flag sprite.
        if (GameManager.Instance.m_nSchedule.m_nCup == (byte)CupListCategory.CUP)
        {
            targetAtlas = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + tableRow.atlas);
        }
        else if (GameManager.Instance.m_nSchedule.m_nCup == (byte)CupListCategory.DAILYCUP)
        {
            targetAtlas = Resource.Load<GameObject>("Graphic/UI/UI_Main/CupLeague/" + tableRow.atlas);
        }
        atlasObj = targetAtlas.GetComponent<UIAtlas>();
        if (atlasObj != null)
        {
            cupSprite.atlas = atlasObj;
            flagSprite.atlas = atlasObj;
        }

        if (GameManager.Instance.m_nSchedule.m_nCup == (byte)CupListCategory.CUP)
        {
            // CUP uses the centre cup sprite with fixed placement: the pivot at the bottom,
            // position (0, -84, -10) and scale (190, 246, 1).
            cupSprite.spriteName = tableRow.centercup;
            
            if (cupObj != null)
            {
                cupSprite.pivot = UIWidget.Pivot.Bottom;
                cupObj.transform.localPosition = new Vector3(0f, -84f, -10f);
                cupObj.transform.localScale = new Vector3(190f, 246f, 1f);
            }
        }
        else if (GameManager.Instance.m_nSchedule.m_nCup == (byte)CupListCategory.DAILYCUP)
        {
            // DAILYCUP uses the top cup sprite, resizes it with MakePixelPerfect, and then applies
            // its own placement at (-10, -70, -10) with scale (200, 267, 1).
            cupSprite.spriteName = tableRow.topcup;
            cupSprite.MakePixelPerfect();

            if (cupObj != null)
            {
                cupSprite.pivot = UIWidget.Pivot.Bottom;
                cupObj.transform.localPosition = new Vector3(-10f, -70f, -10f);
                cupObj.transform.localScale = new Vector3(200f, 267f, 1f);
            }
            // Only the DAILYCUP branch shows and fills the flag sprite.
            flagSprite.gameObject.SetActive(true);
            flagSprite.spriteName = tableRow.flag;
           

        }

        // Builds the flag animation state name from the act number saved in PlayerPrefs under the
        // CupAct key, padding single digits with a zero: 7 gives UI_flag07 and 12 gives UI_flag12.
        string flag_num = null;
        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct) < 10)
        {
            flag_num = "UI_flag0" + UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
        }
        else
        {
            flag_num = "UI_flag" + UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
        }

        

        singleMyTeamNameLabel.text = gm.myTeamName;
        singleEnemyTeamNameLabel.text = gm.enemyTeamName;

        GameManager.ManagerInfo myTeamManagerInfo = gm.GetDeckManagerCardInfo();

        singleMyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v,
            myTeamManagerInfo.tableOriginCardInfo.index, myTeamManagerInfo.activeSkillCount,
            gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v, 1.0f);
        singleEnemyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayEnemyTeamCardList, gm.enemyTeamFormation.v,
            gm.enemyTeamManagerIndex.v, gm.enemyTeamManagerActiveSkill.v,
            gm.enemyTeamUniformIndex.v, gm.enemyTeamShoesItemIndex.v, gm.enemyTeamMaskItemIndex.v, gm.enemyTeamMaskLevel.v, gm.enemyTeamSetDeckIndex.v, gm.enemyTeamBalance.v);

        // Cup matches show no rank, so both rank labels are disabled rather than emptied.
        singleMyRankLabel.enabled = false;
        singleEnemyRankLabel.enabled = false;

        if (singleLeagueOpeningPanelObj != null)
        {
            singleLeagueOpeningPanelObj.SetActive(true);
        }

        if (specialLeagueOpeningPanelObj != null)
        {
            specialLeagueOpeningPanelObj.SetActive(false);
        }

        if (battleLeagueOpeningPanelObj != null)
        {
            battleLeagueOpeningPanelObj.SetActive(false);
        }

        if (multiLeagueOpeningPanelObj != null)
        {
            multiLeagueOpeningPanelObj.SetActive(false);
        }

        gameObject.SetActive(true);


        if (actTrophy != null)
        {
            CreateEffect();
        }
        


        if (GameManager.Instance.m_nSchedule.m_nCup == (byte)CupListCategory.CUP)
        {
            // Plays the animator state named by flag_num, so the flag shown follows the saved act
            // number.
            FlagAni.GetComponent<Animator>().Play(flag_num);
        }
        else if (GameManager.Instance.m_nSchedule.m_nCup == (byte)CupListCategory.DAILYCUP)
        {
            // DAILYCUP uses the static flag sprite instead, so the animated flag is hidden.
            FlagAni.SetActive(false);
        }

        singleLeagueAnimator.runtimeAnimatorController = animatorController;
        singleLeagueAnimator.Play("League_Opening", 0, 0);

        StartCoroutine(WaitClosePanel());

    }

    /// <summary>
    /// Builds a sprite name by appending the number, so 3 gives Opening_num3.
    /// </summary>
    string GetNumberName(int number)
    {
        return "Opening_num" + number.ToString();
    }

    /// <summary>
    /// Fills the battle layout: emblems, both profile pictures, names and powers. It then shows
    /// either the super cup mark or the class sprite, shield and text, and computes ranks from the
    /// source that matches the battle type.
    /// </summary>
    void OpenBattleLeaguePanel()
    {
        GameManager gm = GameManager.Instance;

        GameManager.Emblem myEmblemTable = gm.GetEmblemTable(gm.myEmblem.v);
        if (myEmblemTable != null)
        {
            battleMyEmblemSprite.spriteName = "emblem_" + myEmblemTable.sprite_number.ToString();
        }

        GameManager.Emblem enemyEmblemTable = gm.GetEmblemTable( gm.enemyTeamEmblemIndex.v );
        if (enemyEmblemTable != null)
        {
            battleEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblemTable.sprite_number.ToString();
        }

        battleMyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "bmy", true);
        battleEnemyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
        if (string.IsNullOrEmpty(gm.enemyKakaoProfileImageURL) == false)
        {
            KakaoImageManager.Instance.LoadImage(gm.enemyKakaoProfileImageURL, LoadProfileTexture, "ben", true);
        }

        battleMyTeamNameLabel.text = gm.myTeamName;
        battleEnemyTeamNameLabel.text = gm.enemyTeamName;
        GameManager.ManagerInfo myTeamManagerInfo = gm.GetDeckManagerCardInfo();
        if (myTeamManagerInfo != null)
        {
            battleMyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayMyTeamCardList, gm.myTeamFormation.v,
                myTeamManagerInfo.tableOriginCardInfo.index, myTeamManagerInfo.activeSkillCount,
                gm.myTeamUniformIndex.v, gm.myTeamShoesItemIndex.v, gm.myMaskDeckCode.v, gm.myMaskDeckLevel.v, gm.mySetDeckIndex.v, 1.0f);
        }
        battleEnemyTeamPowerLabel.text = gm.GetTeamPower(gm.gamePlayEnemyTeamCardList, gm.enemyTeamFormation.v,
            gm.enemyTeamManagerIndex.v, gm.enemyTeamManagerActiveSkill.v,
            gm.enemyTeamUniformIndex.v, gm.enemyTeamShoesItemIndex.v, gm.enemyTeamMaskItemIndex.v, gm.enemyTeamMaskLevel.v,
            gm.enemyTeamSetDeckIndex.v, gm.enemyTeamBalance.v);

        int myRank = 0;
        int enemyRank = 0;
        // Super cup matches hide the class widgets and take both ranks directly from the stored
        // super cup rankings.
        if (gm.superCupModeGame == true)
        {
            battleLeagueClassSprite.gameObject.SetActive(false);
            battleLeagueShiled.SetActive(false);
            battleLeagueClassText.SetActive(false);
            superCupMark.SetActive(true);

            myRank = GameManager.Instance.supercupMyRanking.v;
            enemyRank = GameManager.Instance.supercupEnemyRanking.v;
        }
        else
        {
            superCupMark.SetActive(false);

            if (battleLeagueClassSprite != null)
            {
                battleLeagueClassSprite.gameObject.SetActive(true);
            }

            if (battleLeagueShiled != null)
            {
                battleLeagueShiled.SetActive(true);
            }

            if (battleLeagueClassText != null)
            {
                battleLeagueClassText.SetActive(true);
            }

            if (battleLeagueClassSprite != null)
            {
                // Grades 1 to 10 map to Class_F through Class_W in the listed order, so grade 6
                // gives Class_A. Any other grade keeps the previous sprite name.
                switch (gm.myGroupBattleLeagueGrade)
                {
                    case 1:
                        battleLeagueClassSprite.spriteName = "Class_F";
                        break;
                    case 2:
                        battleLeagueClassSprite.spriteName = "Class_E";
                        break;
                    case 3:
                        battleLeagueClassSprite.spriteName = "Class_D";
                        break;
                    case 4:
                        battleLeagueClassSprite.spriteName = "Class_C";
                        break;
                    case 5:
                        battleLeagueClassSprite.spriteName = "Class_B";
                        break;
                    case 6:
                        battleLeagueClassSprite.spriteName = "Class_A";
                        break;
                    case 7:
                        battleLeagueClassSprite.spriteName = "Class_S";
                        break;
                    case 8:
                        battleLeagueClassSprite.spriteName = "Class_R";
                        break;
                    case 9:
                        battleLeagueClassSprite.spriteName = "Class_V";
                        break;
                    case 10:
                        battleLeagueClassSprite.spriteName = "Class_W";
                        break;
                }
                battleLeagueClassSprite.MakePixelPerfect();
            }

            // For SNS battles, ranks are 1-based positions in myFriendList, matched on kakaoId
            // with case ignored. The loop runs to the end of the list, so a later duplicate id
            // overwrites an earlier rank.
            if (gm.battleGameType.v == (byte)GameDefine.BattleGameType.SNS_BATTLE)
            {
                for (int i = 0; i < gm.myFriendList.Count; i++)
                {
                    if (string.Compare(gm.myFriendList[i].kakaoId, KakaoManager.Instance.myUserId, true) == 0)
                    {
                        myRank = i + 1;
                    }
                    else if (string.Compare(gm.myFriendList[i].kakaoId, gm.enemyKakaoId, true) == 0)
                    {
                        enemyRank = i + 1;
                    }
                }
            }
            else if (gm.battleGameType.v == (byte)GameDefine.BattleGameType.GROUP_BATTLE)
            {
                // For group battles, the myRank == 0 and enemyRank == 0 guards keep the first
                // match for each side. Dummy teams (dummyTeamIndex above 0) are matched by team
                // name and other teams by kakaoId. With the player at index 0 and the enemy at
                // index 4, the ranks are 1 and 5.
                for (int i = 0; i < gm.groupBattleTeamInfoList.Count; i++)
                {
                    if (myRank == 0 && string.Compare(gm.groupBattleTeamInfoList[i].kakaoId, KakaoManager.Instance.myUserId, true) == 0)
                    {
                        myRank = i + 1;
                    }
                    else if (enemyRank == 0 && gm.groupBattleTeamInfoList[i].dummyTeamIndex > 0 && gm.groupBattleTeamInfoList[i].teamName == gm.enemyTeamName)
                    {
                        enemyRank = i + 1;
                    }
                    else if (enemyRank == 0 && gm.groupBattleTeamInfoList[i].dummyTeamIndex <= 0 && gm.groupBattleTeamInfoList[i].kakaoId == gm.enemyKakaoId)
                    {
                        enemyRank = i + 1;
                    }
                }
            }
        }

        // Ranks that were never found, including every rank for other battle types, stay 0 and are
        // still formatted with system text 705.
        battleMyRankLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(705), myRank);
        battleEnemyRankLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(705), enemyRank);

        if (singleLeagueOpeningPanelObj != null)
        {
            singleLeagueOpeningPanelObj.SetActive(false);
        }

        if (specialLeagueOpeningPanelObj != null)
        {
            specialLeagueOpeningPanelObj.SetActive(false);
        }

        if (battleLeagueOpeningPanelObj != null)
        {
            battleLeagueOpeningPanelObj.SetActive(true);
        }

        if (multiLeagueOpeningPanelObj != null)
        {
            multiLeagueOpeningPanelObj.SetActive(false);
        }

        gameObject.SetActive(true);
        
        // The effect is created only when the class sprite is assigned.
        if(battleLeagueClassSprite != null)
        {
            CreateEffect();
        }
        

        battleLeagueAnimator.runtimeAnimatorController = animatorController;
        battleLeagueAnimator.Play("League_Opening", 0, 0);

        StartCoroutine(WaitClosePanel());
    }
    
    /// <summary>
    /// Callback for the asynchronous image loads. The key given to LoadImage picks the target
    /// texture: smy, pmy, bmy, ben, mmy, men or fen. An unknown key is ignored.
    /// </summary>
    public void LoadProfileTexture(string param, Texture2D texture)
    {
        // Unity's overloaded equality makes this true once the component has been destroyed, so a
        // download that finishes after the panel is gone changes nothing.
        if (this == null)
        {
            return;
        }
        if (param == "smy")
        {
            singleMyProfileTexture.mainTexture = texture;
        }
        else if (param == "pmy")
        {
            specialMyProfileTexture.mainTexture = texture;
        }
        else if (param == "bmy")
        {
            battleMyProfileTexture.mainTexture = texture;
        }
        else if (param == "ben")
        {
            battleEnemyProfileTexture.mainTexture = texture;
        }
        else if (param == "mmy")
        {
            multiMyProfileTexture.mainTexture = texture;
        }
        else if (param == "men")
        {
            multiEnemyProfileTexture.mainTexture = texture;
        }
        else if (param == "fen")
        {
            friendlyModeEnemyProfileTexture.mainTexture = texture;
        }
    }

    /// <summary>
    /// Waits five seconds, releases the effect, hides the mark of any mode flag still set, then
    /// deactivates the panel. Deactivating the GameObject also stops the coroutines running on it.
    /// </summary>
    private IEnumerator WaitClosePanel()
    {
        yield return new WaitForSeconds(5.0f);

        DestroyEffect();

        // The marks are hidden according to the flags as they stand when the wait ends, not when
        // the panel opened.
        if(GameManager.Instance.worldcupModeGame == true)
        {
            worldCupMark.SetActive(false);
        }

        if (GameManager.Instance.superCupModeGame == true)
        {
            superCupMark.SetActive(false);
        }

        if(GameManager.Instance.friendlyModeGame == true)
        {
            friendlyMatchMark.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides every non-null entry in the three groups, then shows the world cup mark.
    /// </summary>
    private void SetWorldCupOpening()
    {
        // 배열 순회(Iterator) 사용 경고 제거를 위한 형태 수정
        for (int i = 0; i < group1.Length; i++)
        {
            // Unity's overloaded null check also treats destroyed objects as null, so those
            // entries are skipped as well.
            if ((group1[i] == null) == true)
            {
                continue;
            }

            group1[i].SetActive(false);
        }

        for (int j = 0; j < group2.Length; j++)
        {
            if ((group2[j] == null) == true)
            {
                continue;
            }

            group2[j].SetActive(false);
        }

        for (int k = 0; k < group3.Length; k++)
        {
            if ((group3[k] == null) == true)
            {
                continue;
            }

            group3[k].SetActive(false);
        }

        worldCupMark.SetActive(true);
    }

    /// <summary>
    /// Runs the same hiding pass as SetWorldCupOpening, then shows the collaboration mark.
    /// </summary>
    private void SetCollaboMonsterOpening()
    {
        // 배열 순회(Iterator) 사용 경고 제거를 위한 형태 수정
        for (int i = 0; i < group1.Length; i++)
        {
            if ((group1[i] == null) == true)
            {
                continue;
            }

            group1[i].SetActive(false);
        }

        for (int j = 0; j < group2.Length; j++)
        {
            if ((group2[j] == null) == true)
            {
                continue;
            }

            group2[j].SetActive(false);
        }

        for (int k = 0; k < group3.Length; k++)
        {
            if ((group3[k] == null) == true)
            {
                continue;
            }

            group3[k].SetActive(false);
        }

        collaboMark.SetActive(true);
    }

    /// <summary>
    /// Runs the same hiding pass over the three groups, then shows the friendly match mark.
    /// </summary>
    private void SetFriendlyModeOpening()
    {
        // 배열 순회(Iterator) 사용 경고 제거를 위한 형태 수정
        for (int i = 0; i < group1.Length; i++)
        {
            if((group1[i] == null) == true)
            {
                continue;
            }

            // gameObject on a GameObject returns the object itself, so this hides the same objects
            // as the other hiding passes.
            group1[i].gameObject.SetActive(false);
        }

        for (int j = 0; j < group2.Length; j++)
        {
            if ((group2[j] == null) == true)
            {
                continue;
            }

            group2[j].gameObject.SetActive(false);
        }

        for (int k = 0; k < group3.Length; k++)
        {
            if ((group3[k] == null) == true)
            {
                continue;
            }

            group3[k].gameObject.SetActive(false);
        }

        friendlyMatchMark.SetActive(true);
    }
}
