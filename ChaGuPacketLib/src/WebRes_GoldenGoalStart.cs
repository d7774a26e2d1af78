/*
 * Golden goal start payload: four counters, a boost list, a BattlePlayTeamInfo, uniform and shoe
 * ints, a byte continue flag, a float factor, existTactics and a TacticPresets value.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 게임 시작을 알림.
	public class WebRes_GoldenGoalStart : WebResultBase 
	{
	    public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public List<ITEM_CARD> m_cListBoostItem;
		public BattlePlayTeamInfo m_tTeamInfo;
		public int m_nUsedUniform;
		public int m_nUsedShoes;
		public byte m_nContinuePlay;
		public float m_fFactor;
		public byte existTactics;
		public TacticPresets m_tTacticPresets;
    }
}
