/*
 * Gives the relay protocol's message shapes as protobuf-net contracts. There are request and reply
 * pairs for sign-in, joining and leaving a channel, relaying a payload, broadcasting and
 * whispering, plus the notices a peer receives and the bare Ping and Pong. Requests carry what the
 * caller sends: a session id, a channel number, a payload or a target name. Replies carry a
 * RelayErrorNo result and at times the channel state, and notices add a name to the payload.
 * Payloads are byte arrays held as opaque bytes, unlike the chat protocol's string messages.
 */
#pragma warning disable CS1591, CS0612, CS3021

using System.Collections.Generic;

namespace dravelio.gsf.room_relay.protocol
{
    // Messages of the relay protocol. Field 1 is always msgid, and it starts at the message's own
    // id: the serializer leaves that id off the wire and a reader keeps what the new object holds.
    // Extensible keeps the fields a newer peer sends and this side does not know, so they are
    // written back out.

    [global::ProtoBuf.ProtoContract(Name = @"SignInReq")]
    public class SignInReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.signIn_t;
        /// <summary>
        /// sessionId stays null until it is set; protobuf-net leaves a null string off the wire
        /// rather than sending it empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)] public string sessionId { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"SignInRes")]
    public class SignInRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.signIn_r;
        [global::ProtoBuf.ProtoMember(2)] public RelayErrorNo result { get; set; }
        /// <summary>
        /// Unlike the chat protocol's SignInRes, this reply has no channelNo, only the count; the
        /// channel number appears in the join request and reply.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)] public int channelCount { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"JoinChannelReq")]
    public class JoinChannelReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.joinChannel_t;
        [global::ProtoBuf.ProtoMember(2)] public int channelNo { get; set; }
        /// <summary>
        /// echoOpt starts false. The same flag sits at field 3 here and in LeaveChannelReq but at
        /// field 4 in SendRelayMsgReq, so its field number cannot be assumed across messages.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)] public bool echoOpt { get; set; }
    }

    /// <summary>
    /// userList is made here and never replaced: the reader adds each name of field 4 to it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"JoinChannelRes")]
    public class JoinChannelRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.joinChannel_r;
        [global::ProtoBuf.ProtoMember(2)] public RelayErrorNo result { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public int channelNo { get; set; }
        /// <summary>
        /// Because the list is created with the object, a reply that names no users leaves it empty
        /// rather than null. An object read into again adds the new names after any it already
        /// holds.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)] public List<string> userList { get; } = new List<string>();
    }

    [global::ProtoBuf.ProtoContract(Name = @"LeaveChannelReq")]
    public class LeaveChannelReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.leaveChannel_t;
        [global::ProtoBuf.ProtoMember(2)] public int channelNo { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public bool echoOpt { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"LeaveChannelRes")]
    public class LeaveChannelRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.leaveChannel_r;
        [global::ProtoBuf.ProtoMember(2)] public RelayErrorNo result { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public int channelNo { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"SendRelayMsgReq")]
    public class SendRelayMsgReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.relayMsg_t;
        [global::ProtoBuf.ProtoMember(2)] public byte[] relayMsg { get; set; }
        /// <summary>
        /// kindOfMsg starts at MSG_ALL (1) rather than 0, the value KindOfMsg's comment says a
        /// reader throws on. A request made here therefore holds a valid kind even when the caller
        /// never sets one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)] public KindOfMsg kindOfMsg { get; set; } = KindOfMsg.MSG_ALL;
        [global::ProtoBuf.ProtoMember(4)] public bool echoOpt { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"SendRelayMsgRes")]
    public class SendRelayMsgRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.relayMsg_r;
        [global::ProtoBuf.ProtoMember(2)] public RelayErrorNo result { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"RelayMsgNoti")]
    public class RelayMsgNoti : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.relayMsg_n;
        [global::ProtoBuf.ProtoMember(2)] public string name { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public int channelNo { get; set; }
        /// <summary>
        /// The notice holds the request's payload and kind but at other field numbers: payload 4
        /// and kind 5 here, against 2 and 3 in SendRelayMsgReq. Copying between them must go by
        /// property, never by field number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)] public byte[] relayMsg { get; set; }
        [global::ProtoBuf.ProtoMember(5)] public KindOfMsg kindOfMsg { get; set; } = KindOfMsg.MSG_ALL;
    }

    [global::ProtoBuf.ProtoContract(Name = @"BroadcastNoitMsgReq")]
    public class BroadcastNoitMsgReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.broadcastNoitMsg_t;
        /// <summary>
        /// notiMsg is a byte array here, whereas the chat protocol's BroadcastNoitMsgReq holds a
        /// string under the same field number 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)] public byte[] notiMsg { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public int channelNo { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"BroadcastNoitMsgRes")]
    public class BroadcastNoitMsgRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.broadcastNoitMsg_r;
        [global::ProtoBuf.ProtoMember(2)] public RelayErrorNo result { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"SendWhisperMsgReq")]
    public class SendWhisperMsgReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.sendWhisperMsg_t;
        /// <summary>
        /// The whisper is addressed by name through target. WhisperMsgNoti has no target field,
        /// only name, the payload and a kind.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)] public string target { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public byte[] whisperMsg { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"SendWhisperMsgRes")]
    public class SendWhisperMsgRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.sendWhisperMsg_r;
        [global::ProtoBuf.ProtoMember(2)] public RelayErrorNo result { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"WhisperMsgNoti")]
    public class WhisperMsgNoti : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.whisperMsg_n;
        [global::ProtoBuf.ProtoMember(2)] public string name { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public byte[] whisperMsg { get; set; }
        /// <summary>
        /// Unlike RelayMsgNoti, which starts at MSG_ALL, this notice starts at NOT_DEFINED (5), so
        /// a whisper whose kind is never set reads as that kind.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)] public KindOfMsg kindOfMsg { get; set; } = KindOfMsg.NOT_DEFINED;
    }

    [global::ProtoBuf.ProtoContract(Name = @"Ping")]
    public class Ping : global::ProtoBuf.Extensible
    {
        /// <summary>
        /// Ping and Pong carry only msgid, 15 here and 16 in Pong, so the id alone tells them apart
        /// from each other and from every other relay message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MIN;
    }

    [global::ProtoBuf.ProtoContract(Name = @"Pong")]
    public class Pong : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MAX;
    }
}

#pragma warning restore CS1591, CS0612, CS3021
