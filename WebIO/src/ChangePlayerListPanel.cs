/*
 * Relays a close-button press to onClickCloseButton when it is set.
 */
using UnityEngine;

public class ChangePlayerListPanel : MonoBehaviour {
	public System.Action onClickCloseButton = null;

	void CloseChangePlayerListButtonDown() {
		if(onClickCloseButton != null)
			onClickCloseButton();
	}
}
