using UnityEngine;

public class PlayerLevelUp_Success_EF : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Success and big-success clips each fire their own event but both end the level-up sequence
	/// identically.
	/// </summary>
	private void PlayerLevelUp_Success_EF_End()
	{
        TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelupEffectEnd();
	}
	
	private void PlayerLevelUp_BigSuccess_EF_End()
	{
        TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelupEffectEnd();
	}
}
