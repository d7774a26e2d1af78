/*
 * Shows the special-league mode choices, turning each mode object on or off in Start from
 * GameManager flags and spacing the visible ones evenly around the centre. Clicking a mode's
 * button passes the matching Mode to onClickEnterButton. Awake resets the paging state, and only
 * Start reads it, to set the arrow visibility.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialLeagueModeSelectPanel : MonoBehaviour
{
    /// <summary>
    /// Values passed to onClickEnterButton, one for each mode object below.
    /// </summary>
    public enum Mode
    {
        SpecialLeague,   
        WorldChallenge,
        AnimeCollabo,
    }

    /// <summary>
    /// Set by the owner; each click handler skips the call while it is null.
    /// </summary>
    public System.Action<Mode> onClickEnterButton;
    
    public Transform modeParent;
    public UIButton leftArrow;
    public UIButton rightArrow;
    

    public GameObject specialLeague;
    public GameObject worldChallenge;
    public GameObject animeCollabo;

    /// <summary>
    /// Paging state: with the Awake values 0 and 1, Start hides both arrows, because both 0 &gt; 0
    /// and 1 - 1 &gt; 0 are false.
    /// </summary>
    private int mCurrentScreenIndex = 0;
    private int mTotalScreen = 1;
    

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {
        mCurrentScreenIndex = 0;
        mTotalScreen = 1;
    }
    // Use this for initialization
    void Start()
    {
        leftArrow.gameObject.SetActive(mCurrentScreenIndex > 0);
        rightArrow.gameObject.SetActive(mTotalScreen - 1 > mCurrentScreenIndex);

        GameManager gameManager = GameManager.Instance;
        // Collects only the mode objects left active, in display order, for AlignItems. Special
        // league is always added first, so the list holds one to three entries.
        List<GameObject> button_list = new List<GameObject>();

        specialLeague.SetActive(true);
        button_list.Add(specialLeague);
        if (gameManager.worldcupSeason)
        {
            //월드컵 루틴
            worldChallenge.SetActive(true);
            button_list.Add(worldChallenge);
        }
        else
        {
            worldChallenge.SetActive(false);
        }

        // Anime collabo needs both GameManager flags set; if either one is false, the object is
        // hidden.
        if (gameManager.hasAnyCollaboEvent && gameManager.collaboAnimationEvent)
        {
            animeCollabo.SetActive(true);
            button_list.Add(animeCollabo);
        }
        else
        {
            animeCollabo.SetActive(false);
        }

        AlignItems(button_list);
    }

    /// <summary>
    /// Places items by count on the local x axis. One item goes at 0, two at -150 and 150, and
    /// three at -300, 0 and 300; any other count leaves positions unchanged.
    /// </summary>
    private void AlignItems(List<GameObject> itemList)
    {
        //sx = -300
        //dx = 300
        if (itemList.Count == 1)
        {
            itemList[0].transform.localPosition = Vector3.zero;

        }
        else if(itemList.Count == 2)
        {
            itemList[0].transform.localPosition = new Vector3(-150, 0);
            itemList[1].transform.localPosition = new Vector3(150, 0);
        }
        else if (itemList.Count == 3)
        {
            itemList[0].transform.localPosition = new Vector3(-300, 0);
            itemList[1].transform.localPosition = Vector3.zero;
            itemList[2].transform.localPosition = new Vector3(300, 0);
        }
    }

    #region on click
    void OnClickLeftArrow()
    {
        // Only the index changes here; arrow visibility is set once, in Start.
        mCurrentScreenIndex--;
    }

    void OnClickRightArrow()
    {
        mCurrentScreenIndex++;
    }

    void OnClickSpecialLeagueButton()
    {
        if(onClickEnterButton != null)
        {
            onClickEnterButton(Mode.SpecialLeague);
        }
    }

    void OnClickWorldChallengeButton()
    {
        if (onClickEnterButton != null)
        {
            onClickEnterButton(Mode.WorldChallenge);
        }
    }

    void OnClickAnimeCollaboButton()
    {
        if (onClickEnterButton != null)
        {
            onClickEnterButton(Mode.AnimeCollabo);
        }
    }

    #endregion
}
