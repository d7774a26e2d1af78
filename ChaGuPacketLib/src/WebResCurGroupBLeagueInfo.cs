/*
 * Adds one list of BGroupTeamInfo entries, left null until assigned.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 배틀리그 참여팀 목록.
	public class WebResCurGroupBLeagueInfo : WebResultBase 
	{
		public List<BGroupTeamInfo> m_cBGroupTeamList;
    }
}
