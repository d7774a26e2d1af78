/*
 * Shows this popup with a sound cue, and hides it again on either OK or cancel.
 */
using UnityEngine;

public class CostLimitPopup : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void OpenPopup()
	{
		gameObject.SetActive(true);
		SoundManager.Instance.PlaySound(1000);
	}
	
	void ClickOK(){
		gameObject.SetActive(false);
	}

	void ClickCancel(){
		gameObject.SetActive (false);
	}
}
