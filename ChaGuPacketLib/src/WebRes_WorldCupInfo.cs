/*
 * World cup info: a WORLDCUP_SCHEDULE list, a coin count, a PLAY_RANDOM_ITEM, a reward history
 * list and a server DateTime.
 */
using System;
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 월드컵 정보.
	public class WebRes_WorldCupInfo : WebResultBase 
	{
		public List<WORLDCUP_SCHEDULE> m_WorldCupInfoList;
		public int m_WorldCupCoin;
		public PLAY_RANDOM_ITEM m_RandomBoosterItem;
		public List<WORLDCUP_REWARD_HIST> m_RewardHistList;
		public DateTime m_tServerTime;
    }
}
