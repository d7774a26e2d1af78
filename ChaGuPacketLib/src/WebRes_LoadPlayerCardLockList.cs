/*
 * Adds a list of long values, m_PlayerLockList, null until assigned.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 선수카드 잠금.
	public class WebRes_LoadPlayerCardLockList : WebResultBase 
	{
		public List<long> m_PlayerLockList;
    }
}
