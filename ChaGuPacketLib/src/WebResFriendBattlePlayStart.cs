/*
 * Start payload with four counters, boost and random ITEM_CARD lists, a BattlePlayTeamInfo,
 * uniform and shoe ints, a byte existTactics and a TacticPresets value.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 골든볼대회 예선경기 시작.
	public class WebResFriendBattlePlayStart : WebResultBase 
	{
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public List<ITEM_CARD> m_cListBoostItem;
		public List<ITEM_CARD> m_cListRandomItem;
		public BattlePlayTeamInfo m_tTeamInfo;
		public int m_nUsedUniform;
		public int m_nUsedShoes;
		public byte existTactics;
		public TacticPresets m_tTacticPresets;
    }
}
