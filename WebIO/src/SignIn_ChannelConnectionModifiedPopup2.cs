/*
 * Two-button popup that sends a preset OK or Cancel channel-connection option to the session. Each
 * click hides the popup and stops there if its option is null. Otherwise the result callback logs
 * the outcome.
 */
using UnityEngine;

public class SignIn_ChannelConnectionModifiedPopup2 : MonoBehaviour {
    public UILabel mainMessageLabel;
    public NMChannelConnectOption OkOption;
    public NMChannelConnectOption CancelOption;

    public void OnClickOK() {
        gameObject.SetActive(false);
        if (OkOption == null) {
            return;
        }
        Debug.Log("SignIn_ChannelConnectionModifiedPopup2 OK clicked.");
        NMSession.GetInstance().SelectChannelConnectOption(OkOption, delegate (NMResult result) {
            if (result.IsSuccess()) {
                Debug.Log("SignIn_ChannelConnectionModifiedPopup2 OK click return Success.");
                // Only a successful OK returns the game to its first scene; a successful Cancel
                // just logs.
                GameManager.Instance.GotoFirstSceneByNetworkError();
            } else {
                Debug.Log("SignIn_ChannelConnectionModifiedPopup2 OK click return Fail.");
            }
        });
    }

    public void OnClickCancel() {
        gameObject.SetActive(false);
        if (CancelOption == null) {
            return;
        }
        Debug.Log("SignIn_ChannelConnectionModifiedPopup2 Cancel clicked.");
        NMSession.GetInstance().SelectChannelConnectOption(CancelOption, delegate (NMResult result) {
            if (result.IsSuccess()) {
                Debug.Log("SignIn_ChannelConnectionModifiedPopup2 Cancel click return Success.");
            } else {
                Debug.Log("SignIn_ChannelConnectionModifiedPopup2 Cancel click return Fail.");
            }
        });
    }
}
