/*
 * A FriendInfo list plus a byte field named m_nLastFlag.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 친구목록 가져오기.
	public class WebResFriend : WebResultBase 
	{
		public List<FriendInfo> m_cFriendList;
		public byte m_nLastFlag;
    }
}
