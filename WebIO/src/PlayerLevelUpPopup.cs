using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup for strengthening one player card. Normal mode (CurrentLevelUpType 0) spends gold and can
/// use up to three material cards plus a luck or discount item. Plus mode (1) spends one plus item
/// per try, up to MaxPlusLevelupTryCount tries. The type is -1 only during Initialize, so the first
/// tab switch is never skipped.
/// </summary>
public class PlayerLevelUpPopup : MonoBehaviour
{
    public long SelectCardID = -1;
    public int SelectCardSlotIndex = -1;
    private int SelectCardCode = -1;
    private Vector3 SelectCardPosition = Vector3.zero;
    private Vector3 SelectCardScale = Vector3.zero;
    public UILabel Defence_Label;
    public UILabel DefenceAdd_Label;
    public UILabel Dribble_Label;
    public UILabel DribbleAdd_Label;
    public UILabel Health_Label;
    public UILabel HealthAdd_Label;
    public UILabel Pass_Label;
    public UILabel PassAdd_Label;
    public UILabel Shoot_Label;
    public UILabel ShootAdd_Label;
    public UILabel Speed_Label;
    public UILabel SpeedAdd_Label;
    public UILabel LevelUpLuckySuccessRate_Label;
    public UILabel LevelUpSuccessRate_Label;
    public UILabel DribbleTitle_Label;
    public UILabel Cost_Label;
    public UILabel LevelUpCountEffect_Label;
    public UILabel SuccessRateTitle_Label;
    public UILabel LevelUpMaterialSuccessRate_Label;
    public UILabel LevelupImpossible_Label;
    public UISprite Clover_Sprite;
    public UISprite Blind_Sprite;
    public UIButton LevelUp_Button;
    public UIButton SelectLuckyCard_Button;
    public UIButton ReDistributionAll_Button;
    public UIButton LuckyItemDelete_Button;
    public UIButton SelectPlusCard_Button;
    public UIButton PlusCardDelete_Button;
    private GameObject PlayerLevelUP_CardFire_ef;
    private GameObject PlayerLevelUp_CardFire_1stCard;
    private GameObject PlayerLevelUp_CardFire_2ndCard;
    private GameObject PlayerLevelUp_CardFire_3rdCard;
    private GameObject PlayerLevelUp_CardFire_4thCard;
    private GameObject PlayerLevelUP_CardFire_ef02;
    private GameObject PlayerLevelUP_CardFire_ef02_1stCard;
    private GameObject PlayerLevelUP_CardFire_ef02_2dnCard;
    private GameObject PlayerLevelUP_CardFire_ef02_3rdCard;
    private GameObject PlayerLevelUP_CardFire_ef02_4thCard;
    private GameObject PlayerLevelUP_CardFire_ef02_CardSet_light;
    private GameObject PlayerLevelUP_CardFire_ef02_light01;
    private GameObject PlayerLevelUP_CardFire_ef02_light02;
    private GameObject PlayerLevelUP_CardFire_ef02_light03;
    private GameObject PlayerLevelUP_CardFire_ef02_light04;
    private GameObject PlayerCardObject_LeverUp_ef;
    private GameObject PlayerCardObject_LeverUp_Failure_ef;
    private GameObject PlayerLevelUp_Success_ef;
    public int LevelupEffect4Count = 0;
    public int MaterialCardCounter = 0;
    public int LevelBeforeLevelUpRequest = 1;
    private CardBase SelectCard;
    private CardBase[] MaterialCard;
    private ItemCardBase LuckyCard;
    private bool SelectPlayerIsMainPlayer = false;
    private MaterialCardInfo[] MaterialCardsInfo = new MaterialCardInfo[3];
    public int Defence = 0;
    public int DefenceAdd = 0;
    public int Dribble = 0;
    public int DribbleAdd = 0;
    public int Stamina = 0;
    public int StaminaAdd = 0;
    public int Pass = 0;
    public int PassAdd = 0;
    public int Shoot = 0;
    public int ShootAdd = 0;
    public int Speed = 0;
    public int SpeedAdd = 0;
    private int LevelUpLuckyItemCode = 0;
    public int LevelUpPriceSaleItemCode = 0;
    public int LevelUpPlusItemCode = 0;
    private bool bLevelupRequestResult = false;
    private int LevelUpCriticalEffectCount = 0;
    private float LevelupSuccessBaseRate = 0.0f;
    public GameObject LevelUpCardAnimation_Object;
    public UIPanel LevelUpMaterialCard_Panel;
    private int MultiDeckBonusSuccessRate = 0;
    public int TotalAddAbility = 0;
    private int CriticalLevelupCount = 0;
    private float MultideckEffectSale = 0.0f;
    private float VipSalePercent = 0.0f;
    public UIPanel Levelup_Dubblesuccess_Panel;
    public UISprite Levelup_Dubblesuccess_Sprite;
    private Animator LevelupDubblesuccessAnim;
    public RuntimeAnimatorController LevelupDubblesuccessRAC;
    private bool bLevelupDoubleSuccessEvent = false;
    public UIButton PlusLevelUpInitialize_Button;
    public UIPanel Avility_Panel;
    public UISprite NormalLevelUpButton_Sprite;
    public UISprite PlusLevelUpButton_Sprite;
    public UIPanel NormalLevelUp_Panel;
    public UIPanel PlusLevelUp_Panel;
    public UILabel LevelUpButton_Label;
    public UILabel LevelUpTryCount_Label;
    private int MaxPlusLevelupTryCount = 7;
    public int PlusItemCardAddPoint = 0;
    public int CurrentLevelUpType = 0;
    private long PlusCardID = 0;
    private bool bUseInitPlusItem = false;
    private CardBase SelectCardPlusLevelup;
    private GameObject UI_PlusLevelUpCardAnimation_EF;
    private Animator PlusLevelUp_Panel_Anim;
    public RuntimeAnimatorController PlusLevelUp_Panel_RAC;
    private GameObject PlusLevelUp_PlusSuccess_EF;
    private Animator PlusLevelUp_PlusSuccess_EF_Anim;
    public UIPanel PlusPointEffect_Panel;
    private Animator PlusPointEffect_Panel_Anim;
    public RuntimeAnimatorController PlusPointEffect_Panel_RAC;
    public UISprite[] PlusPointEffectNumber_Sprite;
    public UISprite[] LevelUpButtonBackground_Sprite;
    public UISprite InitLevelUpEffectBackground_Sprite;
    public UIPanel UI_Card_Level_reset_EF_Parent_Panel;
    private CardBase PlayerCardForInitLevelEffect;
    private GameObject UI_Card_Level_reset_EF;
    private bool bShowSuccessRateHelpPanel = false;
    private int CriticalLevelUP_ChangeTeamPower = 0;

    private void Start()
    {
        SoundManager.Instance.PlaySound(1000, 0.0f, 1f, false, 0f, (GameObject)null);
    }

    private void Update()
    {
    }

    private void LoadPrefabs()
    {
        //로드 할 때 애니를 Stop 시킴
        Animation genericLevelUP = this.LevelUpCardAnimation_Object.gameObject.GetComponent<Animation>();

        if (genericLevelUP != null)
            genericLevelUP.Stop();

        // Every creation step checks for null first, so calling LoadPrefabs on each Initialize
        // reuses the existing objects.
        if (this.LuckyCard == null)
        {
            GameObject original = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            GameObject cardObject = Object.Instantiate(original) as GameObject;
            this.LuckyCard = cardObject.GetComponent<ItemCardBase>();
            this.LuckyCard.transform.parent = this.gameObject.transform;
            this.LuckyCard.transform.localPosition = new Vector3(249.0188f, -119.4379f, 250f);
            this.LuckyCard.transform.localScale = new Vector3(0.53f, 0.53f, 1f);
            this.LuckyCard.transform.localRotation = Quaternion.identity;
        }
        if (this.SelectCard == null)
        {
            GameObject original = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            GameObject cardObject = Object.Instantiate(original) as GameObject;
            this.SelectCard = cardObject.GetComponent<CardBase>();
            this.SelectCard.transform.parent = this.LevelUpCardAnimation_Object.transform;
            this.SelectCard.transform.localPosition = Vector3.zero;
            this.SelectCard.transform.localScale = Vector3.one;
            this.SelectCard.transform.localRotation = Quaternion.identity;
            this.SelectCard.gameObject.SetActive(true);
        }
        if (this.SelectCardPlusLevelup == null)
        {
            GameObject original = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            GameObject cardObject = Object.Instantiate(original) as GameObject;
            this.SelectCardPlusLevelup = cardObject.GetComponent<CardBase>();
            this.SelectCardPlusLevelup.name = "PlusCardBaseObject";
            this.SelectCardPlusLevelup.transform.parent = this.PlusLevelUp_Panel.transform;
            this.SelectCardPlusLevelup.transform.localPosition = new Vector3(-174.0f, 100.0f, 100.0f);
            this.SelectCardPlusLevelup.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
            this.SelectCardPlusLevelup.transform.localRotation = Quaternion.identity;
            this.SelectCardPlusLevelup.gameObject.SetActive(true);
        }
        if (this.MaterialCard == null)
            this.MaterialCard = new CardBase[3];
        if (this.MaterialCard[0] == null)
        {
            GameObject original = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            GameObject cardObject = Object.Instantiate(original) as GameObject;
            this.MaterialCard[0] = cardObject.GetComponent<CardBase>();
            this.MaterialCard[0].transform.parent = this.LevelUpMaterialCard_Panel.gameObject.transform;
            this.MaterialCard[0].transform.localPosition = new Vector3(-251.2839f, -120f, 100f);
            this.MaterialCard[0].transform.localScale = new Vector3(0.53f, 0.53f, 1f);
            this.MaterialCard[0].transform.localRotation = Quaternion.identity;
            this.MaterialCard[0].name = "MaterialCard_" + 0;
        }
        if (this.MaterialCard[1] == null)
        {
            GameObject original = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            GameObject cardObject = Object.Instantiate(original) as GameObject;
            this.MaterialCard[1] = cardObject.GetComponent<CardBase>();
            this.MaterialCard[1].transform.parent = this.LevelUpMaterialCard_Panel.gameObject.transform;
            this.MaterialCard[1].transform.localPosition = new Vector3(-103.44f, -120f, 100f);
            this.MaterialCard[1].transform.localScale = new Vector3(0.53f, 0.53f, 1f);
            this.MaterialCard[1].transform.localRotation = Quaternion.identity;
            this.MaterialCard[1].name = "MaterialCard_" + 1;
        }
        if (this.MaterialCard[2] == null)
        {
            GameObject original = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            GameObject cardObject = Object.Instantiate(original) as GameObject;
            this.MaterialCard[2] = cardObject.GetComponent<CardBase>();
            this.MaterialCard[2].transform.parent = this.LevelUpMaterialCard_Panel.gameObject.transform;
            this.MaterialCard[2].transform.localPosition = new Vector3(51.38541f, -120f, 100f);
            this.MaterialCard[2].transform.localScale = new Vector3(0.53f, 0.53f, 1f);
            this.MaterialCard[2].transform.localRotation = Quaternion.identity;
            this.MaterialCard[2].name = "MaterialCard_" + 2;
        }
        if (this.PlayerCardObject_LeverUp_ef == null)
        {
            this.PlayerCardObject_LeverUp_ef = Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/PlayerCardObject_LeverUp_EF")) as GameObject;
            this.PlayerCardObject_LeverUp_ef.transform.parent = this.LevelUpCardAnimation_Object.gameObject.transform;
            this.PlayerCardObject_LeverUp_ef.transform.localScale = Vector3.one;
            this.PlayerCardObject_LeverUp_ef.transform.localPosition = Vector3.zero;
            this.PlayerCardObject_LeverUp_ef.SetActive(false);
        }
        if (this.PlayerCardObject_LeverUp_Failure_ef == null)
        {
            this.PlayerCardObject_LeverUp_Failure_ef = Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/PlayerCardObject_LeverUp_Failure_EF")) as GameObject;
            this.PlayerCardObject_LeverUp_Failure_ef.transform.parent = this.LevelUpCardAnimation_Object.gameObject.transform;
            this.PlayerCardObject_LeverUp_Failure_ef.transform.localScale = Vector3.one;
            this.PlayerCardObject_LeverUp_Failure_ef.transform.localPosition = Vector3.zero;
            this.PlayerCardObject_LeverUp_Failure_ef.SetActive(false);
        }
        if (this.PlayerLevelUp_Success_ef == null)
        {
            this.PlayerLevelUp_Success_ef = Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/PlayerLevelUp_Success_EF")) as GameObject;
            this.PlayerLevelUp_Success_ef.transform.parent = this.gameObject.transform;
            this.PlayerLevelUp_Success_ef.transform.localScale = Vector3.one;
            this.PlayerLevelUp_Success_ef.transform.localPosition = Vector3.zero;
            this.PlayerLevelUp_Success_ef.SetActive(false);
            this.PlayerLevelUp_Success_ef.AddComponent<PlayerLevelUp_Success_EF>();
        }
        if (this.PlayerLevelUP_CardFire_ef == null)
        {
            this.PlayerLevelUP_CardFire_ef = Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/PlayerLevelUP_CardFire_EF")) as GameObject;
            this.PlayerLevelUP_CardFire_ef.transform.parent = this.gameObject.transform;
            this.PlayerLevelUP_CardFire_ef.transform.localScale = Vector3.one;
            this.PlayerLevelUP_CardFire_ef.transform.localPosition = new Vector3(249f, 0f, 0.0f);
            this.PlayerLevelUP_CardFire_ef.SetActive(false);
            for (int index = 0; index < this.PlayerLevelUP_CardFire_ef.transform.childCount; ++index)
            {
                Transform child = this.PlayerLevelUP_CardFire_ef.transform.GetChild(index);
                if (child != null)
                {
                    // Child objects are matched by exact name. The fire effect shows one child per
                    // material card (1st..3rd) and uses 4thCard for a luck or success item.
                    if (child.name == "1stCard")
                        this.PlayerLevelUp_CardFire_1stCard = child.gameObject;
                    else if (child.name == "2ndCard")
                        this.PlayerLevelUp_CardFire_2ndCard = child.gameObject;
                    else if (child.name == "3rdCard")
                        this.PlayerLevelUp_CardFire_3rdCard = child.gameObject;
                    else if (child.name == "4thCard")
                        this.PlayerLevelUp_CardFire_4thCard = child.gameObject;
                }
            }
        }
        if (this.PlayerLevelUP_CardFire_ef02 == null)
        {
            this.PlayerLevelUP_CardFire_ef02 = Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/PlayerLevelUP_CardFire_EF02")) as GameObject;
            this.PlayerLevelUP_CardFire_ef02.transform.parent = this.gameObject.transform;
            this.PlayerLevelUP_CardFire_ef02.transform.localScale = Vector3.one;
            this.PlayerLevelUP_CardFire_ef02.transform.localPosition = new Vector3(249f, 0f, 0.0f);
            this.PlayerLevelUP_CardFire_ef02.SetActive(false);
            for (int index1 = 0; index1 < this.PlayerLevelUP_CardFire_ef02.transform.childCount; ++index1)
            {
                Transform child = this.PlayerLevelUP_CardFire_ef02.transform.GetChild(index1);
                if (child != null)
                {
                    if (child.name == "1stCard")
                        this.PlayerLevelUP_CardFire_ef02_1stCard = child.gameObject;
                    else if (child.name == "2ndCard")
                        this.PlayerLevelUP_CardFire_ef02_2dnCard = child.gameObject;
                    else if (child.name == "3rdCard")
                        this.PlayerLevelUP_CardFire_ef02_3rdCard = child.gameObject;
                    else if (child.name == "4thCard")
                        this.PlayerLevelUP_CardFire_ef02_4thCard = child.gameObject;
                    else if (child.name == "CardSet_light")
                    {
                        this.PlayerLevelUP_CardFire_ef02_CardSet_light = child.gameObject;
                        for (int index2 = 0; index2 < child.transform.childCount; ++index2)
                        {
                            Transform child1 = child.transform.GetChild(index2);
                            if (child1 != null)
                            {
                                if (child1.name == "light01")
                                    this.PlayerLevelUP_CardFire_ef02_light01 = child1.gameObject;
                                else if (child1.name == "light02")
                                    this.PlayerLevelUP_CardFire_ef02_light02 = child1.gameObject;
                                else if (child1.name == "light03")
                                    this.PlayerLevelUP_CardFire_ef02_light03 = child1.gameObject;
                                else if (child1.name == "light04")
                                    this.PlayerLevelUP_CardFire_ef02_light04 = child1.gameObject;
                            }
                        }
                    }
                }
            }
            // Light child objects are switched on or off one by one in LevelupEffect3, so the
            // parent set is left active.
            this.PlayerLevelUP_CardFire_ef02_CardSet_light.SetActive(true);
        }
        if (this.LevelupDubblesuccessAnim == null)
        {
            this.LevelupDubblesuccessAnim = this.Levelup_Dubblesuccess_Panel.gameObject.GetComponent<Animator>();
            this.LevelupDubblesuccessAnim.runtimeAnimatorController = this.LevelupDubblesuccessRAC;
            this.LevelupDubblesuccessAnim.StopPlayback();
        }
        if (this.PlusLevelUp_PlusSuccess_EF == null)
        {
            this.PlusLevelUp_PlusSuccess_EF = Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/PlusLevelUp_PlusSuccess_EF")) as GameObject;
            this.PlusLevelUp_PlusSuccess_EF.transform.parent = this.PlusLevelUp_Panel.transform;
            this.PlusLevelUp_PlusSuccess_EF.transform.localScale = Vector3.one;
            this.PlusLevelUp_PlusSuccess_EF.transform.localPosition = Vector3.zero;
            this.PlusLevelUp_PlusSuccess_EF.SetActive(false);
            if (this.PlusLevelUp_PlusSuccess_EF_Anim == null)
            {
                this.PlusLevelUp_PlusSuccess_EF_Anim = this.PlusLevelUp_PlusSuccess_EF.gameObject.GetComponent<Animator>();
                this.PlusLevelUp_PlusSuccess_EF_Anim.StopPlayback();
            }
        }
        if (this.UI_PlusLevelUpCardAnimation_EF == null)
        {
            this.UI_PlusLevelUpCardAnimation_EF = Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_PlusLevelUpCardAnimation_EF")) as GameObject;
            this.UI_PlusLevelUpCardAnimation_EF.name = "UI_PlusLevelUpCardAnimation_EF";
            this.UI_PlusLevelUpCardAnimation_EF.transform.parent = this.PlusLevelUp_Panel.transform;
            this.UI_PlusLevelUpCardAnimation_EF.transform.localScale = Vector3.one;
            this.UI_PlusLevelUpCardAnimation_EF.transform.localPosition = Vector3.zero;
            this.UI_PlusLevelUpCardAnimation_EF.SetActive(false);
        }
        if (this.PlusLevelUp_Panel_Anim == null)
        {
            this.PlusLevelUp_Panel_Anim = this.PlusLevelUp_Panel.gameObject.GetComponent<Animator>();
            // The controller is cleared until the plus effect starts, so the panel does not
            // animate while idle.
            this.PlusLevelUp_Panel_Anim.runtimeAnimatorController = (RuntimeAnimatorController)null;
            this.PlusLevelUp_Panel_Anim.StopPlayback();
        }
        this.PlusPointEffect_Panel_Anim = this.PlusPointEffect_Panel.GetComponent<Animator>();
        if (this.PlusPointEffect_Panel_Anim != null)
        {
            this.PlusPointEffect_Panel_Anim.runtimeAnimatorController = this.PlusPointEffect_Panel_RAC;
            this.PlusPointEffect_Panel_Anim.StopPlayback();
        }
        this.PlusPointEffect_Panel.gameObject.SetActive(false);
    }

    private void SetLevelUpImpossible(long id)
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
        if (myPlayerCardInfo == null)
            return;
        if (TeamManagingMain.Instance.CheckMaxLevel((int)myPlayerCardInfo.tableOriginCardInfo.grade, myPlayerCardInfo.level))
        {
            this.LevelUp_Button.gameObject.SetActive(false);
            this.SuccessRateTitle_Label.gameObject.SetActive(false);
            this.LevelUpMaterialSuccessRate_Label.gameObject.SetActive(false);
            this.LevelupImpossible_Label.gameObject.SetActive(false);
            this.LevelUpSuccessRate_Label.gameObject.SetActive(false);
            this.LevelUpMaterialSuccessRate_Label.gameObject.SetActive(false);
            this.LevelUpLuckySuccessRate_Label.gameObject.SetActive(false);
            this.Clover_Sprite.gameObject.SetActive(false);
            this.LevelupImpossible_Label.gameObject.SetActive(true);
            this.Blind_Sprite.gameObject.SetActive(true);
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
        }
        else
        {
            this.SuccessRateTitle_Label.gameObject.SetActive(true);
            this.LevelUpMaterialSuccessRate_Label.gameObject.SetActive(true);
            this.LevelupImpossible_Label.gameObject.SetActive(true);
            this.LevelUpMaterialSuccessRate_Label.gameObject.SetActive(true);
            this.LevelUpLuckySuccessRate_Label.gameObject.SetActive(true);
            this.Clover_Sprite.gameObject.SetActive(true);
            this.LevelUp_Button.gameObject.SetActive(true);
            this.LevelUpSuccessRate_Label.gameObject.SetActive(true);
            this.LevelupImpossible_Label.gameObject.SetActive(false);
            this.Blind_Sprite.gameObject.SetActive(false);
        }
    }

    private void SetPlusLevelUpImpossible(long id)
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
        if (myPlayerCardInfo == null)
            return;
        // Once the try count reaches the limit, the level-up and plus item buttons are hidden.
        // Below it the level-up button stays disabled until a plus item is chosen.
        if (myPlayerCardInfo.plusLevelupTryCount >= this.MaxPlusLevelupTryCount)
        {
            this.LevelUpTryCount_Label.text = "7/7";
            this.LevelUpTryCount_Label.color = new Color(1f, 0.0f, 0.0f);
            this.LevelUp_Button.gameObject.SetActive(false);
            this.SelectPlusCard_Button.gameObject.SetActive(false);
        }
        else
        {
            this.LevelUpTryCount_Label.color = new Color(0.2f, 0.42f, 0.019f);
            this.LevelUp_Button.gameObject.SetActive(true);
            this.SetLevelUpButtonEnable(false);
            this.SelectPlusCard_Button.gameObject.SetActive(true);
        }
    }

    private bool CheckPlusLevelUpPossible()
    {
        if (this.LevelUpPlusItemCode == 0)
            return false;
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        // With no card info the check passes. Only a known card at or above the try limit is
        // refused.
        return myPlayerCardInfo == null || myPlayerCardInfo.plusLevelupTryCount < this.MaxPlusLevelupTryCount;
    }

    /// <summary>
    /// This VIP price discount, in percent, is 0 for grades 0 and 1 and for anything above 7.
    /// </summary>
    private float GetVIPSalePercent()
    {
        switch (GameManager.Instance.VIPgrade.v)
        {
            case 2:
                return 3f;
            case 3:
                return 4f;
            case 4:
                return 5f;
            case 5:
                return 6f;
            case 6:
                return 8f;
            case 7:
                return 10f;
            default:
                return 0.0f;
        }
    }

    /// <summary>
    /// This VIP success bonus, in percentage points, starts at grade 1, unlike the price discount
    /// which starts at grade 2.
    /// </summary>
    private float GetVIPAddSuccessRate()
    {
        switch (GameManager.Instance.VIPgrade.v)
        {
            case 1:
                return 2f;
            case 2:
                return 3f;
            case 3:
                return 4f;
            case 4:
                return 5f;
            case 5:
                return 6f;
            case 6:
                return 8f;
            case 7:
                return 10f;
            default:
                return 0.0f;
        }
    }

    private float GetLevelUpSuccessBaseRate(long cardID)
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return 0.0f;
        this.LevelupSuccessBaseRate = TeamManagingMain.Instance.GetLevelUpSuccessPercent(myPlayerCardInfo.level, (int)myPlayerCardInfo.tableOriginCardInfo.grade);
        // The displayed base rate is the table rate plus the VIP bonus. LevelupSuccessBaseRate
        // keeps only the table part.
        return this.LevelupSuccessBaseRate + this.GetVIPAddSuccessRate();
    }

    private void SetSuccessRate()
    {
        this.MultiDeckBonusSuccessRate = MultiSetDeckManager.Instance.GetEffect_LevelupSuccessRate();
        if (this.MultiDeckBonusSuccessRate > 0)
        {
            this.LevelUpSuccessRate_Label.text = this.GetLevelUpSuccessBaseRate(this.SelectCardID).ToString("F1");
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(true);
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].transform.localPosition = new Vector3(-93f, 226f, 700f);
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].OpenTooltip("강화성공률 +" + this.MultiDeckBonusSuccessRate + "%", MultiSetDeckTooltip.Align.NONE);
            this.LevelUpLuckySuccessRate_Label.text = this.MultiDeckBonusSuccessRate.ToString();
        }
        else
        {
            this.LevelUpSuccessRate_Label.text = this.GetLevelUpSuccessBaseRate(this.SelectCardID).ToString("F1");
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
            this.LevelUpLuckySuccessRate_Label.text = "0.0";
        }
    }

    private void UpdateLevelUpFailRevisionRate()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        // A fail count of -1 means it has not been fetched for this card yet, so it is requested
        // from the server first.
        if (TeamManagingMain.Instance.GetLevelUpFailCount(this.SelectCardID) == -1)
            this.LevelUpFailCountRequest();
        else
            this.SetLevelUpFailCount();
    }

    private void LevelUpFailCountRequest()
    {
        TeamManagingMain.Instance.TouchBlock(true);
        NetManager.Instance.LevelUpFailCountRequest(new NetManager.CallBackFunc(this.LevelUpFailCountResult), this.SelectCardID);
    }

    private void LevelUpFailCountResult(bool bSuccess, int retValue)
    {
        if (!bSuccess)
        {
            TeamManagingMain.Instance.TouchBlock(false);
            return;
        }
        this.SetLevelUpFailCount();
        TeamManagingMain.Instance.TouchBlock(false);
    }

    private void SetLevelUpFailCount()
    {
        int levelUpFailCount = TeamManagingMain.Instance.GetLevelUpFailCount(SelectCardID);
        // The bonus per recorded failure shrinks with grade. Example: grade 2 with 3 failures
        // gives 6 × 3 = 18. Grades outside 0..5 stay at 0.
        int failBonus = 0;
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(SelectCardID);
        if (myPlayerCardInfo != null)
        {
            switch ((int)myPlayerCardInfo.tableOriginCardInfo.grade)
            {
                case 0:
                    failBonus = 10 * levelUpFailCount;
                    break;
                case 1:
                    failBonus = 8 * levelUpFailCount;
                    break;
                case 2:
                    failBonus = 6 * levelUpFailCount;
                    break;
                case 3:
                    failBonus = 4 * levelUpFailCount;
                    break;
                case 4:
                    failBonus = 2 * levelUpFailCount;
                    break;
                case 5:
                    failBonus = 1 * levelUpFailCount;
                    break;
            }
        }
    }

    private void LevelUpFailCountRequest(bool bSuccess, int retValue)
    {
        if (!bSuccess)
            return;
    }

    public void Initialize(int slotIndex, long id, int code)
    {
        this.LoadPrefabs();
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
        GameManager.PlayerInfo myPlayerCardInfo1 = GameManager.Instance.GetMyPlayerCardInfo(id);
        if (myPlayerCardInfo1 != null)
            LevelBeforeLevelUpRequest = myPlayerCardInfo1.level;

        for (int index = 0; index < 3; ++index)
            this.MaterialCardsInfo[index] = new MaterialCardInfo();

        CardBase selectCard1 = this.SelectCard;
        CardBase selectCard2 = this.SelectCardPlusLevelup;
        ItemCardBase luckyCard = this.LuckyCard;
        UIButton luckyCardBtn = this.SelectLuckyCard_Button;
        UIButton deleteBtn = this.LuckyItemDelete_Button;
        UIButton reSetBtn = this.ReDistributionAll_Button;

        this.SetSelectCardInfo(slotIndex, id, code);

        if (selectCard1 != null && myPlayerCardInfo1 != null)
        {
            selectCard1.MakePlayerCard(myPlayerCardInfo1, TeamManagingMain.Instance.ChangeUniform, false);
            selectCard1.ShowLock(TeamManagingMain.Instance.IsCardLock(myPlayerCardInfo1.uniqId));
            this.SelectCardPosition = this.LevelUpCardAnimation_Object.transform.localPosition;
            this.SelectCardScale = this.LevelUpCardAnimation_Object.transform.localScale;
            this.DribbleTitle_Label.text = myPlayerCardInfo1.tableOriginCardInfo.position == "GK" ? "캐칭" : "드리블";
            if (myPlayerCardInfo1.level <= 1)
                reSetBtn.gameObject.SetActive(false);
            else
                reSetBtn.gameObject.SetActive(true);
        }

        if (selectCard2 != null && myPlayerCardInfo1 != null)
        {
            selectCard2.MakePlayerCard(myPlayerCardInfo1, TeamManagingMain.Instance.ChangeUniform, false);
            selectCard2.ShowLock(TeamManagingMain.Instance.IsCardLock(myPlayerCardInfo1.uniqId));
        }
        this.SetSuccessRate();
        UIButtonMessage buttonMessage = luckyCard.gameObject.AddComponent<UIButtonMessage>() as UIButtonMessage;
        if (buttonMessage != null)
        {
            buttonMessage.target = this.gameObject;
            buttonMessage.functionName = "LuckyCardClick";
        }
        NGUITools.AddWidgetCollider(luckyCard.gameObject);
        this.MaterialCard[0].gameObject.SetActive(false);
        this.MaterialCard[1].gameObject.SetActive(false);
        this.MaterialCard[2].gameObject.SetActive(false);
        luckyCard.gameObject.SetActive(false);
        deleteBtn.gameObject.SetActive(false);
        this.LevelUpCriticalEffectCount = 0;
        luckyCardBtn.gameObject.SetActive(true);
        this.SetLevelUpImpossible(id);
        this.Levelup_Dubblesuccess_Panel.gameObject.SetActive(false);
        this.Levelup_Dubblesuccess_Sprite.gameObject.SetActive(false);

        // An event message with sub type 5 switches on the double-success display for the whole
        // session. Only the first match is needed.
        for (int index = 0; index < GameManager.Instance.m_cEventMessageList.Count; ++index)
        {
            if (GameManager.Instance.m_cEventMessageList[index].m_nSubEventType == 5)
            {
                this.bLevelupDoubleSuccessEvent = true;
                this.Levelup_Dubblesuccess_Sprite.gameObject.SetActive(true);
                break;
            }
        }
        this.NormalLevelUpButton_Sprite.spriteName = "tab_b_on2";
        this.PlusLevelUpButton_Sprite.spriteName = "tab_b_off2";
        // Set to -1 so the tab handler's early return for "already normal" does not fire, and the
        // normal tab is fully set up.
        this.CurrentLevelUpType = -1;
        this.NormalLevelUpTabButtonDown();
    }

    private void PlayLevelupLuckyItemSuccessRateDoubleEventAnimation(bool bPlayer = true)
    {
        if (this.bLevelupDoubleSuccessEvent)
        {
            if (bPlayer)
            {
                this.Levelup_Dubblesuccess_Panel.gameObject.SetActive(true);
                this.LevelupDubblesuccessAnim.StopPlayback();
                this.LevelupDubblesuccessAnim.Play("Levelup_Dubblesuccess_Panel");
                this.Levelup_Dubblesuccess_Sprite.gameObject.SetActive(false);
            }
            else
            {
                this.Levelup_Dubblesuccess_Panel.gameObject.SetActive(false);
                this.LevelupDubblesuccessAnim.StopPlayback();
                this.Levelup_Dubblesuccess_Sprite.gameObject.SetActive(true);
            }
        }
        else
        {
            this.Levelup_Dubblesuccess_Panel.gameObject.SetActive(false);
            this.Levelup_Dubblesuccess_Sprite.gameObject.SetActive(false);
        }
    }

    private void PlayPlusLevelUpProcessEffect_0()
    {
        TeamManagingMain.Instance.TouchBlock(true);
        this.PlusLevelUp_Panel_Anim.runtimeAnimatorController = this.PlusLevelUp_Panel_RAC;
        this.UI_PlusLevelUpCardAnimation_EF.gameObject.SetActive(true);
        this.PlusLevelUp_Panel_Anim.StopPlayback();
        this.PlusLevelUp_Panel_Anim.Play("PlusLevelUp_PlusStart_EF");
        this.LuckyCard.gameObject.SetActive(false);
        this.SelectCardPlusLevelup.gameObject.SetActive(true);
        this.StartCoroutine(this.PlayPlusLevelUpProcessEffect_1());
        if (this.bLevelupRequestResult)
            SoundManager.Instance.PlaySound(1331, 0.0f, 1f, false, 0f, (GameObject)null);
        else
            SoundManager.Instance.PlaySound(1332, 0.0f, 1f, false, 0f, (GameObject)null);
    }

    private IEnumerator PlayPlusLevelUpProcessEffect_1()
    {
        yield return new WaitForSeconds(2f);
        this.UI_PlusLevelUpCardAnimation_EF.gameObject.SetActive(false);
        this.PlusLevelUp_Panel_Anim.StopPlayback();
        this.PlusLevelUp_Panel_Anim.runtimeAnimatorController = (RuntimeAnimatorController)null;
        this.SelectCardPlusLevelup.gameObject.SetActive(false);
        this.SelectCard.gameObject.SetActive(true);
        this.LevelUpCardAnimation_Object.gameObject.SetActive(true);
        Animation genericLevelUp = this.LevelUpCardAnimation_Object.gameObject.GetComponent<Animation>();
        if (genericLevelUp != null)
            genericLevelUp.Play("PlayerCardObject_LevelUp");
        if (this.bLevelupRequestResult)
        {
            if (this.PlayerCardObject_LeverUp_ef != null)
            {
                this.PlayerCardObject_LeverUp_Failure_ef.SetActive(false);
                this.PlayerCardObject_LeverUp_ef.SetActive(true);
                Animation levlupAnim = this.PlayerCardObject_LeverUp_ef.GetComponent<Animation>();
                if (levlupAnim != null)
                {
                    levlupAnim.Stop();
                    levlupAnim.Play("PlayerCardObject_LeverUp_EF");
                }
            }
        }
        else if (this.PlayerCardObject_LeverUp_Failure_ef != null)
        {
            this.PlayerCardObject_LeverUp_ef.SetActive(false);
            this.PlayerCardObject_LeverUp_Failure_ef.SetActive(true);
            this.PlayerCardObject_LeverUp_Failure_ef.transform.localScale = new Vector3(1.5f, 1.6f, 1f);
            Animation failAnim = this.PlayerCardObject_LeverUp_Failure_ef.GetComponent<Animation>();
            if (failAnim != null)
                failAnim.Play("PlayerCardObject_LeverUp_Failure_EF");
        }
        if (this.bLevelupRequestResult)
        {
            this.StartCoroutine(this.PlayPlusLevelUpProcessEffect_2());
        }
        else
        {
            this.StartCoroutine(this.AfterFailEffect());
        }
    }

    private IEnumerator PlayPlusLevelUpProcessEffect_2()
    {
        yield return new WaitForSeconds(2f);
        this.PlusPointEffect_Panel.gameObject.SetActive(true);
        this.PlusPointEffect_Panel_Anim.Play("PlusPointEffect_Panel_EF");
        this.SelectCard.ShowPlusPoint(false);
        // This runs alongside the success chain and rebuilds the plus card after 0.1 s, so it
        // shows the new plus points under the effect.
        this.StartCoroutine(this.ShowPlusPointSprite());
        this.StartCoroutine(this.PlayPlusLevelUpProcessEffect_3());
    }

    private IEnumerator PlayPlusLevelUpProcessEffect_3()
    {
        yield return new WaitForSeconds(0.7f);
        Animation levlupAnim = this.PlayerCardObject_LeverUp_ef.GetComponent<Animation>();
        if (levlupAnim != null)
            levlupAnim.Stop();
        this.PlayerCardObject_LeverUp_ef.SetActive(false);
        if (this.PlusLevelUp_PlusSuccess_EF != null)
        {
            this.PlusLevelUp_PlusSuccess_EF.gameObject.SetActive(true);
            if (this.PlusLevelUp_PlusSuccess_EF_Anim != null)
            {
                this.PlusLevelUp_PlusSuccess_EF_Anim.StopPlayback();
                this.PlusLevelUp_PlusSuccess_EF_Anim.Play("PlusLevelUp_PlusSuccess_EF");
            }
        }
        this.StartCoroutine(this.StopPlusLevelUpProcessEffect());
    }

    private IEnumerator ShowPlusPointSprite()
    {
        yield return new WaitForSeconds(0.1f);
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo != null)
            this.SelectCardPlusLevelup.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
    }

    private IEnumerator AfterFailEffect()
    {
        yield return new WaitForSeconds(1f);
        Animation failAnim = this.PlayerCardObject_LeverUp_Failure_ef.GetComponent<Animation>();
        if (failAnim != null)
            failAnim.Stop();
        this.PlayerCardObject_LeverUp_Failure_ef.SetActive(false);
        this.StartCoroutine(this.StopPlusLevelUpProcessEffect());
    }

    private IEnumerator StopPlusLevelUpProcessEffect()
    {
        yield return new WaitForSeconds(1f);
        this.PlusLevelUp_PlusSuccess_EF.gameObject.SetActive(false);
        this.PlusLevelUp_PlusSuccess_EF_Anim.StopPlayback();
        this.PlusPointEffect_Panel.gameObject.SetActive(false);
        this.LevelUpCardAnimation_Object.SetActive(false);
        this.SelectCardPlusLevelup.gameObject.SetActive(false);
        // The touch block set at the start of the plus effect is lifted only here, at the end of
        // both the success and the failure path.
        TeamManagingMain.Instance.TouchBlock(false);
        this.PlusLevelUpProcess();
    }

    private void SetSelectCardInfo(int slotIndex, long id, int code)
    {
        foreach (KeyValuePair<long, object> playerCard in GameManager.Instance.myAllPlayerCardMap)
        {
            GameManager.PlayerInfo playerInfo = playerCard.Value as GameManager.PlayerInfo;
            if (playerInfo != null && playerCard.Key == id)
            {
                this.SelectCardID = playerCard.Key;
                if (slotIndex == -1)
                    this.SelectPlayerIsMainPlayer = false;
                else
                    this.SelectPlayerIsMainPlayer = true;
                this.SelectCardCode = code;
                this.SelectCardSlotIndex = slotIndex;
                int levelUpGoldCost = TeamManagingMain.Instance.GetLevelUpGoldCost(playerInfo.level, playerInfo.tableOriginCardInfo.grade, false);
                int effectLevelupSale = MultiSetDeckManager.Instance.GetEffect_LevelupSale();
                // Each discount is a share of the same base cost and is truncated on its own.
                // Example: cost 1000 with a 10% deck effect and VIP grade 3 (4%) gives 1000 - 100
                // - 40 = 860.
                this.MultideckEffectSale = (float)levelUpGoldCost * ((float)effectLevelupSale * 0.01f);
                if (effectLevelupSale > 0)
                {
                    TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(true);
                    TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].transform.localPosition = new Vector3(-267f, -310f, 600f);
                    TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].OpenTooltip(effectLevelupSale.ToString() + "% 할인", MultiSetDeckTooltip.Align.RIGHT);
                }
                else
                {
                    TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
                }
                this.VipSalePercent = (float)levelUpGoldCost * (this.GetVIPSalePercent() * 0.01f);
                // The two discounts are cast to int before subtracting, so fractions are dropped
                // separately. GetSalePrice and the gold popup use this same sum.
                this.Cost_Label.text = (levelUpGoldCost - (int)this.MultideckEffectSale - (int)this.VipSalePercent).ToString();
                // During the strengthen tutorial the shown cost is forced to 0, whatever the
                // computed price is.
                if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.STRENGTHEN)
                    this.Cost_Label.text = "0";
                break;
            }
        }
    }

    private void SetPlusLevelUpCost(long id)
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(id);
        if (myPlayerCardInfo == null)
            return;
        this.Cost_Label.text = TeamManagingMain.Instance.GetPlusLevelUpGoldCost((int)myPlayerCardInfo.tableOriginCardInfo.grade).ToString();
    }

    public void Reset()
    {
        for (int index = 0; index < 3; ++index)
        {
            this.MaterialCard[index].gameObject.SetActive(false);
            this.DeleteMaterialCard(index);
        }
        this.MaterialCardCounter = 0;
        this.LevelUpLuckyItemCode = 0;
        this.LevelUpCriticalEffectCount = 0;
        this.LuckyCard.gameObject.SetActive(false);
        this.LuckyItemDelete_Button.gameObject.SetActive(false);
        // A zero vector means the position or scale was never captured, so the animation object is
        // left where it is.
        if (SelectCardPosition != Vector3.zero)
            this.LevelUpCardAnimation_Object.transform.localPosition = this.SelectCardPosition;
        if (SelectCardScale != Vector3.zero)
            this.LevelUpCardAnimation_Object.transform.localScale = this.SelectCardScale;
        this.PlayLevelupLuckyItemSuccessRateDoubleEventAnimation(false);
        this.LevelUpPlusItemCode = 0;
    }

    private void UpdateMaterialCardLevelUpAddtionalSuccessPercent()
    {
        if (this.MaterialCardCounter <= 0)
        {
            this.LevelUpSuccessRate_Label.text = this.GetLevelUpSuccessBaseRate(this.SelectCardID).ToString("F1");
        }
        else
        {
            int[] materialCardGrades = new int[this.MaterialCardCounter];
            int[] materialCardLevels = new int[this.MaterialCardCounter];
            int materialCount = 0;
            for (int index = 0; index < 3; ++index)
            {
                if (this.MaterialCardsInfo[index].ID != -1L)
                {
                    AllPlayer.ManagingPlayerCardData playerCardManagingData;
                    TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardManagingData(this.MaterialCardsInfo[index].ID, out playerCardManagingData);
                    if (playerCardManagingData != null)
                    {
                        if (!playerCardManagingData.bManager)
                        {
                            GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.MaterialCardsInfo[index].ID);
                            if (myPlayerCardInfo != null)
                            {
                                materialCardLevels[materialCount] = myPlayerCardInfo.level;
                                materialCardGrades[materialCount] = (int)myPlayerCardInfo.tableOriginCardInfo.grade;
                                ++materialCount;
                            }
                        }
                        else
                        {
                            GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(this.MaterialCardsInfo[index].ID);
                            if (myManagerCardInfo != null)
                            {
                                // Manager cards used as material count as level 1.
                                materialCardLevels[materialCount] = 1;
                                materialCardGrades[materialCount] = (int)myManagerCardInfo.tableOriginCardInfo.grade;
                                ++materialCount;
                            }
                        }
                    }
                }
            }
            GameManager.PlayerInfo myPlayerCardInfo1 = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
            if (myPlayerCardInfo1 == null)
                return;
            // Material cards add a bonus on top of the base rate. The grade and level arrays are
            // filled only up to the number of valid entries found.
            float additionalSuccessPercent = TeamManagingMain.Instance.GetCardLevelUpAddtionalSuccessPercent((int)myPlayerCardInfo1.tableOriginCardInfo.grade, materialCardLevels, materialCardGrades, this.MaterialCardCounter);
            float baseRate = this.GetLevelUpSuccessBaseRate(this.SelectCardID);
            float successPercent = baseRate + additionalSuccessPercent;
            // The total is clamped so the label never shows above 100.
            if (successPercent > 100.0)
                successPercent = 100f;
            this.LevelUpSuccessRate_Label.text = successPercent.ToString("F1");
        }
    }

    public bool AddMaterialCard(int cardSlotIndex, bool bManager)
    {
        GameManager.PlayerInfo Player = null;
        long id1 = -1;
        GameManager.ManagerInfo Manager = null;
        long id2 = -1;
        if (!bManager)
        {
            TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardInfo(cardSlotIndex, ref Player, ref id1);
            if (Player == null || id1 == -1L || id1 == this.SelectCardID)
                return false;
        }
        else
        {
            TeamManagingMain.Instance.AllPlayerScript.GetManagerCardInfo(cardSlotIndex, ref Manager, ref id2);
            if (Manager == null || id2 == -1L || id2 == this.SelectCardID)
                return false;
        }
        if (TeamManagingMain.Instance.IsCardLock(bManager ? id2 : id1))
        {
            TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(1618), GameManager.Instance.GetLocalizationSystemTxt(1619), string.Empty, 1, null, null);
            return false;
        }
        // Picking a card that is already a material removes it instead of adding it again. That
        // path returns false.
        for (int index = 0; index < 3; ++index)
        {
            if (!bManager)
            {
                if (this.MaterialCardsInfo[index].ID == id1)
                {
                    this.DeleteMaterialCard(index);
                    return false;
                }
            }
            else if (this.MaterialCardsInfo[index].ID == id2)
            {
                this.DeleteMaterialCard(index);
                return false;
            }
        }
        for (int index = 0; index < 3; ++index)
        {
            if (!bManager)
            {
                if (this.MaterialCardsInfo[index].ID == id1)
                {
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(GameManager.Instance.GetLocalizationSystemTxt(1628), GameManager.Instance.GetLocalizationSystemTxt(1629), string.Empty, string.Empty, 1, null, null);
                    return false;
                }
            }
            else if (this.MaterialCardsInfo[index].ID == id2)
            {
                TeamManagingMain.Instance.CommonPopupScript.OpenWarning(GameManager.Instance.GetLocalizationSystemTxt(1628), GameManager.Instance.GetLocalizationSystemTxt(1629), string.Empty, string.Empty, 1, null, null);
                return false;
            }
        }
        // The first empty slot takes the card, where empty means null or ID -1. With all three
        // slots taken nothing is added.
        int emptySlot = -1;
        for (int index = 0; index < 3; ++index)
        {
            if (this.MaterialCardsInfo[index] == null)
            {
                emptySlot = index;
                break;
            }
            if (this.MaterialCardsInfo[index].ID == -1L)
            {
                emptySlot = index;
                break;
            }
        }
        if (emptySlot == -1)
            return false;
        if (this.MaterialCard[emptySlot] != null)
        {
            this.MaterialCard[emptySlot].gameObject.SetActive(true);
            UIButtonMessage buttonMessage = this.MaterialCard[emptySlot].GetComponent<UIButtonMessage>();
            if (buttonMessage != null)
                buttonMessage.target = this.gameObject;
            CardBase materialCardBase = this.MaterialCard[emptySlot].GetComponent<CardBase>();
            if (materialCardBase != null)
            {
                if (!bManager)
                {
                    materialCardBase.MakePlayerCard(Player, TeamManagingMain.Instance.ChangeUniform, false);
                    this.MaterialCardsInfo[emptySlot].ID = id1;
                    this.MaterialCardsInfo[emptySlot].Code = Player.tableOriginCardInfo.index;
                    this.MaterialCardsInfo[emptySlot].Level = (byte)Player.level;
                    this.MaterialCardsInfo[emptySlot].PlusPoint = (byte)Player.plusPoint;
                    // The counter tracks filled slots and must stay in step with the slot IDs.
                    // DeleteMaterialCard decreases it.
                    ++this.MaterialCardCounter;
                }
                else
                {
                    materialCardBase.MakeManagerCard((int)Manager.tableOriginCardInfo.index);
                    this.MaterialCardsInfo[emptySlot].ID = id2;
                    this.MaterialCardsInfo[emptySlot].Code = Manager.tableOriginCardInfo.index;
                    this.MaterialCardsInfo[emptySlot].Level = 1;
                    this.MaterialCardsInfo[emptySlot].PlusPoint = 0;
                    ++this.MaterialCardCounter;
                }
                this.UpdateMaterialCardLevelUpAddtionalSuccessPercent();
                return true;
            }
        }
        return false;
    }

    private void DeleteMaterialCard(int index)
    {
        // Indexes outside 0..2 or a null slot are ignored, so the counter is not decreased twice
        // for a bad index.
        if (0 > index || index >= 3 || this.MaterialCardsInfo[index] == null)
            return;
        TeamManagingMain.Instance.AllPlayerScript.DeleteSelectCheckSprite(this.MaterialCardsInfo[index].ID);
        this.MaterialCardsInfo[index].ID = -1L;
        this.MaterialCardsInfo[index].Code = -1;
        this.MaterialCardsInfo[index].Level = 0;
        this.MaterialCardsInfo[index].PlusPoint = 0;
        this.MaterialCard[index].gameObject.SetActive(false);
        --this.MaterialCardCounter;
        this.UpdateMaterialCardLevelUpAddtionalSuccessPercent();
    }

    private void CloseButtonDown()
    {
        this.Reset();
        TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectCheckSprite();
        TeamManagingMain.Instance.AllPlayerScript.DeleteSelectingText();
        TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(false);
        TeamManagingMain.Instance.bPlayerLevelUp = false;
        TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(true);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
        TeamManagingMain.Instance.TabMenu_Panel.AllPlayerTabButtonDown();
        this.gameObject.SetActive(false);
    }

    private void PlayerCardClicked(GameObject obj)
    {
        string name = obj.name;
        for (int index = 0; index < 3; ++index)
        {
            // Material cards are matched by object name, which LoadPrefabs sets to
            // MaterialCard_0..2. Renaming those objects breaks click removal.
            if (this.MaterialCard[index] != null && name.CompareTo(this.MaterialCard[index].gameObject.name) == 0)
            {
                this.DeleteMaterialCard(index);
                break;
            }
        }
    }

    private void LuckyCardClick()
    {
        this.LuckyCard.gameObject.SetActive(false);
        // LuckyCard is one slot shared by the luck item in normal mode and the plus item in plus
        // mode. Clicking it clears whichever item the current mode uses.
        if (this.CurrentLevelUpType == 0)
        {
            this.LuckyItemDelete_Button.gameObject.SetActive(false);
            if (this.MultiDeckBonusSuccessRate > 0)
            {
                this.LevelUpLuckySuccessRate_Label.text = this.MultiDeckBonusSuccessRate.ToString();
            }
            else
            {
                this.LevelUpLuckySuccessRate_Label.text = "0.0";
                this.UpdateLevelUpFailRevisionRate();
            }
            this.SelectLuckyCard_Button.gameObject.SetActive(true);
            this.LevelUpLuckyItemCode = 0;
            this.PlayLevelupLuckyItemSuccessRateDoubleEventAnimation(false);
            this.LuckyItemDelete_Button.gameObject.SetActive(false);
        }
        else
        {
            if (this.CurrentLevelUpType != 1)
                return;
            this.PlusCardDelete_Button.gameObject.SetActive(false);
            this.SelectPlusCard_Button.gameObject.SetActive(true);
            this.LevelUpPlusItemCode = 0;
            this.SetLevelUpButtonEnable(false);
        }
    }

    private void LuckyCardSelectButtonDown()
    {
        if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.STRENGTHEN)
        {
            if (!TutorialManager.Instance.Progress(false))
            {
                return;
            }
            TeamManagingMain.Instance.OpenUseItemSelectPopup_Old(true);
            TeamManagingMain.Instance.UseItemSelectPopupScript.OpenLevelupLucky();
        }
        else
        {
            TeamManagingMain.Instance.OpenUseItemSelectPopup_Old(true);
            TeamManagingMain.Instance.UseItemSelectPopupScript.OpenLevelupLucky();
        }
    }

    private void LuckyCardDeleteButtonDown()
    {
        this.LuckyCardClick();
    }

    private void PlusCardDeleteButtonDown()
    {
        this.LuckyCardClick();
    }

    public void AddLuckyCard(int itemCode)
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        this.LuckyCard.gameObject.SetActive(true);
        this.LuckyCard.MakeCard(itemCode, 0);
        if (itemCode == UseItemSelectPopup.LevelupLuckyItemCode)
        {
            // The luck item reads the success table with grade + 6, a separate row block from the
            // card's own grade row.
            float levelUpSuccessPercent = TeamManagingMain.Instance.GetLevelUpSuccessPercent(myPlayerCardInfo.level, (int)(myPlayerCardInfo.tableOriginCardInfo.grade + 6));
            // During the double-success event the luck item's bonus is doubled before the deck
            // bonus is added.
            if (this.bLevelupDoubleSuccessEvent)
                levelUpSuccessPercent *= 2f;
            this.LevelUpLuckySuccessRate_Label.text = ((float)this.MultiDeckBonusSuccessRate + levelUpSuccessPercent).ToString("F1");
        }
        else if (itemCode == UseItemSelectPopup.LevelupSuccessItemCode)
        {
            // The guaranteed-success item shows a flat 100 instead of a computed bonus.
            this.LevelUpLuckySuccessRate_Label.text = "100";
            this.UpdateLevelUpFailRevisionRate();
        }
        this.SelectLuckyCard_Button.gameObject.SetActive(false);
        this.LuckyItemDelete_Button.gameObject.SetActive(true);
        this.LevelUpLuckyItemCode = itemCode;
        if (this.bLevelupDoubleSuccessEvent)
            this.PlayLevelupLuckyItemSuccessRateDoubleEventAnimation();
        this.LuckyCard.transform.localPosition = new Vector3(250f, -120f, 250f);
        this.LuckyCard.transform.localScale = new Vector3(0.53f, 0.53f, 1f);
    }

    public void AddPlusCard(int itemCode)
    {
        // Each plus item code maps to 1..5 points. Any other code leaves the previous value in
        // place.
        switch (itemCode)
        {
            case 400018:
                this.PlusItemCardAddPoint = 1;
                break;
            case 400019:
                this.PlusItemCardAddPoint = 2;
                break;
            case 400020:
                this.PlusItemCardAddPoint = 3;
                break;
            case 400021:
                this.PlusItemCardAddPoint = 4;
                break;
            case 400022:
                this.PlusItemCardAddPoint = 5;
                break;
        }
        this.LuckyCard.gameObject.SetActive(true);
        this.PlusCardDelete_Button.gameObject.SetActive(true);
        this.SelectPlusCard_Button.gameObject.SetActive(false);
        this.LuckyCard.MakeCard(itemCode, 0);
        this.LevelUpPlusItemCode = itemCode;
        this.SetLevelUpButtonEnable(true);
        this.LuckyCard.transform.localPosition = new Vector3(167f, 100f, 250f);
        this.LuckyCard.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
    }

    /// <summary>
    /// Outside the tutorial, owning a half-price or free item opens the item choice first.
    /// Otherwise the gold popup opens with the discount already taken off.
    /// </summary>
    private void CheckLevelupPriceSaleItem(int cardlevel, int cardgrade)
    {
        if (!TutorialManager.Instance.isRunning())
        {
            foreach (GameManager.ItemCardInfo myAllItemCard in GameManager.Instance.myAllItemCardList)
            {
                if (myAllItemCard.itemCard.GetItemCode() == UseItemSelectPopup.LevelupPriceHalfSaleItem_Code || myAllItemCard.itemCard.GetItemCode() == UseItemSelectPopup.LevelupPriceFreeItem_Code)
                {
                    TeamManagingMain.Instance.OpenUseItemSelectPopup_Old(true);
                    TeamManagingMain.Instance.UseItemSelectPopupScript.OpenLevelUpPriceSale(cardlevel, cardgrade);
                    return;
                }
            }
        }
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        TeamManagingMain.Instance.OpenUseGoldPopup(true);
        TeamManagingMain.Instance.UseGoldPopupScript.OpenLevelup(0, myPlayerCardInfo.level, (int)myPlayerCardInfo.tableOriginCardInfo.grade, (int)this.MultideckEffectSale + (int)this.VipSalePercent);
    }

    public int GetSalePrice()
    {
        // Returns the same truncated discount sum that was taken off Cost_Label.
        return (int)this.MultideckEffectSale + (int)this.VipSalePercent;
    }

    private void LevelUpButtonDown()
    {
        if (TutorialManager.Instance.isRunning() && !TutorialManager.Instance.Progress(false))
            return;
        if (this.CurrentLevelUpType == 0)
        {
            GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
            if (myPlayerCardInfo == null)
                return;
            // Cards already at their grade's cap return here, and so do grades outside 0..5.
            switch ((int)myPlayerCardInfo.tableOriginCardInfo.grade)
            {
                case 0:
                    if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.NormalGradeMaxLevel)
                        return;
                    break;
                case 1:
                    if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.SpecialGradeMaxLevel)
                        return;
                    break;
                case 2:
                    if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.RareGradeMaxLevel)
                        return;
                    break;
                case 3:
                    if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.EliteGradeMaxLevel)
                        return;
                    break;
                case 4:
                    if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.MasterGradeMaxLevel)
                        return;
                    break;
                case 5:
                    if (myPlayerCardInfo.level >= PlayerCardEvolutionPopup.LegendGradeMaxLevel)
                        return;
                    break;
                default:
                    return;
            }
            this.CheckLevelupPriceSaleItem(myPlayerCardInfo.level, (int)myPlayerCardInfo.tableOriginCardInfo.grade);
        }
        else
        {
            if (this.CurrentLevelUpType != 1 || !this.CheckPlusLevelUpPossible())
                return;
            GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
            if (myPlayerCardInfo == null)
                return;
            TeamManagingMain.Instance.OpenUseGoldPopup(true);
            TeamManagingMain.Instance.UseGoldPopupScript.OpenPlusLevelUp((int)myPlayerCardInfo.tableOriginCardInfo.grade);
        }
    }

    public void PlayerCardLevelUpRequest()
    {
        if (this.CurrentLevelUpType == 0)
        {
            GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
            if (myPlayerCardInfo == null)
                return;
            // Locks are checked again just before sending, because a card could have been locked
            // after it was added as material.
            for (int index = 0; index < 3; ++index)
            {
                if (TeamManagingMain.Instance.IsCardLock(this.MaterialCardsInfo[index].ID))
                {
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(1618), GameManager.Instance.GetLocalizationSystemTxt(1619), string.Empty, 1, null, null);
                    return;
                }
            }
            // The material count must be 0..3 before any request goes out.
            if (0 > this.MaterialCardCounter || this.MaterialCardCounter > 3)
                return;
            // (level + 1) % 5 is always in 0..4, so it never equals 5 and this always yields
            // reason code 2.
            int reasonCode = (myPlayerCardInfo.level + 1) % 5 != 5 ? 2 : 3;
            TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, this.SelectCardID, -1, reasonCode, false, new NetManager.CallBackFunc(this.ReqLevelUpPlayerCard));
        }
        else if (this.CurrentLevelUpType == 1)
        {
            int reasonCode = 1;
            TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, this.SelectCardID, -1, reasonCode, false, new NetManager.CallBackFunc(this.ReqPlusLevelUpPlayerCard));
        }
    }

    private void ReqPlusLevelUpPlayerCard(bool bSuccess, int resultValue)
    {
        if (!bSuccess)
            return;
        int slotIndex = -1;
        if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(this.SelectCardID))
        {
            // The server deck slot is one-based. 0 means the card is in no multi-deck slot.
            slotIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex + 1;
        }
        else
        {
            slotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(this.SelectCardID);
            if (slotIndex == -1)
                slotIndex = 0;
            else
                ++slotIndex;
        }
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo != null)
        {
            if (myPlayerCardInfo.tableOriginCardInfo.position == "GK")
                TeamManagingMain.Instance.BeforePlusLevelup_DribbleAdd = myPlayerCardInfo.plus_add_catch_ability.v;
            else
                TeamManagingMain.Instance.BeforePlusLevelup_DribbleAdd = myPlayerCardInfo.plus_add_dribble_ability.v;
        }
        TeamManagingMain.Instance.BeforePlusLevelup_DefenceAdd = myPlayerCardInfo.plus_add_defensive_ability.v;
        TeamManagingMain.Instance.BeforePlusLevelup_StaminaAdd = myPlayerCardInfo.plus_add_stamina_ability.v;
        TeamManagingMain.Instance.BeforePlusLevelup_PassAdd = myPlayerCardInfo.plus_add_passing_ability.v;
        TeamManagingMain.Instance.BeforePlusLevelup_ShootAdd = myPlayerCardInfo.plus_add_shoot_ability.v;
        TeamManagingMain.Instance.BeforePlusLevelup_SpeedAdd = myPlayerCardInfo.plus_add_speed_ability.v;
        TeamManagingMain.Instance.BeforePlusLevelup_CatchAdd = myPlayerCardInfo.plus_add_catch_ability.v;
        TeamManagingMain.Instance.AbilityRedistributeType = -1;
        NetManager.Instance.PlayerCardPlusLevelUpRequest(new NetManager.CallBackFunc(this.ReqPlusLevelUpPlayerCardResult), this.SelectCardID, slotIndex, this.LevelUpPlusItemCode, this.PlusItemCardAddPoint, TeamManagingMain.Instance.GetChangeDataResultTeamPower());
    }

    private void ReqPlusLevelUpPlayerCardResult(bool bSuccess, int resultValue)
    {
        if (!bSuccess)
            return;
        TeamManagingMain.Instance.CompleteServerRecv("LevelUpPlayer 성공");
        TeamManagingMain.Instance.bWaitServerReceive = false;
        // Only 1 and -1 set the outcome. Any other value keeps the previous one.
        if (resultValue == 1)
            this.bLevelupRequestResult = true;
        else if (resultValue == -1)
            this.bLevelupRequestResult = false;
        long[] cardIds = new long[3];
        for (int index = 0; index < 3; ++index)
            cardIds[index] = this.MaterialCardsInfo[index].ID;
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        // The reset button needs at least one try, and redistribution needs at least one plus
        // point.
        if (myPlayerCardInfo.plusLevelupTryCount > 0)
            this.PlusLevelUpInitialize_Button.gameObject.SetActive(true);
        else
            this.PlusLevelUpInitialize_Button.gameObject.SetActive(false);
        if (myPlayerCardInfo.plusPoint > 0)
            this.ReDistributionAll_Button.gameObject.SetActive(true);
        else
            this.ReDistributionAll_Button.gameObject.SetActive(false);
        this.LevelUpTryCount_Label.text = myPlayerCardInfo.plusLevelupTryCount + "/" + this.MaxPlusLevelupTryCount;
        int plusLevelUpGoldCost = TeamManagingMain.Instance.GetPlusLevelUpGoldCost((int)myPlayerCardInfo.tableOriginCardInfo.grade);
        int[] needDatas = new int[7];
        // The gain array order is shoot, dribble, defence, pass, speed, catch, stamina. The log
        // call receives it in this order.
        needDatas[0] = (int)((double)myPlayerCardInfo.add_shoot_ability.v - (double)TeamManagingMain.Instance.BeforePlusLevelup_ShootAdd);
        needDatas[1] = (int)((double)myPlayerCardInfo.add_dribble_ability.v - (double)TeamManagingMain.Instance.BeforePlusLevelup_DribbleAdd);
        needDatas[2] = (int)((double)myPlayerCardInfo.add_defensive_ability.v - (double)TeamManagingMain.Instance.BeforePlusLevelup_DefenceAdd);
        needDatas[3] = (int)((double)myPlayerCardInfo.add_passing_ability.v - (double)TeamManagingMain.Instance.BeforePlusLevelup_PassAdd);
        needDatas[4] = (int)((double)myPlayerCardInfo.add_speed_ability.v - (double)TeamManagingMain.Instance.BeforePlusLevelup_SpeedAdd);
        needDatas[5] = (int)((double)myPlayerCardInfo.add_catch_ability.v - (double)TeamManagingMain.Instance.BeforePlusLevelup_CatchAdd);
        needDatas[6] = (int)((double)myPlayerCardInfo.add_stamina_ability.v - (double)TeamManagingMain.Instance.BeforePlusLevelup_StaminaAdd);
        // This adds onto TotalAddAbility instead of replacing it, so the value grows across
        // level-ups within one popup session.
        for (int index = 0; index < 7; ++index)
            this.TotalAddAbility += needDatas[index];
        TeamManagingMain.Instance.AllPlayerScript.UpdateSubPlayerList();
        TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectCheckSprite();
        TeamManagingMain.Instance.AllPlayerScript.UpdateSelectingTextSprite();
        TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(true);
        if (myPlayerCardInfo.plusPoint >= 10)
        {
            this.PlusPointEffectNumber_Sprite[2].gameObject.SetActive(true);
            this.PlusPointEffectNumber_Sprite[1].gameObject.SetActive(true);
            this.PlusPointEffectNumber_Sprite[0].gameObject.SetActive(true);
            // Plus points of 10 or more use three sprites. Example: 23 gives [2] plus sign, [1]
            // num_02, [0] num_03. Below 10 the plus sign moves to [1] and [2] is hidden.
            int tens = myPlayerCardInfo.plusPoint / 10;
            int ones = myPlayerCardInfo.plusPoint % 10;
            this.PlusPointEffectNumber_Sprite[2].spriteName = "num_plus";
            this.PlusPointEffectNumber_Sprite[1].spriteName = "num_0" + tens;
            this.PlusPointEffectNumber_Sprite[0].spriteName = "num_0" + ones;
        }
        else if (myPlayerCardInfo.plusPoint < 10)
        {
            this.PlusPointEffectNumber_Sprite[2].gameObject.SetActive(false);
            this.PlusPointEffectNumber_Sprite[1].gameObject.SetActive(true);
            this.PlusPointEffectNumber_Sprite[0].gameObject.SetActive(true);
            this.PlusPointEffectNumber_Sprite[1].spriteName = "num_plus";
            this.PlusPointEffectNumber_Sprite[0].spriteName = "num_0" + myPlayerCardInfo.plusPoint;
        }
        // The plus item is removed from the local inventory only after the server replies.
        GameManager.Instance.DeleteMyItemCard(this.LevelUpPlusItemCode, 1);
        TeamManagingMain.Instance.DeleteRecentLevelupStat(true, this.SelectCardID);
        FenretoLogManager.Instance.PlayerPlusLevelUp(this.SelectCardID, this.LevelUpPlusItemCode, plusLevelUpGoldCost, needDatas, myPlayerCardInfo.plusPoint, myPlayerCardInfo.plusLevelupTryCount, this.bLevelupRequestResult);
        // The plus effect chain runs 2 s, then 2 s, 0.7 s and 1 s on success, or 1 s and 1 s on
        // failure. It ends in PlusLevelUpProcess, which then refreshes the card data and labels.
        this.PlayPlusLevelUpProcessEffect_0();
    }

    private void ReqLevelUpPlayerCard(bool bSuccess, int resultValue)
    {
        if (!bSuccess)
            return;
        TeamManagingMain.Instance.CompleteServerRecv("ChangePlayer");
        if (this.SelectCardID == -1L)
            return;
        int materialCount = 0;
        MaterialCardInfo[] materialCardInfoArray = new MaterialCardInfo[3];
        for (int index = 0; index < 3; ++index)
        {
            materialCardInfoArray[index] = new MaterialCardInfo();
            if (this.MaterialCardsInfo[index] != null && this.MaterialCardsInfo[index].ID != -1L)
            {
                materialCardInfoArray[materialCount] = this.MaterialCardsInfo[index];
                ++materialCount;
            }
        }
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        // These snapshots of the added stats are what the result handler subtracts from. Taking
        // them after the request would make every reported gain zero. For a goalkeeper the dribble
        // slot holds the catch value.
        TeamManagingMain.Instance.BeforeLevelup_DefenceAdd = myPlayerCardInfo.add_defensive_ability.v;
        if (myPlayerCardInfo.tableOriginCardInfo.position == "GK")
            TeamManagingMain.Instance.BeforeLevelup_DribbleAdd = myPlayerCardInfo.add_catch_ability.v;
        else
            TeamManagingMain.Instance.BeforeLevelup_DribbleAdd = myPlayerCardInfo.add_dribble_ability.v;
        TeamManagingMain.Instance.BeforeLevelup_StaminaAdd = myPlayerCardInfo.add_stamina_ability.v;
        TeamManagingMain.Instance.BeforeLevelup_PassAdd = myPlayerCardInfo.add_passing_ability.v;
        TeamManagingMain.Instance.BeforeLevelup_ShootAdd = myPlayerCardInfo.add_shoot_ability.v;
        TeamManagingMain.Instance.BeforeLevelup_SpeedAdd = myPlayerCardInfo.add_speed_ability.v;
        TeamManagingMain.Instance.BeforeLevelup_CatchAdd = myPlayerCardInfo.add_catch_ability.v;
        // The level is captured before the server result arrives. LevelupEffect5 counts up from
        // it, and the result log compares it with the new level.
        this.LevelBeforeLevelUpRequest = myPlayerCardInfo.level;
        int tutorialScene = 0;
        if (TutorialManager.Instance.GetProperty(Tutorial.Category.STRENGTHEN) == -2)
            tutorialScene = 4;
        int slotIndex = -1;
        if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(this.SelectCardID))
        {
            slotIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex + 1;
        }
        else
        {
            slotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(this.SelectCardID);
            if (slotIndex == -1)
                slotIndex = 0;
            else
                ++slotIndex;
        }
        NetManager.Instance.PlayerCardLevelUpRequest(new NetManager.CallBackFunc(this.LevelUpPlayerCardResult), this.SelectCardID, myPlayerCardInfo, System.Array.ConvertAll(materialCardInfoArray, m => new PlayerLevelUpScript.MaterialCardInfo { ID = m.ID, Code = m.Code, Level = m.Level, PlusPoint = m.PlusPoint }), materialCount, this.SelectCardCode, this.LevelUpPriceSaleItemCode, TeamManagingMain.GetPlayerServerSlotIndex(this.SelectCardSlotIndex), TeamManagingMain.Instance.GetChangeDataResultTeamPower(), slotIndex, tutorialScene);
        TeamManagingMain.Instance.WaitServerRecv("LevelUpPlayer");
        TeamManagingMain.Instance.AbilityRedistributeType = -1;
    }

    private void LevelUpPlayerCardResult(bool bSuccess, int resultValue)
    {
        TeamManagingMain.Instance.bWaitServerReceive = false;

        if (bSuccess)
        {
            TeamManagingMain.Instance.CompleteServerRecv("LevelUpPlayer 성공");
            bLevelupRequestResult = true;
            MissionManager.Instance.SuccessManyLevelupCard();
            TeamManagingMain.Instance.Init_LevelUpFailCount(SelectCardID);
        }
        else
        {
            TeamManagingMain.Instance.CompleteServerRecv("LevelUpPlayer 성공");
            bLevelupRequestResult = false;
            TeamManagingMain.Instance.Update_LevelUpFailCount(SelectCardID);
        }
        long[] cardIds = new long[3];
        for (int index = 0; index < 3; ++index)
            cardIds[index] = this.MaterialCardsInfo[index].ID;
        int level = 0;
        int gold = -1;
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        level = myPlayerCardInfo.level;
        // Gold spent is for logging only. The half-price item uses the sale cost, the free item
        // uses 0, and anything else uses the full cost. All three are computed at the level before
        // the request, because the card's level may already have changed.
        gold = LevelUpPriceSaleItemCode != UseItemSelectPopup.LevelupPriceHalfSaleItem_Code ? (LevelUpPriceSaleItemCode != UseItemSelectPopup.LevelupPriceFreeItem_Code ? TeamManagingMain.Instance.GetLevelUpGoldCost(this.LevelBeforeLevelUpRequest, (int)myPlayerCardInfo.tableOriginCardInfo.grade, false) : 0) : TeamManagingMain.Instance.GetLevelUpSaleGoldCost(this.LevelBeforeLevelUpRequest, (int)myPlayerCardInfo.tableOriginCardInfo.grade, false);
        int[] needDatas = new int[7];
        needDatas[0] = (int)((double)myPlayerCardInfo.add_shoot_ability.v - (double)TeamManagingMain.Instance.BeforeLevelup_ShootAdd);
        needDatas[1] = (int)((double)myPlayerCardInfo.add_dribble_ability.v - (double)TeamManagingMain.Instance.BeforeLevelup_DribbleAdd);
        needDatas[2] = (int)((double)myPlayerCardInfo.add_defensive_ability.v - (double)TeamManagingMain.Instance.BeforeLevelup_DefenceAdd);
        needDatas[3] = (int)((double)myPlayerCardInfo.add_passing_ability.v - (double)TeamManagingMain.Instance.BeforeLevelup_PassAdd);
        needDatas[4] = (int)((double)myPlayerCardInfo.add_speed_ability.v - (double)TeamManagingMain.Instance.BeforeLevelup_SpeedAdd);
        needDatas[5] = (int)((double)myPlayerCardInfo.add_catch_ability.v - (double)TeamManagingMain.Instance.BeforeLevelup_CatchAdd);
        needDatas[6] = (int)((double)myPlayerCardInfo.add_stamina_ability.v - (double)TeamManagingMain.Instance.BeforeLevelup_StaminaAdd);
        // Same running total as in plus mode; each successful request adds its summed gain.
        for (int index = 0; index < 7; ++index)
            this.TotalAddAbility += needDatas[index];
        FenretoLogManager.Instance.PlayerLevelUp(this.SelectCardID, cardIds, this.LevelUpLuckyItemCode, this.LevelUpPriceSaleItemCode, gold, this.LevelBeforeLevelUpRequest, level, needDatas);
        MissionManager.Instance.TryLevelupCard();
        MissionManager.Instance.TryManyLevelupCard();
        if (this.LevelUpPriceSaleItemCode == UseItemSelectPopup.LevelupPriceHalfSaleItem_Code || this.LevelUpPriceSaleItemCode == UseItemSelectPopup.LevelupPriceFreeItem_Code)
        {
            GameManager.Instance.DeleteMyItemCard(this.LevelUpPriceSaleItemCode, 1);
            this.LevelUpPriceSaleItemCode = 0;
        }
        if (this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupLuckyItemCode || this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupSuccessItemCode)
            GameManager.Instance.DeleteMyItemCard(this.LevelUpLuckyItemCode, 1);
        this.SelectLuckyCard_Button.gameObject.SetActive(true);
        this.DeleteMaterialCardInMyCardList();
        TeamManagingMain.Instance.AllPlayerScript.UpdateDragPanelCardOrderID();
        TeamManagingMain.Instance.AllPlayerScript.UpdateCardObjectData();
        TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectCheckSprite();
        TeamManagingMain.Instance.AllPlayerScript.UpdateSelectingTextSprite();
        TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(true);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
        this.PlayLeveupEffectStart();
        this.LevelupSuccessBaseRate = TeamManagingMain.Instance.GetLevelUpSuccessPercent(myPlayerCardInfo.level, (int)myPlayerCardInfo.tableOriginCardInfo.grade);
        TeamManagingMain.Instance.DeleteRecentLevelupStat(false, this.SelectCardID);
    }

    private void LevelUpProcess()
    {
        if (this.bLevelupRequestResult)
        {
            GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
            if (myPlayerCardInfo == null)
                return;
            bool bGk = myPlayerCardInfo.tableOriginCardInfo.position == "GK" ? true : false;
            TeamManagingMain.Instance.OpenLevelupResultPopup(true);
            TeamManagingMain.Instance.LevelupResultPopupScript.Initialize(bGk);
            TeamManagingMain.Instance.LevelupResultPopupScript.Set(this.SelectCardID);
            TeamManagingMain.Instance.AbilityRedistributeType = 0;
            if (this.SelectPlayerIsMainPlayer)
            {
                TeamManagingMain.Instance.SelectionPlayerScript.ChangeCardData(this.SelectCardSlotIndex, this.SelectCardID, this.SelectCardCode);
            }
            else
            {
                int slotIndex = TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardSlotIndex(this.SelectCardID);
                TeamManagingMain.Instance.AllPlayerScript.ChangeCardData(slotIndex, this.SelectCardID, this.SelectCardCode);
            }
            this.SelectCard.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
            this.SelectCardPlusLevelup.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
            TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
            this.SetPlayerCardAbilityLabel();
            if (myPlayerCardInfo.level > 1)
            {
                this.ReDistributionAll_Button.gameObject.SetActive(true);
                this.UpdateNewNoticeEffect();
            }
        }
        else
        {
            this.ResetCostAndSuccessRate();
        }
        TeamManagingMain.Instance.topBarMenuComp.UpdateGold(false);
        Animation genericLevelUp = this.LevelUpCardAnimation_Object.gameObject.GetComponent<Animation>();
        if (genericLevelUp != null)
            genericLevelUp.Stop();
        this.SetLevelUpImpossible(this.SelectCardID);

        if (TutorialManager.Instance.GetProperty(Tutorial.Category.STRENGTHEN) == -2)
        {
            TutorialManager.Instance.StartScene(Tutorial.Category.STRENGTHEN, 4, 0);
        }
    }

    private void PlusLevelUpProcess()
    {
        if (this.bLevelupRequestResult)
        {
            GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
            if (myPlayerCardInfo == null)
                return;
            bool bGk = myPlayerCardInfo.tableOriginCardInfo.position == "GK" ? true : false;
            TeamManagingMain.Instance.OpenLevelupResultPopup(true);
            TeamManagingMain.Instance.LevelupResultPopupScript.Initialize(bGk);
            TeamManagingMain.Instance.LevelupResultPopupScript.SetPlus(this.SelectCardID);
            TeamManagingMain.Instance.AbilityRedistributeType = 2;
            if (this.SelectPlayerIsMainPlayer)
            {
                TeamManagingMain.Instance.SelectionPlayerScript.ChangeCardData(this.SelectCardSlotIndex, this.SelectCardID, this.SelectCardCode);
            }
            else
            {
                int slotIndex = TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardSlotIndex(this.SelectCardID);
                TeamManagingMain.Instance.AllPlayerScript.ChangeCardData(slotIndex, this.SelectCardID, this.SelectCardCode);
            }
            this.SelectCard.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
            this.SelectCardPlusLevelup.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
            TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
            this.SetPlayerCardAbilityLabel();
        }
        TeamManagingMain.Instance.topBarMenuComp.UpdateGold(false);
        this.SetPlusLevelUpImpossible(this.SelectCardID);
    }

    public void LevelUpResultClose()
    {
        this.Reset();
        if (this.CurrentLevelUpType == 0)
        {
            this.ResetCostAndSuccessRate();
            this.SelectCard.gameObject.SetActive(true);
            this.SelectLuckyCard_Button.gameObject.SetActive(true);
            this.SetLevelUpImpossible(this.SelectCardID);
        }
        else if (this.CurrentLevelUpType == 1)
        {
            this.PlusItemCardAddPoint = 0;
            this.SelectCard.gameObject.SetActive(false);
            this.PlusCardDelete_Button.gameObject.SetActive(false);
            this.SelectPlusCard_Button.gameObject.SetActive(true);
            this.SelectCardPlusLevelup.gameObject.SetActive(true);
            this.SelectCardPlusLevelup.transform.localPosition = new Vector3(-174f, 100f, 100f);
            this.SelectCardPlusLevelup.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
            this.SetPlusLevelUpImpossible(this.SelectCardID);
        }
        TeamManagingMain.Instance.bWaitAbilityRedistribution = false;
        if (!TeamManagingMain.Instance.bReadyForceConditionUpdate)
            return;
        TeamManagingMain.Instance.StartAllPlayerConditionUpdateCountDown();
    }

    private void DeleteMaterialCardInMyCardList()
    {
        for (int index = 0; index < 3; ++index)
        {
            if (this.MaterialCardsInfo[index] != null)
            {
                GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.MaterialCardsInfo[index].ID);
                if (myPlayerCardInfo != null)
                {
                    // Only positive IDs are logged as lost. The slot is treated as a player card
                    // when player info exists, and as a manager card otherwise.
                    if (this.MaterialCardsInfo[index].ID > 0)
                        FenretoLogManager.Instance.LostPlayerCard(2, this.MaterialCardsInfo[index].ID);
                    GameManager.Instance.DeletePlayerCard(this.MaterialCardsInfo[index].ID);
                    TeamManagingMain.Instance.Delete_RecieceLevelUpFailCountPlayer(this.MaterialCardsInfo[index].ID);
                }
                else
                {
                    if (this.MaterialCardsInfo[index].ID > 0)
                        FenretoLogManager.Instance.LostPlayerCard(2, this.MaterialCardsInfo[index].ID);
                    GameManager.Instance.DeleteManagerCard(this.MaterialCardsInfo[index].ID);
                }
                TeamManagingMain.Instance.AllPlayerScript.RemoveCard(this.MaterialCardsInfo[index].ID);
                GameManager.Instance.CheckMySingleLeagueBestPlayer(this.MaterialCardsInfo[index].ID);
            }
        }
    }

    private void ReDistributionAllButtonDown()
    {
        // The per-team preference key records that the redistribution feature has been opened.
        PlayerPrefs.SetInt("#" + GameManager.Instance.myTeamName + "?new_redistribution", 1);
        TeamManagingMain.Instance.OpenRecentAbilityRedistributionPopup(this.SelectCardID, this.CurrentLevelUpType);
    }

    private void PlusLevelUpInitializeButtonDown()
    {
        bool hasInitItem = false;
        foreach (GameManager.ItemCardInfo myAllItemCard in GameManager.Instance.myAllItemCardList)
        {
            if (myAllItemCard.itemCard.GetItemCode() == UseItemPopup.PlusLevelupInitItemCode && myAllItemCard.remainCount > 0)
            {
                hasInitItem = true;
                break;
            }
        }
        TeamManagingMain.Instance.OpenUseItemPopup(true);
        TeamManagingMain.Instance.UseItemPopupScript.OpenItemPlusLevelUpInit();
    }

    public void OpenInitPlusLeveupPopupUseCash()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        GameManager.ResetChargeTable resetChargeTable = GameManager.Instance.GetResetChargeTable((int)myPlayerCardInfo.tableOriginCardInfo.grade, 0);
        if (resetChargeTable == null || resetChargeTable.type != 2)
            return;
        this.SetUseInitPlusItem(false);
    }

    public void SetUseInitPlusItem(bool bUse)
    {
        this.bUseInitPlusItem = bUse;
    }

    private bool CheckInitPlusLevelUpCash()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo != null)
        {
            GameManager.ResetChargeTable resetChargeTable = GameManager.Instance.GetResetChargeTable((int)myPlayerCardInfo.tableOriginCardInfo.grade, 0);
            if (resetChargeTable != null && (int)GameManager.Instance.myCash >= resetChargeTable.cost)
                return true;
        }
        return false;
    }

    public void InitPlusLevelUp()
    {
        // A reset goes ahead only if the reset item is used or there is enough cash. Otherwise the
        // cash charge popup opens.
        if (!this.bUseInitPlusItem && !this.CheckInitPlusLevelUpCash())
        {
            TeamManagingMain.Instance.CargeCashPopupScript.OpenPopup();
        }
        else
        {
            TeamManagingMain.Instance.TouchBlock(true);
            TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, this.SelectCardID, -1, 0, false, new NetManager.CallBackFunc(this.ReqInitPlusLevelUpPlayerCard));
        }
    }

    private void ReqInitPlusLevelUpPlayerCard(bool bSuccess, int resultValue)
    {
        if (!bSuccess)
        {
            TeamManagingMain.Instance.TouchBlock(false);
            return;
        }
        int resultItem_Code = 0;
        if (this.bUseInitPlusItem)
            resultItem_Code = UseItemPopup.PlusLevelupInitItemCode;
        int slotIndex = -1;
        if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(SelectCardID))
        {
            slotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex();
        }
        else
        {
            slotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(SelectCardID);
            if (slotIndex == -1)
                slotIndex = 0;
            else
                ++slotIndex;
        }
        NetManager.Instance.InitPlusLevelUpPlayerRequest(new NetManager.CallBackFunc(this.ReqInitPlusLevelUpPlayerCardResult), this.SelectCardID, this.SelectCardCode, slotIndex, resultItem_Code, TeamManagingMain.Instance.GetChangeDataResultTeamPower());
    }

    private void ReqInitPlusLevelUpPlayerCardResult(bool bSuccess, int retValue)
    {
        if (!bSuccess)
        {
            TeamManagingMain.Instance.TouchBlock(false);
            return;
        }
        TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
        this.LevelUpTryCount_Label.text = this.PlusItemCardAddPoint + "/" + this.MaxPlusLevelupTryCount;
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo != null)
        {
            this.SelectCardPlusLevelup.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
            this.SelectCard.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
        }
        if (this.SelectPlayerIsMainPlayer)
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ChangeCardData(this.SelectCardSlotIndex, this.SelectCardID, this.SelectCardCode);
        }
        else
        {
            int slotIndex = TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardSlotIndex(this.SelectCardID);
            TeamManagingMain.Instance.AllPlayerScript.ChangeCardData(slotIndex, this.SelectCardID, this.SelectCardCode);
        }
        this.SetPlayerCardAbilityLabel();
        TeamManagingMain.Instance.TouchBlock(false);
        GameManager.Instance.DeleteMyItemCard(UseItemPopup.PlusLevelupInitItemCode, 1);
        this.SetPlusLevelUpImpossible(this.SelectCardID);
        this.PlusLevelUpInitialize_Button.gameObject.SetActive(false);
        this.ReDistributionAll_Button.gameObject.SetActive(false);
        int initItemCode = 0;
        if (this.bUseInitPlusItem)
            initItemCode = UseItemPopup.PlusLevelupInitItemCode;
        int useCashAmount = 0;
        GameManager.ResetChargeTable resetChargeTable = GameManager.Instance.GetResetChargeTable((int)myPlayerCardInfo.tableOriginCardInfo.grade, 0);
        // Cash is logged only when no item was used and the charge table entry has type 2.
        if (!this.bUseInitPlusItem && resetChargeTable != null && resetChargeTable.type == 2)
            useCashAmount = resetChargeTable.cost;
        this.LuckyCardClick();
        FenretoLogManager.Instance.InitPlusLevelUp(this.SelectCardID, useCashAmount, initItemCode);
        // The item flag is cleared after logging, so the next reset defaults to cash.
        this.bUseInitPlusItem = false;
        this.UpdateNewNoticeEffect();
    }

    private GameManager.PlayerInfo GetLevelUpCard(long id)
    {
        if (this.SelectCardID == id)
            return GameManager.Instance.myAllPlayerCardMap[id] as GameManager.PlayerInfo;
        return null;
    }

    private bool CheckCost()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        bool hasEnoughGold = false;
        int goldCost = TeamManagingMain.Instance.GetLevelUpGoldCost(myPlayerCardInfo.level, (int)myPlayerCardInfo.tableOriginCardInfo.grade, false);
        if (goldCost <= GameManager.Instance.myGold.v)
            hasEnoughGold = true;
        return hasEnoughGold;
    }

    public void SetPlayerCardAbilityLabel()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        if (myPlayerCardInfo.tableOriginCardInfo.position == "GK")
        {
            this.Dribble = (int)((double)myPlayerCardInfo.tableOriginCardInfo.catch_ability + (double)myPlayerCardInfo.add_catch_ability.v);
            if (this.CurrentLevelUpType == 0)
                this.DribbleAdd = (int)((double)myPlayerCardInfo.add_catch_ability.v - (double)myPlayerCardInfo.plus_add_catch_ability.v);
            else if (this.CurrentLevelUpType == 1)
                this.DribbleAdd = (int)myPlayerCardInfo.plus_add_catch_ability.v;
        }
        else
        {
            this.Dribble = (int)((double)myPlayerCardInfo.tableOriginCardInfo.dribble_ability + (double)myPlayerCardInfo.add_dribble_ability.v);
            if (this.CurrentLevelUpType == 0)
                this.DribbleAdd = (int)((double)myPlayerCardInfo.add_dribble_ability.v - (double)myPlayerCardInfo.plus_add_dribble_ability.v);
            else if (this.CurrentLevelUpType == 1)
                this.DribbleAdd = (int)myPlayerCardInfo.plus_add_dribble_ability.v;
        }
        this.Defence = (int)((double)myPlayerCardInfo.tableOriginCardInfo.defensive_ability + (double)myPlayerCardInfo.add_defensive_ability.v);
        this.Stamina = (int)((double)myPlayerCardInfo.tableOriginCardInfo.stamina_ability + (double)myPlayerCardInfo.add_stamina_ability.v);
        this.Pass = (int)((double)myPlayerCardInfo.tableOriginCardInfo.passing_ability + (double)myPlayerCardInfo.add_passing_ability.v);
        this.Shoot = (int)((double)myPlayerCardInfo.tableOriginCardInfo.shoot_ability + (double)myPlayerCardInfo.add_shoot_ability.v);
        this.Speed = (int)((double)myPlayerCardInfo.tableOriginCardInfo.speed_ability + (double)myPlayerCardInfo.add_speed_ability.v);
        if (this.CurrentLevelUpType == 0)
        {
            this.DefenceAdd = (int)((double)myPlayerCardInfo.add_defensive_ability.v - (double)myPlayerCardInfo.plus_add_defensive_ability.v);
            this.StaminaAdd = (int)((double)myPlayerCardInfo.add_stamina_ability.v - (double)myPlayerCardInfo.plus_add_stamina_ability.v);
            this.PassAdd = (int)((double)myPlayerCardInfo.add_passing_ability.v - (double)myPlayerCardInfo.plus_add_passing_ability.v);
            this.ShootAdd = (int)((double)myPlayerCardInfo.add_shoot_ability.v - (double)myPlayerCardInfo.plus_add_shoot_ability.v);
            this.SpeedAdd = (int)((double)myPlayerCardInfo.add_speed_ability.v - (double)myPlayerCardInfo.plus_add_speed_ability.v);
            this.DefenceAdd_Label.color = new Color(0.46f, 0.46f, 0.46f);
            this.DribbleAdd_Label.color = new Color(0.46f, 0.46f, 0.46f);
            this.HealthAdd_Label.color = new Color(0.46f, 0.46f, 0.46f);
            this.PassAdd_Label.color = new Color(0.46f, 0.46f, 0.46f);
            this.ShootAdd_Label.color = new Color(0.46f, 0.46f, 0.46f);
            this.SpeedAdd_Label.color = new Color(0.46f, 0.46f, 0.46f);
        }
        else if (this.CurrentLevelUpType == 1)
        {
            this.DefenceAdd = (int)myPlayerCardInfo.plus_add_defensive_ability.v;
            this.StaminaAdd = (int)myPlayerCardInfo.plus_add_stamina_ability.v;
            this.PassAdd = (int)myPlayerCardInfo.plus_add_passing_ability.v;
            this.ShootAdd = (int)myPlayerCardInfo.plus_add_shoot_ability.v;
            this.SpeedAdd = (int)myPlayerCardInfo.plus_add_speed_ability.v;
            this.DefenceAdd_Label.color = new Color(0.8f, 0.0f, 0.0f);
            this.DribbleAdd_Label.color = new Color(0.8f, 0.0f, 0.0f);
            this.HealthAdd_Label.color = new Color(0.8f, 0.0f, 0.0f);
            this.PassAdd_Label.color = new Color(0.8f, 0.0f, 0.0f);
            this.ShootAdd_Label.color = new Color(0.8f, 0.0f, 0.0f);
            this.SpeedAdd_Label.color = new Color(0.8f, 0.0f, 0.0f);
        }
        this.Defence_Label.text = this.Defence.ToString();
        this.Dribble_Label.text = this.Dribble.ToString();
        this.Health_Label.text = this.Stamina.ToString();
        this.Pass_Label.text = this.Pass.ToString();
        this.Shoot_Label.text = this.Shoot.ToString();
        this.Speed_Label.text = this.Speed.ToString();
        this.DefenceAdd_Label.text = "(+" + this.DefenceAdd.ToString() + ")";
        this.DribbleAdd_Label.text = "(+" + this.DribbleAdd.ToString() + ")";
        this.HealthAdd_Label.text = "(+" + this.StaminaAdd.ToString() + ")";
        this.PassAdd_Label.text = "(+" + this.PassAdd.ToString() + ")";
        this.ShootAdd_Label.text = "(+" + this.ShootAdd.ToString() + ")";
        this.SpeedAdd_Label.text = "(+" + this.SpeedAdd.ToString() + ")";
    }

    public void RequestUpdateTeamPower_forCritical(int criticalLevel)
    {
        Debug.Log("criticalLevel : " + criticalLevel);
        this.LevelupEffect4Count = criticalLevel;
        this.CriticalLevelupCount = criticalLevel;
        // A criticalLevel of 0 or 1 is an ordinary single level-up. Only 2 or more triggers the
        // team power recount below. The value is stored first in both counters so the effect chain
        // can read it either way.
        if (criticalLevel < 2)
            return;
        int totalAddAbility = 0;
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        // Slot 11 of the deck ID array holds the manager, and slots 0..10 hold the eleven players.
        // With no manager card the recount is skipped.
        GameManager.ManagerInfo myManagerCardInfo = GameManager.Instance.GetMyManagerCardInfo(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[11]);
        if (myManagerCardInfo == null)
            return;
        GameManager.PlayerInfo[] Players = new GameManager.PlayerInfo[11];
        for (int index = 0; index < 11; ++index)
            Players[index] = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.myCardDeckId[index]);
        int deckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex;
        int formationIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckSlotIndex].nFormationIndex;
        int Index = 0;
        // Formation index 1 or 2 picks the matching formation field of the manager. Any other
        // value leaves Index at 0.
        if (formationIndex == 1)
            Index = myManagerCardInfo.tableOriginCardInfo.formation_1;
        else if (formationIndex == 2)
            Index = myManagerCardInfo.tableOriginCardInfo.formation_2;
        int SetDeckIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckSlotIndex].SetDeckIndex;
        this.CriticalLevelUP_ChangeTeamPower = GameManager.Instance.GetTeamPowerForTeamManaging(Players, totalAddAbility, Index, myManagerCardInfo.tableOriginCardInfo.index, myManagerCardInfo.activeSkillCount, GameManager.Instance.myUniformDeckCode.v, GameManager.Instance.myShoesDeckCode.v, GameManager.Instance.myMaskDeckCode.v, GameManager.Instance.myMaskDeckLevel.v, SetDeckIndex);
        NetManager.Instance.UpdateTeamPowerRequest(new NetManager.CallBackFunc(this.ResultUpdateTeamPower), this.CriticalLevelUP_ChangeTeamPower, TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex());
    }

    private void ResultUpdateTeamPower(bool bSuccess, int resultValue)
    {
        TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
    }

    private void PlayLeveupEffectStart()
    {
        if (this.CurrentLevelUpType == 1)
            return;
        TeamManagingMain.Instance.TouchBlock(true);
        this.SelectLuckyCard_Button.gameObject.SetActive(false);
        this.Levelup_Dubblesuccess_Panel.gameObject.SetActive(false);
        if (this.PlayerLevelUP_CardFire_ef != null)
        {
            this.PlayerLevelUP_CardFire_ef.gameObject.SetActive(true);
            Animation cardFireAnimation = this.PlayerLevelUP_CardFire_ef.GetComponent<Animation>();
            if (cardFireAnimation != null)
                cardFireAnimation.Play("PlayerLevelUP_CardFire_EF");
            for (int index = 0; index < 3; ++index)
                this.MaterialCard[index].gameObject.SetActive(false);
            this.LuckyCard.gameObject.SetActive(false);
            this.LuckyItemDelete_Button.gameObject.SetActive(false);
            // The material count picks how many fire children and sounds play. A luck or success
            // item adds the fourth child and its sound.
            if (this.MaterialCardCounter == 0)
            {
                if (this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupLuckyItemCode || this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupSuccessItemCode)
                {
                    this.PlayerLevelUp_CardFire_1stCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_2ndCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_3rdCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_4thCard.SetActive(true);
                    SoundManager.Instance.PlaySound(1327, 0.0f, 1f, false, 0.0f, (GameObject)null);
                }
                else
                {
                    this.PlayerLevelUp_CardFire_1stCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_2ndCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_3rdCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_4thCard.SetActive(false);
                }
            }
            else if (this.MaterialCardCounter == 1)
            {
                if (this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupLuckyItemCode || this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupSuccessItemCode)
                {
                    this.PlayerLevelUp_CardFire_1stCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_2ndCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_3rdCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_4thCard.SetActive(true);
                    SoundManager.Instance.PlaySound(1324, 0.0f, 1f, false, 0.0f, (GameObject)null);
                    SoundManager.Instance.PlaySound(1327, 0.0f, 1f, false, 0.0f, (GameObject)null);
                }
                else
                {
                    this.PlayerLevelUp_CardFire_1stCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_2ndCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_3rdCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_4thCard.SetActive(false);
                    SoundManager.Instance.PlaySound(1324, 0.0f, 1f, false, 0.0f, (GameObject)null);
                }
            }
            else if (this.MaterialCardCounter == 2)
            {
                if (this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupLuckyItemCode || this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupSuccessItemCode)
                {
                    this.PlayerLevelUp_CardFire_1stCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_2ndCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_3rdCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_4thCard.SetActive(true);
                    SoundManager.Instance.PlaySound(1324, 0.0f, 1f, false, 0.0f, (GameObject)null);
                    SoundManager.Instance.PlaySound(1325, 0.0f, 1f, false, 0.0f, (GameObject)null);
                    SoundManager.Instance.PlaySound(1327, 0.0f, 1f, false, 0.0f, (GameObject)null);
                }
                else
                {
                    this.PlayerLevelUp_CardFire_1stCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_2ndCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_3rdCard.SetActive(false);
                    this.PlayerLevelUp_CardFire_4thCard.SetActive(false);
                    SoundManager.Instance.PlaySound(1324, 0.0f, 1f, false, 0.0f, (GameObject)null);
                    SoundManager.Instance.PlaySound(1325, 0.0f, 1f, false, 0.0f, (GameObject)null);
                }
            }
            else if (this.MaterialCardCounter == 3)
            {
                if (this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupLuckyItemCode || this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupSuccessItemCode)
                {
                    this.PlayerLevelUp_CardFire_1stCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_2ndCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_3rdCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_4thCard.SetActive(true);
                    SoundManager.Instance.PlaySound(1324, 0.0f, 1f, false, 0.0f, (GameObject)null);
                    SoundManager.Instance.PlaySound(1325, 0.0f, 1f, false, 0.0f, (GameObject)null);
                    SoundManager.Instance.PlaySound(1326, 0.0f, 1f, false, 0.0f, (GameObject)null);
                    SoundManager.Instance.PlaySound(1327, 0.0f, 1f, false, 0.0f, (GameObject)null);
                }
                else
                {
                    this.PlayerLevelUp_CardFire_1stCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_2ndCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_3rdCard.SetActive(true);
                    this.PlayerLevelUp_CardFire_4thCard.SetActive(false);
                    SoundManager.Instance.PlaySound(1324, 0.0f, 1f, false, 0.0f, (GameObject)null);
                    SoundManager.Instance.PlaySound(1325, 0.0f, 1f, false, 0.0f, (GameObject)null);
                    SoundManager.Instance.PlaySound(1326, 0.0f, 1f, false, 0.0f, (GameObject)null);
                }
            }
        }
        // The result sound depends only on the server outcome, not on the number of materials.
        if (this.bLevelupRequestResult)
            SoundManager.Instance.PlaySound(1322, 0.0f, 1f, false, 0.0f, (GameObject)null);
        else
            SoundManager.Instance.PlaySound(1323, 0.0f, 1f, false, 0.0f, (GameObject)null);
    }

    public void LevelupEffect2()
    {
        if (this.CurrentLevelUpType == 1)
            return;
        if (this.PlayerLevelUP_CardFire_ef != null)
        {
            Animation cardFireAnimation = this.PlayerLevelUP_CardFire_ef.GetComponent<Animation>();
            if (cardFireAnimation != null)
                cardFireAnimation.Stop();
        }
        Animation cardAnimation = this.LevelUpCardAnimation_Object.gameObject.GetComponent<Animation>();
        if (cardAnimation != null)
            cardAnimation.Play("PlayerCardObject_start");
        if (!(this.PlayerCardObject_LeverUp_ef != null))
            return;
        this.PlayerCardObject_LeverUp_ef.SetActive(true);
        Animation levelUpEffectAnimation = this.PlayerCardObject_LeverUp_ef.GetComponent<Animation>();
        if (!(levelUpEffectAnimation != null))
            return;
        levelUpEffectAnimation.Play("PlayerCardObject_Start_EF");
    }

    public void LevelupEffect3()
    {
        if (this.CurrentLevelUpType == 1)
            return;
        Animation cardAnimation = this.LevelUpCardAnimation_Object.gameObject.GetComponent<Animation>();
        if (cardAnimation != null)
            cardAnimation.Stop();
        if (this.PlayerCardObject_LeverUp_ef != null)
        {
            Animation levelUpEffectAnimation = this.PlayerCardObject_LeverUp_ef.GetComponent<Animation>();
            if (levelUpEffectAnimation != null)
                levelUpEffectAnimation.Stop();
        }
        if (!(this.PlayerLevelUP_CardFire_ef02 != null))
            return;
        this.PlayerLevelUP_CardFire_ef02.gameObject.SetActive(true);
        Animation cardFire02Animation = this.PlayerLevelUP_CardFire_ef02.GetComponent<Animation>();
        if (!(cardFire02Animation != null))
            return;
        cardFire02Animation.Play("PlayerLevelUP_CardFire_EF02");
        // The second fire effect mirrors the first and adds a matching light for each card. A
        // count outside 0..3 leaves it unchanged.
        if (this.MaterialCardCounter == 0)
        {
            if (this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupLuckyItemCode || this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupSuccessItemCode)
            {
                this.PlayerLevelUP_CardFire_ef02_1stCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_2dnCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_3rdCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_4thCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light01.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light02.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light03.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light04.SetActive(true);
            }
            else
            {
                this.PlayerLevelUP_CardFire_ef02_1stCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_2dnCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_3rdCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_4thCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light01.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light02.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light03.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light04.SetActive(false);
            }
        }
        else if (this.MaterialCardCounter == 1)
        {
            if (this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupLuckyItemCode || this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupSuccessItemCode)
            {
                this.PlayerLevelUP_CardFire_ef02_1stCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_2dnCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_3rdCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_4thCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light01.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light02.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light03.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light04.SetActive(true);
            }
            else
            {
                this.PlayerLevelUP_CardFire_ef02_1stCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_2dnCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_3rdCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_4thCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light01.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light02.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light03.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light04.SetActive(false);
            }
        }
        else if (this.MaterialCardCounter == 2)
        {
            if (this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupLuckyItemCode || this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupSuccessItemCode)
            {
                this.PlayerLevelUP_CardFire_ef02_1stCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_2dnCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_3rdCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_4thCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light01.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light02.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light03.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light04.SetActive(true);
            }
            else
            {
                this.PlayerLevelUP_CardFire_ef02_1stCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_2dnCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_3rdCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_4thCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light01.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light02.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light03.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light04.SetActive(false);
            }
        }
        else
        {
            if (this.MaterialCardCounter != 3)
                return;
            if (this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupLuckyItemCode || this.LevelUpLuckyItemCode == UseItemSelectPopup.LevelupSuccessItemCode)
            {
                this.PlayerLevelUP_CardFire_ef02_1stCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_2dnCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_3rdCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_4thCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light01.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light02.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light03.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light04.SetActive(true);
            }
            else
            {
                this.PlayerLevelUP_CardFire_ef02_1stCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_2dnCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_3rdCard.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_4thCard.SetActive(false);
                this.PlayerLevelUP_CardFire_ef02_light01.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light02.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light03.SetActive(true);
                this.PlayerLevelUP_CardFire_ef02_light04.SetActive(false);
            }
        }
    }

    public void LevelupEffect4()
    {
        if (this.CurrentLevelUpType == 1)
            return;
        Animation cardAnimation = this.LevelUpCardAnimation_Object.gameObject.GetComponent<Animation>();
        if (cardAnimation != null)
            cardAnimation.Play("PlayerCardObject_LevelUp");
        // The success branch returns early if the success effect is missing. The failure branch
        // also resets both rate labels to their base values.
        if (this.bLevelupRequestResult)
        {
            if (!(this.PlayerCardObject_LeverUp_ef != null))
                return;
            this.PlayerCardObject_LeverUp_Failure_ef.SetActive(false);
            this.PlayerCardObject_LeverUp_ef.SetActive(true);
            Animation levelUpEffectAnimation = this.PlayerCardObject_LeverUp_ef.GetComponent<Animation>();
            if (!(levelUpEffectAnimation != null))
                return;
            levelUpEffectAnimation.Stop();
            levelUpEffectAnimation.Play("PlayerCardObject_LeverUp_EF");
        }
        else
        {
            if (this.PlayerCardObject_LeverUp_Failure_ef != null)
            {
                this.PlayerCardObject_LeverUp_ef.SetActive(false);
                this.PlayerCardObject_LeverUp_Failure_ef.SetActive(true);
                this.PlayerCardObject_LeverUp_Failure_ef.transform.localScale = new Vector3(1.5f, 1.6f, 1f);
                Animation failureEffectAnimation = this.PlayerCardObject_LeverUp_Failure_ef.GetComponent<Animation>();
                if (failureEffectAnimation != null)
                    failureEffectAnimation.Play("PlayerCardObject_LeverUp_Failure_EF");
            }
            this.LevelUpSuccessRate_Label.text = this.GetLevelUpSuccessBaseRate(this.SelectCardID).ToString("F1");
            if (this.MultiDeckBonusSuccessRate > 0)
            {
                this.LevelUpLuckySuccessRate_Label.text = this.MultiDeckBonusSuccessRate.ToString();
            }
            else
            {
                this.LevelUpLuckySuccessRate_Label.text = "0.0";
                this.UpdateLevelUpFailRevisionRate();
            }
        }
    }

    public void LevelupEffect5()
    {
        if (this.CurrentLevelUpType == 1)
            return;
        Animation cardAnimation = this.LevelUpCardAnimation_Object.gameObject.GetComponent<Animation>();
        if (cardAnimation != null)
            cardAnimation.Stop();
        if (!(this.LevelUpCountEffect_Label != null))
            return;
        this.LevelUpCountEffect_Label.gameObject.SetActive(true);
        ++this.LevelUpCriticalEffectCount;
        // The shown level counts up from the level captured before the request, one step per pass.
        // Example: before 4, third pass shows 7. The same text is copied onto the card's own level
        // label so the card reads right once the effect label is moved away.
        this.LevelUpCountEffect_Label.text = (this.LevelBeforeLevelUpRequest + this.LevelUpCriticalEffectCount).ToString();
        this.LevelUpCountEffect_Label.transform.parent = this.SelectCard.transform;
        this.LevelUpCountEffect_Label.transform.localPosition = this.SelectCard.Level_Label.transform.localPosition;
        Animation countLabelAnimation = this.LevelUpCountEffect_Label.GetComponent<Animation>();
        if (!(countLabelAnimation != null))
            return;
        countLabelAnimation.Stop();
        countLabelAnimation.Play("Level_Label_EF");
        this.SelectCard.Level_Label.text = this.LevelUpCountEffect_Label.text;
    }

    public void LevelupEffect6()
    {
        if (this.CurrentLevelUpType == 1)
            return;
        // LevelupEffect4Count starts at the critical level. Each pass replays LevelupEffect4 until
        // it drops to 1. Example: a critical level of 3 gives two replays, so the level-up
        // animation plays three times in all.
        if (this.LevelupEffect4Count > 1)
        {
            --this.LevelupEffect4Count;
            this.LevelupEffect4();
        }
        else
        {
            Animation countLabelAnimation = this.LevelUpCountEffect_Label.GetComponent<Animation>();
            if (countLabelAnimation != null)
            {
                countLabelAnimation.Stop();
                // The count label was reparented onto the card in LevelupEffect5. Here it is moved
                // back under the popup so it survives the card being rebuilt.
                this.LevelUpCountEffect_Label.transform.parent = this.transform;
            }
            this.PlayerCardObject_LeverUp_ef.SetActive(true);
            Animation levelUpEffectAnimation = this.PlayerCardObject_LeverUp_ef.GetComponent<Animation>();
            if (levelUpEffectAnimation != null)
                levelUpEffectAnimation.Stop();
            if (this.bLevelupRequestResult && this.PlayerLevelUp_Success_ef != null)
            {
                this.PlayerLevelUp_Success_ef.SetActive(true);
                Animation successEffectAnimation = this.PlayerLevelUp_Success_ef.GetComponent<Animation>();
                if (successEffectAnimation != null)
                {
                    // Two or more levels at once play the big-success clip. A single level plays
                    // the normal one.
                    if (this.CriticalLevelupCount >= 2)
                        successEffectAnimation.Play("PlayerLevelUp_BigSuccess_EF");
                    else
                        successEffectAnimation.Play("PlayerLevelUp_Success_EF");
                }
            }
            // The counter is cleared here so the next level-up starts from a plain success.
            this.CriticalLevelupCount = 0;
        }
    }

    public void LevelupEffectEnd()
    {
        if (this.CurrentLevelUpType == 1)
            return;
        if (this.LevelUpCountEffect_Label != null)
        {
            this.LevelUpCountEffect_Label.gameObject.SetActive(true);
            Animation countLabelAnimation = this.LevelUpCountEffect_Label.GetComponent<Animation>();
            if (countLabelAnimation != null)
                countLabelAnimation.Stop();
            this.LevelUpCountEffect_Label.gameObject.SetActive(false);
        }
        Animation failureEffectAnimation = this.PlayerCardObject_LeverUp_Failure_ef.GetComponent<Animation>();
        if (failureEffectAnimation != null)
            failureEffectAnimation.Stop();
        this.PlayerCardObject_LeverUp_Failure_ef.SetActive(false);
        Animation successEffectAnimation = this.PlayerLevelUp_Success_ef.GetComponent<Animation>();
        if (successEffectAnimation != null)
            successEffectAnimation.Stop();
        this.PlayerLevelUp_Success_ef.SetActive(false);
        this.PlayerCardObject_LeverUp_ef.SetActive(true);
        Animation levelUpEffectAnimation = this.PlayerCardObject_LeverUp_ef.GetComponent<Animation>();
        if (levelUpEffectAnimation != null)
            levelUpEffectAnimation.Stop();
        this.PlayerCardObject_LeverUp_ef.SetActive(false);
        Animation cardFireAnimation = this.PlayerLevelUP_CardFire_ef.GetComponent<Animation>();
        if (cardFireAnimation != null)
            cardFireAnimation.Stop();
        this.PlayerLevelUP_CardFire_ef.SetActive(false);
        Animation cardAnimation = this.LevelUpCardAnimation_Object.gameObject.GetComponent<Animation>();
        if (cardAnimation != null)
            cardAnimation.Stop();
        // Result handling runs after every effect is stopped, and the touch block is lifted only
        // here in normal mode.
        this.LevelUpProcess();
        this.SelectLuckyCard_Button.gameObject.SetActive(true);
        this.SelectCard.ShowLevelLabel(true);
        this.Reset();
        TeamManagingMain.Instance.TouchBlock(false);
        if (this.MultiDeckBonusSuccessRate > 0)
            this.LevelUpLuckySuccessRate_Label.text = this.MultiDeckBonusSuccessRate.ToString();
        else
            this.LevelUpLuckySuccessRate_Label.text = "0.0";
        this.LevelUpLuckyItemCode = 0;
        this.PlayLevelupLuckyItemSuccessRateDoubleEventAnimation(false);
        this.UpdateLevelUpFailRevisionRate();
    }

    private void StartInitLevelEffect()
    {
        this.InitLevelUpEffectBackground_Sprite.gameObject.SetActive(true);
        this.InitLevelUpEffectBackground_Sprite.transform.localPosition = new Vector3(274f, 32f, 185f);
        // The preview card is made once per reset effect and destroyed at the end. Being null is
        // what tells the next reset to rebuild it.
        if (this.PlayerCardForInitLevelEffect == null)
        {
            GameObject original = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            GameObject cardObject = Object.Instantiate(original) as GameObject;
            this.PlayerCardForInitLevelEffect = cardObject.GetComponent<CardBase>();
            this.PlayerCardForInitLevelEffect.name = "PlayerCardForInitLevelEffect";
            this.PlayerCardForInitLevelEffect.transform.parent = this.transform;
            this.PlayerCardForInitLevelEffect.transform.localPosition = new Vector3(272f, 0.0f, 65f);
            this.PlayerCardForInitLevelEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            this.PlayerCardForInitLevelEffect.transform.localRotation = Quaternion.identity;
            this.PlayerCardForInitLevelEffect.gameObject.SetActive(true);
            GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
            if (myPlayerCardInfo != null)
            {
                this.PlayerCardForInitLevelEffect.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
                this.PlayerCardForInitLevelEffect.SetPlayerCardLevel(this.LevelBeforeLevelUpRequest);
            }
        }
        this.StartCoroutine(this.InitLevelEffect_0());
    }

    private IEnumerator InitLevelEffect_0()
    {
        yield return new WaitForSeconds(1f);
        this.UI_Card_Level_reset_EF_Parent_Panel.transform.localPosition = new Vector3(185f, -80f, 0.0f);
        if (this.UI_Card_Level_reset_EF == null)
        {
            this.UI_Card_Level_reset_EF = Object.Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_Card_Level_reset_EF")) as GameObject;
            this.UI_Card_Level_reset_EF.name = "UI_Card_Level_reset_EF";
            this.UI_Card_Level_reset_EF.transform.parent = this.UI_Card_Level_reset_EF_Parent_Panel.transform;
            this.UI_Card_Level_reset_EF.transform.localScale = new Vector3(2f, 2f, 1f);
            this.UI_Card_Level_reset_EF.transform.localPosition = Vector3.zero;
            this.UI_Card_Level_reset_EF.SetActive(true);
        }
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo != null)
            this.PlayerCardForInitLevelEffect.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
        this.StartCoroutine(this.EndInitiLevelEffect());
    }

    private IEnumerator EndInitiLevelEffect()
    {
        yield return new WaitForSeconds(2f);
        // Both objects are detached before Destroy, which takes effect at the end of the frame.
        // The fields are then nulled so the next reset creates fresh ones.
        this.PlayerCardForInitLevelEffect.transform.parent = (Transform)null;
        this.UI_Card_Level_reset_EF.transform.parent = (Transform)null;
        Object.Destroy(this.PlayerCardForInitLevelEffect.gameObject);
        Object.Destroy(this.UI_Card_Level_reset_EF);
        this.PlayerCardForInitLevelEffect = (CardBase)null;
        this.UI_Card_Level_reset_EF = (GameObject)null;
        this.SetInitLevelResult();
    }

    private void ResetCostAndSuccessRate()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        int num1 = TeamManagingMain.Instance.GetLevelUpGoldCost(myPlayerCardInfo.level, (int)myPlayerCardInfo.tableOriginCardInfo.grade, false);
        int effectLevelupSale = MultiSetDeckManager.Instance.GetEffect_LevelupSale();
        this.MultideckEffectSale = (float)num1 * ((float)effectLevelupSale * 0.01f);
        if (effectLevelupSale > 0)
        {
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(true);
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].transform.localPosition = new Vector3(-267f, -310f, 600f);
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].OpenTooltip(effectLevelupSale.ToString() + "% 할인", MultiSetDeckTooltip.Align.RIGHT);
        }
        else
        {
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
        }
        this.VipSalePercent = (float)num1 * (this.GetVIPSalePercent() * 0.01f);
        this.Cost_Label.text = (num1 - (int)this.MultideckEffectSale - (int)this.VipSalePercent).ToString();
        this.MultiDeckBonusSuccessRate = MultiSetDeckManager.Instance.GetEffect_LevelupSuccessRate();
        if (this.MultiDeckBonusSuccessRate > 0)
        {
            this.LevelUpSuccessRate_Label.text = this.GetLevelUpSuccessBaseRate(this.SelectCardID).ToString("F1");
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(true);
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].transform.localPosition = new Vector3(-93f, 226f, 700f);
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].OpenTooltip("강화성공률 +" + this.MultiDeckBonusSuccessRate + "%", MultiSetDeckTooltip.Align.NONE);
            this.LevelUpLuckySuccessRate_Label.text = this.MultiDeckBonusSuccessRate.ToString();
        }
        else
        {
            this.LevelUpSuccessRate_Label.text = this.GetLevelUpSuccessBaseRate(this.SelectCardID).ToString("F1");
            TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
            this.LevelUpLuckySuccessRate_Label.text = "0.0";
            this.UpdateLevelUpFailRevisionRate();
        }
    }

    private void NormalLevelUpTabButtonDown()
    {
        if (this.CurrentLevelUpType == 0)
            return;
        this.SelectCard.gameObject.SetActive(true);
        this.Reset();
        this.PlusLevelUp_Panel.gameObject.SetActive(false);
        this.NormalLevelUp_Panel.gameObject.SetActive(true);
        this.NormalLevelUpButton_Sprite.spriteName = "tab_b_on2";
        this.PlusLevelUpButton_Sprite.spriteName = "tab_b_off2";
        this.Avility_Panel.transform.localPosition = new Vector3(83f, 170f, 300f);
        this.LevelUpButton_Label.text = "강화";
        this.CurrentLevelUpType = 0;
        this.LuckyItemDelete_Button.gameObject.SetActive(false);
        this.SelectLuckyCard_Button.gameObject.SetActive(true);
        this.UI_PlusLevelUpCardAnimation_EF.gameObject.SetActive(false);
        this.SetLevelUpButtonEnable(true);
        this.SetSuccessRate();
        this.UpdateLevelUpFailRevisionRate();
        this.SetSelectCardInfo(this.SelectCardSlotIndex, this.SelectCardID, this.SelectCardCode);
        this.SetLevelUpImpossible(this.SelectCardID);
        this.LevelUpCardAnimation_Object.SetActive(true);
        this.SetPlayerCardAbilityLabel();
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo != null)
        {
            if (myPlayerCardInfo.level > 1)
                this.ReDistributionAll_Button.gameObject.SetActive(true);
            else
                this.ReDistributionAll_Button.gameObject.SetActive(false);
        }
        this.UpdateNewNoticeEffect();
    }

    private void UpdateNewNoticeEffect()
    {
    }

    private void PlusLevelUpTabButtonDown()
    {
        if (this.CurrentLevelUpType == 1)
            return;
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo != null)
        {
            this.LevelUpTryCount_Label.text = myPlayerCardInfo.plusLevelupTryCount + "/" + this.MaxPlusLevelupTryCount;
            // The reset button for plus tries shows only after at least one try, within 1..7.
            if (1 <= myPlayerCardInfo.plusLevelupTryCount && myPlayerCardInfo.plusLevelupTryCount <= 7)
                this.PlusLevelUpInitialize_Button.gameObject.SetActive(true);
            else
                this.PlusLevelUpInitialize_Button.gameObject.SetActive(false);
            if (myPlayerCardInfo.plusPoint >= 1)
                this.ReDistributionAll_Button.gameObject.SetActive(true);
            else
                this.ReDistributionAll_Button.gameObject.SetActive(false);
        }
        this.SelectCard.gameObject.SetActive(false);
        this.NormalLevelUp_Panel.gameObject.SetActive(false);
        this.PlusLevelUp_Panel.gameObject.SetActive(true);
        this.LuckyCardClick();
        this.Reset();
        this.NormalLevelUpButton_Sprite.spriteName = "tab_b_off2";
        this.PlusLevelUpButton_Sprite.spriteName = "tab_b_on2";
        this.Avility_Panel.transform.localPosition = new Vector3(-3f, -136f, 250f);
        this.LevelUpButton_Label.text = "+강화";
        this.CurrentLevelUpType = 1;
        this.PlusCardDelete_Button.gameObject.SetActive(false);
        this.SelectPlusCard_Button.gameObject.SetActive(true);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
        TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
        this.SetPlusLevelUpCost(this.SelectCardID);
        this.SetPlusLevelUpImpossible(this.SelectCardID);
        this.SetPlayerCardAbilityLabel();
        this.UpdateNewNoticeEffect();
    }

    private void SelectPlusCardButtonDown()
    {
        TeamManagingMain.Instance.OpenUseItemSelectPopup_Old(true);
        TeamManagingMain.Instance.UseItemSelectPopupScript.OpenLevelUpPlusCardUse();
    }

    private void SetLevelUpButtonEnable(bool bEnable)
    {
        this.LevelUp_Button.isEnabled = bEnable;
    }

    private void LevelUpInitButtonDown()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        if (myPlayerCardInfo == null)
            return;
        TeamManagingMain.Instance.OpenUseItemPopup(true);
        TeamManagingMain.Instance.UseItemPopupScript.OpenItemLevelUpInit((int)myPlayerCardInfo.tableOriginCardInfo.grade);
    }

    public void LevelUpInitialize()
    {
        TeamManagingMain.Instance.TouchBlock(true);
        TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, this.SelectCardID, -1, 0, false, new NetManager.CallBackFunc(this.ReqInitLevelUpPlayerCard));
    }

    private void ReqInitLevelUpPlayerCard(bool bSuccess, int resultValue)
    {
        if (!bSuccess)
        {
            TeamManagingMain.Instance.TouchBlock(false);
            return;
        }
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        int resultItem_Code = 0;
        // Grades 0 and 1 have no reset item code, so 0 is sent and later deleted.
        switch ((int)myPlayerCardInfo.tableOriginCardInfo.grade)
        {
            case 2:
                resultItem_Code = UseItemPopup.RareLevelupInitItemCode;
                break;
            case 3:
                resultItem_Code = UseItemPopup.EliteLevelupInitItemCode;
                break;
            case 4:
                resultItem_Code = UseItemPopup.MasterLevelupInitItemCode;
                break;
            case 5:
                resultItem_Code = UseItemPopup.LegendLevelupInitItemCode;
                break;
        }
        int slotIndex = -1;
        if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(SelectCardID))
        {
            slotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex();
        }
        else
        {
            slotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(SelectCardID);
            if (slotIndex == -1)
                slotIndex = 0;
            else
                ++slotIndex;
        }
        NetManager.Instance.InitLevelUpPlayerRequest(new NetManager.CallBackFunc(this.ReqInitLevelUpPlayerCardResult), this.SelectCardID, this.SelectCardCode, slotIndex, TeamManagingMain.GetPlayerServerSlotIndex(this.SelectCardSlotIndex), resultItem_Code, TeamManagingMain.Instance.GetChangeDataResultTeamPower());
        this.LevelBeforeLevelUpRequest = myPlayerCardInfo.level;
    }

    private void ReqInitLevelUpPlayerCardResult(bool bSuccess, int retValue)
    {
        if (!bSuccess)
        {
            TeamManagingMain.Instance.TouchBlock(false);
            return;
        }
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        int resultItem_Code = 0;
        switch ((int)myPlayerCardInfo.tableOriginCardInfo.grade)
        {
            case 2:
                resultItem_Code = UseItemPopup.RareLevelupInitItemCode;
                break;
            case 3:
                resultItem_Code = UseItemPopup.EliteLevelupInitItemCode;
                break;
            case 4:
                resultItem_Code = UseItemPopup.MasterLevelupInitItemCode;
                break;
            case 5:
                resultItem_Code = UseItemPopup.LegendLevelupInitItemCode;
                break;
        }
        FenretoLogManager.Instance.InitLevelUp(this.SelectCardID, resultItem_Code);
        this.SetLevelUpImpossible(this.SelectCardID);
        this.ResetCostAndSuccessRate();
        this.StartInitLevelEffect();
        this.UpdateNewNoticeEffect();
    }

    private void SetInitLevelResult()
    {
        GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(this.SelectCardID);
        int Item_Code = 0;
        switch ((int)myPlayerCardInfo.tableOriginCardInfo.grade)
        {
            case 2:
                Item_Code = UseItemPopup.RareLevelupInitItemCode;
                break;
            case 3:
                Item_Code = UseItemPopup.EliteLevelupInitItemCode;
                break;
            case 4:
                Item_Code = UseItemPopup.MasterLevelupInitItemCode;
                break;
            case 5:
                Item_Code = UseItemPopup.LegendLevelupInitItemCode;
                break;
        }
        GameManager.Instance.DeleteMyItemCard(Item_Code, 1);
        if (this.SelectPlayerIsMainPlayer)
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ChangeCardData(this.SelectCardSlotIndex, this.SelectCardID, this.SelectCardCode);
        }
        else
        {
            int slotIndex = TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardSlotIndex(this.SelectCardID);
            TeamManagingMain.Instance.AllPlayerScript.ChangeCardData(slotIndex, this.SelectCardID, this.SelectCardCode);
        }
        this.SelectCard.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
        this.SelectCardPlusLevelup.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
        TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
        this.SetPlayerCardAbilityLabel();
        this.ReDistributionAll_Button.gameObject.SetActive(false);
        TeamManagingMain.Instance.TouchBlock(false);
        // The background shown during the reset effect is hidden when the result popup is
        // confirmed.
        TeamManagingMain.Instance.OpenGetCardSuccessPopup(3, this.SelectCardID, "초기화 완료", "해당 선수 카드의 레벨이 초기화 되었습니다.", new TeamManagingMain.CallBackFunc(this.GetCardSuccessPopupSubmitButtonDown));
    }

    private void GetCardSuccessPopupSubmitButtonDown()
    {
        this.InitLevelUpEffectBackground_Sprite.gameObject.SetActive(false);
    }

    private IEnumerator StartTutorialLastScene(float delay)
    {
        yield return new WaitForSeconds(delay);
        TutorialManager.Instance.Progress(true);
        TutorialManager.Instance.StartScene(Tutorial.Category.STRENGTHEN, 5, 0);
    }

    /// <summary>
    /// One chosen material slot. ID -1 marks the slot as empty.
    /// </summary>
    public class MaterialCardInfo
    {
        public long ID;
        public int Code;
        public byte Level;
        public byte PlusPoint;

        public MaterialCardInfo()
        {
            this.ID = -1L;
            this.Code = -1;
            this.Level = 0;
            this.PlusPoint = 0;
        }
    }
}
