// Stand-in for the GSF chat client: the chat requests, encoded by the chat protocol's serializer
// (ChatProtocolSerializer) and sent on the client's connection (framing: GsfClientAsync.cs).

using dravelio.gsf.chat.protocol;
using marble.gsf;

namespace ChatClient_Unity
{
	public class ChattingClientAsync : GsfClientAsync<ChattingClientAsync>
	{
		public ChattingClientAsync() : base(new ChatProtocolSerializer())
		{
		}

		public void SignIn(string sessionId)
		{
			Send(new SignInReq() { sessionId = sessionId });
		}

		public void ChannelJoin(int channelNo)
		{
			Send(new JoinChannelReq() { channelNo = channelNo });
		}

		public void ChannelLeave(int channelNo)
		{
			Send(new LeaveChannelReq() { channelNo = channelNo });
		}

		public void ChannelChat(KindOfMsg kindOfMsg, string chatMsg)
		{
			Send(new SendChatMsgReq() { kindOfMsg = kindOfMsg, chatMsg = chatMsg });
		}

		/// <summary>
		/// channelNo -1 sends to every channel.
		/// </summary>
		public void BroadcastNoti(int channelNo, string notiMsg)
		{
			Send(new BroadcastNoitMsgReq() { channelNo = channelNo, notiMsg = notiMsg });
		}
	}
}
