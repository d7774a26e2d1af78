#pragma warning disable CS1591, CS0612, CS3021

namespace dravelio.gsf.chat.protocol
{
    /// <summary>
    /// Message ids of the chat protocol. The serializer writes each as its own number.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgId")]
    public enum MsgId
    {
        MSGID_SIGN_IN_REQ = 1,
        MSGID_SIGN_IN_RES = 2,
        MSGID_JOIN_CHANNEL_REQ = 3,
        MSGID_JOIN_CHANNEL_RES = 4,
        MSGID_LEAVE_CHANNEL_REQ = 5,
        MSGID_LEAVE_CHANNEL_RES = 6,
        MSGID_SEND_CHAT_MSG_REQ = 7,
        MSGID_SEND_CHAT_MSG_RES = 8,
        MSGID_SEND_CHAT_MSG_NOTI = 9,
        MSGID_BROADCAST_NITIFY_MSG_REQ = 10,
        MSGID_BROADCAST_NITIFY_MSG_RES = 11
    }

    /// <summary>
    /// Results of the chat server. Zero is success, so a reply's default reads as OK. The names
    /// ChattingManager uses are the same codes under its own spelling.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ChatErrorNo")]
    public enum ChatErrorNo
    {
        CHAT_ERROR_OK = 0, None = CHAT_ERROR_OK,
        CHAT_ERROR_NOT_IN_QUEUE = 1,
        CHAT_ERROR_NOT_SIGNED_ON = 2, InvalidToken = CHAT_ERROR_NOT_SIGNED_ON,
        CHAT_ERROR_NOT_QUEUE_INFO = 3,
        CHAT_ERROR_TRUE = 4,
        CHAT_ERROR_FALSDE = 5,
        CHAT_ERROR_INVALID_CHANNEL_INDEX = 6, IncorrectChannelNo = CHAT_ERROR_INVALID_CHANNEL_INDEX,
        CHAT_ERROR_WRONG_CHANNEL_INDEX = 7,
        CHAT_ERROR_CHANNEL_FULL = 8, ChannelIsFull = CHAT_ERROR_CHANNEL_FULL,
        CHAT_ERROR_WRONG_USER_ID = 9,
        CHAT_ERROR_WRONG_NICKNAME = 10,
        CHAT_ERROR_WRONG_USER_LEVEL = 11,
        CHAT_ERROR_STOP_CHANNEL = 12,
        CHAT_ERROR_GONE_CHANNEL = 13,
        CHAT_ERROR_WRONG_CHANNEL_FLAG = 14,
        CHAT_ERROR_NOT_FOUND_CHANNEL = 15
    }

    /// <summary>
    /// Kinds of chat message. ChattingManager's names take the numbers in the order it tests them;
    /// MSG_GLOBAL, the default, is left off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"KindOfMsg")]
    public enum KindOfMsg
    {
        MSG_GLOBAL = 1, CHAT = MSG_GLOBAL,
        MSG_CHANNEL = 2, SYSTEM = MSG_CHANNEL,
        MSG_PROPOSAL = 3, NOTICE = MSG_PROPOSAL,
        MSG_WHISPER = 4, ADMIN = MSG_WHISPER
    }

    /// <summary>
    /// Chat limits. The code gives no sizes for them, only that each differs from the others (the
    /// reader switches on them), so they are numbered in order.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ConstValue")]
    public enum ConstValue
    {
        MAX_MSG_LEN = 1,
        NICKNAME_LEN = 2,
        MAX_CHANNEL_COUNT = 3,
        DISPLAY_MSG_COUNT_IN_CHANNEL = 4,
        DISPLAY_MSG_COUNT_IN_POPUP = 5,
        SEND_MSG_BASICCK_INTERVAL = 6
    }

    // Messages of the chat protocol. Field 1 is always msgid, and it starts at the message's own
    // id: the serializer leaves that id off the wire and a reader keeps what the new object holds.
    // Extensible keeps the fields a newer peer sends and this side does not know.

    [global::ProtoBuf.ProtoContract(Name = @"SignInReq")]
    public class SignInReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_SIGN_IN_REQ;
        [global::ProtoBuf.ProtoMember(2)] public string sessionId { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"SignInRes")]
    public class SignInRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_SIGN_IN_RES;
        [global::ProtoBuf.ProtoMember(2)] public ChatErrorNo result { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public int channelCount { get; set; }
        [global::ProtoBuf.ProtoMember(4)] public int channelNo { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"JoinChannelReq")]
    public class JoinChannelReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_JOIN_CHANNEL_REQ;
        [global::ProtoBuf.ProtoMember(2)] public int channelNo { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"JoinChannelRes")]
    public class JoinChannelRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_JOIN_CHANNEL_RES;
        [global::ProtoBuf.ProtoMember(2)] public ChatErrorNo result { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public int channelNo { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"LeaveChannelReq")]
    public class LeaveChannelReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_LEAVE_CHANNEL_REQ;
        [global::ProtoBuf.ProtoMember(2)] public int channelNo { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"LeaveChannelRes")]
    public class LeaveChannelRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_LEAVE_CHANNEL_RES;
        [global::ProtoBuf.ProtoMember(2)] public ChatErrorNo result { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public int channelNo { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"SendChatMsgReq")]
    public class SendChatMsgReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_SEND_CHAT_MSG_REQ;
        [global::ProtoBuf.ProtoMember(2)] public string chatMsg { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public KindOfMsg kindOfMsg { get; set; } = KindOfMsg.MSG_GLOBAL;
    }

    [global::ProtoBuf.ProtoContract(Name = @"SendChatMsgRes")]
    public class SendChatMsgRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_SEND_CHAT_MSG_RES;
        [global::ProtoBuf.ProtoMember(2)] public ChatErrorNo result { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"ChatMsgNoti")]
    public class ChatMsgNoti : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_SEND_CHAT_MSG_NOTI;
        [global::ProtoBuf.ProtoMember(2)] public string name { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public int channelNo { get; set; }
        [global::ProtoBuf.ProtoMember(4)] public string chatMsg { get; set; }
        [global::ProtoBuf.ProtoMember(5)] public KindOfMsg kindOfMsg { get; set; } = KindOfMsg.MSG_GLOBAL;
    }

    [global::ProtoBuf.ProtoContract(Name = @"BroadcastNoitMsgReq")]
    public class BroadcastNoitMsgReq : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ;
        [global::ProtoBuf.ProtoMember(2)] public string notiMsg { get; set; }
        [global::ProtoBuf.ProtoMember(3)] public int channelNo { get; set; }
    }

    [global::ProtoBuf.ProtoContract(Name = @"BroadcastNoitMsgRes")]
    public class BroadcastNoitMsgRes : global::ProtoBuf.Extensible
    {
        [global::ProtoBuf.ProtoMember(1)] public MsgId msgid { get; set; } = MsgId.MSGID_BROADCAST_NITIFY_MSG_RES;
        [global::ProtoBuf.ProtoMember(2)] public ChatErrorNo result { get; set; }
    }
}

#pragma warning restore CS1591, CS0612, CS3021
