/*
 * Returns a ticket count, DateTime values for match eligibility and last play end, daily play and
 * reward counts, and three LIVE_BTL_RECORD structs for random, friend and specific matches.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using PacketLib;

namespace ChaGuPacketLib
{
	public class WebResLiveBattleInfo : PacketLib.WebResultBase
	{
        public int m_nLiveBattleTicket;
        public DateTime m_tEnableMatchDate;
        public DateTime m_tLastPlayEndDate;
        public int m_nDailyPlayCount;
        public int m_nDailyPlayRewardCount;
        public PktStruct.LIVE_BTL_RECORD m_tRand_Match_Record;
        public PktStruct.LIVE_BTL_RECORD m_tFriend_Match_Record;
        public PktStruct.LIVE_BTL_RECORD m_tSpeific_Match_Record;
	}
}
