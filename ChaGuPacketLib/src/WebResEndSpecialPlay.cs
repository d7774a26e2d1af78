/*
 * Special play result with a SPECIAL_PLAY_BASE_REWARD, an int social point reward, in-game and
 * final gold, three int counters, two REWARD_ITEM section rewards and an ITEM_CARD list.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 스페셜 게임을 종료.
	public class WebResEndSpecialPlay : WebResultBase 
	{
		public SPECIAL_PLAY_BASE_REWARD m_tBaseReward;
		public int m_nSocialPointReward;
		public long m_nInGameplayGold;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public REWARD_ITEM m_tSectionClearReward_1;
		public REWARD_ITEM m_tSectionClearReward_2;
		public List<ITEM_CARD> m_cMaskMaterialList;
    }
}
