/*
 * Adds two int deck indexes and one long uid field to WebResultBase.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{	
	// 선수교체.
	public class WebResChangePlayer : WebResultBase 
	{
		public int nSetDeckIndex;
		public int nManagerSetDeckIndex;
        public long nRepresentPlyerUid;
    }
}
