/*
 * Shows a network error message and keeps the send and open types given to OpenPanel, then passes
 * them to NetManager when OK is clicked.
 */
using UnityEngine;

public class NetworkErrorPopup : MonoBehaviour
{
	public UIButton okButton;
    public UILabel mainLabel;
	
	private int sendType;
    private int openType;

    void Start()
    {
    }
    
    void Update()
    {
    }

    public void OpenPanel(string text, int _sendType, int _openType)
    {
        mainLabel.text = text;

        sendType = _sendType;
        openType = _openType;

        // Open type 4 leaves OK disabled, and IsOpenErrorPopup then reports false even while the
        // popup is shown.
        if (openType == 4)
		{
            okButton.isEnabled = false;	
		}
		else
		{
            okButton.isEnabled = true;
		}

		gameObject.SetActive(true);
        UIButtonMessage.blockSendClickMessage = false;
    }

	public void ClosePopup()
    {
		if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    private void ClickOkButton()
    {
		gameObject.SetActive(false);
		
		NetManager.Instance.ProcessErrorPopup(sendType, openType);
    }

    public bool IsOpenErrorPopup()
    {
        return gameObject.activeSelf && openType != 4;
    }

	void ClickOK()
	{
		gameObject.SetActive(false);
	}
}
