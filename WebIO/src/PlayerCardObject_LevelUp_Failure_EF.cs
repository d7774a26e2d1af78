using UnityEngine;

public class PlayerCardObject_LevelUp_Failure_EF : MonoBehaviour {
    
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Failure effect finished; closes out the level-up sequence the same way a success does.
	/// </summary>
	private void End ()
    {
        TeamManagingMain.Instance.PlayerLevelUpPopupScript.LevelupEffectEnd();
	}
}
