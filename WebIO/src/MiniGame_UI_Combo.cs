/*
 * Shows a combo count as a number sprite plus a text sprite: Start hides both, and UpdateCombo
 * reveals them with a scale tween for positive counts and hides them otherwise.
 */
using UnityEngine;

public class MiniGame_UI_Combo : MonoBehaviour {

	public GameObject ComboNum;
	public GameObject ComboText;
	
	
	// Use this for initialization
	void Start () {
		UISprite NumSprite = ComboNum.GetComponent<UISprite>();
		NumSprite.enabled = false;
		
		UISprite TextSprite = ComboText.GetComponent<UISprite>();
		TextSprite.enabled = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateCombo(int combocount)
	{
		UISprite NumSprite = ComboNum.GetComponent<UISprite>();
		UISprite TextSprite = ComboText.GetComponent<UISprite>();

		if( combocount > 0 )
		{
			if( NumSprite != null ){
				NumSprite.enabled = true;
			
				// The count is appended to the sprite name, so a combo of 7 selects "Number_7".
				string name = "Number_" + combocount;
			    NumSprite.spriteName = name;
			}

			// The tween target is a fixed scale of 2, reached over 0.2 seconds.
			iTween.ScaleTo(ComboNum, iTween.Hash("scale", new Vector3(2.0f, 2.0f, 1),"time", 0.2f));

			TextSprite.enabled = true;
			
		}
		else
		{
			NumSprite.enabled = false;
			TextSprite.enabled = false;
		}
	}
}
