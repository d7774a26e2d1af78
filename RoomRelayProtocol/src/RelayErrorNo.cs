#pragma warning disable CS1591, CS0612, CS3021

namespace dravelio.gsf.room_relay.protocol
{
    /// <summary>
    /// Name gives the enum its schema-side name, and each member below carries its own Name too, so
    /// renaming a C# identifier leaves those schema names unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"RelayErrorNo")]
    public enum RelayErrorNo
    {
            
        /// <summary>
        /// Zero is the only value for success, and default(RelayErrorNo) is also 0, so an enum
        /// variable or field that is never assigned reads as ERR_SUCCESS.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_SUCCESS", Value = 0)]
        ERR_SUCCESS = 0,
            
        /// <summary>
        /// Value 1 is the only code below 10, and seven untagged names below reuse it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_SYSTEM", Value = 1)]
        ERR_SYSTEM = 1,
            
        /// <summary>
        /// Each tagged member spells out its number, so adding a member between 10 and 12 would not
        /// shift the numbers of the others.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_TIMEOUT", Value = 10)]
        ERR_TIMEOUT = 10,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_UNKNOWN_MSG_ID", Value = 11)]
        ERR_UNKNOWN_MSG_ID = 11,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_LIMIT_MAX_PACKET_BODY_SIZE", Value = 12)]
        ERR_LIMIT_MAX_PACKET_BODY_SIZE = 12,
            
        /// <summary>
        /// Codes 20 to 26 are the longest consecutive run, and their alias groups below follow the
        /// same ascending order.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_INVALID_TOKEN", Value = 20)]
        ERR_INVALID_TOKEN = 20,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_LIMIT_MAX_CHANNEL_USERS", Value = 21)]
        ERR_LIMIT_MAX_CHANNEL_USERS = 21,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_INVALID_CHANNEL_NO", Value = 22)]
        ERR_INVALID_CHANNEL_NO = 22,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_ALREADY_JOINED_CHANNEL", Value = 23)]
        ERR_ALREADY_JOINED_CHANNEL = 23,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_NOT_JOINED_CHANNEL", Value = 24)]
        ERR_NOT_JOINED_CHANNEL = 24,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_INVALID_NOTI_KIND", Value = 25)]
        ERR_INVALID_NOTI_KIND = 25,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_LIMIT_MAX_SERVER_USERS", Value = 26)]
        ERR_LIMIT_MAX_SERVER_USERS = 26,
            
        /// <summary>
        /// From here the numbers step by ten (30, 40, 50, 60, 70), so numbers such as 31 or 45 are
        /// not defined and Enum.IsDefined returns false for them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_FAIL_SIGNIN", Value = 30)]
        ERR_FAIL_SIGNIN = 30,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_FAIL_GET_REDIS_CONNECTOR", Value = 40)]
        ERR_FAIL_GET_REDIS_CONNECTOR = 40,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_INVALID_PARAM", Value = 50)]
        ERR_INVALID_PARAM = 50,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_EXCEED_USER_MAX_PACKET", Value = 60)]
        ERR_EXCEED_USER_MAX_PACKET = 60,
            
        /// <summary>
        /// 70 is the highest tagged number until ERR_NOT_PERMITTED_USER, declared at the very end,
        /// adds 71.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_INVALID_USER_NAME", Value = 70)]
        ERR_INVALID_USER_NAME = 70,
            
        // The same codes as the serializer slices and the client spell them, one group per wire
        // number. They add no number of their own, so the wire stays as above.
        OK = ERR_SUCCESS, Success = ERR_SUCCESS, RELAY_RESULT_SUCCESS = ERR_SUCCESS,
            /// <summary>
            /// Each alias has no attribute and is initialized from a tagged member, so it adds only
            /// a name. For example, ERR_SUCCESS has eight aliases, and RelayErrorNo.OK ==
            /// RelayErrorNo.success is true because both are 0.
            /// </summary>
            NO_ERROR = ERR_SUCCESS, SUCCESS_OP = ERR_SUCCESS, RELAY_ERR_NONE = ERR_SUCCESS,
            success = ERR_SUCCESS, RERR_ALLOW = ERR_SUCCESS,
        /// <summary>
        /// Because a group shares one value, ToString or a debugger may show any name in it, so a
        /// log can print a 1 as backend. Two case labels from the same group in one switch also
        /// fail to compile as duplicate cases.
        /// </summary>
        SIGNIN_ERROR = ERR_SYSTEM, FailToLogin = ERR_SYSTEM, RELAY_RESULT_ERROR_GENERAL = ERR_SYSTEM,
            ERR_MARSHAL_AGAIN = ERR_SYSTEM, ERROR_BASIC = ERR_SYSTEM,
            RELAY_ERR_FAILED_TO_DEQUEUE = ERR_SYSTEM, backend = ERR_SYSTEM,
        /// <summary>
        /// An alias equals its group's number whatever its spelling suggests: ChannelFull here is
        /// 10, the same as ERR_TIMEOUT and time_out.
        /// </summary>
        JOIN_CHANNEL_ERROR = ERR_TIMEOUT, ChannelFull = ERR_TIMEOUT,
            RELAY_RESULT_ERROR_INVALID_PACKET_TYPE = ERR_TIMEOUT, ERR_NO_SUCH_ROOM = ERR_TIMEOUT,
            ERROR_BASIC_NOT_OWNER = ERR_TIMEOUT, RELAY_ERR_ROOM_INFO_INVALID = ERR_TIMEOUT,
            time_out = ERR_TIMEOUT,
        JOIN_CHANNEL_FULL_ERROR = ERR_UNKNOWN_MSG_ID, ChannelClosed = ERR_UNKNOWN_MSG_ID,
            RELAY_RESULT_ERROR_GROUP_CHAT_REQ_MASTER = ERR_UNKNOWN_MSG_ID,
            ERR_ROOM_SEQUENCE_NO = ERR_UNKNOWN_MSG_ID, ERROR_BASIC_INDI_NO_TARGET = ERR_UNKNOWN_MSG_ID,
            RELAY_ERR_ROOM_VERSION_DIFFER = ERR_UNKNOWN_MSG_ID, not_found = ERR_UNKNOWN_MSG_ID,
        /// <summary>
        /// Enum.Parse accepts alias names, so parsing "AlreadyJoined" yields 12, which compares
        /// equal to ERR_LIMIT_MAX_PACKET_BODY_SIZE.
        /// </summary>
        JOIN_CHANNEL_WRONG_PASS = ERR_LIMIT_MAX_PACKET_BODY_SIZE,
            AlreadyJoined = ERR_LIMIT_MAX_PACKET_BODY_SIZE,
            RELAY_RESULT_ERROR_MODIFY_TOO_BIG_USER_VARIABLE = ERR_LIMIT_MAX_PACKET_BODY_SIZE,
            ERR_NOT_READY_OPPONENT = ERR_LIMIT_MAX_PACKET_BODY_SIZE,
            ERROR_BASIC_INDI_NO_USER = ERR_LIMIT_MAX_PACKET_BODY_SIZE,
            RELAY_ERR_ROOM_IS_INVALID = ERR_LIMIT_MAX_PACKET_BODY_SIZE,
            invalid_state = ERR_LIMIT_MAX_PACKET_BODY_SIZE,
        LEAVE_CHANNEL_ERROR = ERR_INVALID_TOKEN, AlreadyLeaved = ERR_INVALID_TOKEN,
            RELAY_RESULT_ERROR_MODIFY_TOO_BIG_CHANNEL_VARIABLE = ERR_INVALID_TOKEN,
            ERR_SAME_IS_ALREADY_JOINED = ERR_INVALID_TOKEN,
            ERROR_DEPRIVE_NOT_ALLOWED = ERR_INVALID_TOKEN,
            RELAY_ERR_NOT_FOUND_ROOM_CONFIG_VERSION = ERR_INVALID_TOKEN,
            gsf_begin_error = ERR_INVALID_TOKEN,
        /// <summary>
        /// Groups follow the same ascending order as the tagged members, so all names for a number
        /// sit together. This group holds every name for 21.
        /// </summary>
        CHANNEL_ROOM_MASTER_ONLY_ERROR = ERR_LIMIT_MAX_CHANNEL_USERS,
            IgnoreUserNo = ERR_LIMIT_MAX_CHANNEL_USERS,
            RELAY_RESULT_ERROR_MAX_CHANNEL = ERR_LIMIT_MAX_CHANNEL_USERS,
            ERR_NOT_ALLOW_JOINING = ERR_LIMIT_MAX_CHANNEL_USERS,
            ERROR_RELAY_LOGOUT_NO_RSP = ERR_LIMIT_MAX_CHANNEL_USERS,
            RELAY_ERR_ALREADY_READY = ERR_LIMIT_MAX_CHANNEL_USERS,
            gsf_ready_error = ERR_LIMIT_MAX_CHANNEL_USERS,
        CHANNEL_ROOM_GUEST_ONLY_ERROR = ERR_INVALID_CHANNEL_NO,
            ExceedLimitBufferingCount = ERR_INVALID_CHANNEL_NO,
            RELAY_RESULT_ERROR_MAX_USER = ERR_INVALID_CHANNEL_NO,
            ERR_OWN_IS_ALREADY_JOINED = ERR_INVALID_CHANNEL_NO,
            ERROR_LOGIN_DUPLICATED_SEAT = ERR_INVALID_CHANNEL_NO,
            RELAY_ERR_INCOMPATIBLE_READY_DATA = ERR_INVALID_CHANNEL_NO,
            gsf_record_error = ERR_INVALID_CHANNEL_NO,
        CHANNEL_ROOM_INVALID_ERROR = ERR_ALREADY_JOINED_CHANNEL,
            ExceedLimitBufferingSeconds = ERR_ALREADY_JOINED_CHANNEL,
            RELAY_RESULT_ERROR_LEAVE_CHANNEL = ERR_ALREADY_JOINED_CHANNEL,
            ERR_NOT_OPENED_MODULE = ERR_ALREADY_JOINED_CHANNEL,
            ERROR_LOGIN_DUPLCATED_SEAT = ERR_ALREADY_JOINED_CHANNEL,
            RELAY_ERR_MEMBER_IS_NOT_READY = ERR_ALREADY_JOINED_CHANNEL,
            gsf_understand_error = ERR_ALREADY_JOINED_CHANNEL,
        CHANNEL_SYNC_HOST_INVALID_ERROR = ERR_NOT_JOINED_CHANNEL,
            ExceedLimitMaxPacketSize = ERR_NOT_JOINED_CHANNEL,
            RELAY_RESULT_ERROR_LEAVE_CHANNEL_CREATOR = ERR_NOT_JOINED_CHANNEL,
            ERR_NOT_OPENED_TERMINAL = ERR_NOT_JOINED_CHANNEL,
            ERROR_NOTI_RELAY_LOGOUT = ERR_NOT_JOINED_CHANNEL,
            RELAY_ERR_MEMBER_IS_NOT_MATCHING = ERR_NOT_JOINED_CHANNEL,
            gsf_leave_error = ERR_NOT_JOINED_CHANNEL,
        /// <summary>
        /// Code 25 is reached by any of these names. A handler that tests for ERR_INVALID_NOTI_KIND
        /// also matches ExceedLimitPacketPerSecond, because the comparison is by value only.
        /// </summary>
        CHANNEL_VULNERABILITY_INFO_ERROR = ERR_INVALID_NOTI_KIND,
            ExceedLimitPacketPerSecond = ERR_INVALID_NOTI_KIND,
            RELAY_RESULT_ERROR_CREATE_CHANNEL = ERR_INVALID_NOTI_KIND,
            ERR_INVALID_REQ_SRC_MODULE = ERR_INVALID_NOTI_KIND,
            ERROR_CAMERA_ORDER_INVALID_VALUE = ERR_INVALID_NOTI_KIND,
            RELAY_ERR_EXIST_MEMBER_YET_TO_READY = ERR_INVALID_NOTI_KIND,
            gsf_cancel_error = ERR_INVALID_NOTI_KIND,
        CHANNEL_SYNC_HOST_ORIGINAL_HOST_ERROR = ERR_LIMIT_MAX_SERVER_USERS,
            ExceedLimitPayloadPerSecond = ERR_LIMIT_MAX_SERVER_USERS,
            RELAY_RESULT_ERROR_DESTROY_CHANNEL = ERR_LIMIT_MAX_SERVER_USERS,
            ERR_INVALID_REQ_SRC_TERMINAL = ERR_LIMIT_MAX_SERVER_USERS,
            ERROR_CAMERA_ORDER_UNKNOWN_GRPID = ERR_LIMIT_MAX_SERVER_USERS,
            RELAY_ERR_MEMBER_IS_NOT_IN_ROOM = ERR_LIMIT_MAX_SERVER_USERS,
            gsf_sign_in_error = ERR_LIMIT_MAX_SERVER_USERS,
        SEND_RELAY_ERROR = ERR_FAIL_SIGNIN, YouAreKicked = ERR_FAIL_SIGNIN,
            RELAY_RESULT_ERROR_CHANNEL_ALREADY_EXIST = ERR_FAIL_SIGNIN,
            ERR_INVALID_MSG_ID = ERR_FAIL_SIGNIN, ALREADY_IN_LOBBY = ERR_FAIL_SIGNIN,
            RELAY_ERR_INCOMPLETE_SYNC_DATA = ERR_FAIL_SIGNIN, sender_not_found = ERR_FAIL_SIGNIN,
        /// <summary>
        /// Parsing "no_room_member" returns 40, the same value as ERR_FAIL_GET_REDIS_CONNECTOR, and
        /// calling ToString on that result need not give "no_room_member" back.
        /// </summary>
        BROADCAST_ERROR = ERR_FAIL_GET_REDIS_CONNECTOR,
            MigrationFail_OnNewChannelFolder = ERR_FAIL_GET_REDIS_CONNECTOR,
            RELAY_RESULT_ERROR_NO_CHANNEL = ERR_FAIL_GET_REDIS_CONNECTOR,
            ERR_ENCODE_MSG = ERR_FAIL_GET_REDIS_CONNECTOR,
            INVALID_RELAY_MSG = ERR_FAIL_GET_REDIS_CONNECTOR,
            RELAY_ERR_INCOMPLETE_UNREADY = ERR_FAIL_GET_REDIS_CONNECTOR,
            no_room_member = ERR_FAIL_GET_REDIS_CONNECTOR,
        RELAY_MSG_ERROR = ERR_INVALID_PARAM, MigrationFail_OnSaveChannelIndex = ERR_INVALID_PARAM,
            RELAY_RESULT_ERROR_NO_USER = ERR_INVALID_PARAM, ERR_DECODE_MSG = ERR_INVALID_PARAM,
            ERROR_RELAY_BASIC_ERROR = ERR_INVALID_PARAM,
            RELAY_ERR_ALREADY_EXIST_VERSUS_INFO = ERR_INVALID_PARAM, no_chat_server = ERR_INVALID_PARAM,
        SEND_WHISPER_ERROR = ERR_EXCEED_USER_MAX_PACKET,
            MigrationFail_OnMoveChannelFotder = ERR_EXCEED_USER_MAX_PACKET,
            RELAY_RESULT_ERROR_ALREADY_USER = ERR_EXCEED_USER_MAX_PACKET,
            ERR_CONTROL_SERVER = ERR_EXCEED_USER_MAX_PACKET,
            ERROR_RELAY_NO_MORE_SEAT = ERR_EXCEED_USER_MAX_PACKET,
            RELAY_ERR_INVALID_VERSUS_INFO = ERR_EXCEED_USER_MAX_PACKET,
            auth_session_fail = ERR_EXCEED_USER_MAX_PACKET,
        WHISPER_ERROR = ERR_INVALID_USER_NAME, MigrationFail_OnSaveLogInfo = ERR_INVALID_USER_NAME,
            RELAY_RESULT_ERROR_NO_MASTERCLIENT = ERR_INVALID_USER_NAME,
            ERR_UNKOWN = ERR_INVALID_USER_NAME, ERROR_RELAY_SAME_SEAT = ERR_INVALID_USER_NAME,
            RELAY_ERR_NOT_FOUND_MEMBER = ERR_INVALID_USER_NAME,
            invalid_protocol = ERR_INVALID_USER_NAME,
        /// <summary>
        /// This group names ERR_NOT_PERMITTED_USER before it is declared. C# resolves the forward
        /// reference because that member has an explicit value, so each alias here is 71.
        /// </summary>
        WHISPER_NOT_SIGNIN_ERROR = ERR_NOT_PERMITTED_USER,
            MigrationFail_OnSaveFile = ERR_NOT_PERMITTED_USER,
            RELAY_RESULT_ERROR_HACKUSER = ERR_NOT_PERMITTED_USER,
            ERR_EXCEPTION = ERR_NOT_PERMITTED_USER,
            ERROR_RELAY_BACKEND_HUNG_APP = ERR_NOT_PERMITTED_USER,
            RELAY_ERR_NOT_FOUND_CLIENT = ERR_NOT_PERMITTED_USER,
            whisper_msg_exception = ERR_NOT_PERMITTED_USER,
            
        /// <summary>
        /// Keep the explicit = 71. Without it, this member would take the previous member's value
        /// plus one, and that member is defined from this one, a circular definition the compiler
        /// rejects. Both the attribute Value and the initializer are 71, as with every tagged
        /// member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_NOT_PERMITTED_USER", Value = 71)]
        ERR_NOT_PERMITTED_USER = 71
    }
    
}

#pragma warning restore CS1591, CS0612, CS3021
