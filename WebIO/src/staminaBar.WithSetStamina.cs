using UnityEngine;

public class staminaBar : MonoBehaviour {
	public tk2dSprite staminaSprite;
	
	// Use this for initialization
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		staminaSprite.scale = new Vector3( 72.0f, 1.0f, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {							
	}
	
	public void setStamina(float fPercent)
	{
		// Scales x to 360 * fPercent / 100 (50 gives 180), and y and z are also set to 360, unlike
		// the 72 x 1 x 1 set in Start.
		staminaSprite.scale = new Vector3( 360.0f * fPercent/100.0f, 360.0f, 360.0f);		
	}
}
