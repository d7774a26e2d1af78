// Stand-in for the game's chat server (the server ChattingClientAsync reaches, at the
// <chattingserveraddress> of the server-info file): sign-in, join and leave one of its channels,
// chat to the others in the channel, and broadcast notices. Messages are the chat protocol's
// (ChatProtocol), encoded by ChatProtocolSerializer.
using System;
using dravelio.gsf.chat.protocol;

namespace GameServer
{
    /// <summary>
    /// Handles chat protocol messages by id and answers each known request with a result code,
    /// keeping each peer's channel in m_nChannelNo, which a leave sets to -1. Sign-in answers with
    /// the first channel under 100 users, or channel 99 if all are full. Join and chat then check
    /// m_bSignedIn and that channel number. Chat goes to the sender's channel mates, while notices
    /// go to every peer InChannel gives for the requested channel, the sender not skipped. Unknown
    /// ids are only logged.
    /// </summary>
    public class ChatRoom : Room
    {
        public const int ChannelCount = 100;
        public const int MaxChannelUsers = 100;

        public ChatRoom()
        {
            m_sName = "chat";
            m_Model = new ChatProtocolSerializer();
        }

        public override void Receive(Peer peer, int msgid, byte[] payload)
        {
            switch ((MsgId)msgid)
            {
                case MsgId.MSGID_SIGN_IN_REQ:
                    {
                        // The reply names the first channel with room, which the client joins.
                        SignIn(peer, Read<SignInReq>(payload).sessionId);
                        int channelNo = 0;
                        while (channelNo < ChannelCount - 1 && InChannel(channelNo).Count >= MaxChannelUsers)
                            ++channelNo;
                        Send(peer, new SignInRes() { result = ChatErrorNo.CHAT_ERROR_OK, channelCount = ChannelCount, channelNo = channelNo });
                        break;
                    }
                case MsgId.MSGID_JOIN_CHANNEL_REQ:
                    {
                        JoinChannelReq req = Read<JoinChannelReq>(payload);
                        ChatErrorNo result = ChatErrorNo.CHAT_ERROR_OK;
                        if (!peer.m_bSignedIn)
                            result = ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON;
                        else if (req.channelNo < 0 || req.channelNo >= ChannelCount)
                            result = ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX;
                        else if (peer.m_nChannelNo != req.channelNo && InChannel(req.channelNo).Count >= MaxChannelUsers)
                            result = ChatErrorNo.CHAT_ERROR_CHANNEL_FULL;
                        else
                            peer.m_nChannelNo = req.channelNo;
                        Send(peer, new JoinChannelRes() { result = result, channelNo = req.channelNo });
                        Console.WriteLine(string.Format("[chat] {0} joins {1}: {2}", peer.m_sName, req.channelNo, result));
                        break;
                    }
                case MsgId.MSGID_LEAVE_CHANNEL_REQ:
                    {
                        LeaveChannelReq leave = Read<LeaveChannelReq>(payload);
                        ChatErrorNo result = peer.m_nChannelNo == leave.channelNo ? ChatErrorNo.CHAT_ERROR_OK : ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX;
                        if (result == ChatErrorNo.CHAT_ERROR_OK)
                            peer.m_nChannelNo = -1;
                        Send(peer, new LeaveChannelRes() { result = result, channelNo = leave.channelNo });
                        break;
                    }
                case MsgId.MSGID_SEND_CHAT_MSG_REQ:
                    {
                        SendChatMsgReq req = Read<SendChatMsgReq>(payload);
                        bool joined = peer.m_bSignedIn && peer.m_nChannelNo >= 0;
                        Send(peer, new SendChatMsgRes() { result = joined ? ChatErrorNo.CHAT_ERROR_OK : ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL });
                        if (!joined)
                            break;
                        foreach (Peer other in InChannel(peer.m_nChannelNo))
                        {
                            if (other != peer)
                                Send(other, new ChatMsgNoti() { name = peer.m_sName, channelNo = peer.m_nChannelNo, chatMsg = req.chatMsg, kindOfMsg = req.kindOfMsg });
                        }
                        break;
                    }
                case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ:
                    {
                        // To everyone in the channel, or everyone signed in for -1, the sender too.
                        BroadcastNoitMsgReq req = Read<BroadcastNoitMsgReq>(payload);
                        Send(peer, new BroadcastNoitMsgRes() { result = peer.m_bSignedIn ? ChatErrorNo.CHAT_ERROR_OK : ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON });
                        if (!peer.m_bSignedIn)
                            break;
                        foreach (Peer other in InChannel(req.channelNo))
                            Send(other, new ChatMsgNoti() { name = peer.m_sName, channelNo = other.m_nChannelNo, chatMsg = req.notiMsg, kindOfMsg = KindOfMsg.MSG_GLOBAL });
                        break;
                    }
                default:
                    Console.WriteLine("[chat] unknown message " + msgid);
                    break;
            }
        }
    }
}
