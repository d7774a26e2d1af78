/*
 * Converts three relay messages between objects and the protobuf wire format: a whisper request
 * carrying a target string and a byte payload, and two responses that each carry a message id and
 * a result code. Each Write method checks the object's exact type, emits the known fields in
 * ascending field-number order with enum members translated to fixed integers, and finishes by
 * re-emitting any stored unknown fields. Each Read method loops over field headers, creates the
 * object only when first needed, maps integers back to enum members, and keeps unrecognised fields
 * as extension data. Matching Write and Read tables must list identical integers, or values will
 * not round-trip.
 */
using dravelio.gsf.room_relay.protocol;
#pragma warning disable CS1591
#pragma warning disable CS0612
#pragma warning disable CS3021

public sealed partial class RoomRelayProtocolSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Decodes a SendRelayMsgRes into obj, or into a new instance when obj is null. It uses the
    /// same field numbers and integer tables as the SendWhisperMsgRes reader at the end of the
    /// class.
    /// </summary>
    private static global::dravelio.gsf.room_relay.protocol.SendRelayMsgRes Read(global::dravelio.gsf.room_relay.protocol.SendRelayMsgRes obj, global::ProtoBuf.ProtoReader reader)
    {
        // These locals hold the last decoded enum value. If a field occurs twice in the stream,
        // the later occurrence overwrites both the local and the object's property, so the last
        // value wins.
        global::dravelio.gsf.room_relay.protocol.MsgId msgid__ = default;
        global::dravelio.gsf.room_relay.protocol.RelayErrorNo result__ = default;
        int field;
        // ReadFieldHeader returns the next field number, or zero at the end of the current
        // message, which ends the loop. A zero-length message therefore never enters the loop at
        // all.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    // The object is created only when the first field arrives, and NoteObject
                    // registers it with the reader for reference tracking. The same guard repeats
                    // in every branch because any field number may be the first one read.
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendRelayMsgRes(), reader); }
                    // Field 1 arrives as a varint and is matched against the fixed table below.
                    // For example, 13 becomes MSG_RELAY_WHISPER_REQ and 1 becomes
                    // MSG_RELAY_VALIDATE_ROOM_VERSION_REQ.
                    var __msgid_value = reader.ReadInt32();
                    switch (__msgid_value)
                    {
                        case 1: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_VALIDATE_ROOM_VERSION_REQ;break;
                        case 2: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_REQ_ROOM_CONFIG_VERSION_REQ;break;
                        case 3: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_READY_REQ;break;
                        case 4: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_UNREADY_REQ;break;
                        case 5: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_MEMR_READY_REQ;break;
                        case 6: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_GET_VS_INFO_REQ;break;
                        case 7: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_MAKE_VS_INFO_REQ;break;
                        case 8: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_UNREADY_REQ;break;
                        case 9: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CHARGE_CANDIDATE_DATA_REQ;break;
                        case 10: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_FIXED_CANDIDATE_DATA_REQ;break;
                        case 11: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CURRENT_CANDIDATE_DATA_REQ;break;
                        case 12: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_LEAVE_ROOM_REQ;break;
                        case 13: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_WHISPER_REQ;break;
                        case 14: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_BATTLE_MEMBER_INFO_REQ;break;
                        case 15: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ASYNC_GAME_DATA_REQ;break;
                        case 16: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_CANDIDATE_COUNT_REQ;break;
                        // Any integer without a case, including 0 and anything above 16, raises an
                        // enum exception, so the assignment after the switch is reached only for
                        // the sixteen listed ids.
                        default: reader.ThrowEnumException(typeof(MsgId), __msgid_value); break;
                    }
                    obj.msgid = msgid__;
                    break;
                case 2:
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendRelayMsgRes(), reader); }
                    // Result codes are sparse: 0 and 1, then groups at 10–12, 20–26, 30, 40, 50,
                    // 60 and 70–71. For example, 25 maps to RELAY_ERR_EXIST_MEMBER_YET_TO_READY,
                    // while 27 falls through to the exception.
                    var __result_value = reader.ReadInt32();
                    switch (__result_value)
                    {
                        case 0: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NONE;break;
                        case 1: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_FAILED_TO_DEQUEUE;break;
                        case 10: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ROOM_INFO_INVALID;break;
                        case 11: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ROOM_VERSION_DIFFER;break;
                        case 12: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ROOM_IS_INVALID;break;
                        case 20: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NOT_FOUND_ROOM_CONFIG_VERSION;break;
                        case 21: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ALREADY_READY;break;
                        case 22: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INCOMPATIBLE_READY_DATA;break;
                        case 23: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_MEMBER_IS_NOT_READY;break;
                        case 24: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_MEMBER_IS_NOT_MATCHING;break;
                        case 25: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_EXIST_MEMBER_YET_TO_READY;break;
                        case 26: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_MEMBER_IS_NOT_IN_ROOM;break;
                        case 30: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INCOMPLETE_SYNC_DATA;break;
                        case 40: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INCOMPLETE_UNREADY;break;
                        case 50: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ALREADY_EXIST_VERSUS_INFO;break;
                        case 60: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INVALID_VERSUS_INFO;break;
                        case 70: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NOT_FOUND_MEMBER;break;
                        case 71: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NOT_FOUND_CLIENT;break;
                        // An undefined result code such as 2 or 13 stops decoding with an
                        // exception rather than storing a raw cast value.
                        default: reader.ThrowEnumException(typeof(RelayErrorNo), __result_value); break;
                    }
                    obj.result = result__;
                    break;
                // Unrecognised field numbers are not discarded. AppendExtensionData keeps their
                // raw bytes on the object, so a later Write of the same object can emit them
                // again.
                default:
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendRelayMsgRes(), reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        // This guard ensures a non-null return even for an empty message, where no branch above
        // ever ran.
        if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendRelayMsgRes(), reader); }

        return obj;
    }
    /// <summary>
    /// Encodes a SendWhisperMsgReq as up to three fields, msgid, target and whisperMsg, followed by
    /// any extension data held on the object.
    /// </summary>
    private static void Write(global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact declared type is accepted. A derived instance is rejected, because this
        // method writes no subtype information and any extra members would be silently lost.
        if(obj.GetType() != typeof(global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq), obj.GetType());
        var __key0 = obj.msgid;
        // Field 1 is omitted entirely when msgid is MSG_RELAY_LEAVE_ROOM_REQ. On reading,
        // obj.msgid then keeps whatever value the constructed object holds, because Read assigns
        // msgid only when field 1 is present.
        if(__key0 != global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_LEAVE_ROOM_REQ)
        {
        // The header for field 1 with wire type Variant encodes as (1 << 3) | 0 = 8, followed by
        // the id as a varint. Every id here is between 1 and 16, so each fits in one byte; for
        // example, MSG_RELAY_WHISPER_REQ writes the bytes 8, 13.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        switch(__key0)
        {
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_VALIDATE_ROOM_VERSION_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_REQ_ROOM_CONFIG_VERSION_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_READY_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_UNREADY_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)4, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_MEMR_READY_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)5, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_GET_VS_INFO_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)6, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_MAKE_VS_INFO_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)7, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_UNREADY_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)8, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CHARGE_CANDIDATE_DATA_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)9, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_FIXED_CANDIDATE_DATA_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)10, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CURRENT_CANDIDATE_DATA_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)11, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_LEAVE_ROOM_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)12, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_WHISPER_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)13, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_BATTLE_MEMBER_INFO_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)14, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ASYNC_GAME_DATA_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)15, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_CANDIDATE_COUNT_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)16, writer); break;
        // An msgid value with no listed member, such as an integer cast to MsgId, raises an enum
        // exception instead of writing a value.
        default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, __key0); break;
        }
        }
        // A null target writes nothing. An empty string is not the default, so it is still written
        // as header 18, that is (2 << 3) | 2, followed by a zero length.
        if(obj.target != default)
        {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        // WriteString emits a varint length prefix and then the UTF-8 bytes of the string.
        global::ProtoBuf.ProtoWriter.WriteString(obj.target, writer);
        }
        // For a byte array, comparing against default is a null check. A zero-length array is
        // therefore still written, as header 26 ((3 << 3) | 2) followed by length 0.
        if(obj.whisperMsg != default)
        {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        // The payload is written as opaque length-prefixed bytes. This method applies no encoding,
        // inspection or size limit to it.
        global::ProtoBuf.ProtoWriter.WriteBytes(obj.whisperMsg, writer);
        }
        // Unknown fields captured by an earlier Read are appended last, after all known fields.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes a SendWhisperMsgReq. When the caller passes an existing instance, the incoming
    /// fields are merged into it.
    /// </summary>
    private static global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq Read(global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq obj, global::ProtoBuf.ProtoReader reader)
    {
        // Only msgid needs a staging local, because target and whisperMsg are assigned straight
        // from the reader.
        global::dravelio.gsf.room_relay.protocol.MsgId msgid = default;
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    // The object is created lazily here for the same reason as in the other
                    // readers: field 1 need not come first.
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq(), reader); }
                    var __msgid_value = reader.ReadInt32();
                    switch (__msgid_value)
                    {
                        case 1: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_VALIDATE_ROOM_VERSION_REQ;break;
                        case 2: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_REQ_ROOM_CONFIG_VERSION_REQ;break;
                        case 3: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_READY_REQ;break;
                        case 4: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_UNREADY_REQ;break;
                        case 5: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_MEMR_READY_REQ;break;
                        case 6: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_GET_VS_INFO_REQ;break;
                        case 7: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_MAKE_VS_INFO_REQ;break;
                        case 8: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_UNREADY_REQ;break;
                        case 9: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CHARGE_CANDIDATE_DATA_REQ;break;
                        case 10: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_FIXED_CANDIDATE_DATA_REQ;break;
                        case 11: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CURRENT_CANDIDATE_DATA_REQ;break;
                        case 12: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_LEAVE_ROOM_REQ;break;
                        case 13: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_WHISPER_REQ;break;
                        case 14: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_BATTLE_MEMBER_INFO_REQ;break;
                        case 15: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ASYNC_GAME_DATA_REQ;break;
                        case 16: msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_CANDIDATE_COUNT_REQ;break;
                        // An id outside 1–16 raises an enum exception, leaving obj.msgid
                        // unchanged.
                        default: reader.ThrowEnumException(typeof(MsgId), __msgid_value); break;
                    }
                    obj.msgid = msgid;
                    break;
                case 2:
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq(), reader); }
                    // A repeated field 2 replaces target, so the last string in the stream wins.
                    // The null check keeps any existing value if the reader yields no string.
                    var __target_value = reader.ReadString();
                    if (__target_value != null) obj.target = __target_value;
                    break;
                case 3:
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq(), reader); }
                    // AppendBytes concatenates the incoming chunk onto the current obj.whisperMsg
                    // rather than replacing it. For example, two occurrences of field 3 with 3 and
                    // 2 bytes yield a 5-byte array. The same happens when merging into an object
                    // that already holds 3 bytes.
                    var __whisperMsg_value = global::ProtoBuf.ProtoReader.AppendBytes(obj.whisperMsg, reader);
                    if (__whisperMsg_value != null) obj.whisperMsg = __whisperMsg_value;
                    break;
                default:
                    // Unrecognised fields are preserved as extension data rather than skipped.
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq(), reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        // This guard returns a fresh instance when the message is empty and no obj was supplied.
        if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendWhisperMsgReq(), reader); }

        return obj;
    }
    /// <summary>
    /// Encodes a SendWhisperMsgRes as a conditional field 1 (msgid), an unconditional field 2
    /// (result), and then extension data.
    /// </summary>
    private static void Write(global::dravelio.gsf.room_relay.protocol.SendWhisperMsgRes obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact declared type is accepted; a derived instance raises an exception before
        // any bytes are written.
        if(obj.GetType() != typeof(global::dravelio.gsf.room_relay.protocol.SendWhisperMsgRes)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.room_relay.protocol.SendWhisperMsgRes), obj.GetType());
        var __key2 = obj.msgid;
        // In this message the skipped value is MSG_RELAY_WHISPER_REQ, not the request's
        // MSG_RELAY_LEAVE_ROOM_REQ. A response whose msgid is MSG_RELAY_WHISPER_REQ therefore
        // carries no field 1, and the reader relies on the object's constructed msgid.
        if(__key2 != global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_WHISPER_REQ)
        {
        // The header byte is 8 here as well; for example, MSG_RELAY_LEAVE_ROOM_REQ then writes the
        // value 12.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        switch(__key2)
        {
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_VALIDATE_ROOM_VERSION_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_REQ_ROOM_CONFIG_VERSION_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_READY_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)3, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_UNREADY_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)4, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_MEMR_READY_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)5, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_GET_VS_INFO_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)6, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_MAKE_VS_INFO_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)7, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_UNREADY_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)8, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CHARGE_CANDIDATE_DATA_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)9, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_FIXED_CANDIDATE_DATA_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)10, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CURRENT_CANDIDATE_DATA_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)11, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_LEAVE_ROOM_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)12, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_WHISPER_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)13, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_BATTLE_MEMBER_INFO_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)14, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ASYNC_GAME_DATA_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)15, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_CANDIDATE_COUNT_REQ: global::ProtoBuf.ProtoWriter.WriteInt32((int)16, writer); break;
        // An unlisted msgid raises an enum exception after the field 1 header has already gone to
        // the writer.
        default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, __key2); break;
        }
        }
        // result has no default check, so it is written on every call. Even RELAY_ERR_NONE
        // produces the two bytes 16, 0: the header (2 << 3) | 0, then the value 0.
        var __key3 = obj.result;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        // This table must match the Read tables exactly. For example, RELAY_ERR_NOT_FOUND_CLIENT
        // writes 71, a single varint byte because it is below 128.
        switch(__key3)
        {
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NONE: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_FAILED_TO_DEQUEUE: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ROOM_INFO_INVALID: global::ProtoBuf.ProtoWriter.WriteInt32((int)10, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ROOM_VERSION_DIFFER: global::ProtoBuf.ProtoWriter.WriteInt32((int)11, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ROOM_IS_INVALID: global::ProtoBuf.ProtoWriter.WriteInt32((int)12, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NOT_FOUND_ROOM_CONFIG_VERSION: global::ProtoBuf.ProtoWriter.WriteInt32((int)20, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ALREADY_READY: global::ProtoBuf.ProtoWriter.WriteInt32((int)21, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INCOMPATIBLE_READY_DATA: global::ProtoBuf.ProtoWriter.WriteInt32((int)22, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_MEMBER_IS_NOT_READY: global::ProtoBuf.ProtoWriter.WriteInt32((int)23, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_MEMBER_IS_NOT_MATCHING: global::ProtoBuf.ProtoWriter.WriteInt32((int)24, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_EXIST_MEMBER_YET_TO_READY: global::ProtoBuf.ProtoWriter.WriteInt32((int)25, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_MEMBER_IS_NOT_IN_ROOM: global::ProtoBuf.ProtoWriter.WriteInt32((int)26, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INCOMPLETE_SYNC_DATA: global::ProtoBuf.ProtoWriter.WriteInt32((int)30, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INCOMPLETE_UNREADY: global::ProtoBuf.ProtoWriter.WriteInt32((int)40, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ALREADY_EXIST_VERSUS_INFO: global::ProtoBuf.ProtoWriter.WriteInt32((int)50, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INVALID_VERSUS_INFO: global::ProtoBuf.ProtoWriter.WriteInt32((int)60, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NOT_FOUND_MEMBER: global::ProtoBuf.ProtoWriter.WriteInt32((int)70, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NOT_FOUND_CLIENT: global::ProtoBuf.ProtoWriter.WriteInt32((int)71, writer); break;
        // A result with no listed member raises an enum exception rather than writing its raw
        // integer.
        default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, __key3); break;
        }
        // Stored unknown fields are re-emitted after result, keeping them in the output of a
        // read-then-write cycle.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes a SendWhisperMsgRes using the same logic and tables as the SendRelayMsgRes reader at
    /// the top of the class.
    /// </summary>
    private static global::dravelio.gsf.room_relay.protocol.SendWhisperMsgRes Read(global::dravelio.gsf.room_relay.protocol.SendWhisperMsgRes obj, global::ProtoBuf.ProtoReader reader)
    {
        global::dravelio.gsf.room_relay.protocol.MsgId msgid__ = default;
        // If field 2 is absent, obj.result is never assigned and keeps its constructed value,
        // because this reader sets result only inside the field 2 branch.
        global::dravelio.gsf.room_relay.protocol.RelayErrorNo result__ = default;
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendWhisperMsgRes(), reader); }
                    // For example, a varint of 13 on field 1 sets msgid to MSG_RELAY_WHISPER_REQ.
                    var __msgid_value = reader.ReadInt32();
                    switch (__msgid_value)
                    {
                        case 1: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_VALIDATE_ROOM_VERSION_REQ;break;
                        case 2: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_REQ_ROOM_CONFIG_VERSION_REQ;break;
                        case 3: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_READY_REQ;break;
                        case 4: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_MEMR_UNREADY_REQ;break;
                        case 5: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_MEMR_READY_REQ;break;
                        case 6: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_GET_VS_INFO_REQ;break;
                        case 7: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_MAKE_VS_INFO_REQ;break;
                        case 8: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CAND_UNREADY_REQ;break;
                        case 9: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CHARGE_CANDIDATE_DATA_REQ;break;
                        case 10: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_FIXED_CANDIDATE_DATA_REQ;break;
                        case 11: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_CURRENT_CANDIDATE_DATA_REQ;break;
                        case 12: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_LEAVE_ROOM_REQ;break;
                        case 13: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_WHISPER_REQ;break;
                        case 14: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_BATTLE_MEMBER_INFO_REQ;break;
                        case 15: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ASYNC_GAME_DATA_REQ;break;
                        case 16: msgid__ = global::dravelio.gsf.room_relay.protocol.MsgId.MSG_RELAY_ALL_CANDIDATE_COUNT_REQ;break;
                        // Ids without a case, including 0, raise an enum exception.
                        default: reader.ThrowEnumException(typeof(MsgId), __msgid_value); break;
                    }
                    obj.msgid = msgid__;
                    break;
                case 2:
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendWhisperMsgRes(), reader); }
                    var __result_value = reader.ReadInt32();
                    // Each code maps to one member; for example, 60 becomes
                    // RELAY_ERR_INVALID_VERSUS_INFO and 0 becomes RELAY_ERR_NONE.
                    switch (__result_value)
                    {
                        case 0: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NONE;break;
                        case 1: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_FAILED_TO_DEQUEUE;break;
                        case 10: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ROOM_INFO_INVALID;break;
                        case 11: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ROOM_VERSION_DIFFER;break;
                        case 12: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ROOM_IS_INVALID;break;
                        case 20: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NOT_FOUND_ROOM_CONFIG_VERSION;break;
                        case 21: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ALREADY_READY;break;
                        case 22: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INCOMPATIBLE_READY_DATA;break;
                        case 23: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_MEMBER_IS_NOT_READY;break;
                        case 24: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_MEMBER_IS_NOT_MATCHING;break;
                        case 25: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_EXIST_MEMBER_YET_TO_READY;break;
                        case 26: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_MEMBER_IS_NOT_IN_ROOM;break;
                        case 30: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INCOMPLETE_SYNC_DATA;break;
                        case 40: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INCOMPLETE_UNREADY;break;
                        case 50: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_ALREADY_EXIST_VERSUS_INFO;break;
                        case 60: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_INVALID_VERSUS_INFO;break;
                        case 70: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NOT_FOUND_MEMBER;break;
                        case 71: result__ = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_ERR_NOT_FOUND_CLIENT;break;
                        // An unlisted code such as 45 raises an enum exception, so obj.result is
                        // never set to an unnamed value.
                        default: reader.ThrowEnumException(typeof(RelayErrorNo), __result_value); break;
                    }
                    obj.result = result__;
                    break;
                default:
                    if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendWhisperMsgRes(), reader); }
                    // Unrecognised field numbers are kept as extension data, so the Write above
                    // can emit them again.
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        // This guard ensures an empty message still yields a non-null object.
        if (obj is null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new global::dravelio.gsf.room_relay.protocol.SendWhisperMsgRes(), reader); }

        // The return value is the caller's obj when one was supplied, otherwise the newly created
        // instance.
        return obj;
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0612
#pragma warning restore CS3021
