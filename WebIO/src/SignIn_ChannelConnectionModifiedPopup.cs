/*
 * Popup that shows up to four channel-connection choices (create, update, load, cancel) and
 * forwards the chosen one to the session. Assigning ChannelConnectOptionList indexes the options
 * by type, disables every button with the label "(-)", and then enables and labels each button
 * whose type appears in the list. A click hides the popup, looks up the option for that button's
 * type, and passes it with the matching public callback to NMSession.SelectChannelConnectOption.
 * If the session's player ID differs after that call, the game returns to its first scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignIn_ChannelConnectionModifiedPopup : MonoBehaviour {
    public UILabel mainMessageLabel;
    public UILabel subMessageLabel;
    public UIButton createButton;
    public UIButton updateButton;
    public UIButton loadButton;
    public UIButton cancelButton;
    public UILabel createButtonLabel;
    public UILabel updateButtonLabel;
    public UILabel loadButtonLabel;
    public UILabel cancelButtonLabel;

    public NMSession.SelectChannelConnectOptionDelegate callback_Create;
    public NMSession.SelectChannelConnectOptionDelegate callback_Update;
    public NMSession.SelectChannelConnectOptionDelegate callback_Load;
    public NMSession.SelectChannelConnectOptionDelegate callback_Cancel;
    private List<NMChannelConnectOption> _channelConnectOptionList;
    /// <summary>
    /// Click handlers read options from this map rather than from the list.
    /// </summary>
    private Dictionary<NMChannelConnectOptionType, NMChannelConnectOption> channelConnectOptionMap =
        new Dictionary<NMChannelConnectOptionType, NMChannelConnectOption>();
    public List<NMChannelConnectOption> ChannelConnectOptionList {
        set {
            // Assigning the same list instance again is ignored, so in-place edits to that list
            // are not reapplied. The value must not be null, because the loops below enumerate it.
            if (_channelConnectOptionList == value) return;

            _channelConnectOptionList = value;
            channelConnectOptionMap.Clear();
            foreach (NMChannelConnectOption opt in _channelConnectOptionList) {
                // When the list has duplicate types, the later option overwrites the earlier one,
                // both here and in the button label set below.
                channelConnectOptionMap[opt.Type] = opt;
            }
            // Clearing first keeps buttons whose type is missing from the new list disabled,
            // instead of leaving an earlier option's state on them.
            ClearButtons();

            foreach (NMChannelConnectOption opt in _channelConnectOptionList) {
                switch (opt.Type) {
                case NMChannelConnectOptionType.CreateChannelConnection:
                    SetButton(createButton, createButtonLabel, opt);
                    break;
                case NMChannelConnectOptionType.UpdateChannelConnection:
                    SetButton(updateButton, updateButtonLabel, opt);
                    break;
                case NMChannelConnectOptionType.LoadChannelConnection:
                    SetButton(loadButton, loadButtonLabel, opt);
                    break;
                case NMChannelConnectOptionType.Cancel:
                    SetButton(cancelButton, cancelButtonLabel, opt);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// A null option disables the button and labels it "(-)". Otherwise the button is enabled and
    /// labelled with the option's type and shortened IDs.
    /// </summary>
    private void SetButton(UIButton btn, UILabel lbl, NMChannelConnectOption opt) {
        if (opt == null) {
            btn.isEnabled = false;
            lbl.text = "(-)";
            return;
        }
        btn.isEnabled = true;
        // Shows at most the first eight characters of each ID, so "ABCDEFGHIJ" becomes "ABCDEFGH",
        // and shows "-" when the ID is null or empty.
        string pid =
            string.IsNullOrEmpty(opt.PlayerID) ? "-" : opt.PlayerID.Substring(0, Mathf.Min(8, opt.PlayerID.Length));
        string cid =
            string.IsNullOrEmpty(opt.ChannelID) ? "-" : opt.ChannelID.Substring(0, Mathf.Min(8, opt.ChannelID.Length));

        switch (opt.Type) {
        case NMChannelConnectOptionType.CreateChannelConnection:
            lbl.text = string.Format("(Create) PID:{0} CID:{1}", pid, cid);
            break;
        case NMChannelConnectOptionType.UpdateChannelConnection:
            lbl.text = string.Format("(Update) PID:{0} CID:{1}", pid, cid);
            break;
        case NMChannelConnectOptionType.LoadChannelConnection:
            lbl.text = string.Format("(Load) PID:{0} CID:{1}", pid, cid);
            break;
        case NMChannelConnectOptionType.Cancel:
            lbl.text = string.Format("(Cancel) PID:{0} CID:{1}", pid, cid);
            break;
        }
    }

    private void ClearButtons() {
        SetButton(createButton, createButtonLabel, null);
        SetButton(updateButton, updateButtonLabel, null);
        SetButton(loadButton, loadButtonLabel, null);
        SetButton(cancelButton, cancelButtonLabel, null);
    }

    public void OnClickCreateButton() {
        OnClickButton(NMChannelConnectOptionType.CreateChannelConnection, callback_Create);
    }

    public void OnClickUpdateButton() {
        OnClickButton(NMChannelConnectOptionType.UpdateChannelConnection, callback_Update);
    }

    public void OnClickLoadButton() {
        OnClickButton(NMChannelConnectOptionType.LoadChannelConnection, callback_Load);
    }

    public void OnClickCancelButton() {
        OnClickButton(NMChannelConnectOptionType.Cancel, callback_Cancel);
    }

    private void OnClickButton(NMChannelConnectOptionType type, NMSession.SelectChannelConnectOptionDelegate callback) {
        // The popup hides first, so a click whose type has no option still closes it.
        gameObject.SetActive(false);
        if (!channelConnectOptionMap.ContainsKey(type)) {
            return;
        }
        // The player ID is read before and after the call, so only a change made before
        // SelectChannelConnectOption returns is detected here.
        string currentPlayerID = NMSession.GetInstance().GetPlayerID();
        NMSession.GetInstance().SelectChannelConnectOption(channelConnectOptionMap[type], callback);
        if (NMSession.GetInstance().GetPlayerID() != currentPlayerID) {
            ProcessAfterPlayerIDChange();
        }
    }

    private void ProcessAfterPlayerIDChange() {
        GameManager.Instance.GotoFirstSceneByNetworkError();
    }
}
