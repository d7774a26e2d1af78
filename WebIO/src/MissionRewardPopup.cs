/*
 * Shows a paged popup of mission reward items, three per page, using a fixed pool of three item
 * cards built in Awake. OpenPopup copies the caller's pairs, resets to page 0 and calls
 * UpdateRewardPage, which fills, hides and places the cards; the left and right handlers change
 * the page and redraw through the same method. The confirm handler only raises
 * onClickConfirmButton, so closing is left to the subscriber through ClosePopup.
 * ChangeTextForFacebook swaps between two label sets, and both OpenPopup and ClosePopup restore
 * the default set, so it has to be called after OpenPopup.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionRewardPopup : MonoBehaviour
{
    public const string PREFAB_PATH = "Prefabs/MainLobby/MissionRewardPopup";
    private const float rewardCardOffsetX = 166f;

    /// <summary>
    /// Raised by OnClickConfirmButton when it has a subscriber; the popup does not hide itself on
    /// confirm.
    /// </summary>
    public System.Action onClickConfirmButton = null;

    public UIButton leftButton;
    public UIButton rightButton;
    public UIButton confirmButton;
    public UILabel rewardLabel;
    public UILabel explanationLabel;
    public UILabel[] titleLabel;
	public UILabel explanationLabel_facebook;
	public UILabel[] titleLabel_facebook;
    public Transform rewardParent;
    /// <summary>
    /// The popup's own copy of the rewards, created in Awake; each page is a slice of three
    /// consecutive entries.
    /// </summary>
    private List<KeyValuePair<int, int>> mRewardItemList;
    /// <summary>
    /// Created once in InstantiateItemCards and reused for every page, so the number of cards on
    /// screen never exceeds three.
    /// </summary>
    private ItemCardBase[] mRewardItemCards;
    private int mPageIndex;

    private readonly Vector3 rewardCenterCardPos = new Vector3(-4f, -47f, 0);
    public void OpenPopup(int completeMissionCount, List<KeyValuePair<int, int>> rewardItemList)
    {
		// Activation comes first because on the first open it triggers Awake, which creates
		// mRewardItemList and the cards that the next lines use.
		gameObject.SetActive(true);
		RevertFacebookText ();
        mPageIndex = 0;
        mRewardItemList.Clear();
        mRewardItemList.AddRange(rewardItemList);

        leftButton.isEnabled = true;
        rightButton.isEnabled = true;
        confirmButton.isEnabled = true;

        // The page is drawn before rewardLabel is set, and the mission count text does not depend
        // on the page.
        UpdateRewardPage();
        rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(109), completeMissionCount);
    }

    public void ClosePopup()
    {
		RevertFacebookText ();
        gameObject.SetActive(false);
    }

    private void UpdateRewardPage()
    {
        leftButton.gameObject.SetActive(mPageIndex > 0);
        // The right arrow shows only when entries remain past this page. With 7 entries, page 1
        // shows it because 7 > 6, and page 2 hides it because 7 > 9 is false.
        rightButton.gameObject.SetActive(mRewardItemList.Count > mPageIndex * 3 + 3);

        // Counts the entries from this page's first index to the end. It can exceed 3, and if it
        // is zero or less every card is hidden and card positions stay as they were.
        int restRewardCount = mRewardItemList.Count - mPageIndex * 3;
        for (int i = 0; i < 3; ++i)
        {
            if (i < restRewardCount)
            {
                KeyValuePair<int, int> rewardItemPair = mRewardItemList[mPageIndex * 3 + i];
                // The pair's Key goes in as the first MakeCard argument and its Value as the
                // second.
                mRewardItemCards[i].MakeCard(rewardItemPair.Key, rewardItemPair.Value, CardBase.UniformType.HOME_PLAYER);
                mRewardItemCards[i].gameObject.SetActive(true);
            }
            else
            {
                mRewardItemCards[i].gameObject.SetActive(false);
            }
        }

        // Places the cards by how many are visible. One card sits at rewardCenterCardPos, two sit
        // 83 to either side of it, and three sit at rewardCardOffsetX (166) to either side with
        // the middle card at center.
        if (restRewardCount == 1)
        {
            mRewardItemCards[0].transform.localPosition = rewardCenterCardPos;
        }
        else if (restRewardCount == 2)
        {
            mRewardItemCards[0].transform.localPosition = rewardCenterCardPos + new Vector3(-83f, 0f);
            mRewardItemCards[1].transform.localPosition = rewardCenterCardPos + new Vector3(83f, 0f);
        }
        else if (restRewardCount >= 3)
        {
            mRewardItemCards[0].transform.localPosition = rewardCenterCardPos + new Vector3(-rewardCardOffsetX, 0f);
            mRewardItemCards[1].transform.localPosition = rewardCenterCardPos;
            mRewardItemCards[2].transform.localPosition = rewardCenterCardPos + new Vector3(rewardCardOffsetX, 0f);
        }
    }

    private void Awake()
    {
        InstantiateItemCards();
        mRewardItemList = new List<KeyValuePair<int, int>>();
    }

    private void InstantiateItemCards()
    {
        // Builds three cards under rewardParent at 0.65 scale, all starting at the center position
        // until UpdateRewardPage lays them out.
        mRewardItemCards = new ItemCardBase[3];
        GameObject itemCardPrefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
        for (int i = 0; i < 3; ++i)
        {
            GameObject itemCardObject = Object.Instantiate(itemCardPrefab) as GameObject;
            Transform itemCardTransform = itemCardObject.transform;
            itemCardTransform.parent = rewardParent.transform;
            itemCardTransform.localScale = new Vector3(0.65f, 0.65f, 1);
            itemCardTransform.localRotation = Quaternion.identity;
            itemCardTransform.localPosition = rewardCenterCardPos;

            mRewardItemCards[i] = itemCardObject.GetComponent<ItemCardBase>();
        }
    }

    private void OnClickConfirmButton()
    {
        if (onClickConfirmButton != null)
            onClickConfirmButton.Invoke();
    }

    private void OnClickLeftButton()
    {
        // Page 0 stays at 0.
        mPageIndex = Mathf.Max(0, mPageIndex - 1);
        UpdateRewardPage();
    }

    private void OnClickRightButton()
    {
        // The upper bound is the last page index, so 7 entries give (7 - 1) / 3 = 2. With an empty
        // list, C# integer division gives (-1) / 3 = 0, and the page stays at 0.
        mPageIndex = Mathf.Clamp(mPageIndex + 1, 0, (mRewardItemList.Count - 1)/ 3);
        UpdateRewardPage();
    }
		
	/// <summary>
	/// Hides the default explanation and title labels and shows the Facebook set;
	/// RevertFacebookText undoes this on every open and close.
	/// </summary>
	public void ChangeTextForFacebook()	{
		explanationLabel.gameObject.SetActive (false);
		for (int i = 0; i < titleLabel.Length; i++) {
			titleLabel[i].gameObject.SetActive (false);
		}

		explanationLabel_facebook.gameObject.SetActive(true);
		for (int i = 0; i < titleLabel_facebook.Length; i++)
		{
			titleLabel_facebook[i].gameObject.SetActive(true);
		}
		
	}

	private void RevertFacebookText()	{
		explanationLabel.gameObject.SetActive (true);
		for (int i = 0; i < titleLabel.Length; i++) {
			titleLabel[i].gameObject.SetActive (true);
		}

		explanationLabel_facebook.gameObject.SetActive (false);
		for (int i = 0; i < titleLabel_facebook.Length; i++)
		{
			titleLabel_facebook[i].gameObject.SetActive (false);
		}

	}
}
