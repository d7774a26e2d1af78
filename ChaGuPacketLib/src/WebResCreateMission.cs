/*
 * Adds an expiry DateTime, a byte mission type, and int mission number and round.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
	// 미션 생성.
	public class WebResCreateMission : WebResultBase 
	{
		public DateTime m_tExpireTime;
		public byte m_nMissionType;
		public int m_nMissionNumber;
		public int m_nRound;
    }
}
