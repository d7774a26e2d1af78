using UnityEngine;

public class Level_Label_EF : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Animation event at the end of the level label effect; advances the level-up popup to step 6.
	/// </summary>
	private void End()
    {
        TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelupEffect6();
	}
}
