using UnityEngine;

public class PlayerCardObject_start : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Animation event; moves the level-up popup to step 3 only while bPlayerLevelUp is set,
	/// otherwise the clip ends with no side effect.
	/// </summary>
	private void Animation_End()
    {
        if (TeamManagingMain.Instance.bPlayerLevelUp)
        {
            TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelupEffect3();
        }
	}
}
