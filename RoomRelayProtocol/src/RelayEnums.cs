#pragma warning disable CS1591, CS0612, CS3021

namespace dravelio.gsf.room_relay.protocol
{
    /// <summary>
    /// Message ids of the relay protocol. Each number is one message; the serializer slices name the
    /// numbers in seven ways, so every spelling is kept as another member of the same number. The
    /// first on each line is the message it means (_t request, _r reply, _n notice). MIN and MAX
    /// are the ids of Ping and Pong, not bounds.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgId")]
    public enum MsgId
    {
        /// <summary>
        /// Every alias is defined as signIn_t rather than as 1, so renumbering the first name of a
        /// line moves all its spellings with it; MsgId.SIGN_IN_REQ, CP_PING and JoinChannelReq all
        /// equal 1. Because the names share one value, a switch may list only one of them per
        /// number, since a second case label of the same value will not compile. ToString or
        /// Enum.GetName may return any spelling of a value, so compare values rather than names.
        /// </summary>
        signIn_t = 1, JoinChannelReq = signIn_t, MID_CREATE_CHANNEL_REQ = signIn_t, CP_PING = signIn_t,
            MID_BCREQ_PACKET_TO_RELAY = signIn_t, MSG_RELAY_VALIDATE_ROOM_VERSION_REQ = signIn_t,
            SIGN_IN_REQ = signIn_t,
        signIn_r = 2, JoinChannelRes = signIn_r, MID_CREATE_CHANNEL_RES = signIn_r, PC_PONG = signIn_r,
            MID_COREQ_RELAY_LOGIN = signIn_r, MSG_RELAY_REQ_ROOM_CONFIG_VERSION_REQ = signIn_r,
            SIGN_IN_RES = signIn_r,
        joinChannel_t = 3, LeaveChannelReq = joinChannel_t, MID_DESTROY_CHANNEL_REQ = joinChannel_t,
            SWITCH_PC_TO_CP_REQ = joinChannel_t, MID_COREQ_RELAY_LOGOUT = joinChannel_t,
            MSG_RELAY_MEMR_READY_REQ = joinChannel_t, PLAY_READY_REQ = joinChannel_t,
        joinChannel_r = 4, LeaveChannelRes = joinChannel_r, MID_DESTROY_CHANNEL_RES = joinChannel_r,
            SWITCH_PC_TO_CP_RES = joinChannel_r, MID_COREQ_RPOOM_INFO = joinChannel_r,
            MSG_RELAY_MEMR_UNREADY_REQ = joinChannel_r, PLAY_READY_RES = joinChannel_r,
        leaveChannel_t = 5, UserJoinedToChannelNoti = leaveChannel_t,
            MID_LEAVE_CHANNEL_REQ = leaveChannel_t, SWITCH_PC_TO_CP_T1_NOTI = leaveChannel_t,
            MID_COREQ_ROOM_LOBBY_ENTER = leaveChannel_t, MSG_RELAY_ALL_MEMR_READY_REQ = leaveChannel_t,
            PLAY_START_NOTI = leaveChannel_t,
        leaveChannel_r = 6, UserLeavedFromChannelNoti = leaveChannel_r,
            MID_LEAVE_CHANNEL_RES = leaveChannel_r, SWITCH_PC_TO_CP_T2_NOTI = leaveChannel_r,
            MID_COREQ_ROOM_LOBBY_LEAVE = leaveChannel_r,
            MSG_RELAY_CAND_GET_VS_INFO_REQ = leaveChannel_r, PLAY_CANCEL_REQ = leaveChannel_r,
        relayMsg_t = 7, SetMatchingBlindnessReq = relayMsg_t, MID_ADD_USER_REQ = relayMsg_t,
            SWITCH_CP_TO_PC_RES = relayMsg_t, MID_COREQ_SEND_TO_ROOM_ALL = relayMsg_t,
            MSG_RELAY_CAND_MAKE_VS_INFO_REQ = relayMsg_t, PLAY_CANCEL_RES = relayMsg_t,
        relayMsg_r = 8, SetMatchingBlindnessRes = relayMsg_r, MID_ADD_USER_RES = relayMsg_r,
            ShowMessage = relayMsg_r, MID_COREQ_SEND_TO_ROOM_ALL_TCP = relayMsg_r,
            MSG_RELAY_CAND_UNREADY_REQ = relayMsg_r, PLAY_UNDERSTAND_REQ = relayMsg_r,
        relayMsg_n = 9, PingReq = relayMsg_n, MID_SET_USER_VAR_REQ = relayMsg_n,
            ChecksumReq = relayMsg_n, MID_COREQ_SEND_TO_ROOM_EXCEPT_ME = relayMsg_n,
            MSG_RELAY_CHARGE_CANDIDATE_DATA_REQ = relayMsg_n, PLAY_UNDERSTAND_RES = relayMsg_n,
        broadcastNoitMsg_t = 10, PingRes = broadcastNoitMsg_t,
            MID_SET_USER_VAR_RES = broadcastNoitMsg_t, ChecksumRes = broadcastNoitMsg_t,
            MID_COREQ_SEND_TO_ROOM_EXCEPT_ME_TCP = broadcastNoitMsg_t,
            MSG_RELAY_FIXED_CANDIDATE_DATA_REQ = broadcastNoitMsg_t, SIGN_OUT_REQ = broadcastNoitMsg_t,
        broadcastNoitMsg_r = 11, BroadcastReq = broadcastNoitMsg_r,
            MID_SET_CHANNEL_VAR_REQ = broadcastNoitMsg_r,
            AdminClientConnectionState = broadcastNoitMsg_r,
            MID_COREQ_SEND_TO_ROOM_INDI = broadcastNoitMsg_r,
            MSG_RELAY_CURRENT_CANDIDATE_DATA_REQ = broadcastNoitMsg_r,
            SIGN_OUT_RES = broadcastNoitMsg_r,
        sendWhisperMsg_t = 12, BroadcastRes = sendWhisperMsg_t,
            MID_SET_CHANNEL_VAR_RES = sendWhisperMsg_t, SwitchPcToCpGetPeerStatusReq = sendWhisperMsg_t,
            MID_COREQ_SEND_TO_ROOM_INDI_TCP = sendWhisperMsg_t,
            MSG_RELAY_LEAVE_ROOM_REQ = sendWhisperMsg_t, WHISPER_MSG_REQ = sendWhisperMsg_t,
        sendWhisperMsg_r = 13, UnicastReq = sendWhisperMsg_r,
            MID_CHANGE_USER_STATE_REQ = sendWhisperMsg_r,
            SwitchPcToCpGetPeerStatusRes = sendWhisperMsg_r,
            MID_COREQ_SEND_TO_RUNNER_ALL = sendWhisperMsg_r, MSG_RELAY_WHISPER_REQ = sendWhisperMsg_r,
            WHISPER_MSG_RES = sendWhisperMsg_r,
        whisperMsg_n = 14, UnicastRes = whisperMsg_n, MID_CHANGE_USER_STATE_RES = whisperMsg_n,
            CommandReq = whisperMsg_n, MID_COREQ_SEND_TO_RUNNER_ALL_TCP = whisperMsg_n,
            MSG_RELAY_BATTLE_MEMBER_INFO_REQ = whisperMsg_n, WHISPER_MSG_NOTI = whisperMsg_n,
        /// <summary>
        /// With MIN at 15 and MAX at 16, the ids run from 1 to 16 without gaps; whisperMsg_n at 14
        /// is the last message before Ping and Pong.
        /// </summary>
        MIN = 15, CommandRes = MIN, MID_SET_MASTERCLIENT_REQ = MIN,
            MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME = MIN, MSG_RELAY_ASYNC_GAME_DATA_REQ = MIN,
            HEARTBEAT_NOTI = MIN,
        MAX = 16, CommandNoti = MAX, MID_SET_MASTERCLIENT_RES = MAX, LapFinish = MAX,
            MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME_TCP = MAX, MSG_RELAY_ALL_CANDIDATE_COUNT_REQ = MAX,
            ROOM_RELAY_ERR_NOTI = MAX,
    }

    /// <summary>
    /// Kinds of relayed message, wire numbers 1 to 5; 0 is no kind and a reader throws on it. The
    /// client's KOM_ names take the numbers in the order RelayManager tests them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"KindOfMsg")]
    public enum KindOfMsg
    {
        /// <summary>
        /// MSG_ALL is the kind that SendRelayMsgReq and RelayMsgNoti start at, and NOT_DEFINED is
        /// WhisperMsgNoti's starting kind. As with MsgId, each alias is the value of the first name
        /// on its line, so MSG_ALL, MSG and KOM_CHANNEL all equal 1 and a switch may use only one
        /// of them.
        /// </summary>
        MSG_ALL = 1, KIND_OF_BASIC_MSG = MSG_ALL, MSG = MSG_ALL, KOM_CHANNEL = MSG_ALL,
        MSG_ONE = 2, KIND_OF_BOOMERANG = MSG_ONE, CONNECTED = MSG_ONE,
            KOM_WHISPER = MSG_ONE,
        MSG_OTHER_ALL = 3, KIND_OF_INFORM_LOGIN = MSG_OTHER_ALL,
            DISCONNECTED = MSG_OTHER_ALL, KOM_SYSTEM = MSG_OTHER_ALL,
        MSG_OTHER_ONE = 4, KIND_OF_INFORM_LOGOUT = MSG_OTHER_ONE,
            CONNECT_REJECTED = MSG_OTHER_ONE,
        NOT_DEFINED = 5, KIND_OF_SEAT = NOT_DEFINED, DELAY_TEST_PING = NOT_DEFINED
    }

    /// <summary>
    /// Size limits of the relay framing. MAX_MSG_SIZE is MAX_HEADER_SIZE less HEADER_CHECKSUM_SIZE.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ConstValue")]
    public enum ConstValue
    {
        /// <summary>
        /// MAX_MSG_SIZE is written as the literal 504, not as an expression of these two. A change
        /// to MAX_HEADER_SIZE (512) or HEADER_CHECKSUM_SIZE (8) must therefore be carried to it by
        /// hand to keep 512 minus 8 equal to 504.
        /// </summary>
        MAX_HEADER_SIZE = 512,
        HEADER_CHECKSUM_SIZE = 8,
        MAX_MSG_SIZE = 504,
        /// <summary>
        /// As members of an enum, these sizes need a cast before they can be used as numbers:
        /// (int)ConstValue.INIT_RECV_BUFF_SIZE gives 3000. Both starting buffer sizes, 3000 and
        /// 2700, lie below MAX_BUFF_SIZE at 50000.
        /// </summary>
        INIT_RECV_BUFF_SIZE = 3000,
        INIT_SEND_BUFF_SIZE = 2700,
        MAX_BUFF_SIZE = 50000
    }
}

#pragma warning restore CS1591, CS0612, CS3021
