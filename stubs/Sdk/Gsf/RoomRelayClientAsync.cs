// Stand-in for the GSF room-relay client: the relay requests, encoded by the relay protocol's
// serializer (RoomRelayProtocolSerializer) and sent on the client's connection (framing:
// GsfClientAsync.cs).

using dravelio.gsf.room_relay.protocol;
using marble.gsf;

namespace RoomRelayClient
{
	public class RoomRelayClientAsync : GsfClientAsync<RoomRelayClientAsync>
	{
		public RoomRelayClientAsync() : base(new global::RoomRelayProtocolSerializer())
		{
		}

		public void SignIn(string sessionId)
		{
			Send(new SignInReq() { sessionId = sessionId });
		}

		public void ChannelJoin(int channelNo, bool echoOpt)
		{
			Send(new JoinChannelReq() { channelNo = channelNo, echoOpt = echoOpt });
		}

		public void ChannelLeave(int channelNo, bool echoOpt)
		{
			Send(new LeaveChannelReq() { channelNo = channelNo, echoOpt = echoOpt });
		}

		public void ChannelRelay(KindOfMsg kindOfMsg, ref byte[] relayMsg, bool echoOpt)
		{
			Send(new SendRelayMsgReq() { kindOfMsg = kindOfMsg, relayMsg = relayMsg, echoOpt = echoOpt });
		}

		public void WhisperReq(string target, ref byte[] whisperMsg)
		{
			Send(new SendWhisperMsgReq() { target = target, whisperMsg = whisperMsg });
		}

		/// <summary>
		/// channelNo -1 sends to every channel.
		/// </summary>
		public void BroadcastNoti(int channelNo, ref byte[] notiMsg)
		{
			Send(new BroadcastNoitMsgReq() { channelNo = channelNo, notiMsg = notiMsg });
		}
	}
}
