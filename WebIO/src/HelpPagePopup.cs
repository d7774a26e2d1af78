/*
 * Help popup for the team screen that shows only the hint texts that fit the current deck state
 * and tab when it opens. Closing it also notifies TeamManagingMain.
 */
using UnityEngine;

public class HelpPagePopup : MonoBehaviour {

    public GameObject obj_effectTeamText;
    public GameObject obj_TeamWorkText;
    public GameObject obj_CurrentFormationText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ClosePopup()
	{
		this.gameObject.SetActive(false);
		TeamManagingMain.Instance.CloseHelpPage();
	}

	public void OpenPopup()
	{
		this.gameObject.SetActive(true);

        if (TeamManagingMain.Instance.ChangeSetDeck == 0)
        {
            obj_effectTeamText.SetActive(false);
        }
        else
        {
            obj_effectTeamText.SetActive(true);
        }

        // This check can override the one above. When it returns false, the team-effect text is
        // hidden whatever ChangeSetDeck is, so that text shows only when ChangeSetDeck is nonzero
        // and this check returns true.
        if(TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentDeckIsDeactive())
        {
            obj_TeamWorkText.SetActive(true);
        }
        else
        {
            obj_TeamWorkText.SetActive(false);
            obj_effectTeamText.SetActive(false);
        }

        if(TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 0)
        {
            obj_CurrentFormationText.SetActive(true);
        }
        else
        {
            obj_CurrentFormationText.SetActive(false);
        }
	}
}
