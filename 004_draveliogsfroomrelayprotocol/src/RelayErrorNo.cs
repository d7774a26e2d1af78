#pragma warning disable CS1591, CS0612, CS3021

namespace dravelio.gsf.room_relay.protocol
{
    /// <summary>
    /// Wire contract for relay error codes. protobuf-net writes each member as its Value number, so
    /// a number must never be reused or changed once clients ship; only the Name is used for text
    /// forms. Gaps between groups leave room for new codes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"RelayErrorNo")]
    public enum RelayErrorNo
    {
            
        /// <summary>
        /// Zero is the protobuf default, so a reply that omits the error field reads as success.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_SUCCESS", Value = 0)]
        ERR_SUCCESS = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_SYSTEM", Value = 1)]
        ERR_SYSTEM = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_TIMEOUT", Value = 10)]
        ERR_TIMEOUT = 10,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_UNKNOWN_MSG_ID", Value = 11)]
        ERR_UNKNOWN_MSG_ID = 11,
            
        /// <summary>
        /// Sent when a packet body is larger than the relay accepts, as opposed to
        /// ERR_EXCEED_USER_MAX_PACKET, which is a per-user limit.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_LIMIT_MAX_PACKET_BODY_SIZE", Value = 12)]
        ERR_LIMIT_MAX_PACKET_BODY_SIZE = 12,
            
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
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_FAIL_SIGNIN", Value = 30)]
        ERR_FAIL_SIGNIN = 30,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_FAIL_GET_REDIS_CONNECTOR", Value = 40)]
        ERR_FAIL_GET_REDIS_CONNECTOR = 40,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_INVALID_PARAM", Value = 50)]
        ERR_INVALID_PARAM = 50,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_EXCEED_USER_MAX_PACKET", Value = 60)]
        ERR_EXCEED_USER_MAX_PACKET = 60,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_INVALID_USER_NAME", Value = 70)]
        ERR_INVALID_USER_NAME = 70,
            
        /// <summary>
        /// The last member has no trailing comma; keep that in mind when appending a code below it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_NOT_PERMITTED_USER", Value = 71)]
        ERR_NOT_PERMITTED_USER = 71
    }
    
}

#pragma warning restore CS1591, CS0612, CS3021
