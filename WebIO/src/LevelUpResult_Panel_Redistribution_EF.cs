using UnityEngine;

public class LevelUpResult_Panel_Redistribution_EF : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{ 
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Called by an animation event at the end of the redistribution effect; hands control back to
	/// the level-up result popup.
	/// </summary>
	private void Set()
	{
		TeamManagingMain.Instance.LevelupResultPopupScript.RedistributeEffectEnd ();
	}
}
