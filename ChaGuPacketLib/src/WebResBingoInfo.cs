/*
 * Carries a DateTime plus BINGO_INFO and BINGO_MISSION_INFO lists, both null until assigned, since
 * nothing here creates them.
 */
using System;
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 빙고 미션 정보.
	public class WebResBingoInfo : WebResultBase 
	{

		public DateTime m_CreateTime;
        public List<BINGO_INFO> m_cBingoInfo;
        public List<BINGO_MISSION_INFO> m_cBingoMissionInfo;

    }
}
