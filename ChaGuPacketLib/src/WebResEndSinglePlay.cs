/*
 * Single play result: a MATCH_BASE_REWARD, in-game, owner and rival mission gold, four counters,
 * match results, four PLAYER_POINT_RECORD lists split by goal, assist, saving and defense, and
 * mission lists; no list is created here.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 싱글플레이 결과를 알린다.
	public class WebResEndSinglePlay : WebResultBase 
	{
		public MATCH_BASE_REWARD m_tMatchBaseReward;
		public long m_nInGameplayGold;
		public long m_nOwnerMissionGold;
		public long m_nRivalMissionGold;
		public long m_nFinalGold;
		public int m_nFinalCash;
		public int m_nFinalSocialCount;
		public int m_nFinalBallCount;
		public List<SINGLE_MATCH_INFO> m_cListPlayResult;
		public List<PLAYER_POINT_RECORD> m_cPlayerRecord_Goal;
		public List<PLAYER_POINT_RECORD> m_cPlayerRecord_Assist;
		public List<PLAYER_POINT_RECORD> m_cPlayerRecord_Saving;
		public List<PLAYER_POINT_RECORD> m_cPlayerRecord_Defense;
		public List<MISSION_REWARD> m_cMissionRewardList;
		public List<COMPLETE_MISSION> m_cCompleteMissionList;
    }
}
