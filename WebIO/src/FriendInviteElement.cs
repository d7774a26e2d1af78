/*
 * Row of an invite list that stores its index and callback through SetInfo and reports that index
 * when its check button is clicked.
 */
using UnityEngine;

public class FriendInviteElement : MonoBehaviour
{
	public GameObject	inviteListObj;
	public UISprite		inviteCheckButtonSprite;
	public GameObject	inviteBlockMarkObj;
	public GameObject	inviteCheckMarkObj;
	public UILabel		inviteRemainTimeLabel;
	public UILabel		inviteKakaoNameLabel;
	
	public UITexture	inviteKakaoProfileTexture;
	
	private int			myIndex;
	private System.Action<int> clickCallBack = null;
	
	public void SetInfo(int index, System.Action<int> _clickCallBack)
	{
		myIndex = index;
		clickCallBack = _clickCallBack;
	}
	
	/// <summary>
	/// Does nothing until SetInfo supplies a callback.
	/// </summary>
	private void ClickCheckButton()
	{
		if (clickCallBack != null)
			clickCallBack(myIndex);
	}
}
