/*
 * Adds only a DateTime field, m_tGoldenGoalRecvRewardDate, to WebResultBase.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
	// 골든골 이벤트 정보.
	public class WebRes_GoldenGoalInfo : WebResultBase 
	{
        public DateTime m_tGoldenGoalRecvRewardDate;
    }
}
