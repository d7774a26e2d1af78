using UnityEngine;

public class ManagerTacticCall : MonoBehaviour {

	public UILabel	TacticCallLabel;

	float		showTime = -1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Closes itself once its 1.5 s display time has passed.
		if(gameObject.activeSelf == true)
		{
			if (showTime < Time.time)
			{
				showTime = -1.0f;
				gameObject.SetActive(false);
			}
		}
	}

	public void OpenPopup(string stTex)
	{
		gameObject.SetActive(true);
		// Each call restarts the 1.5 s window, so a new call extends the display.
		showTime = Time.time + 1.5f;
		TacticCallLabel.text = stTex;
	}
}
