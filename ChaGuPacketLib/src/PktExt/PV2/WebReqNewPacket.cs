/*
 * An empty request/result pair: GetContentObject returns null, so the request has no content
 * object, and the result adds no fields.
 */
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.PktExt.PV2
{
    public class WebReqNewPacket : WebRequestBase
	{
		public WebReqNewPacket() : base("http://localhost:8013", "/aspx_common/DetailPlayerInfo.aspx", false, "POST", 1, 20)
        {
        }

		public override object GetContentObject()
		{
			return null;
		}

	}

	public class WebResNewPacket : WebResultBase
	{
	}
}
