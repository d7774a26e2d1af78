/*
 * Shows the reward earned for a group battle win streak. OpenPanel takes the pending reward code
 * and count from GameManager and clears them there. It fills an item card that is built on first
 * use, draws the streak count as one or two digit sprites, and writes the class and gold text. It
 * may then attach a tooltip panel when a matching multi-set deck is active. ClickOkButton hides
 * the popup and hands control back to battleMainUI.
 */
using UnityEngine;

public class GroupBattleContinueRewardPopup : MonoBehaviour {
    public ItemCardBase itemCard;
    public UILabel popupLabel;

    // 숫자 스프라이트
    public UISprite numberSprite1;
    public UISprite numberSprite2;

    /// <summary>
    /// Parent for the item card instance that OpenPanel creates on first use when itemCard is not
    /// assigned.
    /// </summary>
    public GameObject cardParentObj;
    public BattleModeMainUI battleMainUI;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OpenPanel()
    {
        // Both values are read before they are reset below, so the card and the label use these
        // local copies.
        int itemCode = GameManager.Instance.myGroupBattleContinueRewardItemCode;
        int itemCount = GameManager.Instance.myGroupBattleContinueRewardItemCount;

        // 한번 셋팅해준건 날려야함함.
        GameManager.Instance.myGroupBattleContinueRewardItemCode = 0;
        GameManager.Instance.myGroupBattleContinueRewardItemCount = 0;

        // 아이템 카드 생성이 안되어 있을 때
        if (itemCard == null)
        {
            // 아이템 카드 생성하기
            GameObject prefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            prefab = Instantiate(prefab) as GameObject;

            prefab.transform.parent = cardParentObj.transform;
            prefab.transform.localPosition = new Vector3(122f, -76f, 0f);
            prefab.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
            prefab.transform.localRotation = Quaternion.identity;

            itemCard = prefab.GetComponent<ItemCardBase>();
        }

        this.gameObject.SetActive(true);
        itemCard.MakeCard(itemCode, itemCount);

        // Counts below 10 use only numberSprite2. Larger counts split into tens and ones: 23 gives
        // consecutive_Victory2 on numberSprite1 and consecutive_Victory3 on numberSprite2.
        if (GameManager.Instance.myGroupBattleLeagueContinueWinCount < 10)
        {
            numberSprite1.gameObject.SetActive(false);
            numberSprite2.gameObject.SetActive(true);

            numberSprite2.spriteName = string.Format("consecutive_Victory{0}", GameManager.Instance.myGroupBattleLeagueContinueWinCount);
            numberSprite2.MakePixelPerfect();
        }
        else
        {
            numberSprite1.gameObject.SetActive(true);
            numberSprite2.gameObject.SetActive(true);

            numberSprite1.spriteName = string.Format("consecutive_Victory{0}", (GameManager.Instance.myGroupBattleLeagueContinueWinCount / 10));
            numberSprite2.spriteName = string.Format("consecutive_Victory{0}", (GameManager.Instance.myGroupBattleLeagueContinueWinCount % 10));

            numberSprite1.MakePixelPerfect();
            numberSprite2.MakePixelPerfect();
        }

        string gradeText = string.Empty;

        // Grades 1 to 10 map to letters; any other value leaves gradeText empty, so the label
        // starts directly with the class word.
        switch (GameManager.Instance.myGroupBattleLeagueGrade)
        {
        case 1: gradeText = "F"; break;
        case 2: gradeText = "E"; break;
        case 3: gradeText = "D"; break;
        case 4: gradeText = "C"; break;
        case 5: gradeText = "B"; break;
        case 6: gradeText = "A"; break;
        case 7: gradeText = "S"; break;
        case 8: gradeText = "R"; break;
        case 9: gradeText = "V"; break;
        case 10: gradeText = "VV"; break;
        }


        // itemCount is the value saved before the reset, shown here as the gold amount.
        popupLabel.text = string.Format("{0}클래스 {1}연승 보상으로 {2}골드가 지급 됩니다.", gradeText, GameManager.Instance.myGroupBattleLeagueContinueWinCount, itemCount);


        CheckMultiDeckEffect();
    }

    void ClickOkButton()
    {
        // Clears the main UI's open-popup flag before asking it for the next popup.
        battleMainUI.bPopupOpen = false;
        battleMainUI.ShowPopups(8);

        this.gameObject.SetActive(false);
    }
    public void CheckMultiDeckEffect()
    {
        // Returns null when no active multi-set deck has effect type 3, and then nothing is added.
        GameManager.MultiSetDeckTable deckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(3);

        if (deckTable != null)
        {
            // A new tooltip panel is instantiated under this popup on every call, placed at a
            // fixed local offset.
            GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");

            if (prefab != null)
            {
                GameObject obj = Instantiate(prefab) as GameObject;

                obj.transform.parent = this.transform;
                obj.transform.localPosition = new Vector3(-230f, -250f, -2f);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;

                MultiSetDeckTooltip tip = obj.GetComponent<MultiSetDeckTooltip>();

                if (tip != null)
                {
                    tip.OpenTooltip(deckTable.function_explanation, MultiSetDeckTooltip.Align.NONE);
                }
            }
        }
    }
}
