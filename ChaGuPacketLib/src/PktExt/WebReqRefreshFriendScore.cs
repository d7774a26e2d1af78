/*
 * Request/result pair for refreshing friend scores. The request exposes a ReqFriend payload
 * through GetContentObject, and the result's friend list stays null until filled, so readers must
 * check it before iterating.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.PktExt
{
	public class WebReqRefreshFriendScore : WebRequestBase
	{
		public Content.ReqFriend m_Content = new Content.ReqFriend();
		public WebReqRefreshFriendScore() : base("http://localhost:8013", "/aspx_common/RefreshFriendScore.aspx", false, "POST", 1, 20)
        {
        }

		public override object GetContentObject()
		{
			return m_Content;
		}
	}

	public class WebResRefreshFriendScore : WebResultBase
	{
		public List<FriendInfo> m_cFriendInfo = null;
		public byte m_nLastFlag = 0;
	}
}
