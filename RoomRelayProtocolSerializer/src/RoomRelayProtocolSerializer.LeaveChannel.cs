/*
 * Converts the leave-channel request and response messages, and a bare MsgId value, to and from
 * protobuf wire format using protobuf-net's ProtoWriter and ProtoReader inside a partial
 * TypeModel. Each message Write takes a non-null message and writes its known fields in ascending
 * field-number order as varints. It skips some fields that hold a fixed value, then copies back
 * any unknown fields kept from an earlier read. Each message Read loops over field headers until
 * none are left, creates the message on first need when given null, turns raw integers into enum
 * members through explicit switches, and stores unrecognised fields as extension data. The
 * integer-to-member tables for MsgId and RelayErrorNo are repeated in several methods, so a change
 * to either enum has to be made in every copy.
 */
using global::System;
using pb = global::ProtoBuf;


  public sealed partial class RoomRelayProtocolSerializer : pb::Meta.TypeModel  {
    /// <summary>
    /// Serializes a LeaveChannelReq as up to three varint fields: 1 msgid, 2 channelNo, 3 echoOpt.
    /// Example: msgid equal to MID_LEAVE_CHANNEL_REQ, channelNo 3 and echoOpt false produce only
    /// the two bytes 0x10 0x03, a field-2 varint tag followed by the value.
    /// </summary>
    private static void Write(global::dravelio.gsf.room_relay.protocol.LeaveChannelReq obj, global::ProtoBuf.ProtoWriter writer){
      // The type check is exact, so a subclass of LeaveChannelReq is rejected through
      // ThrowUnexpectedSubtype rather than written with this layout. obj must be non-null, since
      // GetType is called on it directly.
      if(((object)obj).GetType() != typeof(global::dravelio.gsf.room_relay.protocol.LeaveChannelReq)) pb::Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.room_relay.protocol.LeaveChannelReq), ((object)obj).GetType());
      // The member is read once into a local, so the skip test and the switch below both see the
      // same value.
      global::dravelio.gsf.room_relay.protocol.MsgId msgid = obj.@msgid;
      // Field 1 is left out entirely when msgid equals this message's own id. A reader that then
      // sees no field 1 keeps whatever msgid the LeaveChannelReq instance already holds, so the
      // skipped value only comes back if the constructor assigns it.
      if(msgid != global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ) {
        // Tag byte 0x08: field number 1 shifted left three bits, combined with wire type 0 for
        // varint.
        pb::ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        // Each named MsgId member is written as its own integer value. The switch makes a value
        // cast from an integer outside the enum reach the default branch instead of being written
        // as a number.
        switch(msgid){
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_RES, writer); break;
          // An msgid that matches none of the cases, such as an arbitrary integer cast to MsgId,
          // is handed to ThrowEnumException together with the writer.
          default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, msgid); break;
        }
      }
      // channelNo is written unconditionally, so even 0 produces the two bytes 0x10 0x00. Under
      // protobuf int32 varint rules a negative channel number is sign-extended and takes ten
      // bytes.
      global::System.Int32 channelNo = obj.@channelNo;
      // Tag byte 0x10: field number 2 with the varint wire type.
      pb::ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(channelNo, writer);
      global::System.Boolean echoOpt = obj.@echoOpt;
      // echoOpt is emitted only when true, as tag 0x18 followed by 0x01. False produces no bytes,
      // so on read a missing field 3 leaves the flag at whatever the instance already held.
      if(echoOpt == true) {
        pb::ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(echoOpt, writer);
      }
      // Unknown fields captured by Read's default branch are written back here, after the known
      // fields, so data this type does not model survives a read-then-write round trip.
      pb::ProtoWriter.AppendExtensionData((pb::IExtensible)obj, writer);
    }
    /// <summary>
    /// Deserializes a LeaveChannelReq, either filling the instance passed in or, when obj is null,
    /// building a new one. Fields absent from the input keep the values already on the instance, so
    /// passing an existing object merges into it. The result is not null: even empty input yields a
    /// fresh LeaveChannelReq from the block after the loop.
    /// </summary>
    private static global::dravelio.gsf.room_relay.protocol.LeaveChannelReq Read(global::dravelio.gsf.room_relay.protocol.LeaveChannelReq obj, global::ProtoBuf.ProtoReader reader){
      // Holds the decoded msgid across loop iterations. It is copied onto obj each time field 1 is
      // seen, so if field 1 appears twice the later value wins.
      global::dravelio.gsf.room_relay.protocol.MsgId msgid = default(global::dravelio.gsf.room_relay.protocol.MsgId);
      global::System.Int32 fieldNumber;
      // ReadFieldHeader returns the next field number, and 0 when the message ends, which stops
      // the loop. Each case ends with continue to fetch the next header.
      while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
        switch (fieldNumber) {
          case 1: {
            // The instance is created lazily inside every branch, because obj may still be null
            // when the first field arrives and must exist before any assignment. NoteObject
            // registers the new instance with the reader as soon as it is made.
            if(((object)obj) == null) {
              global::dravelio.gsf.room_relay.protocol.LeaveChannelReq created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelReq();
              global::ProtoBuf.ProtoReader.NoteObject(created, reader);
              obj = created;
            }
            // Field 1 holds the message id as a plain int32 varint.
            global::System.Int32 rawMsgid = reader.ReadInt32();
            // Wire values 1 through 16 map one-to-one onto the MsgId members in the order listed
            // here. For example, 5 decodes to MID_LEAVE_CHANNEL_REQ and 6 to
            // MID_LEAVE_CHANNEL_RES.
            switch (rawMsgid) {
              case 1: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_REQ;
                break;
              }
              case 2: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_RES;
                break;
              }
              case 3: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_REQ;
                break;
              }
              case 4: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_RES;
                break;
              }
              case 5: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ;
                break;
              }
              case 6: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES;
                break;
              }
              case 7: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_REQ;
                break;
              }
              case 8: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_RES;
                break;
              }
              case 9: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_REQ;
                break;
              }
              case 10: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_RES;
                break;
              }
              case 11: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_REQ;
                break;
              }
              case 12: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_RES;
                break;
              }
              case 13: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_REQ;
                break;
              }
              case 14: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_RES;
                break;
              }
              case 15: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_REQ;
                break;
              }
              case 16: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_RES;
                break;
              }
              default: {
                // Any wire value outside 1 to 16, including 0 and negatives, is reported through
                // ThrowEnumException with the MsgId type and the raw number.
                reader.ThrowEnumException(typeof(global::dravelio.gsf.room_relay.protocol.MsgId), rawMsgid);
                break;
              }
            }
            global::dravelio.gsf.room_relay.protocol.MsgId readMsgid = msgid;
            // The decoded id is stored straight onto the message, replacing any value set earlier
            // by the constructor or by a previous field 1.
            obj.@msgid = readMsgid;
            continue;
          }
          // Field 2 follows the same pattern: ensure the instance exists, then overwrite one
          // member.
          case 2: {
            if(((object)obj) == null) {
              global::dravelio.gsf.room_relay.protocol.LeaveChannelReq created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelReq();
              global::ProtoBuf.ProtoReader.NoteObject(created, reader);
              obj = created;
            }
            // Field 2 is read as a signed 32-bit integer and overwrites channelNo. No range check
            // is applied, so 0 and negative numbers are accepted as they are.
            global::System.Int32 readChannelNo = reader.ReadInt32();
            obj.@channelNo = readChannelNo;
            continue;
          }
          case 3: {
            if(((object)obj) == null) {
              global::dravelio.gsf.room_relay.protocol.LeaveChannelReq created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelReq();
              global::ProtoBuf.ProtoReader.NoteObject(created, reader);
              obj = created;
            }
            // ReadBoolean decodes field 3. A stream produced by the Write above carries this field
            // only when the flag is true.
            global::System.Boolean readEchoOpt = reader.ReadBoolean();
            obj.@echoOpt = readEchoOpt;
            continue;
          }
          // Any field number other than 1, 2 or 3 lands here.
          default: {
            if(((object)obj) == null) {
              global::dravelio.gsf.room_relay.protocol.LeaveChannelReq created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelReq();
              global::ProtoBuf.ProtoReader.NoteObject(created, reader);
              obj = created;
            }
            // AppendExtensionData consumes the unknown field's payload and keeps it on the message
            // through IExtensible, which lets the matching call in Write emit it again. If the
            // message type did not implement IExtensible, this cast would throw
            // InvalidCastException.
            reader.AppendExtensionData((pb::IExtensible)obj);
            continue;
          }
        }
      }
      // Reached when the input held no fields at all and obj came in null. Creating the instance
      // here ensures callers do not receive null.
      if(((object)obj) == null) {
        global::dravelio.gsf.room_relay.protocol.LeaveChannelReq created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelReq();
        global::ProtoBuf.ProtoReader.NoteObject(created, reader);
        obj = created;
      }
      // Returns the same reference that was passed in when it was non-null, otherwise the instance
      // created during reading.
      return obj;
    }
    /// <summary>
    /// Serializes a LeaveChannelRes as fields 1 msgid, 2 result and 3 channelNo, all varints.
    /// Example: msgid MID_LEAVE_CHANNEL_RES, result RELAY_RESULT_SUCCESS and channelNo 7 give tag
    /// 0x10 with the integer of RELAY_RESULT_SUCCESS, then 0x18 0x07.
    /// </summary>
    private static void Write(global::dravelio.gsf.room_relay.protocol.LeaveChannelRes obj, global::ProtoBuf.ProtoWriter writer){
      // This is the same exact-type guard as the request writer: only a LeaveChannelRes itself,
      // not a subclass, is accepted, and obj must be non-null.
      if(((object)obj).GetType() != typeof(global::dravelio.gsf.room_relay.protocol.LeaveChannelRes)) pb::Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.room_relay.protocol.LeaveChannelRes), ((object)obj).GetType());
      global::dravelio.gsf.room_relay.protocol.MsgId msgid = obj.@msgid;
      // The response skips field 1 when msgid is MID_LEAVE_CHANNEL_RES, mirroring the request,
      // which skips its own MID_LEAVE_CHANNEL_REQ.
      if(msgid != global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES) {
        pb::ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        // This is the same MsgId table as in the request writer. Any member added to MsgId needs a
        // case here too, or writing it ends in the default branch.
        switch(msgid){
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_RES, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_REQ, writer); break;
          case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_RES, writer); break;
          default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, msgid); break;
        }
      }
      // Unlike msgid, result has no value that is skipped: field 2 is always present, even for
      // RELAY_RESULT_SUCCESS.
      global::dravelio.gsf.room_relay.protocol.RelayErrorNo result = obj.@result;
      pb::ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      // Each RelayErrorNo member is written as its integer. The reader below accepts only 0, 1,
      // 10, 11, 12, 20 to 26, 30, 40, 50, 60, 70 and 71, so the enum's values and that table have
      // to agree for a written response to read back.
      switch(result){
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_SUCCESS: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_SUCCESS, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_GENERAL: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_GENERAL, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_INVALID_PACKET_TYPE: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_INVALID_PACKET_TYPE, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_GROUP_CHAT_REQ_MASTER: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_GROUP_CHAT_REQ_MASTER, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MODIFY_TOO_BIG_USER_VARIABLE: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MODIFY_TOO_BIG_USER_VARIABLE, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MODIFY_TOO_BIG_CHANNEL_VARIABLE: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MODIFY_TOO_BIG_CHANNEL_VARIABLE, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MAX_CHANNEL: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MAX_CHANNEL, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MAX_USER: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MAX_USER, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_LEAVE_CHANNEL: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_LEAVE_CHANNEL, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_LEAVE_CHANNEL_CREATOR: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_LEAVE_CHANNEL_CREATOR, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_CREATE_CHANNEL: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_CREATE_CHANNEL, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_DESTROY_CHANNEL: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_DESTROY_CHANNEL, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_CHANNEL_ALREADY_EXIST: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_CHANNEL_ALREADY_EXIST, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_NO_CHANNEL: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_NO_CHANNEL, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_NO_USER: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_NO_USER, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_ALREADY_USER: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_ALREADY_USER, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_NO_MASTERCLIENT: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_NO_MASTERCLIENT, writer); break;
        case global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_HACKUSER: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_HACKUSER, writer); break;
        // A result not named in the cases above is passed to ThrowEnumException.
        default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, result); break;
      }
      // channelNo goes last as field 3 and is always written, with tag byte 0x18.
      global::System.Int32 channelNo = obj.@channelNo;
      pb::ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(channelNo, writer);
      // Extension data kept from an earlier Read of this response is re-emitted after the known
      // fields.
      pb::ProtoWriter.AppendExtensionData((pb::IExtensible)obj, writer);
    }
    /// <summary>
    /// Deserializes a LeaveChannelRes with the same lazy-creation and merge rules as the request
    /// reader. A null obj is replaced by a new instance on the first field or after the loop, and
    /// absent fields keep their existing values.
    /// </summary>
    private static global::dravelio.gsf.room_relay.protocol.LeaveChannelRes Read(global::dravelio.gsf.room_relay.protocol.LeaveChannelRes obj, global::ProtoBuf.ProtoReader reader){
      // Both enum locals start at their default and are reassigned inside the matching switch
      // before being copied onto obj.
      global::dravelio.gsf.room_relay.protocol.MsgId msgid = default(global::dravelio.gsf.room_relay.protocol.MsgId);
      global::dravelio.gsf.room_relay.protocol.RelayErrorNo result = default(global::dravelio.gsf.room_relay.protocol.RelayErrorNo);
      global::System.Int32 fieldNumber;
      // Loops until ReadFieldHeader returns 0 at the end of the message. Fields may arrive in any
      // order, and each one is handled independently.
      while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
        switch (fieldNumber) {
          case 1: {
            if(((object)obj) == null) {
              global::dravelio.gsf.room_relay.protocol.LeaveChannelRes created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelRes();
              global::ProtoBuf.ProtoReader.NoteObject(created, reader);
              obj = created;
            }
            // This is the same 1-to-16 MsgId mapping as the request reader, so both tables change
            // together.
            global::System.Int32 rawMsgid = reader.ReadInt32();
            switch (rawMsgid) {
              case 1: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_REQ;
                break;
              }
              case 2: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_RES;
                break;
              }
              case 3: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_REQ;
                break;
              }
              case 4: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_RES;
                break;
              }
              case 5: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ;
                break;
              }
              case 6: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES;
                break;
              }
              case 7: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_REQ;
                break;
              }
              case 8: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_RES;
                break;
              }
              case 9: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_REQ;
                break;
              }
              case 10: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_RES;
                break;
              }
              case 11: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_REQ;
                break;
              }
              case 12: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_RES;
                break;
              }
              case 13: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_REQ;
                break;
              }
              case 14: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_RES;
                break;
              }
              case 15: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_REQ;
                break;
              }
              case 16: {
                msgid = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_RES;
                break;
              }
              default: {
                reader.ThrowEnumException(typeof(global::dravelio.gsf.room_relay.protocol.MsgId), rawMsgid);
                break;
              }
            }
            global::dravelio.gsf.room_relay.protocol.MsgId readMsgid = msgid;
            // As in the request reader, a repeated field 1 overwrites the earlier id.
            obj.@msgid = readMsgid;
            continue;
          }
          case 2: {
            if(((object)obj) == null) {
              global::dravelio.gsf.room_relay.protocol.LeaveChannelRes created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelRes();
              global::ProtoBuf.ProtoReader.NoteObject(created, reader);
              obj = created;
            }
            // Field 2 is the result code, read as int32 and translated through the table below.
            global::System.Int32 rawResult = reader.ReadInt32();
            // The numbering has gaps: 0 and 1 stand alone, then the accepted codes run 10 to 12,
            // 20 to 26, 30, 40, 50, 60, and 70 to 71. For example, wire value 40 decodes to
            // RELAY_RESULT_ERROR_NO_CHANNEL and 24 to RELAY_RESULT_ERROR_LEAVE_CHANNEL_CREATOR.
            switch (rawResult) {
              case 0: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_SUCCESS;
                break;
              }
              case 1: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_GENERAL;
                break;
              }
              case 10: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_INVALID_PACKET_TYPE;
                break;
              }
              case 11: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_GROUP_CHAT_REQ_MASTER;
                break;
              }
              case 12: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MODIFY_TOO_BIG_USER_VARIABLE;
                break;
              }
              case 20: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MODIFY_TOO_BIG_CHANNEL_VARIABLE;
                break;
              }
              case 21: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MAX_CHANNEL;
                break;
              }
              case 22: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_MAX_USER;
                break;
              }
              case 23: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_LEAVE_CHANNEL;
                break;
              }
              case 24: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_LEAVE_CHANNEL_CREATOR;
                break;
              }
              case 25: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_CREATE_CHANNEL;
                break;
              }
              case 26: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_DESTROY_CHANNEL;
                break;
              }
              case 30: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_CHANNEL_ALREADY_EXIST;
                break;
              }
              case 40: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_NO_CHANNEL;
                break;
              }
              case 50: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_NO_USER;
                break;
              }
              case 60: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_ALREADY_USER;
                break;
              }
              case 70: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_NO_MASTERCLIENT;
                break;
              }
              case 71: {
                result = global::dravelio.gsf.room_relay.protocol.RelayErrorNo.RELAY_RESULT_ERROR_HACKUSER;
                break;
              }
              default: {
                // Values in the gaps, such as 2, 13 or 27, and anything above 71 or below 0, are
                // reported through ThrowEnumException with the RelayErrorNo type.
                reader.ThrowEnumException(typeof(global::dravelio.gsf.room_relay.protocol.RelayErrorNo), rawResult);
                break;
              }
            }
            global::dravelio.gsf.room_relay.protocol.RelayErrorNo readResult = result;
            // The translated result replaces any earlier value on the message.
            obj.@result = readResult;
            continue;
          }
          case 3: {
            if(((object)obj) == null) {
              global::dravelio.gsf.room_relay.protocol.LeaveChannelRes created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelRes();
              global::ProtoBuf.ProtoReader.NoteObject(created, reader);
              obj = created;
            }
            // Field 3 carries channelNo as a signed int32, stored without any range check.
            global::System.Int32 readChannelNo = reader.ReadInt32();
            obj.@channelNo = readChannelNo;
            continue;
          }
          // Field numbers other than 1, 2 and 3 are not errors here.
          default: {
            if(((object)obj) == null) {
              global::dravelio.gsf.room_relay.protocol.LeaveChannelRes created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelRes();
              global::ProtoBuf.ProtoReader.NoteObject(created, reader);
              obj = created;
            }
            // Unknown fields are kept as extension data so the response Write can pass them
            // through unchanged.
            reader.AppendExtensionData((pb::IExtensible)obj);
            continue;
          }
        }
      }
      // Covers empty input with a null obj, so the method does not return null.
      if(((object)obj) == null) {
        global::dravelio.gsf.room_relay.protocol.LeaveChannelRes created = new global::dravelio.gsf.room_relay.protocol.LeaveChannelRes();
        global::ProtoBuf.ProtoReader.NoteObject(created, reader);
        obj = created;
      }
      return obj;
    }
    /// <summary>
    /// Writes a bare MsgId as a single field: field number 1, varint wire type, with no
    /// default-value skipping, so every valid id is emitted, including MID_LEAVE_CHANNEL_REQ and
    /// MID_LEAVE_CHANNEL_RES. Example: an id whose integer is 5 comes out as 0x08 0x05.
    /// </summary>
    private static void Write(global::dravelio.gsf.room_relay.protocol.MsgId value, global::ProtoBuf.ProtoWriter writer){
      // The header is written unconditionally, unlike the message writers, which drop field 1 for
      // their own id.
      pb::ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      switch(value){
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_REQ, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_RES, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_REQ, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_RES, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_REQ, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_RES, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_REQ, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_RES, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_REQ, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_RES, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_REQ, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_RES, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_REQ: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_REQ, writer); break;
        case global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_RES: pb::ProtoWriter.WriteInt32((int)global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_RES, writer); break;
        // Undefined MsgId values are passed to ThrowEnumException together with the writer.
        default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value); break;
      }
    }
    /// <summary>
    /// Reads a bare MsgId value. It reads the integer directly with no field-header handling, so
    /// the reader must already be positioned on the varint payload, after the field-1 header
    /// produced by the Write above has been consumed.
    /// </summary>
    private static global::dravelio.gsf.room_relay.protocol.MsgId Read(global::dravelio.gsf.room_relay.protocol.MsgId value, global::ProtoBuf.ProtoReader reader){
      global::dravelio.gsf.room_relay.protocol.MsgId result = default(global::dravelio.gsf.room_relay.protocol.MsgId);
      // Only 1 through 16 are accepted by the switch. 0 has no case here, even though result
      // starts out as default(MsgId).
      global::System.Int32 raw = reader.ReadInt32();
      switch (raw) {
        case 1: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_REQ;
          break;
        }
        case 2: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CREATE_CHANNEL_RES;
          break;
        }
        case 3: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_REQ;
          break;
        }
        case 4: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_DESTROY_CHANNEL_RES;
          break;
        }
        case 5: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_REQ;
          break;
        }
        case 6: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_LEAVE_CHANNEL_RES;
          break;
        }
        case 7: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_REQ;
          break;
        }
        case 8: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_ADD_USER_RES;
          break;
        }
        case 9: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_REQ;
          break;
        }
        case 10: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_USER_VAR_RES;
          break;
        }
        case 11: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_REQ;
          break;
        }
        case 12: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_CHANNEL_VAR_RES;
          break;
        }
        case 13: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_REQ;
          break;
        }
        case 14: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_CHANGE_USER_STATE_RES;
          break;
        }
        case 15: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_REQ;
          break;
        }
        case 16: {
          result = global::dravelio.gsf.room_relay.protocol.MsgId.MID_SET_MASTERCLIENT_RES;
          break;
        }
        // Unknown raw values go to ThrowEnumException with the MsgId type and the number read.
        default: {
          reader.ThrowEnumException(typeof(global::dravelio.gsf.room_relay.protocol.MsgId), raw);
          break;
        }
      }
      // Returns the member selected by the switch for the raw integer.
      global::dravelio.gsf.room_relay.protocol.MsgId readValue = result;
      return readValue;
    }
  }
