/*
 * Shows the session's player ID, Facebook channel ID and a shortened game token from NMSession,
 * and switches between the connect and disconnect buttons. Connecting goes through KakaoManager
 * and disconnecting through NMSession. Both refresh the labels when their callback returns,
 * whatever the outcome. IsConnectingToFacebook stays true from the connect request until that
 * callback runs.
 */
using UnityEngine;

public class FacebookAccountUI : MonoBehaviour
{
	public UIButton connectToFacebookButton;

	public UIButton disconnectFromFacebookButton;

	public UILabel playerIDLabel;

	public UILabel channelIDLabel;

	public UILabel gameTokenLabel;

	public bool IsConnectingToFacebook;
	
	private static FacebookAccountUI _instance = null;
	/// <summary>
	/// Unlike EscapeEventManager, an instance created here is not kept across scene loads.
	/// </summary>
	public static FacebookAccountUI Instance
	{
		get
		{
			if ( _instance == null )
			{
				_instance = FindObjectOfType(typeof(FacebookAccountUI)) as FacebookAccountUI;
				
				if ( _instance == null )
				{
					GameObject instanceObject = new GameObject("FacebookAccountUI");
					_instance = instanceObject.AddComponent<FacebookAccountUI>();
				}
			}
			return _instance;
		}
	}		

	private void ConnectToFacebook()
	{
		this.IsConnectingToFacebook = true;
		KakaoManager.Instance.ConnectToFacebook(delegate(string param, bool success)
		{
			this.IsConnectingToFacebook = false;
			this.RefreshAccountUI();
		}, string.Empty);
	}

	private void DisconnectFromFacebook()
	{
		NMSession.GetInstance().DisconnectFromChannel(NMChannel.Facebook, delegate(NMResult result)
		{
			if (result.IsSuccess())
			{
			}
			this.RefreshAccountUI();
		});
	}
	
	public void RefreshAccountUI()
	{
		string playerID = NMSession.GetInstance().GetPlayerID();
		string channelID = NMSession.GetInstance().GetChannelID(NMChannel.Facebook);
		string gameToken = NMSession.GetInstance().GetGameToken();
		if (string.IsNullOrEmpty(playerID))
		{
			this.playerIDLabel.text = "PID: None";
		}
		else
		{
			this.playerIDLabel.text = "PID: " + playerID;
		}
		if (string.IsNullOrEmpty(channelID))
		{
			this.channelIDLabel.text = "CID: None";
		}
		else
		{
			this.channelIDLabel.text = "CID: " + channelID;
		}
		if (string.IsNullOrEmpty(gameToken))
		{
			this.gameTokenLabel.text = "GameToken: None";
		}
		else
		{
			// Only the first 24 characters are shown; Substring requires the token to have at
			// least that many.
			this.gameTokenLabel.text = "GameToken: " + gameToken.Substring(0, 24);
		}
		// A non-empty Facebook channel ID counts as connected, so only the disconnect button is
		// enabled.
		if (!string.IsNullOrEmpty(channelID))
		{
			this.disconnectFromFacebookButton.isEnabled = true;
			this.connectToFacebookButton.isEnabled = false;
		}
		else
		{
			this.disconnectFromFacebookButton.isEnabled = false;
			this.connectToFacebookButton.isEnabled = true;
		}
	}
}
