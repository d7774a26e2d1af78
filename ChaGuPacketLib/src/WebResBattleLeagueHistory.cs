/*
 * Adds one list of BattleLeagueHistoryData to WebResultBase; it stays null until assigned.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 대회별 배틀리그 전적.
	public class WebResBattleLeagueHistory : WebResultBase 
	{
		public List<BattleLeagueHistoryData> m_cBattleLeagueHistoryList;
    }
}
