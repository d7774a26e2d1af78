using UnityEngine;

public class PlayerCardObject_LevelUp_EF : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayerCardObject_Start_EF_End()
	{
	}
	
	/// <summary>
	/// Animation event; step 5 is only triggered while a player level-up is in progress, so the
	/// same clip can play elsewhere without driving the popup.
	/// </summary>
	public void PlayerCardObject_LeverUp_EF_End()
	{
        if (TeamManagingMain.Instance.bPlayerLevelUp)
        {
            TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelupEffect5();
        }
    }
}
