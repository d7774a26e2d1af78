/*
 * Shows two text labels as a short popup that hides itself 1.5 seconds after OpenPopup, and
 * calling OpenPopup again restarts that timer.
 */
using UnityEngine;

public class ActiveCheck : MonoBehaviour {
	public UILabel[] Label = new UILabel[2];

	private float showTime = -1.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( gameObject.activeSelf == true && showTime < Time.time )
		{
			showTime = -1.0f;
			gameObject.SetActive( false );
		}
	}

	public void OpenPopup( string stTex1, string stTex2 )
	{
		gameObject.SetActive( true );
		showTime = Time.time + 1.5f;

		Label[ 0 ].text = stTex1;
		Label[ 1 ].text = stTex2;
	}
}
