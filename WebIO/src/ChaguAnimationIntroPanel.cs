/*
 * Intro panel that hides itself when PanelClose is called.
 */
using UnityEngine;

public class ChaguAnimationIntroPanel : MonoBehaviour {

	private void PanelClose()
	{
		gameObject.SetActive(false);
	}
	
	
}
