/*
 * Fills one row of a set-deck list from a table index and a SetDeckManager.SetDeckData entry. Make
 * reads the matching set-deck or multi-set-deck table through GameManager, then sets the ribbon
 * sprites, type and name labels, the collected/required counter, the red dot and red outline, the
 * leader's face, uniform and medal when the deck needs a manager, and a national or club emblem.
 * It ends by applying the collapsed colour scheme through IsDetailInfo(false). OpenDetailInfo and
 * CloseDetailInfo only change the bOpenDetail flag; the colours change only when IsDetailInfo is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetDeckBase : MonoBehaviour
{

    public UILabel CollectCounter_Label;
    public UILabel MaxCollectCounter_Label;
    public UILabel SetName_Label;
    public UILabel Manager_Label;

    /// <summary>
    /// Index 0 is switched on only for multi-set decks and index 1 for every other type; Make
    /// resets both on each call.
    /// </summary>
    public GameObject[] obj_SetDckmark;

    /// <summary>
    /// Three ribbon sprites: indices 0 and 1 are the front pieces, index 2 is the back piece, whose
    /// alpha the premium type lowers.
    /// </summary>
    public UISprite[] SetDeckMark_Sprite;
    public UISprite Background_Sprite; //리스트.
    public UISprite Background_Sprite1;
    public UISprite Background_Sprite2;
    public UISprite Background_SpriteManager;

    public UILabel SetDeckType_Label;
    public UILabel Type_Label;

    public UISprite NationalFlag_Sprite;

    public UIPanel NewSprite_Panel;
    public UISprite New_Sprite;

    public UIPanel Medal_Panel;
    public UISprite Medal_Sprite;


    public Color premiumColor = new Color(255, 255, 255, 100);

    public GameObject PassibleImage;
    public GameObject PassibleSelectImage;

    public GameObject ManagerFace_Panel;
    public UILabel ManagerName_Label;
    public UISprite ManagerFace_Sprite;
    public UISprite ManagerUniform_Sprite;
    public UISprite ManagerFaceBack_Sprite;

    public GameObject ManagerSetDeck_Panel;

    public UIPanel IncludedMultiDeckSlotNumber_Panel;
    public UILabel[] SlotNumber_Label;


    /// <summary>
    /// Toggled by OpenDetailInfo and cleared by CloseDetailInfo; IsDetailInfo takes its own
    /// parameter of the same name and does not read this field.
    /// </summary>
    public bool bOpenDetail;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Fetches one table row based on data.DeckType, then styles the row. If that row is missing it
    /// returns before touching any widget. If DeckType matches neither branch, the locals keep
    /// their defaults (type 0, count 0, empty names) and neither panel is toggled.
    /// </summary>
    public void Make(int tableIndex, SetDeckManager.SetDeckData data)
    {
        int type = 0;
        int count = 0;
        int code = 0;
        string TypeName = string.Empty;
        string SetName = string.Empty;

        if (data.DeckType == global::SetDeckManager.SetDeckData.TYPE_PLAYER_NATIONAL
            || data.DeckType == global::SetDeckManager.SetDeckData.TYPE_PLAYER_CLUB
            || data.DeckType == global::SetDeckManager.SetDeckData.TYPE_UPGRADE_OBTAIN
            || data.DeckType == global::SetDeckManager.SetDeckData.TYPE_UPGRADE_PREMIUM)
        {
            // For these four deck types, the ribbon and emblem branches below key on
            // table.set_type rather than data.DeckType, so the table row decides how the entry
            // looks.
            GameManager.SetDeckTable table = GameManager.Instance.GetSetDeckTableData(tableIndex);
            if (table != null)
            {
                type = table.set_type;
                TypeName = table.name;
                count = table.set_count;
                SetName = table.set_name;
                code = table.set_code;
            }
            else
            {
                return;
            }

            ManagerSetDeck_Panel.SetActive(true);
            IncludedMultiDeckSlotNumber_Panel.gameObject.SetActive(false);
        }
        else if (data.DeckType == global::SetDeckManager.SetDeckData.TYPE_MULTI_SET_DECK)
        {
            GameManager.MultiSetDeckTable table = GameManager.Instance.GetMultiSetDeckTableData(tableIndex);
            if (table != null)
            {
                // Later branches compare type, not data.DeckType, so this literal decides which of
                // them run for a multi-set deck.
                type = 5; // type的 多组牌5;
                if (table.deck_type == 1)
                    TypeName = GameManager.Instance.GetLocalizationSystemTxt(1201);
                else if (table.deck_type == 2)
                    TypeName = GameManager.Instance.GetLocalizationSystemTxt(1202);
                else if (table.deck_type == 3)
                    TypeName = GameManager.Instance.GetLocalizationSystemTxt(1201) + "&" + GameManager.Instance.GetLocalizationSystemTxt(1202);

                count = table.deck_count;
                SetName = table.name;
                code = table.index;
            }
            else
            {
                return;
            }

            ManagerSetDeck_Panel.SetActive(false);
        }


        // Defaults are written before the type branches so that a reused row does not keep the
        // previous deck's ribbon, labels or the lowered back-ribbon alpha.
        SetDeckMark_Sprite[0].spriteName = "TeamManager_TeamDeck_img_list_ribbon_basic_001"; // 카드 수량 보여주는 표시 UI
        SetDeckMark_Sprite[1].spriteName = "TeamManager_TeamDeck_img_list_ribbon_basic_002";
        SetDeckMark_Sprite[2].spriteName = "TeamManager_TeamDeck_img_list_ribbon_back_001";
        SetDeckMark_Sprite[2].alpha = 1;
        SetDeckType_Label.text = string.Empty; //실시간 갯수 체크 Type 인덱스 타입 별 SetType UI
        Type_Label.text = string.Empty;   //모드 별 UI.

        obj_SetDckmark[0].SetActive(false); // 팀, 국가 구분 UI.off
        obj_SetDckmark[1].SetActive(true); // 버전 UI On
        if (type == global::SetDeckManager.SetDeckData.TYPE_PLAYER_NATIONAL)		// Type_Label UI (모드 종류)
        {
            SetDeckMark_Sprite[0].spriteName = "TeamManager_TeamDeck_img_list_ribbon_nation_001";
            SetDeckMark_Sprite[1].spriteName = "TeamManager_TeamDeck_img_list_ribbon_nation_002";
            Type_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1201);
        }
        else if (type == global::SetDeckManager.SetDeckData.TYPE_PLAYER_CLUB)
        {
            SetDeckMark_Sprite[0].spriteName = "TeamManager_TeamDeck_img_list_ribbon_club_001";
            SetDeckMark_Sprite[1].spriteName = "TeamManager_TeamDeck_img_list_ribbon_club_002";
            Type_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1202);
        }
        else if (type == global::SetDeckManager.SetDeckData.TYPE_UPGRADE_OBTAIN)
        {
            SetDeckMark_Sprite[0].spriteName = "TeamManager_TeamDeck_img_list_ribbon_basic_001";
            SetDeckMark_Sprite[1].spriteName = "TeamManager_TeamDeck_img_list_ribbon_basic_002";
            Type_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1558);
        }
        else if (type == global::SetDeckManager.SetDeckData.TYPE_MULTI_SET_DECK) // 여기서 Type_Label, obj_SetDckmark 설정.
        {
            obj_SetDckmark[0].SetActive(true);
            obj_SetDckmark[1].SetActive(false);
            Type_Label.text = GameManager.Instance.GetLocalizationSystemTxt(2513); // 多デッキ;
        }
        else if (type == global::SetDeckManager.SetDeckData.TYPE_UPGRADE_PREMIUM)
        {
            SetDeckMark_Sprite[0].spriteName = "TeamManager_TeamDeck_img_list_ribbon_premium_001";
            SetDeckMark_Sprite[1].spriteName = "TeamManager_TeamDeck_img_list_ribbon_premium_002";
            SetDeckMark_Sprite[2].spriteName = "TeamManager_TeamDeck_img_list_ribbon_back_002";
            Type_Label.text = GameManager.Instance.GetLocalizationSystemTxt(1557);
            // Only the premium type dims the back ribbon; the reset above restores alpha 1 for
            // every other type.
            SetDeckMark_Sprite[2].alpha = 0.39f;
        }

        SetDeckType_Label.text = TypeName;

        if (type == global::SetDeckManager.SetDeckData.TYPE_PLAYER_NATIONAL ||
            type == global::SetDeckManager.SetDeckData.TYPE_PLAYER_CLUB ||
            type == global::SetDeckManager.SetDeckData.TYPE_UPGRADE_OBTAIN ||
            type == global::SetDeckManager.SetDeckData.TYPE_UPGRADE_PREMIUM)
        {
            // Net effect for these types: the red dot shows when data.bActive or data.bEnable is
            // true, and is hidden only when both are false.
            if (data.bActive)
            {
                SetActiveSprite(true); // 빨간점 활성화.
            }
            else
            {
                if (data.bEnable)
                {
                    if (data.bActive)
                        SetActiveSprite(false);
                    else
                        SetActiveSprite(true);
                }
                else
                    SetActiveSprite(false);
            }

            SetActiveMultiSprite(false); // 리스트상에서 보이지 않게.
        }
        else if (type == global::SetDeckManager.SetDeckData.TYPE_MULTI_SET_DECK) // 여기서도 SetDeckManager.SetDeckData.TYPE_MULTI_SET_DECK 의 새로운 set deck type을 구분시키는 코드.
        {
            if (data.bActive)
            {
                SetActiveSprite(true);
                SetActiveMultiSprite(true);
            }
            else
            {
                SetActiveSprite(false);
                SetActiveMultiSprite(false);
            }
        }
        // The two labels split the counter, e.g. CardCount 3 with a table count of 11 shows "3"
        // and "/11".
        CollectCounter_Label.text = data.CardCount.ToString();
        MaxCollectCounter_Label.text = "/" + count;
        SetName_Label.text = SetName;

        if (data.bManager)
        {
            ManagerFace_Panel.SetActive(true);

            // The leader is read from slot 11 of the current selection's card codes, not from the
            // deck data.
            int managerId = TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardCode[11];
            GameManager.ManagerCardTable LeaderCardManager = GameManager.Instance.GetManagerTableData(managerId);

            if (LeaderCardManager != null)
            {
                string managerID = GameManager.Instance.GetFaceSpritePath(LeaderCardManager.card_image_name);
                // Drops the last two characters of the face path before loading, e.g. a
                // 20-character path becomes its first 18 characters.
                managerID = managerID.Substring(0, managerID.Length - 2);
                GameObject LeaderObj = Resource.Load<GameObject>(managerID);
                if(LeaderObj != null)
                {
                    UIAtlas ma_FaceAtlas = LeaderObj.GetComponent<UIAtlas>();
                    if(ma_FaceAtlas != null)
                    {
                        ManagerFace_Sprite.atlas = ma_FaceAtlas;
                        ManagerFace_Sprite.spriteName = LeaderCardManager.card_image_name;
                        // The sprite is first sized to its native pixels and then shrunk by 0.327
                        // to fit the mini card.
                        ManagerFace_Sprite.MakePixelPerfect();
                        ManagerFace_Sprite.transform.localScale = ManagerFace_Sprite.transform.localScale * 0.327f;
                    }
                }

                managerID = "Graphic/UI/DynamicLoad/DynamicTeamManager/Card_Item";
                LeaderObj = Resource.Load<GameObject>(managerID);
                if( LeaderObj != null)
                {
                    UIAtlas ma_FaceAtlas = LeaderObj.GetComponent<UIAtlas>();
                    if(ma_FaceAtlas != null)
                    {
                        ManagerUniform_Sprite.atlas = ma_FaceAtlas;
                        // Replaces the last character of the uniform image name with "B", e.g.
                        // "uniform_01A" becomes "uniform_01B". An empty name would make Substring
                        // throw.
                        string ma_Face = LeaderCardManager.uniform_image_name.Substring(0, LeaderCardManager.uniform_image_name.Length-1);
                        ma_Face += "B";
                        ManagerUniform_Sprite.spriteName = ma_Face;
                        ManagerUniform_Sprite.color = Color.white;
                    }
                }
            }

            // The medal object is shown even when the manager row is missing; in that case the
            // medal and plate sprites keep whatever names they last had.
            Medal_Sprite.gameObject.SetActive(true);
            if (LeaderCardManager != null)
            {
                //メダル
                if (LeaderCardManager.grade == 0)
                {
                    Medal_Sprite.spriteName = "Icon_setdeck_001";
                    ManagerFaceBack_Sprite.spriteName = "Minicard_Normal_Plate";
                }
                else if (LeaderCardManager.grade == 1)
                {
                    Medal_Sprite.spriteName = "Icon_setdeck_002";
                    ManagerFaceBack_Sprite.spriteName = "Minicard_Special_Plate";
                }
                else if (LeaderCardManager.grade == 2)
                {
                    Medal_Sprite.spriteName = "Icon_setdeck_003";
                    ManagerFaceBack_Sprite.spriteName = "Minicard_Special_Plate";
                }
                else if (LeaderCardManager.grade == 3)
                {
                    Medal_Sprite.spriteName = "Icon_setdeck_003";
                    ManagerFaceBack_Sprite.spriteName = "Minicard_Rare_Plate";
                }
                else
                {
                    Medal_Sprite.spriteName = "Icon_setdeck_003";
                    ManagerFaceBack_Sprite.spriteName = "Minicard_Elite_Plate";
                }

                // The name is cut to four characters plus dots, e.g. a seven-letter name becomes
                // its first four letters followed by "..".
                ManagerName_Label.text = StringNameSimple(LeaderCardManager.name);
            }
        }
        else
        {
            ManagerFace_Panel.SetActive(false);
            Medal_Sprite.gameObject.SetActive(false);
        }

        if (type == global::SetDeckManager.SetDeckData.TYPE_PLAYER_NATIONAL)
        {
            // Takes the first emblem in the map's enumeration order whose set_code equals the
            // table's set_code. If none matches, the flag's sprite and visibility are left as they
            // were before this call.
            foreach (KeyValuePair<int, object> map in GameManager.Instance.emblemMap)
            {
                GameManager.Emblem emblem = map.Value as GameManager.Emblem;
                if (emblem.set_code == code) // 국가코드 체크 해서, Emblem_Data.cs를 참고해 이미지를 체크
                {
                    NationalFlag_Sprite.spriteName = "emblem_" + emblem.sprite_number;
                    NationalFlag_Sprite.transform.localScale = new Vector3(55.0f, 55.0f, 1.0f);
                    NationalFlag_Sprite.gameObject.SetActive(true);
                    break;
                }
            }
        }
        else if (type == global::SetDeckManager.SetDeckData.TYPE_PLAYER_CLUB)
        {
            // Same lookup as the national branch, applied to club decks.
            foreach (KeyValuePair<int, object> map in GameManager.Instance.emblemMap)
            {
                GameManager.Emblem emblem = map.Value as GameManager.Emblem;
                if (emblem.set_code == code)
                {
                    NationalFlag_Sprite.spriteName = "emblem_" + emblem.sprite_number;
                    NationalFlag_Sprite.transform.localScale = new Vector3(55.0f, 55.0f, 1.0f);
                    NationalFlag_Sprite.gameObject.SetActive(true);
                    break;
                }
            }
        }
        else
        {
            // Every type other than national and club hides the flag.
            NationalFlag_Sprite.gameObject.SetActive(false);
        }

        // Each rebuilt row starts in the collapsed colour scheme, whatever bOpenDetail holds.
        IsDetailInfo(false);
    }

    public void OpenDetailInfo()
    {
        // Only flips the flag; nothing is restyled until IsDetailInfo is called.
        bOpenDetail = !bOpenDetail;
    }

    public void CloseDetailInfo()
    {
        // Leaves an already closed flag unchanged, so calling this twice has the same effect as
        // calling it once.
        if (bOpenDetail)
        {
            bOpenDetail = false;
        }
    }

    /// <summary>
    /// Shows or hides the red-dot image that Make drives from the deck's active and enable flags.
    /// </summary>
    public void SetActiveSprite(bool bNew)
    {
        PassibleImage.SetActive(bNew); //빨간점
    }

    /// <summary>
    /// Shows or hides the red outline, which Make turns on only for an active multi-set deck.
    /// </summary>
    public void SetActiveMultiSprite(bool bNew)
    {
        PassibleSelectImage.SetActive(bNew); // 빨간 테두리 이미지 보이게.
    }

    /// <summary>
    /// Names of four characters or fewer are returned unchanged. Longer ones keep their first four
    /// characters, and PadRight adds dots until the length is 6. A null name would throw on Length.
    /// </summary>
    string StringNameSimple(string name)
    {
        string return_string = name;

        if (name.Length > 4)
        {
            return_string = name.Remove(4);
            return_string = return_string.PadRight(6, '.');
        }

        return return_string;
    }

    /// <summary>
    /// Swaps between two fixed palettes: true gives the lighter blue background and darker text,
    /// false gives the dark background and light blue text. The background and manager-back sprites
    /// change along with the colours.
    /// </summary>
    public void IsDetailInfo(bool bOpenDetail)
    {
        if (bOpenDetail)
        {
            Background_Sprite.spriteName = "TeamManager_TeamDeck_img_border_list_back_003_2";
            Background_Sprite1.color = new Color32(10, 121, 211, 255);
            Background_Sprite2.color = new Color32(48, 158, 227, 255);
            Background_SpriteManager.spriteName = "TeamManager_TeamDeck_img_border_minicard_back_003";
            SetDeckType_Label.color = new Color32(1, 45, 91, 255);
            SetName_Label.color = new Color32(0, 93, 164, 255);
            CollectCounter_Label.color = new Color32(0, 93, 164, 255);
            MaxCollectCounter_Label.color = new Color32(0, 93, 164, 255);
            Manager_Label.color = new Color32(46, 158, 229, 255);

        }
        else
        {
            Background_Sprite.spriteName = "TeamManager_TeamDeck_img_border_list_back_003";
            Background_Sprite1.color = new Color32(18, 49, 98, 255);
            Background_Sprite2.color = new Color32(31, 68, 125, 255);
            Background_SpriteManager.spriteName = "TeamManager_TeamDeck_img_border_minicard_back_002";
            SetDeckType_Label.color = new Color32(255, 255, 255, 255);
            SetName_Label.color = new Color32(120, 180, 252, 255);
            CollectCounter_Label.color = new Color32(120, 180, 252, 255);
            MaxCollectCounter_Label.color = new Color32(120, 180, 252, 255);
            Manager_Label.color = new Color32(38, 78, 138, 255);
        }
    }

}
