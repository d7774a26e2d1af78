using UnityEngine;

public class SocialCountDeficitPopup : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Plays sound 1000 each time the popup is shown.
	/// </summary>
	public void OpenPopup()
	{
		this.gameObject.SetActive(true);
		SoundManager.Instance.PlaySound(1000, 0.0f, 1.0f, false, 0.0f, null);
	}

	void ClickCharge()
	{

	}

	/// <summary>
	/// Cancel and OK both only hide the popup.
	/// </summary>
	void ClickCancel()
	{
		this.gameObject.SetActive(false);
	}

	void ClickOK()
	{
		this.gameObject.SetActive(false);
	}
}
