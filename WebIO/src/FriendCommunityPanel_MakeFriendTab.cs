/*
 * Switches between three sub-tabs (wait acceptance, find friends and recommended friends), showing
 * exactly one parent object at a time. Each click handler calls the tab's InitScroll, highlights
 * its button, disables it and re-enables the other two. It then hides every empty-state object and
 * shows the one that matches an empty list. OpenMakeFriendTab opens the tab chosen by defaultTab,
 * and UpdateScrolls forwards scroll updates only to the tab whose parent object is active.
 */
using UnityEngine;

public class FriendCommunityPanel_MakeFriendTab : MonoBehaviour
{
    public FriendCommunityPanel_WaitAcceptanceTab waitAcceptanceTab;
    public FriendCommunityPanel_FindFriendTab findFriendTab;
    public FriendCommunityPanel_RecommendedFriendTab recommendedFriendTab;

    public UIButton waitAcceptanceTabButton;
    public UIButton findFriendsTabButton;
    public UIButton recommendedFriendTabButton;

    public UISprite waitAcceptanceTabButtonSprite;
    public UISprite findFriendsTabButtonSprite;
    public UISprite recommendedFriendTabButtonSprite;

    public GameObject waitAcceptanceParentObj;
    public GameObject findFriendParentObj;
    public GameObject recommendedFriendParentObj;

    public GameObject noWaitingAcceptanceParentObj;
    public GameObject noRecommendationsParentObj;
    public GameObject noFindResultParentObj;

    /// <summary>
    /// Static, so one value is shared by every instance. It is only read here; a value outside 0 to
    /// 2 makes OpenMakeFriendTab open no tab.
    /// </summary>
    static int defaultTab = 0;

    public void OpenMakeFriendTab()
    {
        switch (defaultTab)
        {
            case 0:
                ClickWaitingAcceptanceTabButton();
                break;

            case 1:
                ClickFindFriendsTabButton();
                break;

            case 2:
                ClickRecommendedFriendsTabButton();
                break;
        }
    }

    public void ClickWaitingAcceptanceTabButton()
    {
        // The sub-tab's scroll is initialized before the button sprites and parent objects are
        // switched.
        waitAcceptanceTab.InitScroll();
        waitAcceptanceTabButtonSprite.spriteName = "Bt_S_001";
        findFriendsTabButtonSprite.spriteName = "Bt_S_001_disabled";
        recommendedFriendTabButtonSprite.spriteName = "Bt_S_001_disabled";

        // The current tab's button is disabled so it cannot be clicked again; the other two stay
        // clickable.
        waitAcceptanceTabButton.isEnabled = false;
        findFriendsTabButton.isEnabled = true;
        recommendedFriendTabButton.isEnabled = true;

        waitAcceptanceParentObj.SetActive(true);
        findFriendParentObj.SetActive(false);
        recommendedFriendParentObj.SetActive(false);

        // All three empty-state objects are cleared first, so switching tabs never leaves another
        // tab's placeholder visible.
        noWaitingAcceptanceParentObj.SetActive(false);
        noRecommendationsParentObj.SetActive(false);
        noFindResultParentObj.SetActive(false);

        FriendCommunityPanel.Instance.RefreshInGameFriend();

        // The received-request count is read after RefreshInGameFriend has been called.
        if (GameManager.Instance.myIngameFriendRecvList.Count == 0)
        {
            noWaitingAcceptanceParentObj.SetActive(true);
        }
    }

    public void ClickFindFriendsTabButton()
    {
        findFriendTab.InitScroll();
        waitAcceptanceTabButtonSprite.spriteName = "Bt_S_001_disabled";
        findFriendsTabButtonSprite.spriteName = "Bt_S_001";
        recommendedFriendTabButtonSprite.spriteName = "Bt_S_001_disabled";

        waitAcceptanceTabButton.isEnabled = true;
        findFriendsTabButton.isEnabled = false;
        recommendedFriendTabButton.isEnabled = true;

        waitAcceptanceParentObj.SetActive(false);
        findFriendParentObj.SetActive(true);
        recommendedFriendParentObj.SetActive(false);

        noWaitingAcceptanceParentObj.SetActive(false);
        noRecommendationsParentObj.SetActive(false);
        // Unlike the other two tabs, this one never shows an empty-state object here;
        // noFindResultParentObj stays hidden.
        noFindResultParentObj.SetActive(false);
    }

    public void ClickRecommendedFriendsTabButton()
    {
        recommendedFriendTab.InitScroll();
        waitAcceptanceTabButtonSprite.spriteName = "Bt_S_001_disabled";
        findFriendsTabButtonSprite.spriteName = "Bt_S_001_disabled";
        recommendedFriendTabButtonSprite.spriteName = "Bt_S_001";

        waitAcceptanceTabButton.isEnabled = true;
        findFriendsTabButton.isEnabled = true;
        recommendedFriendTabButton.isEnabled = false;

        waitAcceptanceParentObj.SetActive(false);
        findFriendParentObj.SetActive(false);
        recommendedFriendParentObj.SetActive(true);

        noWaitingAcceptanceParentObj.SetActive(false);
        noRecommendationsParentObj.SetActive(false);
        noFindResultParentObj.SetActive(false);

        // The recommended tab shows its placeholder when myIngameFriendRecommendList is empty at
        // click time.
        if (GameManager.Instance.myIngameFriendRecommendList.Count == 0)
        {
            noRecommendationsParentObj.SetActive(true);
        }
    }

    public void UpdateScrolls()
    {
        // activeSelf is checked for each sub-tab, so only a sub-tab whose parent object is shown
        // gets its scroll updated.
        if (waitAcceptanceParentObj.activeSelf)
        {
            waitAcceptanceTab.UpdateScroll();
        }
        if (findFriendParentObj.activeSelf)
        {
            findFriendTab.UpdateScroll();
        }
        if (recommendedFriendParentObj.activeSelf)
        {
            recommendedFriendTab.UpdateScroll();
        }
    }
}
