/*
 * Shows a two-item reward popup in four variants: inactive-user login, invite login, inactive-user
 * achievement and invite achievement. Each variant sets its own title sprite and message text,
 * then fills the two item card slots. The cards are created on the first open by CheckRewardItem
 * and reused afterwards, so each Open method calls it before touching rewardItem. The message
 * names only items whose code resolves to a base item card, while a card slot is shown whenever
 * its code is positive. Pressing OK hides the panel and asks the main lobby to show its further
 * popups.
 */
using UnityEngine;

public class InActivityUserRewardPopup : MonoBehaviour {

    public MainLobby mainLobby;

    public UISprite titleSprite;
    public UIButton okButton;
    public UILabel label1;
    public UILabel label2;
    public GameObject itemParentObj;


    /// <summary>
    /// Holds two card instances, index 0 for the first item and index 1 for the second. It stays
    /// null until CheckRewardItem runs.
    /// </summary>
    private ItemCardBase[] rewardItem;

    void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Instantiates the prefab twice under itemParentObj, at x 0 and 162 with y -56, scaled to
    /// 0.66. After the first call rewardItem is non-null, so later calls do nothing.
    /// </summary>
    void CheckRewardItem() {
        if (rewardItem == null) {
            rewardItem = new ItemCardBase[2];

            GameObject itemCardBaseObject = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");

            for (int i = 0; i < 2; i++) {
                GameObject obj = Instantiate(itemCardBaseObject) as GameObject;
                obj.transform.parent = itemParentObj.transform;
                obj.transform.localPosition = new Vector3(i * 162f, -56f, 0f);
                obj.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
                obj.transform.localRotation = Quaternion.identity;

                rewardItem[i] = obj.GetComponent<ItemCardBase>();
            }
        }
    }


    public void OpenInactivityUserLogin(int itemCode1, int itemCount1, int itemCode2, int itemCount2) {

        CheckRewardItem();

        gameObject.SetActive(true);

        titleSprite.spriteName = "Comeback_Popup_Title01";
        titleSprite.MakePixelPerfect();

        GameManager.BaseItemCard card1 = GameManager.Instance.GetBaseItemCard(itemCode1);
        GameManager.BaseItemCard card2 = GameManager.Instance.GetBaseItemCard(itemCode2);

        // If neither code resolves to a card, no branch runs and label1 keeps whatever text it had
        // before, possibly from another variant.
        if (card1 != null && card2 != null) {
            label1.text = string.Format("다시 오신 것을 환영합니다.\n접속 보상으로 {0}과 {1}이 지급됩니다.", card1.GetItemName(), card2.GetItemName());
        }else if (card1 != null) {
            label1.text = string.Format("다시 오신 것을 환영합니다.\n접속 보상으로 {0}이 지급됩니다.", card1.GetItemName());
        } else if (card2 != null) {
            label1.text = string.Format("다시 오신 것을 환영합니다.\n접속 보상으로 {0}이 지급됩니다.", card2.GetItemName());
        }



        // Slot visibility depends only on the code being positive, not on the lookup above. A
        // positive code with no base card still calls MakeCard and shows the slot.
        if (itemCode1 > 0) {
            rewardItem[0].MakeCard(itemCode1, itemCount1);
            rewardItem[0].gameObject.SetActive(true);
        }
        else {
            rewardItem[0].gameObject.SetActive(false);
        }


        if (itemCode2 > 0) {
            rewardItem[1].MakeCard(itemCode2, itemCount2);
            rewardItem[1].gameObject.SetActive(true);
        }
        else {
            rewardItem[1].gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Follows the same steps as OpenInactivityUserLogin, with the second title sprite and teamName
    /// placed in the message.
    /// </summary>
    public void OpenInviteUserLogin(string teamName, int itemCode1, int itemCount1, int itemCode2, int itemCount2) {
        CheckRewardItem();

        gameObject.SetActive(true);

        titleSprite.spriteName = "Comeback_Popup_Title02";
        titleSprite.MakePixelPerfect();

        GameManager.BaseItemCard card1 = GameManager.Instance.GetBaseItemCard(itemCode1);
        GameManager.BaseItemCard card2 = GameManager.Instance.GetBaseItemCard(itemCode2);

        if (card1 != null && card2 != null) {
            label1.text = string.Format("친구 <{0}> 복귀 보상으로\n{1}과 {2}이 지급됩니다.", teamName, card1.GetItemName(), card2.GetItemName());
        } else if (card1 != null) {
            label1.text = string.Format("친구 <{0}> 복귀 보상으로\n{1}이 지급됩니다.", teamName, card1.GetItemName());
        } else if (card2 != null) {
            label1.text = string.Format("친구 <{0}> 복귀 보상으로\n{1}이 지급됩니다.", teamName, card2.GetItemName());
        }

        if (itemCode1 > 0) {
            rewardItem[0].MakeCard(itemCode1, itemCount1);
            rewardItem[0].gameObject.SetActive(true);
        }
        else {
            rewardItem[0].gameObject.SetActive(false);
        }


        if (itemCode2 > 0) {
            rewardItem[1].MakeCard(itemCode2, itemCount2);
            rewardItem[1].gameObject.SetActive(true);
        }
        else {
            rewardItem[1].gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// achievementCount is placed in the first line of the message, wrapped in an NGUI colour tag
    /// that ends at [-].
    /// </summary>
    public void OpenInactivityUserAchievement(int achievementCount, int itemCode1, int itemCount1, int itemCode2, int itemCount2) {
        CheckRewardItem();

        gameObject.SetActive(true);

        titleSprite.spriteName = "Comeback_Popup_Title03";
        titleSprite.MakePixelPerfect();

        GameManager.BaseItemCard card1 = GameManager.Instance.GetBaseItemCard(itemCode1);
        GameManager.BaseItemCard card2 = GameManager.Instance.GetBaseItemCard(itemCode2);

        if (card1 != null && card2 != null) {
            label1.text = string.Format("[fffb88]A매치 {0}경기[-]\n게임 진행 보상으로 {1}과 {2}이 지급됩니다.", achievementCount, card1.GetItemName(), card2.GetItemName());
        }
        else if (card1 != null) {
            label1.text = string.Format("[fffb88]A매치 {0}경기[-]\n게임 진행 보상으로 {1}이 지급됩니다.", achievementCount, card1.GetItemName());
        }
        else if (card2 != null) {
            label1.text = string.Format("[fffb88]A매치 {0}경기[-]\n게임 진행 보상으로 {1}이 지급됩니다.", achievementCount, card2.GetItemName());
        }


        if (itemCode1 > 0) {
            rewardItem[0].MakeCard(itemCode1, itemCount1);
            rewardItem[0].gameObject.SetActive(true);
        }
        else {
            rewardItem[0].gameObject.SetActive(false);
        }


        if (itemCode2 > 0) {
            rewardItem[1].MakeCard(itemCode2, itemCount2);
            rewardItem[1].gameObject.SetActive(true);
        }
        else {
            rewardItem[1].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Follows the same steps as OpenInviteUserLogin, with the fourth title sprite and its own
    /// message wording.
    /// </summary>
    public void OpenInviteUserAchievement(string teamName, int achievementCount, int itemCode1, int itemCount1, int itemCode2, int itemCount2) {
        CheckRewardItem();

        gameObject.SetActive(true);

        titleSprite.spriteName = "Comeback_Popup_Title04";
        titleSprite.MakePixelPerfect();

        GameManager.BaseItemCard card1 = GameManager.Instance.GetBaseItemCard(itemCode1);
        GameManager.BaseItemCard card2 = GameManager.Instance.GetBaseItemCard(itemCode2);

        if (card1 != null && card2 != null) {
            label1.text = string.Format("친구 <{0}> 복귀 추가 보상으로\n{1}과 {2}이 지급됩니다.", teamName, card1.GetItemName(), card2.GetItemName());
        }
        else if (card1 != null) {
            label1.text = string.Format("친구 <{0}> 복귀 추가 보상으로\n{1}이 지급됩니다.", teamName, card1.GetItemName());
        }
        else if (card2 != null) {
            label1.text = string.Format("친구 <{0}> 복귀 추가 보상으로\n{1}이 지급됩니다.", teamName, card2.GetItemName());
        }



        if (itemCode1 > 0) {
            rewardItem[0].MakeCard(itemCode1, itemCount1);
            rewardItem[0].gameObject.SetActive(true);
        }
        else {
            rewardItem[0].gameObject.SetActive(false);
        }


        if (itemCode2 > 0) {
            rewardItem[1].MakeCard(itemCode2, itemCount2);
            rewardItem[1].gameObject.SetActive(true);
        }
        else {
            rewardItem[1].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only hides the panel. Unlike ClickOkButton, it does not ask the lobby for further popups.
    /// </summary>
    public void ClosePanel() {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// The panel is hidden first, so any popup the lobby shows next does not appear alongside this
    /// one.
    /// </summary>
    void ClickOkButton() {
        ClosePanel();
        mainLobby.ShowPopups();
    }
}
