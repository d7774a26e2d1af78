using UnityEngine;

public class PlayerLevelUP_CardFire_EF02 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Second card fire effect finished; advances the level-up popup to step 4.
	/// </summary>
	private void End()
    {
        TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelupEffect4();
    }
}
