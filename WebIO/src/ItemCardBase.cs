/*
 * Fills one item card view from an item code, using the static data tables and the owned-item list
 * on GameManager.Instance. MakeCard first calls Initialize, which fills the grade-indexed
 * sprite-name and colour tables once. It then asks for the item type and hands off to one Make…
 * method per type. Each of these deactivates the panels it does not use, activates its own, loads
 * the atlases it needs through Resource.Load and sets sprite names, labels, star icons and
 * counters. Several fields keep state across calls: the active star groups and the spawned pack
 * title object. This lets the same card be rebuilt for a different item without stale pieces
 * staying visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemCardBase : MonoBehaviour
{
    //* common
    public GameObject Background_Panel;
    public GameObject Uniform_Panel;
    public GameObject Shoes_Panel;
    public GameObject ItemCardUsingCount_Panel;
    public GameObject UniformUsingCount_Panel;
    public GameObject PlayerPack_Panel;
    public GameObject MagicBox_Panel;
    public GameObject UseItem_Panel;
    public GameObject Mask_Panel;
    public GameObject Money_Panel;
    public GameObject Buff_Panel;
	
	/// <summary>
	/// Put-on star icons for uniforms and shoes. Entry 0 is a group whose stars are entries 1 to 4.
	/// For grades above 3, the single entry at grade+1 is shown instead.
	/// </summary>
	public GameObject obj_parentPutOnStarIcon;
	/// <summary>
	/// Remembers which put-on star entry was last activated, so UpdateStarIconPutOnWithGrade can
	/// hide it before showing another.
	/// </summary>
	private GameObject obj_CurPutOnStar = null;
	public GameObject[] obj_PutOnStarList;
	
	/// <summary>
	/// Parent of the min-grade (Low) and max-grade (High) star groups used by
	/// UpdateStarIconWithMinMaxGrade.
	/// </summary>
	public GameObject obj_parentStarIcon;
	public GameObject obj_parentStarIcon_Low;
	public GameObject obj_parentStarIcon_High;
	
	/// <summary>
	/// Which of the three min-grade star variants in obj_GradeStarList is currently active.
	/// </summary>
	private GameObject obj_CurGradeStarList = null;
	public GameObject[] obj_GradeStarList;
	
	/// <summary>
	/// Which of the three max-grade star variants in obj_MaxGradeStarList is currently active.
	/// </summary>
	private GameObject obj_CurMaxGradeStarList = null;
	public GameObject[] obj_MaxGradeStarList;

	
	
	public UISprite Background_Sprite;
	public UISprite Buffback_Sprite;
	public UILabel CardTypeName_Label;
	public UILabel Buff_Label, Name_Label;
    public UILabel lb_grade;
    public UILabel lb_maxGrade;

    //* For uniform card
    public UISprite UniformTop_Sprite, UniformBottom_Sprite, UniformShadow_Sprite, UniformLight_Sprite, UniformLogo_Sprite;
    public UISprite Shoes_Sprite;
    public UILabel ItemCardUsingCount_Label;
    public UISprite ItemCardUsingCountBackground_Sprite;
    public UILabel UniformUsingCount_Label, UniformUsingCountNum_Label;
    public UISprite UniformUsingCount_Infinite;
    public UISprite PlayerPackInCount_Sprite;
    public UISprite PlayerPackBackground_Sprite;
    public UISprite Emblem_Sprite;
    public UISprite MagicBoxItem_Sprite;
    public UISprite UseItem_Sprite;
    public UISprite Extra_Sprite;

	public UISprite MaskFace_Sprite;
	public UILabel MaskLv_Label;

    public UISprite Money_Bg_Sprite;
    public UILabel Money_Count_Label;

	/// <summary>
	/// Pattern overlays for the uniform shirt. ChangePattern shows at most one of them, chosen by
	/// index 0 to 3.
	/// </summary>
	public UISprite[] uniformPatternSprite = new UISprite[4];

    /// <summary>
    /// Label colour per grade, filled by Initialize with ten entries, so grade must be 0 to 9.
    /// </summary>
    private Color32[] CardTypeName_Label_Color;

    /// <summary>
    /// Counter label colours: index 0 for the ordinary store counter background, index 1 for magic
    /// box counters.
    /// </summary>
    private Color32[] ItemCardUsingCount_Color = { new Color32(74, 112, 8, 255), new Color32(98, 8, 135, 255) };

    /// <summary>
    /// Grade-indexed sprite-name tables filled in Initialize. Each has ten entries, so the grade
    /// values read from item tables must be 0 to 9 or indexing throws.
    /// </summary>
    private string[] Background_SpriteName;
    private string[] Gradeback_SpriteName;
    private string[] CardTypeNameUniform_SpriteName;
    private string[] UniformPack_SprieName;
    private string[] InfiniteCount_SpriteName;
    private string MagicBoxPack_SpriteName;
    private string   BoosterBackground_Sprite;

	private string CardItemAtlasPath = "Card_Item";
	private string CardUniformAtlasPath = "Card_Uniform_Item";


    // 팩 ui
    private GameObject cardPackTitleObj = null;	

    /// <summary>
    /// Set by the first Initialize call so the tables are built only once per component.
    /// </summary>
    private bool bInit = false;
    /// <summary>
    /// Uniform variant selector taken by ChangeUniform. The MakeCard overloads take
    /// CardBase.UniformType instead.
    /// </summary>
    public enum UniformType
    {
        HOME_PLAYER = 0,
        HOME_GOALKEEPER = 1,
        AWAY_PLAYER = 2,
        AWAY_GOALKEEPER = 3
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Initialize()
    {
        // Makes Initialize idempotent. Every MakeCard call runs it, but only the first one fills
        // the tables.
        if (bInit) return;
        bInit = true;

		if(obj_CurPutOnStar != null)
		{
			obj_CurPutOnStar = obj_PutOnStarList[0];
		}

		if(obj_CurGradeStarList != null)
		{
			obj_CurGradeStarList = obj_GradeStarList[0];
		}
		
		if(obj_CurMaxGradeStarList != null)
		{
			obj_CurMaxGradeStarList = obj_MaxGradeStarList[0];
		}
		

        //배경
        Background_SpriteName = new string[10];
        Background_SpriteName[0] = "item_normal_plate";
        Background_SpriteName[1] = "item_speical_plate";
        Background_SpriteName[2] = "item_speical_plate";
        Background_SpriteName[3] = "item_rare_plate";
        Background_SpriteName[4] = "item_rare_plate";
        Background_SpriteName[5] = "item_elite_plate";
        Background_SpriteName[6] = "item_elite_plate";
        Background_SpriteName[7] = "item_master_plate";
        Background_SpriteName[8] = "item_master_plate";
        Background_SpriteName[9] = "item_master_plate";

        //능력치 해쉬태그
        Gradeback_SpriteName = new string[10];
        Gradeback_SpriteName[0] = "item_n_ability";
        Gradeback_SpriteName[1] = "item_s_ability";
        Gradeback_SpriteName[2] = "item_s_ability";
        Gradeback_SpriteName[3] = "item_r_ability";
        Gradeback_SpriteName[4] = "item_r_ability";
        Gradeback_SpriteName[5] = "item_e_ability";
        Gradeback_SpriteName[6] = "item_e_ability";
        Gradeback_SpriteName[7] = "item_l_ability";
        Gradeback_SpriteName[8] = "item_l_ability";
        Gradeback_SpriteName[9] = "item_l_ability";

        //카드 타입 이름 스프라이트
        CardTypeNameUniform_SpriteName = new string[10];
        CardTypeNameUniform_SpriteName[0] = "item_n_uni_rabel";
        CardTypeNameUniform_SpriteName[1] = "item_s_uni_rabel";
        CardTypeNameUniform_SpriteName[2] = "item_s_uni_rabel";
        CardTypeNameUniform_SpriteName[3] = "item_r_uni_rabel";
        CardTypeNameUniform_SpriteName[4] = "item_r_uni_rabel";
        CardTypeNameUniform_SpriteName[5] = "item_e_uni_rabel";
        CardTypeNameUniform_SpriteName[6] = "item_e_uni_rabel";
        CardTypeNameUniform_SpriteName[7] = "item_M_ability";
        CardTypeNameUniform_SpriteName[8] = "item_M_ability";
        CardTypeNameUniform_SpriteName[9] = "item_M_ability";

        //카드 타입 이름 글자색
        CardTypeName_Label_Color = new Color32[10];
        CardTypeName_Label_Color[0] = new Color32(132, 163, 195, 255);   // 일반
        CardTypeName_Label_Color[1] = new Color32(221, 135, 74, 255);  // 스페셜 1
        CardTypeName_Label_Color[2] = new Color32(221, 135, 74, 255);  // 스페셜 2
        CardTypeName_Label_Color[3] = new Color32(190, 24, 17, 255);   // 레어 1
        CardTypeName_Label_Color[4] = new Color32(190, 24, 17, 255);   // 레어 2
        CardTypeName_Label_Color[5] = new Color32(130, 47, 214, 255); // 엘리트 1
        CardTypeName_Label_Color[6] = new Color32(130, 47, 214, 255); // 엘리트 2
        CardTypeName_Label_Color[7] = new Color32(38, 143, 170, 255);  // 레전더리(마스터) 1
        CardTypeName_Label_Color[8] = new Color32(38, 143, 170, 255);  // 레전더리(마스터) 2
        CardTypeName_Label_Color[9] = Color.white;                      // 레전더리(마스터) 3

        //남은 생성 횟수 스프라이트
        InfiniteCount_SpriteName = new string[10];
        InfiniteCount_SpriteName[0] = "Item_shoe_infinite_normal";
        InfiniteCount_SpriteName[1] = "Item_shoe_infinite_special";
        InfiniteCount_SpriteName[2] = "Item_shoe_infinite_special";
        InfiniteCount_SpriteName[3] = "Item_shoe_infinite_rare";
        InfiniteCount_SpriteName[4] = "Item_shoe_infinite_rare";
        InfiniteCount_SpriteName[5] = "Item_shoe_infinite_elite";
        InfiniteCount_SpriteName[6] = "Item_shoe_infinite_elite";
        InfiniteCount_SpriteName[7] = "Item_shoe_infinite_master";
        InfiniteCount_SpriteName[8] = "Item_shoe_infinite_master";
        InfiniteCount_SpriteName[9] = "Item_shoe_infinite_master";

        GameManager.ItemShoesCard card = GameManager.Instance.GetItemShoesCard(200001);
        if (card != null)
        {
        }
        card = GameManager.Instance.GetItemShoesCard(200002);
        if (card != null)
        {
        }
        card = GameManager.Instance.GetItemShoesCard(200003);
        if (card != null)
        {
        }
        card = GameManager.Instance.GetItemShoesCard(200004);
        if (card != null)
        {
        }
        card = GameManager.Instance.GetItemShoesCard(200005);
        if (card != null)
        {
        }


        //* Pack
        UniformPack_SprieName = new string[3];
        UniformPack_SprieName[0] = "item_legend_plate";
        UniformPack_SprieName[1] = "item_legend_plate";
        UniformPack_SprieName[2] = "item_legend_plate";

        MagicBoxPack_SpriteName = "item_legend_plate";
        BoosterBackground_Sprite = "";
    }

//- Card info
    public void MakeCard(GameManager.ItemCardInfo info)
    {
        // Builds the card from the info's item code. Count is left at -1, so the counter later
        // shows the owned remaining count if the item is in the player's list.
        MakeCard(info.itemCard.GetItemCode());
    }

    public void MakeCard(int itemIndex)
    {
        // Count -1 means "use the owned remaining count". HOME_PLAYER only matters for uniform
        // cards.
        MakeCard(itemIndex, -1, CardBase.UniformType.HOME_PLAYER);
    }

    public void MakeCard(int itemIndex, int count)
    {
        MakeCard(itemIndex, count, CardBase.UniformType.HOME_PLAYER);
    }

    /// <summary>
    /// The type argument is passed on with count -1.
    /// </summary>
    public void MakeCard(int itemIndex, CardBase.UniformType type)
    {
        MakeCard(itemIndex, -1, type);
    }

    /// <summary>
    /// Initialize must run before dispatch because the uniform and shoe makers index the grade
    /// tables it fills. Item types not listed, and BOOST, leave the card exactly as the previous
    /// build left it.
    /// </summary>
    public void MakeCard(int itemIndex, int count, CardBase.UniformType type)
    {
        Initialize();

        GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(itemIndex);
        switch (itemType)
        {
            case GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK:
                MakeItemPackCard(itemIndex, count); break;
            case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
                MakeUniformCard(itemIndex, count, type); break;
            case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
                MakeShoesCard(itemIndex, count); break;
			case GameManager.BaseItemCard.ITEM_TYPE.MASK:
				MakeMaskCard(itemIndex, count); break;
            case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:	// fall through
            case GameManager.BaseItemCard.ITEM_TYPE.EXTEND_FUNCTION:
                MakeFunctionCard(itemIndex, count); break;
			case GameManager.BaseItemCard.ITEM_TYPE.MASK_MATERIAL:
				MakeMaskMaterialCard(itemIndex); break;
			case GameManager.BaseItemCard.ITEM_TYPE.BALL:
				MakeBallItemCard(itemIndex); break;
			case GameManager.BaseItemCard.ITEM_TYPE.GOLD:				// fall through
			case GameManager.BaseItemCard.ITEM_TYPE.CASH:				// fall through
			case GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT:
				MakeMoneyCard(itemIndex, count); break;
            case GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT:
				MakeMoneyCard_forSocialPoint(itemIndex, count); break;
			case GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET:
				MakeMoneyCard(itemIndex, count); break;
			case GameManager.BaseItemCard.ITEM_TYPE.BOOST:
				break;
        }
    }

    /// <summary>
    /// Toggles both the item counter and the uniform counter together.
    /// </summary>
    public void ShowItemUsingCountPanel(bool bShow)
    {
        ItemCardUsingCount_Panel.SetActive(bShow);
        UniformUsingCount_Panel.SetActive(bShow);
    }

    public void ShowItemCardUsingCount(bool bShow)
    {
        ItemCardUsingCount_Panel.SetActive(bShow);
    }

    public void ShowUniformUsingCount(bool bShow)
    {
        UniformUsingCount_Panel.SetActive(bShow);
    }


	//-------------------------------- Make card

    private void MakeItemPackCard(int packindex, int count)
    {
		// Builds a pack card. The shared count badge is set first; then one of three branches
		// (uniform, magic box or player pack) loads that pack's atlas and images.
		ActiveBackgroundPanel(true);

        ActiveCardInfo(true);
        ActiveUniform(false);
        ActiveMoney(false);
		
		ActivePutOnStarIcon(false);
		ActiveStarIcon(false);

		
        Shoes_Panel.SetActive(false);
        MagicBox_Panel.SetActive(false);
		Mask_Panel.SetActive(false);
        Emblem_Sprite.gameObject.SetActive(false);
        Name_Label.gameObject.SetActive(true);

        // Index -1 hides every pattern overlay, so a pattern left from an earlier uniform build
        // does not show on the pack.
        ChangePattern(-1, Color.white);

        GameManager.BasePackItem.ITEM_PACK_TYPE packtype = GameManager.BasePackItem.GetItemTypeByItemCode(packindex);
		// Only player packs can show min/max grade stars. Their stars are set later from
		// grade_type.
		if(packtype != GameManager.BasePackItem.ITEM_PACK_TYPE.PLAYER_PACK)
		{
			ActiveStarIcon(false);
		}
		
        ShowUniformUsingCount(false);
        ShowItemCardUsingCount(false);

        // Looks for the pack among owned items. The first entry whose item code matches decides
        // the counter, and the loop stops there.
        bool bFound = false;
        for (int i = 0; i < GameManager.Instance.myAllItemCardList.Count; i++)
        {
            GameManager.ItemCardInfo info = (GameManager.ItemCardInfo)GameManager.Instance.myAllItemCardList[i];
			if (info.itemCard.GetItemCode() == packindex)
            {
                ShowItemCardUsingCount(true);
                // Magic box packs take the counter background from their own atlas and count_name
                // and use the second label colour. Other packs use Store_Item_num from StoreItem03
                // with the first colour.
                if (packtype == GameManager.BasePackItem.ITEM_PACK_TYPE.MAGICBOX_PACK)
                {
					Object countsrpite  = null;
					GameManager.MagicBoxCardPack countinfo = GameManager.Instance.GetMagicBoxCardPack(packindex);
					if(countinfo != null)
					{
						countsrpite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/StoreItem/" + countinfo.atlas_name);
						if (countsrpite != null)
						{
							ItemCardUsingCountBackground_Sprite.atlas = ((GameObject)countsrpite).GetComponent<UIAtlas>();
						}
					}
					ItemCardUsingCountBackground_Sprite.spriteName = countinfo.count_name;
                    ItemCardUsingCount_Label.color = ItemCardUsingCount_Color[1];
                }
                else
                {
                    Object spite = null;
					spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/StoreItem/StoreItem03");
					if (spite != null)
					{
						ItemCardUsingCountBackground_Sprite.atlas = ((GameObject)spite).GetComponent<UIAtlas>();
					}
                    ItemCardUsingCountBackground_Sprite.spriteName = "Store_Item_num";
                    ItemCardUsingCount_Label.color = ItemCardUsingCount_Color[0];
                }

                // Counter rules: -1 shows the owned remainCount (for example 7), 0 hides the
                // counter, and any other value is shown as given (for example 3 shows "3").
                if (count == -1)
                {
					ItemCardUsingCount_Label.text = info.remainCount.ToString();
                }
                else if (count == 0)
                {
                    ShowItemCardUsingCount(false);
                }
                else
                {
                    ItemCardUsingCount_Label.text = count.ToString();
                }
                bFound = true;

                break;
            }
        }


        // Not owned: -1 and 0 both hide the counter, since there is no owned count to fall back
        // on; other values are shown. The counter atlas is not reloaded here, so it keeps whatever
        // atlas the sprite already had.
        if (bFound == false)
        {
			if(count == -1 || count == 0)
			{
                ShowItemCardUsingCount(false);
			}
			else
			{
                ShowItemCardUsingCount(true);

                if (packtype == GameManager.BasePackItem.ITEM_PACK_TYPE.MAGICBOX_PACK)
                {
					GameManager.MagicBoxCardPack countinfo = GameManager.Instance.GetMagicBoxCardPack(packindex);
					ItemCardUsingCountBackground_Sprite.spriteName = countinfo.count_name;
                    ItemCardUsingCount_Label.color = ItemCardUsingCount_Color[1];
                }
                else
                {
                    ItemCardUsingCountBackground_Sprite.spriteName = "Store_Item_num";
                    ItemCardUsingCount_Label.color = ItemCardUsingCount_Color[0];
                }

				ItemCardUsingCount_Label.text = count.ToString();
			}
            
        }

		// Uniform pack: the plate and the pack image both come from the atlas named by the pack
		// table, loaded from the DynamicTeamManager folder.
		if(packtype == GameManager.BasePackItem.ITEM_PACK_TYPE.UNIFORM_PACK)
		{
            UseItem_Panel.SetActive(false);
            PlayerPack_Panel.SetActive(true);
			
			GameManager.UniformCardPack uniformitem = GameManager.Instance.GetUniformCardPack(packindex);
            if (uniformitem != null)
            {
                Object PlayerpackType = null;
				PlayerpackType = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/" + uniformitem.atlas_name);
				if (PlayerpackType != null)
				{
					UIAtlas atlas = ((GameObject)PlayerpackType).GetComponent<UIAtlas>();
					if(atlas != null)
					{
						Background_Sprite.atlas = atlas;
						PlayerPackBackground_Sprite.atlas = atlas;
					}
				}
				
				
                // Pack cards have no type label, buff panel or uniform shadow.
                CardTypeName_Label.gameObject.SetActive(false);
                Buff_Panel.SetActive(false);
                UniformShadow_Sprite.gameObject.SetActive(false);
                PlayerPack_Panel.SetActive(true);

                Background_Sprite.spriteName = uniformitem.plate_name;
                PlayerPackBackground_Sprite.spriteName = uniformitem.item_image_name;

                PlayerPackInCount_Sprite.gameObject.SetActive(false);
                Name_Label.text = uniformitem.name;
            }
		}
        else if (packtype == GameManager.BasePackItem.ITEM_PACK_TYPE.MAGICBOX_PACK)
        {
            UseItem_Panel.SetActive(false);
            PlayerPack_Panel.SetActive(false);
            MagicBox_Panel.SetActive(true);

            GameManager.MagicBoxCardPack magicboxinfo = GameManager.Instance.GetMagicBoxCardPack(packindex);
			
			Object spite = null;
            UIAtlas atlas = null;
			if (magicboxinfo != null)
            {
                spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/StoreItem/" + magicboxinfo.atlas_name);
				if (spite != null)
				{
					atlas = ((GameObject)spite).GetComponent<UIAtlas>();
					if(atlas != null)
					{
						Background_Sprite.atlas = atlas;
						MagicBoxItem_Sprite.atlas = atlas;
					}
				}   
				

                CardTypeName_Label.gameObject.SetActive(false);
                Buff_Panel.SetActive(false);
                UniformShadow_Sprite.gameObject.SetActive(false);

                Background_Sprite.spriteName = magicboxinfo.plate_name;
                MagicBoxItem_Sprite.spriteName = magicboxinfo.item_image_name;
				
				// The counter sprite name is replaced only when the pack atlas loaded. Otherwise
				// it keeps the value set in the counting step above.
				if(atlas != null)
				{
					UIAtlas usingcounatlas = atlas;
					if(usingcounatlas != null)
					{
						ItemCardUsingCountBackground_Sprite.spriteName = magicboxinfo.count_name;
						ItemCardUsingCount_Label.color = ItemCardUsingCount_Color[1];
					}
				}

                Name_Label.text = magicboxinfo.name;
            }
        }
        else if (packtype == GameManager.BasePackItem.ITEM_PACK_TYPE.PLAYER_PACK)
        {
            // 로열팩, 프리미엄팩
            UseItem_Panel.SetActive(false);
            PlayerPack_Panel.SetActive(true);

            // Player pack. Atlas lookup tries the StoreItem folder first and falls back to
            // DynamicTeamManager when that load returns null.
            GameManager.PlayerCardPack teampackinfo = GameManager.Instance.GetPlayerCardPack(packindex);
            if (teampackinfo != null)
			{
                Object teampackatlas = null;
				teampackatlas = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/StoreItem/" + teampackinfo.atlas_name);
				if (teampackatlas == null)
				{
					teampackatlas = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/" + teampackinfo.atlas_name);	
				}
                if (teampackatlas != null)
                {
                    UIAtlas atlas = ((GameObject)teampackatlas).GetComponent<UIAtlas>();
                    if (atlas != null)
                    {
                        PlayerPackBackground_Sprite.atlas = atlas;

                        Object spite = null;
						// The pack image uses the pack's atlas, but the plate is switched to
						// StoreItem03. This happens only when both atlases loaded.
						spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/StoreItem/StoreItem03");
						if (spite != null)
						{
							UIAtlas atlas2 = ((GameObject)spite).GetComponent<UIAtlas>();
							if(atlas2 != null)
							{
								Background_Sprite.atlas = atlas2;
								ItemCardUsingCount_Label.color = ItemCardUsingCount_Color[0];
							}
						}
                    }
                }        
				

                CardTypeName_Label.gameObject.SetActive(false);
                Buff_Panel.SetActive(false);
                UniformShadow_Sprite.gameObject.SetActive(false);

                PlayerPack_Panel.SetActive(true);
                
                //클럽팩-선수카드
                if (36 <= packindex && packindex <= 40)
                {
                    Background_Sprite.spriteName = "WC_card_plate_hall";
                }
                else
                {
                    Background_Sprite.spriteName = teampackinfo.plate_name;
                }
                //클럽팩-선수카드                 
                if (36 <= packindex && packindex <= 40)
                {
                    ItemCardUsingCountBackground_Sprite.spriteName = "WC_card_Item_num";
                }
                PlayerPackBackground_Sprite.spriteName = teampackinfo.item_image_name;

                // The in-pack count badge shows for counts 3, 5 and 10. It shows for count 1 only
                // when direct_type is not 1; any other count hides it.
                if ((teampackinfo.direct_type != 1 && teampackinfo.count == 1) || teampackinfo.count == 3 || teampackinfo.count == 5 || teampackinfo.count == 10)
                {
                    PlayerPackInCount_Sprite.gameObject.SetActive(true);

                    if (teampackinfo.count == 1)
                        PlayerPackInCount_Sprite.spriteName = "Magic_Item_player_num1";
                    else if (teampackinfo.count == 3)
                        PlayerPackInCount_Sprite.spriteName = "Magic_Item_player_num3";
                    else if (teampackinfo.count == 5)
                        PlayerPackInCount_Sprite.spriteName = "Magic_Item_player_num5";
                    else if (teampackinfo.count == 10)
                        PlayerPackInCount_Sprite.spriteName = "Magic_Item_player_num10";
                }
                else
                {
                    PlayerPackInCount_Sprite.gameObject.SetActive(false);
                }
                Name_Label.text = teampackinfo.name;

                // 빅클럽 / 클럽 팩, 빅클럽 / 클럽 소속 선수 팩
                if (cardPackTitleObj != null)
                {
                    Destroy(cardPackTitleObj);
                    cardPackTitleObj = null;
                }

                // A title is spawned only when both the prefab name and the inventory name are
                // non-empty. It is parented to PlayerPack_Panel at 0.75 scale, 30 units up and 10
                // units toward the camera.
                if (teampackinfo.title_prefab_name.Length > 0 && teampackinfo.name_in_inventory.Length > 0)
                {
                    GameObject cardPackTitle = Resource.Load<GameObject>("Prefabs/Shop/CardPackTitles/" + teampackinfo.title_prefab_name);
                    cardPackTitleObj = Instantiate(cardPackTitle) as GameObject;
                    cardPackTitleObj.transform.parent = PlayerPack_Panel.transform;
                    cardPackTitleObj.transform.localScale = (new Vector3(0.75f, 0.75f, 0.75f));
                    cardPackTitleObj.transform.localRotation = Quaternion.identity;
                    cardPackTitleObj.transform.localPosition = new Vector3(0, 30f, -10);

                    CardPackTitle t = cardPackTitleObj.GetComponent<CardPackTitle>();
                    t.SetTitle(teampackinfo.name_in_inventory);
                }
                //클럽팩-선수카드 임블럼
                if (41 <= packindex && packindex <= 44)
                {
                    Emblem_Sprite.spriteName = "Magic_Item_player_Clubpack_em_A";
                    Emblem_Sprite.gameObject.SetActive(true);
                }
                else if (45 <= packindex && packindex <= 48)
                {
                    Emblem_Sprite.spriteName = "Magic_Item_player_Clubpack_em_B";
                    Emblem_Sprite.gameObject.SetActive(true);
                }
                else if (49 <= packindex && packindex <= 52)
                {
                    Emblem_Sprite.spriteName = "Magic_Item_player_Clubpack_em_C";
                    Emblem_Sprite.gameObject.SetActive(true);
                }
                else if (53 <= packindex && packindex <= 56)
                {
                    Emblem_Sprite.spriteName = "Magic_Item_player_Clubpack_em_D";
                    Emblem_Sprite.gameObject.SetActive(true);
                }
                else
                {
                    Emblem_Sprite.gameObject.SetActive(false);
                }


				//CSV  grade_type(0:grade가 없는 아템/1: grade min만 있는 아이템/2:grade min과 max가 있는 아이템), grade_min, grade_max
				switch(teampackinfo.grade_type)
				{
					case (0):
						ActiveStarIcon(false);
						break;
					case (1):
						UpdateStarIconWithMinMaxGrade(teampackinfo.grade_min);
						break;
					case (2):
						UpdateStarIconWithMinMaxGrade(teampackinfo.grade_min, teampackinfo.grade_max);
						break;
					default:
						ActiveStarIcon(false);
						break;
				}
            }

        }
    }


    /// <summary>
    /// Builds a uniform card. The grade selects the plate, put-on stars, type label colour and buff
    /// background.
    /// </summary>
    private void MakeUniformCard(int uniformIndex, int count, CardBase.UniformType type = CardBase.UniformType.HOME_PLAYER)
    {
		ActiveBackgroundPanel(true);

        ActiveFunction(false);
        ActiveUniform(true);
        ActiveMoney(false);
		ActiveStarIcon(false);
        Shoes_Panel.SetActive(false);
        MagicBox_Panel.SetActive(false);
        PlayerPack_Panel.SetActive(false);
        Mask_Panel.SetActive(false);
		Name_Label.gameObject.SetActive(true);
        
		ShowUniformUsingCount(false);
		ShowItemCardUsingCount(false);

        GameManager.ItemUniformCard uniformInfo = GameManager.Instance.GetItemUniformCard(uniformIndex);
        if (uniformInfo != null)
        {
            // ChangeUniform is given HOME_PLAYER, so the pattern overlay follows the home pattern.
            // The top and bottom colours set below follow the type argument.
            ChangeUniform(uniformInfo, UniformType.HOME_PLAYER);
			
            Object uniformspite = null;
			uniformspite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/" + CardUniformAtlasPath);
			if (uniformspite != null)
			{
                UIAtlas atlas = ((GameObject)uniformspite).GetComponent<UIAtlas>();
				if(atlas != null)
				{
					Background_Sprite.atlas = atlas;
					// The grade indexes the ten-entry table and also drives the put-on stars. Both
					// are set only if the uniform atlas loaded.
					Background_Sprite.spriteName = Background_SpriteName[uniformInfo.grade];
					UpdateStarIconPutOnWithGrade(uniformInfo.grade);
				}
			}
            

            // The variant picks which pair of colour vectors tints the top and bottom sprites.
            Vector3 homeTop = Vector3.zero;
            Vector3 homeBottom = Vector3.zero;
            if (type == CardBase.UniformType.HOME_PLAYER)
            {
                homeTop = uniformInfo.homeTop;
                homeBottom = uniformInfo.homeBottom;
            }
            else if (type == CardBase.UniformType.AWAY_PLAYER)
            {
				homeTop = uniformInfo.awayTop;
				homeBottom = uniformInfo.awayBottom;
            }
            else if (type == CardBase.UniformType.HOME_GOALKEEPER)
            {
				homeTop = uniformInfo.homeKeeperTop;
				homeBottom = uniformInfo.homeKeeperBottom;
            }
            else if (type == CardBase.UniformType.AWAY_GOALKEEPER)
            {
				homeTop = uniformInfo.awayKeeperTop;
				homeBottom = uniformInfo.awayKeeperBottom;
            }
			
            // The vector's x, y and z are used as red, green and blue components, with alpha at 1.
            UniformTop_Sprite.color = new Color(homeTop.x, homeTop.y, homeTop.z);
            UniformBottom_Sprite.color = new Color(homeBottom.x, homeBottom.y, homeBottom.z);
            // An empty name or "0" means no logo. Otherwise the logo sprite is set and resized to
            // its native pixel size.
            if (uniformInfo.logoCardSpriteName == string.Empty || uniformInfo.logoCardSpriteName == "0")
            {
                UniformLogo_Sprite.gameObject.SetActive(false);
            }
            else
            {
                UniformLogo_Sprite.gameObject.SetActive(true);
                UniformLogo_Sprite.spriteName = uniformInfo.logoCardSpriteName;
                UniformLogo_Sprite.MakePixelPerfect();
            }

			if(CardTypeName_Label)
			{
	            CardTypeName_Label.gameObject.SetActive(true);
	            // The type label text comes from localization entry 1513 and is coloured by grade.
	            CardTypeName_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1513);
	            CardTypeName_Label.color = CardTypeName_Label_Color[uniformInfo.grade];
			}

            Name_Label.text = uniformInfo.name;

            Buffback_Sprite.gameObject.SetActive(true);
            Buffback_Sprite.spriteName = Gradeback_SpriteName[uniformInfo.grade];


            // Counts how many of the seven ability fields are positive. For example, shoot 3,
            // speed 2 and all others 0 gives "2".
            int buffcount = 0;

            if (uniformInfo.catchAbility > 0)
                buffcount++;

            if (uniformInfo.defensiveAbility > 0)
                buffcount++;

            if (uniformInfo.dribbleAbility > 0)
                buffcount++;

            if (uniformInfo.passingAbility > 0)
                buffcount++;

            if (uniformInfo.shootAbility > 0)
                buffcount++;

            if (uniformInfo.speedAbility > 0)
                buffcount++;

            if (uniformInfo.staminaAbility > 0)
                buffcount++;

            
            Buff_Label.gameObject.SetActive(true);
            Buff_Label.text = buffcount.ToString();
        }
    }

    /// <summary>
    /// Builds a shoes card. Its structure matches the uniform card, but the atlas is named by the
    /// shoe table and there is no pattern or colour tinting.
    /// </summary>
    private void MakeShoesCard(int code, int count)
    {
		ActiveBackgroundPanel(true);

        ActiveCardInfo(true);
        ActiveUniform(false);
        ActiveFunction(false);
        ActiveMagicBox(false);
        ActiveMoney(false);
		ActiveStarIcon(false);
        PlayerPack_Panel.SetActive(false);
		Mask_Panel.SetActive(false);
        Name_Label.gameObject.SetActive(true);

        Shoes_Panel.SetActive(true);
        CardTypeName_Label.gameObject.SetActive(true);

        // Clears pattern overlays that a previously built uniform card may have left on.
        ChangePattern(-1, Color.white);

        ShowUniformUsingCount(false);
        ShowItemCardUsingCount(false);

        GameManager.ItemShoesCard shoesInfo = GameManager.Instance.GetItemShoesCard(code);
        if (shoesInfo != null)
        {
            Object spite = null;
			spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/" + shoesInfo.atlasName );
			if (spite != null)
			{
                UIAtlas atlas = ((GameObject)spite).GetComponent<UIAtlas>();
				if(atlas != null)
				{
					Background_Sprite.atlas = atlas;
					Background_Sprite.spriteName = Background_SpriteName[shoesInfo.grade];
					// Put-on stars are updated only when the shoe atlas and its UIAtlas loaded.
					UpdateStarIconPutOnWithGrade(shoesInfo.grade);
				}
			}
            
            // Same seven-ability count as the uniform card.
            int buffcount = 0;

            if (shoesInfo.catchAbility > 0)
                buffcount++;

            if (shoesInfo.defensiveAbility > 0)
                buffcount++;

            if (shoesInfo.dribbleAbility > 0)
                buffcount++;

            if (shoesInfo.passingAbility > 0)
                buffcount++;

            if (shoesInfo.shootAbility > 0)
                buffcount++;

            if (shoesInfo.speedAbility > 0)
                buffcount++;

            if (shoesInfo.staminaAbility > 0)
                buffcount++;

            Buffback_Sprite.gameObject.SetActive(true);
            // Unlike the uniform card, the buff background sprite comes from the shoe table's
            // funtionName rather than from the grade table.
            Buffback_Sprite.spriteName = shoesInfo.funtionName;
            Buff_Label.gameObject.SetActive(true);
            Buff_Label.text = buffcount.ToString();
            
            Name_Label.text = shoesInfo.name;

            CardTypeName_Label.gameObject.SetActive(true);
            // Localization entry 1514 gives the type label text; its colour comes from the grade
            // table.
            CardTypeName_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1514);
            CardTypeName_Label.color = CardTypeName_Label_Color[shoesInfo.grade];

            Shoes_Sprite.spriteName = shoesInfo.shoesName;
            Shoes_Sprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Builds a mask card. Everything is first switched off, then only the background, card info
    /// and mask panel are turned back on.
    /// </summary>
    private void MakeMaskCard(int itemIndex, int count)
    {
        ActiveMoney(false);
		ActiveBackgroundPanel(false);
		ActiveCardInfo(false);
        ActiveUniform(false);
        ActiveMagicBox(false);
        ActiveFunction(false);
        ActivePutOnStarIcon(false);
        ActiveStarIcon(false);
        PlayerPack_Panel.SetActive(false);
        Shoes_Panel.SetActive(false);
        MagicBox_Panel.SetActive(false);
        CardTypeName_Label.gameObject.SetActive(false);
        Buff_Panel.SetActive(false);
        UniformUsingCount_Panel.SetActive(false);
        ShowItemCardUsingCount(false);
        ChangePattern(-1, Color.white);
		
		ActiveBackgroundPanel(true);
		ActiveCardInfo(true);
        Mask_Panel.SetActive(true);
		
		// Scans the mask map for the entry whose key equals the item code and stops at the first
		// match. If none matches, the panels are shown with their previous sprites and text.
		foreach (KeyValuePair<int, object> item in GameManager.Instance.itemMaskCardMap)
        {
            GameManager.ItemMaskCard maskcard = item.Value as GameManager.ItemMaskCard;
            if(item.Key == itemIndex)
            {
                // The face atlas path comes from GameManager for the mask's face name; the sprite
                // itself is named by cardName.
                Object spite = Resource.Load<GameObject>(GameManager.Instance.GetFaceSpritePath(maskcard.myFaceName));
				if (spite != null)
				{
                    UIAtlas atlas = ((GameObject)spite).GetComponent<UIAtlas>();
					
					if(atlas != null)
					{
						MaskFace_Sprite.atlas = atlas;
                        MaskFace_Sprite.spriteName = maskcard.cardName;
                        MaskFace_Sprite.MakePixelPerfect();
						// MakePixelPerfect resets the sprite to its native size, then the face is
						// shrunk to 70% in x and y.
						MaskFace_Sprite.transform.localScale = new Vector3(MaskFace_Sprite.transform.localScale.x * 0.7f, MaskFace_Sprite.transform.localScale.y * 0.7f, 1f);
					}
				}
				else
                {
                    // The face is hidden if its atlas fails to load. Nothing here reactivates it;
                    // a later successful load in this method only changes its sprite.
                    MaskFace_Sprite.gameObject.SetActive(false);
                }

                // The mask plate always uses Item_plate from the Card_Item atlas.
                Object spite2 = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/Card_Item");
				if (spite2 != null)
				{
                    UIAtlas atlas = ((GameObject)spite2).GetComponent<UIAtlas>();
					if(atlas != null)
					{
						Background_Sprite.atlas = atlas;
						Background_Sprite.spriteName = "Item_plate";
					}
				}
				
                Name_Label.text = maskcard.name;
                // The level label prints count exactly as passed, with no special handling for -1
                // or 0.
                MaskLv_Label.text = count.ToString();
					
                break;
            }
        }
    }

	
    /// <summary>
    /// Builds a function item card. The counter follows the same owned/-1/0 rules as pack cards,
    /// and a single star group shows the item's grade.
    /// </summary>
    private void MakeFunctionCard(int itemIndex, int count)
    {
        ActiveBackgroundPanel(true);
        ActiveCardInfo(true);
        ActiveMoney(false);
		ActivePutOnStarIcon(false);

        Buff_Panel.SetActive(false);
		Mask_Panel.SetActive(false);
		CardTypeName_Label.gameObject.SetActive(false);
        Shoes_Panel.SetActive(false);
        MagicBox_Panel.SetActive(false);
        ActiveUniform(false);
        ActiveFunction(true);
        ActiveMagicBox(false);
        PlayerPack_Panel.SetActive(false);
		Name_Label.gameObject.SetActive(true);
	
        ShowUniformUsingCount(false);
        ShowItemCardUsingCount(false);

		// Counter lookup works like the pack version: the first matching owned item wins and the
		// loop stops there.
		bool bFound = false;
        for (int i = 0; i < GameManager.Instance.myAllItemCardList.Count; i++)
        {
            GameManager.ItemCardInfo info = (GameManager.ItemCardInfo)GameManager.Instance.myAllItemCardList[i];
			if (info.itemCard.GetItemCode() == itemIndex)
            {
                ShowItemCardUsingCount(true);
                ItemCardUsingCountBackground_Sprite.spriteName = "Store_Item_num";
                ItemCardUsingCount_Label.color = ItemCardUsingCount_Color[0];
				if(count == -1)
				{
					ItemCardUsingCount_Label.text = info.remainCount.ToString();
				}
                else if (count == 0)
                {
                    ShowItemCardUsingCount(false);
                }
				else
				{
					ItemCardUsingCount_Label.text = count.ToString();
				}

                // The StoreItem03 atlas is assigned after the sprite name. Both end up set before
                // the card is drawn.
                Object spite = null;
				spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/StoreItem/StoreItem03");
				if (spite != null)
				{
                    ItemCardUsingCountBackground_Sprite.atlas = ((GameObject)spite).GetComponent<UIAtlas>();
				}
                bFound = true;
                break;
            }
        }

		// Not owned: -1 and 0 hide the counter; a positive count is shown on the ordinary counter
		// background.
		if (bFound == false)
        {
			if(count == -1 || count == 0)
			{
                ShowItemCardUsingCount(false);
			}
			else
			{
                ShowItemCardUsingCount(true);
                ItemCardUsingCountBackground_Sprite.spriteName = "Store_Item_num";
				ItemCardUsingCount_Label.text = count.ToString();
                ItemCardUsingCount_Label.color = ItemCardUsingCount_Color[0];
			}
        }

        GameManager.ItemFunctionCard functioncardinfo = GameManager.Instance.GetItemFunctionCard(itemIndex);
        if (functioncardinfo != null)
        {
            Object spite = null;
			// The atlas path is built from two table columns: DynamicLoad/atlas_path/atlas_name.
			spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/" + functioncardinfo.atlas_path + "/" + functioncardinfo.atlas_name);
			if (spite != null)
			{
                UIAtlas atlas = ((GameObject)spite).GetComponent<UIAtlas>();
				if(atlas != null)
				{
					Background_Sprite.atlas = atlas;
					UseItem_Sprite.atlas = atlas;
				}
			}

			Background_Sprite.spriteName = functioncardinfo.plate_name;
			UseItem_Sprite.spriteName = functioncardinfo.item_image_name;
			UseItem_Sprite.MakePixelPerfect();
            Name_Label.text = functioncardinfo.name;		
			
			// A grade of 100 hides the stars. Any other grade is shown as a min-only star group.
			if(functioncardinfo.grade == 100)
			{
				ActiveStarIcon(false);
			}
			else
			{
                ActiveStarIcon(true);
                UpdateStarIconWithMinMaxGrade(functioncardinfo.grade);
			}
        }
    }

    /// <summary>
    /// Shows the back face of a magic box card: only the background stays visible, with the
    /// MagicBox_Item_back sprite.
    /// </summary>
    public void MakeMagicBoxItemBack()
    {
        ActiveBackgroundPanel(true);
        ActiveCardInfo(false);
        ActiveMoney(false);
        ActiveUniform(false);
        PlayerPack_Panel.SetActive(false);
		ActivePutOnStarIcon(false);
		ActiveStarIcon(false);
        ActiveFunction(false);
        ActiveMagicBox(true);
        Shoes_Panel.SetActive(false);
        MagicBox_Panel.SetActive(false);
		Mask_Panel.SetActive(false);
        CardTypeName_Label.gameObject.SetActive(false);
        Buff_Panel.SetActive(false);
        ShowUniformUsingCount(false);
        ShowItemCardUsingCount(false);
        Name_Label.gameObject.SetActive(false);

        string atlasName = "MagicItem02";

        // Skips Resource.Load when the background already uses an atlas with this name. If the
        // load fails, the sprite name is still set on whatever atlas is there.
        if (Background_Sprite.atlas == null || Background_Sprite.atlas.name != atlasName)
        {
            Object spite = null;
			spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/" + atlasName);
			if (spite != null)
			{
                UIAtlas atlas = ((GameObject)spite).GetComponent<UIAtlas>();
				if(atlas != null)
				{
					Background_Sprite.atlas = atlas;
				}
			}
        }
        Background_Sprite.spriteName = "MagicBox_Item_back";
    }

    /// <summary>
    /// Back face for royal boxes. The atlas comes from the StoreItem folder rather than
    /// DynamicTeamManager.
    /// </summary>
    public void MakeRoyalBoxItemBack()
    {
        ActiveBackgroundPanel(true);
        ActiveCardInfo(false);
        ActiveUniform(false);
        ActiveMoney(false);
        PlayerPack_Panel.SetActive(false);
		ActivePutOnStarIcon(false);
		ActiveStarIcon(false);
        ActiveFunction(false);
        ActiveMagicBox(true);
        Shoes_Panel.SetActive(false);
        MagicBox_Panel.SetActive(false);
		Mask_Panel.SetActive(false);
        CardTypeName_Label.gameObject.SetActive(false);
        Buff_Panel.SetActive(false);
        ShowUniformUsingCount(false);
        ShowItemCardUsingCount(false);
        Name_Label.gameObject.SetActive(false);

        string atlasName = "RoyalItem";

        // Same reload guard as the magic box back, checked against RoyalItem.
        if (Background_Sprite.atlas == null || Background_Sprite.atlas.name != atlasName)
        {
            Object spite = null;
			spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/StoreItem/" + atlasName);
			if (spite != null)
			{
                UIAtlas atlas = ((GameObject)spite).GetComponent<UIAtlas>();
				if(atlas != null)
				{
					Background_Sprite.atlas = atlas;
				}
			}
        }
        Background_Sprite.spriteName = "Royal_Item_plate_back";
    }

    /// <summary>
    /// Back face for reward cards. It shares the MagicItem02 atlas with the magic box back but uses
    /// a different sprite.
    /// </summary>
    public void MakeRewardItemBack()
    {
        ActiveBackgroundPanel(true);
        ActiveCardInfo(false);
        ActiveMoney(false);

		ActivePutOnStarIcon(false);
		ActiveStarIcon(false);
		
        ActiveUniform(false);
        PlayerPack_Panel.SetActive(false);
        ActiveFunction(false);
        ActiveMagicBox(false);
        Shoes_Panel.SetActive(false);
        MagicBox_Panel.SetActive(false);
		Mask_Panel.SetActive(false);
        CardTypeName_Label.gameObject.SetActive(false);
        Buff_Panel.SetActive(false);
        ShowUniformUsingCount(false);
        ShowItemCardUsingCount(false);
        Name_Label.gameObject.SetActive(false);

        string atlasName = "MagicItem02";

        if (Background_Sprite.atlas == null || Background_Sprite.atlas.name != atlasName)
        {
            Object spite = null;
			spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/" + atlasName);
			if (spite != null)
			{
                UIAtlas atlas = ((GameObject)spite).GetComponent<UIAtlas>();
				if(atlas != null)
				{
					Background_Sprite.atlas = atlas;
				}
			}
        }
        Background_Sprite.spriteName = "Player_Grade_ItemCard";
    }

	/// <summary>
	/// Builds a mask material card. If the code has no table entry, nothing is changed, not even
	/// panel visibility.
	/// </summary>
	private void MakeMaskMaterialCard(int itemIndex)
	{
        GameManager.ItemMaskMaterial materialInfo = GameManager.Instance.GetMaskMaterial(itemIndex);
        if (materialInfo != null)
        {
            ActiveBackgroundPanel(true);
            ActiveCardInfo(true);
            ActivePutOnStarIcon(false);
            ActiveStarIcon(false);
            ActiveMoney(false);
            CardTypeName_Label.gameObject.SetActive(false);
            Buff_Panel.SetActive(false);
            Shoes_Panel.SetActive(false);
            MagicBox_Panel.SetActive(false);
            ActiveUniform(false);
            // Material cards reuse the function-item panel to show their image.
            ActiveFunction(true);
            ActiveMagicBox(false);
            PlayerPack_Panel.SetActive(false);
			Mask_Panel.SetActive(false);
			Name_Label.gameObject.SetActive(true);


            Object spite = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicETC/" + materialInfo.atlas_name);
			if (spite != null)
			{
                UIAtlas atlas = ((GameObject)spite).GetComponent<UIAtlas>();
				if(atlas != null)
				{
					UseItem_Sprite.atlas = atlas;
				}
			}
			
            UseItem_Sprite.spriteName = materialInfo.item_image_name;
			
			UseItem_Sprite.MakePixelPerfect();

            
            // The plate always comes from MagicItem02, whichever atlas the material image uses.
            Object spite2 = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/MagicItem02");
			if (spite2 != null)
			{
                UIAtlas atlas = ((GameObject)spite2).GetComponent<UIAtlas>();
				if(atlas != null)
				{
					Background_Sprite.atlas = atlas;
				}
			}
			
            Background_Sprite.spriteName = "Store_Item_plate";
            Name_Label.text = materialInfo.name;
        }
	}
	
    /// <summary>
    /// Builds a ball item card from the gold table. The counter shows the owned remaining count.
    /// </summary>
    private void MakeBallItemCard(int itemIndex)
    {
        ActiveBackgroundPanel(true);
        ActiveCardInfo(false);
        ActiveUniform(false);
        ActiveMagicBox(false);
        ActiveMoney(false);
        PlayerPack_Panel.SetActive(false);
        Shoes_Panel.SetActive(false);
        MagicBox_Panel.SetActive(false);
        CardTypeName_Label.gameObject.SetActive(false);
        Buff_Panel.SetActive(false);
        ShowUniformUsingCount(false);
        Mask_Panel.SetActive(false);
        // The counter panel is switched on before the owned list is searched. The loop below
        // writes its text only when a matching owned item is found.
        ShowItemCardUsingCount(true);
        Name_Label.gameObject.SetActive(true);

        ActiveFunction(true);
        GameManager.GoldTable goldInfo = GameManager.Instance.GetGoldTable(itemIndex);
        Object obj = null;
        if (goldInfo != null)
        {
			obj = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicETC/" + goldInfo.atlas_name);
			if (obj != null)
			{
				UIAtlas atlas = ((GameObject)obj).GetComponent<UIAtlas>();
				if(atlas != null)
				{
					UseItem_Sprite.atlas = atlas;
				}
			}
			UseItem_Sprite.spriteName = goldInfo.item_image_name;
			UseItem_Sprite.MakePixelPerfect();
            Name_Label.text = goldInfo.name;	
        }


		// The plate comes from MagicItem01, and its sprite name is set only when that atlas loads.
		obj = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/MagicItem01");
		if (obj != null)
		{
			UIAtlas atlas = ((GameObject)obj).GetComponent<UIAtlas>();
			if(atlas != null)
			{
				Background_Sprite.atlas = atlas;
                Background_Sprite.spriteName = "Store_Item_plate";
			}
		}
	

        for (int i = 0; i < GameManager.Instance.myAllItemCardList.Count; i++)
        {
            GameManager.ItemCardInfo info = (GameManager.ItemCardInfo)GameManager.Instance.myAllItemCardList[i];
            if (info.itemCard.GetItemCode() == itemIndex)
            {
                ItemCardUsingCount_Label.text = info.remainCount.ToString();

                // Counts of three or more characters are drawn narrower. For example, "120" gets
                // scale (22, 30, 1), while "45" keeps (30, 30, 1).
                if (ItemCardUsingCount_Label.text.Length >= 3)
                    ItemCardUsingCount_Label.transform.localScale = new Vector3(22, 30, 1);
                else
                    ItemCardUsingCount_Label.transform.localScale = new Vector3(30, 30, 1);

                break;
            }
        }
    }


//- ActiveFunction

    private void ActiveBackgroundPanel(bool bActive)
    {
        if (Background_Panel != null)
        {
            Background_Panel.SetActive(bActive);
        }
    }

    private void ActiveUniform(bool bActive)
    {
        if (Uniform_Panel != null)
        {
            Uniform_Panel.SetActive(bActive);
        }
    }

    /// <summary>
    /// UseItem_Panel holds the function, material and ball images.
    /// </summary>
    private void ActiveFunction(bool bActive)
    {
        if (UseItem_Panel != null)
        {
            UseItem_Panel.SetActive(bActive);
        }
    }

    private void ActiveMagicBox(bool bActive)
    {
    }

    private void ActiveCardInfo(bool bActive)
    {
    }

    /// <summary>
    /// Money_Panel is shown only by the two money makers; every other maker passes false.
    /// </summary>
    private void ActiveMoney(bool bActive)
    {
        if (Money_Panel != null)
        {
            Money_Panel.SetActive(bActive);
        }
    }


    /// <summary>
    /// Chooses the pattern colour and overlay index for one uniform variant and applies them
    /// through ChangePattern. The top and bottom colours computed here are not applied to any
    /// sprite in this method.
    /// </summary>
    public void ChangeUniform(GameManager.ItemUniformCard uniformCardTable, UniformType uniformType)
    {
        Color homecolor = Color.white;
        Color shirtscolor = Color.white;
        Color patterncolor = Color.white;
        int nPattern = -1;

        if (uniformType == UniformType.HOME_PLAYER)
        {
            homecolor = new Color(uniformCardTable.homeTop.x, uniformCardTable.homeTop.y, uniformCardTable.homeTop.z, 1.0f);
            shirtscolor = new Color(uniformCardTable.homeBottom.x, uniformCardTable.homeBottom.y, uniformCardTable.homeBottom.z, 1.0f);
            patterncolor = new Color(uniformCardTable.patternHomeTop.x, uniformCardTable.patternHomeTop.y, uniformCardTable.patternHomeTop.z, 1.0f);

            // Table pattern 1 means no overlay (-1); 2 to 5 map to overlays 0 to 3. For example,
            // pattern 4 shows overlay 2. Any other value leaves -1.
            switch (uniformCardTable.homePattern)
            {
                case 1: nPattern = -1; break;
                case 2: nPattern = 0; break;
                case 3: nPattern = 1; break;
                case 4: nPattern = 2; break;
                case 5: nPattern = 3; break;
            }
        }
        else if (uniformType == UniformType.HOME_GOALKEEPER)
        {
            homecolor = new Color(uniformCardTable.homeKeeperTop.x, uniformCardTable.homeKeeperTop.y, uniformCardTable.homeKeeperTop.z, 1.0f);
            shirtscolor = new Color(uniformCardTable.homeKeeperBottom.x, uniformCardTable.homeKeeperBottom.y, uniformCardTable.homeKeeperBottom.z, 1.0f);
            patterncolor = new Color(uniformCardTable.patternHomeKeeperTop.x, uniformCardTable.patternHomeKeeperTop.y, uniformCardTable.patternHomeKeeperTop.z, 1.0f);

            switch (uniformCardTable.homeKeeperPattern)
            {
                case 1: nPattern = -1; break;
                case 2: nPattern = 0; break;
                case 3: nPattern = 1; break;
                case 4: nPattern = 2; break;
                case 5: nPattern = 3; break;
            }
        }
        else if (uniformType == UniformType.AWAY_PLAYER)
        {
            homecolor = new Color(uniformCardTable.awayTop.x, uniformCardTable.awayTop.y, uniformCardTable.awayTop.z, 1.0f);
            shirtscolor = new Color(uniformCardTable.awayBottom.x, uniformCardTable.awayBottom.y, uniformCardTable.awayBottom.z, 1.0f);
            patterncolor = new Color(uniformCardTable.patternAwayTop.x, uniformCardTable.patternAwayTop.y, uniformCardTable.patternAwayTop.z, 1.0f);

            switch (uniformCardTable.awayPattern)
            {
                case 1: nPattern = -1; break;
                case 2: nPattern = 0; break;
                case 3: nPattern = 1; break;
                case 4: nPattern = 2; break;
                case 5: nPattern = 3; break;
            }
        }
        else if (uniformType == UniformType.AWAY_GOALKEEPER)
        {
            homecolor = new Color(uniformCardTable.awayKeeperTop.x, uniformCardTable.awayKeeperTop.y, uniformCardTable.awayKeeperTop.z, 1.0f);
            shirtscolor = new Color(uniformCardTable.awayKeeperBottom.x, uniformCardTable.awayKeeperBottom.y, uniformCardTable.awayKeeperBottom.z, 1.0f);
            patterncolor = new Color(uniformCardTable.patternAwayKeeperTop.x, uniformCardTable.patternAwayKeeperTop.y, uniformCardTable.patternAwayKeeperTop.z, 1.0f);

            switch (uniformCardTable.awayKeeperPattern)
            {
                case 1: nPattern = -1; break;
                case 2: nPattern = 0; break;
                case 3: nPattern = 1; break;
                case 4: nPattern = 2; break;
                case 5: nPattern = 3; break;
            }
        }

        ChangePattern(nPattern, patterncolor);
    }

    /// <summary>
    /// An in-range index shows only that overlay, tinted with color, and hides the rest. Any
    /// out-of-range index, including -1, hides all of them.
    /// </summary>
    public void ChangePattern(int patternIndex, Color color)
    {
        if (patternIndex >= 0 && patternIndex < uniformPatternSprite.Length)
        {
            for (int i = 0; i < uniformPatternSprite.Length; i++)
            {
                if (i == patternIndex)
                {
                    uniformPatternSprite[i].gameObject.SetActive(true);
                    uniformPatternSprite[i].color = color;
                }
                else
                {
                    uniformPatternSprite[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < uniformPatternSprite.Length; i++)
            {
                uniformPatternSprite[i].gameObject.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Builds a currency card for gold, cash, ball points and multi tickets. Only the money panel
	/// stays visible, with an icon from the StoreItem folder and a count label.
	/// </summary>
	public void MakeMoneyCard(int itemIndex, int itemCount)
	{
		ActiveBackgroundPanel(false);
		ActiveCardInfo(false);
		ActiveUniform(false);
		ActiveMagicBox(false);
        ActiveFunction(false);
        ActiveStarIcon(false);
		ActivePutOnStarIcon(false);
        PlayerPack_Panel.SetActive(false);
		Shoes_Panel.SetActive(false);
		MagicBox_Panel.SetActive(false);
		CardTypeName_Label.gameObject.SetActive(false);
		Buff_Panel.SetActive(false);
		UniformUsingCount_Panel.SetActive(false);
		ShowItemCardUsingCount(false);
		Name_Label.gameObject.SetActive(false);
		Mask_Panel.SetActive(false);

		ActiveMoney(true);
		GameManager.GoldTable goldInfo = GameManager.Instance.GetGoldTable(itemIndex);
		Object obj = null;
		if(goldInfo != null)
		{
			obj = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/StoreItem/" + goldInfo.atlas_name);
			if (obj != null)
			{
				UIAtlas atlas = ((GameObject)obj).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    Money_Bg_Sprite.atlas = atlas;
                }
			}
            Money_Bg_Sprite.spriteName = goldInfo.item_image_name;  
            Money_Bg_Sprite.MakePixelPerfect();
		}
		
		// Negative counts show as 0. For example, the default -1 from MakeCard(int) becomes "0".
		itemCount = Mathf.Max(itemCount, 0);
		
		// Every code except 500001 formats the count through localization entry 44; code 500001
		// prints the bare number.
		if(itemIndex != 500001)
		{
            Money_Count_Label.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(44), itemCount);
		}
		else
		{
            Money_Count_Label.text = string.Format("{0}", itemCount);
		}
	}
	
	/// <summary>
	/// Shows put-on stars for a grade from 0 to 9. It needs obj_PutOnStarList to have at least
	/// grade+2 entries, so grade 9 reads index 10.
	/// </summary>
	private void UpdateStarIconPutOnWithGrade(int grade)
	{
	    ActivePutOnStarIcon(true);
		
        // Grades above 3 use one prebuilt entry at grade+1. For example, grade 5 activates entry 6
        // and hides the previously active entry if it differs.
        if (grade > 3)
        {
            if (obj_CurPutOnStar != null && obj_CurPutOnStar != obj_PutOnStarList[grade+1] )
            {
                obj_CurPutOnStar.SetActive(false);
            }

            obj_PutOnStarList[grade+1].SetActive(true);
            obj_CurPutOnStar = obj_PutOnStarList[grade+1];
        }
        else
        {
            if (obj_CurPutOnStar != null && obj_CurPutOnStar != obj_PutOnStarList[0])
            {
                obj_CurPutOnStar.SetActive(false);
            }

            obj_PutOnStarList[0].SetActive(true);

            // Grades 0 to 3 show entry 0 with grade+1 of its four stars. For example, grade 2
            // turns on entries 1 to 3 and turns off entry 4. Negative grades show one star.
            if (grade == 3)
            {
                obj_PutOnStarList[1].SetActive(true);
                obj_PutOnStarList[2].SetActive(true);
                obj_PutOnStarList[3].SetActive(true);
                obj_PutOnStarList[4].SetActive(true);
            }
            else if (grade == 2)
            {
                obj_PutOnStarList[1].SetActive(true);
                obj_PutOnStarList[2].SetActive(true);
                obj_PutOnStarList[3].SetActive(true);
                obj_PutOnStarList[4].SetActive(false);
            }
            else if (grade == 1)
            {
                obj_PutOnStarList[1].SetActive(true);
                obj_PutOnStarList[2].SetActive(true);
                obj_PutOnStarList[3].SetActive(false);
                obj_PutOnStarList[4].SetActive(false);
            }
            else
            {
                obj_PutOnStarList[1].SetActive(true);
                obj_PutOnStarList[2].SetActive(false);
                obj_PutOnStarList[3].SetActive(false);
                obj_PutOnStarList[4].SetActive(false);
            }

            obj_CurPutOnStar = obj_PutOnStarList[0];
        }

	}
	
	
	private void ActivePutOnStarIcon(bool show)
	{
        if (obj_parentPutOnStarIcon != null)
        {
            obj_parentPutOnStarIcon.SetActive(show);
        }
	}
	
	
	
	/// <summary>
	/// Shows the min-grade star group and, when MaxGrade is 0 or more, the max-grade group as well.
	/// The default -1 hides the max group.
	/// </summary>
	private void UpdateStarIconWithMinMaxGrade(int grade, int MaxGrade = -1)
	{
        ActiveStarIcon(true);
		
		
		
		
        obj_parentStarIcon_Low.SetActive(true);
		//grade
       	if(grade-1 < 5)
		{
            if (obj_CurGradeStarList != obj_GradeStarList[0])
            {
				if(obj_CurGradeStarList)
				{
                    obj_CurGradeStarList.SetActive(false);
				}
            }
            obj_CurGradeStarList = obj_GradeStarList[0];	
		}
		else if(grade-1 < 9)
		{
			if (obj_CurGradeStarList != obj_GradeStarList[1])
            {
                if (obj_CurGradeStarList)
                {
                    obj_CurGradeStarList.SetActive(false);
                }
                obj_CurGradeStarList = obj_GradeStarList[1];
            }
		}
		else
		{
			if(obj_CurMaxGradeStarList != obj_GradeStarList[2])
			{
                if (obj_CurGradeStarList)
                {
                    obj_CurGradeStarList.SetActive(false);
                }
                obj_CurGradeStarList = obj_GradeStarList[2];
			}
		}
		
		// Whichever variant was chosen is activated, and the number label shows the raw grade.
		obj_CurGradeStarList.SetActive(true);
		lb_grade.text = grade.ToString();
		
		//MaxGrade
		if(MaxGrade < 0)
		{	
			obj_parentStarIcon_High.gameObject.SetActive(false);
		}
		else
		{
			obj_parentStarIcon_High.gameObject.SetActive(true);
			
	       	// The max grade uses the same three buckets as the min grade, kept in its own list and
	       	// with its own current-variant field.
	       	if(MaxGrade-1 < 5)
			{
				if(obj_CurMaxGradeStarList != obj_MaxGradeStarList[0])
				{
					if (obj_CurMaxGradeStarList)
	                {
	                    obj_CurMaxGradeStarList.SetActive(false);
	                }
	                obj_CurMaxGradeStarList = obj_MaxGradeStarList[0];
				}
				
			}
			else if(MaxGrade-1 < 9)
			{
				if(obj_CurMaxGradeStarList != obj_MaxGradeStarList[1])
				{
					if (obj_CurMaxGradeStarList)
	                {
	                    obj_CurMaxGradeStarList.SetActive(false);
	                }
	                obj_CurMaxGradeStarList = obj_MaxGradeStarList[1];
				}
			}
			else
			{	
				if(obj_CurMaxGradeStarList != obj_MaxGradeStarList[2])
				{
					if (obj_CurMaxGradeStarList)
	                {
	                    obj_CurMaxGradeStarList.SetActive(false);
	                }
	                obj_CurMaxGradeStarList = obj_MaxGradeStarList[2];
				}
			}

            obj_CurMaxGradeStarList.SetActive(true);
            lb_maxGrade.text = MaxGrade.ToString();
		}
		
	}
	
	
	/// <summary>
	/// Null-guarded toggle for the parent of both min/max star groups.
	/// </summary>
	private void ActiveStarIcon(bool show)
	{
        if (obj_parentStarIcon != null)
        {
            obj_parentStarIcon.SetActive(show);
        }
	}
	

	
	/// <summary>
	/// Social point version of the money card. It loads the icon atlas from the DynamicETC folder
	/// and always prints the clamped count with no localized format.
	/// </summary>
	public void MakeMoneyCard_forSocialPoint(int itemIndex, int itemCount)
	{
		ActiveBackgroundPanel(false);
		ActiveCardInfo(false);
		ActiveUniform(false);
		ActiveMagicBox(false);
        ActiveFunction(false);
        ActivePutOnStarIcon(false);
        ActiveStarIcon(false);
        PlayerPack_Panel.SetActive(false);
		Shoes_Panel.SetActive(false);
		MagicBox_Panel.SetActive(false);
		CardTypeName_Label.gameObject.SetActive(false);
		Buff_Panel.SetActive(false);
		UniformUsingCount_Panel.SetActive(false);
		ShowItemCardUsingCount(false);
		Name_Label.gameObject.SetActive(false);
		Mask_Panel.SetActive(false);
	
		ActiveMoney(true);
		GameManager.GoldTable goldInfo = GameManager.Instance.GetGoldTable(itemIndex);
		Object obj = null;
		if(goldInfo != null)
		{
			obj = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicETC/" + goldInfo.atlas_name);
			if (obj != null)
			{
				UIAtlas atlas = ((GameObject)obj).GetComponent<UIAtlas>();
                if (atlas != null)
                {
                    Money_Bg_Sprite.atlas = atlas;
                }
			}
            Money_Bg_Sprite.spriteName = goldInfo.item_image_name;  
            Money_Bg_Sprite.MakePixelPerfect();
		}
		
		itemCount = Mathf.Max(itemCount, 0);
		Money_Count_Label.text = string.Format("{0}", itemCount);
	}
	
}
