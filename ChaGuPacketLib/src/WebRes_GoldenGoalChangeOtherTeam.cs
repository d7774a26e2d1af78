/*
 * Carries a GOLDENGOAL_MATCHUSERINFO, an int cash value and a float factor.
 */
using ChaGuPacketLib.PktStruct;
using PacketLib;

namespace ChaGuPacketLib
{  	
	public class WebRes_GoldenGoalChangeOtherTeam: WebResultBase
	{			
		public GOLDENGOAL_MATCHUSERINFO m_MatchUserInfo;
		public int m_nFinalCash;
		public float m_fFactor;
	}
}
