using UnityEngine;

public class PlayerLevelUP_CardFire_EF : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Card fire effect finished; advances the level-up popup to step 2.
	/// </summary>
	private void End()
    { 
        TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelupEffect2();
    }
}
