// Stand-in for the game's room-relay server (the server RoomRelayClientAsync reaches): sign-in,
// join a channel (the reply lists its users) and leave it, relay a message to the others in the
// channel (the sender too when it asks for the echo), whisper to a user by name, broadcast
// notices, and ping -> pong. Messages are the relay protocol's (RoomRelayProtocol), encoded by
// RoomRelayProtocolSerializer.
using System;
using dravelio.gsf.room_relay.protocol;

namespace GameServer
{
    public class RelayRoom : Room
    {
        public const int ChannelCount = 1000;

        public RelayRoom()
        {
            m_sName = "relay";
            m_Model = new global::RoomRelayProtocolSerializer();
        }

        public override void Receive(Peer peer, int msgid, byte[] payload)
        {
            RelayErrorNo notSignedIn = peer.m_bSignedIn ? RelayErrorNo.ERR_SUCCESS : RelayErrorNo.ERR_INVALID_TOKEN;
            switch ((MsgId)msgid)
            {
                case MsgId.signIn_t:
                    SignIn(peer, Read<SignInReq>(payload).sessionId);
                    Send(peer, new SignInRes() { result = RelayErrorNo.ERR_SUCCESS, channelCount = ChannelCount });
                    break;
                case MsgId.joinChannel_t:
                    {
                        JoinChannelReq req = Read<JoinChannelReq>(payload);
                        RelayErrorNo result = notSignedIn;
                        if (result == RelayErrorNo.ERR_SUCCESS && (req.channelNo < 0 || req.channelNo >= ChannelCount))
                            result = RelayErrorNo.ERR_INVALID_CHANNEL_NO;
                        JoinChannelRes res = new JoinChannelRes() { result = result, channelNo = req.channelNo };
                        if (result == RelayErrorNo.ERR_SUCCESS)
                        {
                            peer.m_nChannelNo = req.channelNo;
                            foreach (Peer user in InChannel(req.channelNo))
                                res.userList.Add(user.m_sName);
                        }
                        Send(peer, res);
                        Console.WriteLine(string.Format("[relay] {0} joins {1}: {2} ({3} users)", peer.m_sName, req.channelNo, result, res.userList.Count));
                        break;
                    }
                case MsgId.leaveChannel_t:
                    {
                        LeaveChannelReq req = Read<LeaveChannelReq>(payload);
                        RelayErrorNo result = peer.m_bSignedIn && peer.m_nChannelNo == req.channelNo ? RelayErrorNo.ERR_SUCCESS : RelayErrorNo.ERR_NOT_JOINED_CHANNEL;
                        if (result == RelayErrorNo.ERR_SUCCESS)
                            peer.m_nChannelNo = -1;
                        Send(peer, new LeaveChannelRes() { result = result, channelNo = req.channelNo });
                        break;
                    }
                case MsgId.relayMsg_t:
                    {
                        SendRelayMsgReq req = Read<SendRelayMsgReq>(payload);
                        RelayErrorNo result = peer.m_bSignedIn && peer.m_nChannelNo >= 0 ? RelayErrorNo.ERR_SUCCESS : RelayErrorNo.ERR_NOT_JOINED_CHANNEL;
                        Send(peer, new SendRelayMsgRes() { result = result });
                        if (result != RelayErrorNo.ERR_SUCCESS)
                            break;
                        foreach (Peer other in InChannel(peer.m_nChannelNo))
                        {
                            if (other != peer || req.echoOpt)
                                Send(other, new RelayMsgNoti() { name = peer.m_sName, channelNo = peer.m_nChannelNo, relayMsg = req.relayMsg, kindOfMsg = req.kindOfMsg });
                        }
                        break;
                    }
                case MsgId.sendWhisperMsg_t:
                    {
                        SendWhisperMsgReq req = Read<SendWhisperMsgReq>(payload);
                        Peer target = peer.m_bSignedIn ? m_Peers.Find(p => p.m_bSignedIn && p.m_sName == req.target) : null;
                        Send(peer, new SendWhisperMsgRes() { result = !peer.m_bSignedIn ? notSignedIn : target == null ? RelayErrorNo.ERR_INVALID_USER_NAME : RelayErrorNo.ERR_SUCCESS });
                        if (target != null)
                            Send(target, new WhisperMsgNoti() { name = peer.m_sName, whisperMsg = req.whisperMsg, kindOfMsg = KindOfMsg.KOM_WHISPER });
                        break;
                    }
                case MsgId.broadcastNoitMsg_t:
                    {
                        // A notice to everyone in the channel, or everyone signed in for -1, the
                        // sender too, as a system message.
                        BroadcastNoitMsgReq req = Read<BroadcastNoitMsgReq>(payload);
                        Send(peer, new BroadcastNoitMsgRes() { result = notSignedIn });
                        if (!peer.m_bSignedIn)
                            break;
                        foreach (Peer other in InChannel(req.channelNo))
                            Send(other, new RelayMsgNoti() { name = peer.m_sName, channelNo = other.m_nChannelNo, relayMsg = req.notiMsg, kindOfMsg = KindOfMsg.KOM_SYSTEM });
                        break;
                    }
                case MsgId.MIN:
                    Send(peer, new Pong());
                    break;
                default:
                    Console.WriteLine("[relay] unknown message " + msgid);
                    break;
            }
        }
    }
}
