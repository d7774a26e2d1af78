/*
 * Encodes three room-relay message types to protobuf wire format and decodes two of them, using
 * static Write and Read methods on the partial TypeModel. Each Write rejects subclasses, then
 * emits each field as a field header followed by its value, and ends by appending any extension
 * data the object carries. Each Read loops over field headers, creates and registers the target
 * object the first time it needs one, maps wire integers back to enum members, and keeps
 * unrecognised fields as extension data. Enum members are converted through explicit switches, so
 * the wire numbers come from these tables and not from the enums' underlying values. The msgid
 * field is skipped on write when it equals the message's own id; on read, an absent msgid leaves
 * the object's existing value untouched.
 */
using dravelio.gsf.room_relay.protocol;

public sealed partial class RoomRelayProtocolSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Serialises a SignInReq as optional field 1 (msgid, varint) and optional field 2 (sessionId,
    /// length-delimited string), followed by extension data.
    /// </summary>
    private static void Write(SignInReq obj, global::ProtoBuf.ProtoWriter writer)
    {
      // Only the exact type may be written; a derived instance throws instead of being encoded
      // without its extra members.
      if(((object) obj).GetType() != typeof(SignInReq))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SignInReq), ((object) obj).GetType());
      MsgId _msgid = obj.msgid;
      // The message's own id is left off the wire and only a different msgid is written. For
      // example, msgid SIGN_OUT_REQ produces header byte 0x08 (field 1, varint) and then 0x0A
      // (10), while SIGN_IN_REQ produces no bytes at all.
      if(_msgid != MsgId.SIGN_IN_REQ)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        MsgId msgidValue = _msgid;
        // Each MsgId member is mapped to a fixed wire number from 1 to 16. Adding a member to the
        // enum without adding a case here sends it to the default branch.
        switch(msgidValue)
        {
          case MsgId.SIGN_IN_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          case MsgId.SIGN_IN_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            break;
          case MsgId.PLAY_READY_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            break;
          case MsgId.PLAY_READY_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            break;
          case MsgId.PLAY_START_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            break;
          case MsgId.PLAY_CANCEL_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            break;
          case MsgId.PLAY_CANCEL_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
            break;
          case MsgId.PLAY_UNDERSTAND_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
            break;
          case MsgId.PLAY_UNDERSTAND_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(9, writer);
            break;
          case MsgId.SIGN_OUT_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(10, writer);
            break;
          case MsgId.SIGN_OUT_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(11, writer);
            break;
          case MsgId.WHISPER_MSG_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(12, writer);
            break;
          case MsgId.WHISPER_MSG_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(13, writer);
            break;
          case MsgId.WHISPER_MSG_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(14, writer);
            break;
          case MsgId.HEARTBEAT_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(15, writer);
            break;
          case MsgId.ROOM_RELAY_ERR_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(16, writer);
            break;
          default:
            // A MsgId value outside the sixteen listed members cannot be encoded and raises an
            // enum exception through the writer.
            global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) msgidValue);
            break;
        }

      }
      string sessionId = obj.sessionId;
      // A null sessionId is omitted entirely. An empty string still writes header 0x12 and length
      // 0, so on read it comes back as empty rather than null.
      if(sessionId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(sessionId, writer);
      }
      // Unknown fields that were captured when the object was read are re-emitted after the known
      // fields, so they survive a read-then-write round trip.
      global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Fills obj from the reader, or creates a new SignInReq if obj is null, and returns the
    /// instance that was filled. Each field occurrence overwrites the previous one, so when a field
    /// appears twice the last value wins.
    /// </summary>
    private static SignInReq Read(SignInReq obj, global::ProtoBuf.ProtoReader reader)
    {
      // This local is only a holding slot for the decoded enum. It is not written to obj unless
      // field 1 is actually present.
      MsgId _msgid = default(MsgId);
      int num;
      // A header value of zero or less ends the loop, either at the end of the message or at the
      // end of the current sub-message.
      while ((num = reader.ReadFieldHeader()) > 0) {
        switch(num)
        {
          case 1:
            // The object is created lazily and registered with NoteObject before any field is
            // stored, so the reader can track the instance it is building.
            if(((object) obj) == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new SignInReq()), reader);
            int msgidRaw = reader.ReadInt32();
            // This switch is the reverse of the write table. For example, raw 15 becomes
            // HEARTBEAT_NOTI.
            switch(msgidRaw)
            {
              case 1:
                _msgid = MsgId.SIGN_IN_REQ;
              break;
              case 2:
                _msgid = MsgId.SIGN_IN_RES;
              break;
              case 3:
                _msgid = MsgId.PLAY_READY_REQ;
              break;
              case 4:
                _msgid = MsgId.PLAY_READY_RES;
              break;
              case 5:
                _msgid = MsgId.PLAY_START_NOTI;
              break;
              case 6:
                _msgid = MsgId.PLAY_CANCEL_REQ;
              break;
              case 7:
                _msgid = MsgId.PLAY_CANCEL_RES;
              break;
              case 8:
                _msgid = MsgId.PLAY_UNDERSTAND_REQ;
              break;
              case 9:
                _msgid = MsgId.PLAY_UNDERSTAND_RES;
              break;
              case 10:
                _msgid = MsgId.SIGN_OUT_REQ;
              break;
              case 11:
                _msgid = MsgId.SIGN_OUT_RES;
              break;
              case 12:
                _msgid = MsgId.WHISPER_MSG_REQ;
              break;
              case 13:
                _msgid = MsgId.WHISPER_MSG_RES;
              break;
              case 14:
                _msgid = MsgId.WHISPER_MSG_NOTI;
              break;
              case 15:
                _msgid = MsgId.HEARTBEAT_NOTI;
              break;
              case 16:
                _msgid = MsgId.ROOM_RELAY_ERR_NOTI;
              break;
              default:
                // A wire number outside 1 to 16, such as 0 or 17, throws, so an unknown message id
                // is never stored.
                reader.ThrowEnumException(typeof(MsgId), msgidRaw);
              break;
            }
            // Assigning inside the field-1 branch means a message without field 1 keeps whatever
            // msgid the instance already had.
            obj.msgid = _msgid;
          continue;
          case 2:
            if(((object) obj) == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new SignInReq()), reader);
            string sessionIdValue = reader.ReadString();
            // The null guard leaves any existing sessionId in place. An empty string read from the
            // wire is still assigned.
            if(sessionIdValue != null)
              obj.sessionId = sessionIdValue;
          continue;
          default:
            if(((object) obj) == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new SignInReq()), reader);
            // Any field number other than 1 or 2 is kept as extension data instead of being
            // skipped, which allows Write to re-emit it later.
            reader.AppendExtensionData((global::ProtoBuf.IExtensible)obj);
          continue;
        }

      }
      // Empty input never enters the loop, so this line still returns a fresh instance instead of
      // null.
      if(((object) obj) == null)
        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new SignInReq()), reader);
      return obj;
    }

    /// <summary>
    /// Serialises a SignInRes as optional msgid (field 1), then result (field 2) and channelCount
    /// (field 3), which are always written, followed by extension data.
    /// </summary>
    private static void Write(SignInRes obj, global::ProtoBuf.ProtoWriter writer)
    {
      if(((object) obj).GetType() != typeof(SignInRes))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SignInRes), ((object) obj).GetType());
      MsgId _msgid = obj.msgid;
      // msgid is skipped here only when it equals SIGN_IN_RES, which is this message's own id.
      if(_msgid != MsgId.SIGN_IN_RES)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        MsgId msgidValue = _msgid;
        switch(msgidValue)
        {
          case MsgId.SIGN_IN_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          case MsgId.SIGN_IN_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            break;
          case MsgId.PLAY_READY_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            break;
          case MsgId.PLAY_READY_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            break;
          case MsgId.PLAY_START_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            break;
          case MsgId.PLAY_CANCEL_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            break;
          case MsgId.PLAY_CANCEL_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
            break;
          case MsgId.PLAY_UNDERSTAND_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
            break;
          case MsgId.PLAY_UNDERSTAND_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(9, writer);
            break;
          case MsgId.SIGN_OUT_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(10, writer);
            break;
          case MsgId.SIGN_OUT_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(11, writer);
            break;
          case MsgId.WHISPER_MSG_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(12, writer);
            break;
          case MsgId.WHISPER_MSG_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(13, writer);
            break;
          case MsgId.WHISPER_MSG_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(14, writer);
            break;
          case MsgId.HEARTBEAT_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(15, writer);
            break;
          case MsgId.ROOM_RELAY_ERR_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(16, writer);
            break;
          default:
            global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) msgidValue);
            break;
        }

      }
      RelayErrorNo _result = obj.result;
      // result has no default check, so even success is written, as header 0x10 followed by 0x00.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      RelayErrorNo resultValue = _result;
      // RelayErrorNo uses a sparse table of grouped codes: 0 and 1, then 10 to 12, 20 to 26, 30,
      // 40, 50, 60, and 70 to 71. For example, not_found is written as 11 and gsf_sign_in_error as
      // 26.
      switch(resultValue)
      {
        case RelayErrorNo.success: 
          global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
          break;
        case RelayErrorNo.backend: 
          global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
          break;
        case RelayErrorNo.time_out: 
          global::ProtoBuf.ProtoWriter.WriteInt32(10, writer);
          break;
        case RelayErrorNo.not_found: 
          global::ProtoBuf.ProtoWriter.WriteInt32(11, writer);
          break;
        case RelayErrorNo.invalid_state: 
          global::ProtoBuf.ProtoWriter.WriteInt32(12, writer);
          break;
        case RelayErrorNo.gsf_begin_error: 
          global::ProtoBuf.ProtoWriter.WriteInt32(20, writer);
          break;
        case RelayErrorNo.gsf_ready_error: 
          global::ProtoBuf.ProtoWriter.WriteInt32(21, writer);
          break;
        case RelayErrorNo.gsf_record_error: 
          global::ProtoBuf.ProtoWriter.WriteInt32(22, writer);
          break;
        case RelayErrorNo.gsf_understand_error: 
          global::ProtoBuf.ProtoWriter.WriteInt32(23, writer);
          break;
        case RelayErrorNo.gsf_leave_error: 
          global::ProtoBuf.ProtoWriter.WriteInt32(24, writer);
          break;
        case RelayErrorNo.gsf_cancel_error: 
          global::ProtoBuf.ProtoWriter.WriteInt32(25, writer);
          break;
        case RelayErrorNo.gsf_sign_in_error: 
          global::ProtoBuf.ProtoWriter.WriteInt32(26, writer);
          break;
        case RelayErrorNo.sender_not_found: 
          global::ProtoBuf.ProtoWriter.WriteInt32(30, writer);
          break;
        case RelayErrorNo.no_room_member: 
          global::ProtoBuf.ProtoWriter.WriteInt32(40, writer);
          break;
        case RelayErrorNo.no_chat_server: 
          global::ProtoBuf.ProtoWriter.WriteInt32(50, writer);
          break;
        case RelayErrorNo.auth_session_fail: 
          global::ProtoBuf.ProtoWriter.WriteInt32(60, writer);
          break;
        case RelayErrorNo.invalid_protocol: 
          global::ProtoBuf.ProtoWriter.WriteInt32(70, writer);
          break;
        case RelayErrorNo.whisper_msg_exception: 
          global::ProtoBuf.ProtoWriter.WriteInt32(71, writer);
          break;
        default:
          // Any RelayErrorNo value not listed above throws instead of being written as a raw
          // number.
          global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) resultValue);
          break;
      }

      int channelCount = obj.channelCount;
      // channelCount is always emitted, including zero. For example, a count of 3 writes header
      // 0x18 (field 3, varint) and then 0x03.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(channelCount, writer);
      // Extension data comes last, after all three known fields, in the same way as in the request
      // writer.
      global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Decodes a SignInRes by following the same pattern as the request reader, with an extra enum
    /// table for result and a plain integer for channelCount.
    /// </summary>
    private static SignInRes Read(SignInRes obj, global::ProtoBuf.ProtoReader reader)
    {
      MsgId _msgid = default(MsgId);
      // result is decoded through this local and assigned only when field 2 appears, so an absent
      // field leaves obj.result unchanged.
      RelayErrorNo _result = default(RelayErrorNo);
      int num;
      while ((num = reader.ReadFieldHeader()) > 0) {
        switch(num)
        {
          case 1:
            if(((object) obj) == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new SignInRes()), reader);
            // This is the same MsgId reverse table used by the request reader, with wire numbers 1
            // to 16.
            int msgidRaw = reader.ReadInt32();
            switch(msgidRaw)
            {
              case 1:
                _msgid = MsgId.SIGN_IN_REQ;
              break;
              case 2:
                _msgid = MsgId.SIGN_IN_RES;
              break;
              case 3:
                _msgid = MsgId.PLAY_READY_REQ;
              break;
              case 4:
                _msgid = MsgId.PLAY_READY_RES;
              break;
              case 5:
                _msgid = MsgId.PLAY_START_NOTI;
              break;
              case 6:
                _msgid = MsgId.PLAY_CANCEL_REQ;
              break;
              case 7:
                _msgid = MsgId.PLAY_CANCEL_RES;
              break;
              case 8:
                _msgid = MsgId.PLAY_UNDERSTAND_REQ;
              break;
              case 9:
                _msgid = MsgId.PLAY_UNDERSTAND_RES;
              break;
              case 10:
                _msgid = MsgId.SIGN_OUT_REQ;
              break;
              case 11:
                _msgid = MsgId.SIGN_OUT_RES;
              break;
              case 12:
                _msgid = MsgId.WHISPER_MSG_REQ;
              break;
              case 13:
                _msgid = MsgId.WHISPER_MSG_RES;
              break;
              case 14:
                _msgid = MsgId.WHISPER_MSG_NOTI;
              break;
              case 15:
                _msgid = MsgId.HEARTBEAT_NOTI;
              break;
              case 16:
                _msgid = MsgId.ROOM_RELAY_ERR_NOTI;
              break;
              default:
                reader.ThrowEnumException(typeof(MsgId), msgidRaw);
              break;
            }
            obj.msgid = _msgid;
          continue;
          case 2:
            if(((object) obj) == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new SignInRes()), reader);
            int resultRaw = reader.ReadInt32();
            // The gaps in the result table are enforced on read. For example, raw 2 or 13 has no
            // case and falls through to the exception.
            switch(resultRaw)
            {
              case 0:
                _result = RelayErrorNo.success;
              break;
              case 1:
                _result = RelayErrorNo.backend;
              break;
              case 10:
                _result = RelayErrorNo.time_out;
              break;
              case 11:
                _result = RelayErrorNo.not_found;
              break;
              case 12:
                _result = RelayErrorNo.invalid_state;
              break;
              case 20:
                _result = RelayErrorNo.gsf_begin_error;
              break;
              case 21:
                _result = RelayErrorNo.gsf_ready_error;
              break;
              case 22:
                _result = RelayErrorNo.gsf_record_error;
              break;
              case 23:
                _result = RelayErrorNo.gsf_understand_error;
              break;
              case 24:
                _result = RelayErrorNo.gsf_leave_error;
              break;
              case 25:
                _result = RelayErrorNo.gsf_cancel_error;
              break;
              case 26:
                _result = RelayErrorNo.gsf_sign_in_error;
              break;
              case 30:
                _result = RelayErrorNo.sender_not_found;
              break;
              case 40:
                _result = RelayErrorNo.no_room_member;
              break;
              case 50:
                _result = RelayErrorNo.no_chat_server;
              break;
              case 60:
                _result = RelayErrorNo.auth_session_fail;
              break;
              case 70:
                _result = RelayErrorNo.invalid_protocol;
              break;
              case 71:
                _result = RelayErrorNo.whisper_msg_exception;
              break;
              default:
                // An unlisted result code throws through the reader, so the object never holds an
                // undefined RelayErrorNo.
                reader.ThrowEnumException(typeof(RelayErrorNo), resultRaw);
              break;
            }
            obj.result = _result;
          continue;
          case 3:
            if(((object) obj) == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new SignInRes()), reader);
            // channelCount is stored exactly as read, with no range check, so negative or zero
            // counts pass through unchanged.
            int channelCountValue = reader.ReadInt32();
            obj.channelCount = channelCountValue;
          continue;
          default:
            if(((object) obj) == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new SignInRes()), reader);
            reader.AppendExtensionData((global::ProtoBuf.IExtensible)obj);
          continue;
        }

      }
      // Without any fields, this still yields a new SignInRes, leaving result and channelCount as
      // the fresh instance holds them.
      if(((object) obj) == null)
        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new SignInRes()), reader);
      return obj;
    }

    /// <summary>
    /// Serialises a WhisperMsgNoti as optional msgid, name, whisperMsg and kindOfMsg, in field
    /// order 1 to 4, followed by extension data.
    /// </summary>
    private static void Write(WhisperMsgNoti obj, global::ProtoBuf.ProtoWriter writer)
    {
      if(((object) obj).GetType() != typeof(WhisperMsgNoti))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(WhisperMsgNoti), ((object) obj).GetType());
      MsgId _msgid = obj.msgid;
      // msgid is left off when it equals WHISPER_MSG_NOTI, this message's own id.
      if(_msgid != MsgId.WHISPER_MSG_NOTI)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        MsgId msgidValue = _msgid;
        switch(msgidValue)
        {
          case MsgId.SIGN_IN_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          case MsgId.SIGN_IN_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            break;
          case MsgId.PLAY_READY_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            break;
          case MsgId.PLAY_READY_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            break;
          case MsgId.PLAY_START_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            break;
          case MsgId.PLAY_CANCEL_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            break;
          case MsgId.PLAY_CANCEL_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
            break;
          case MsgId.PLAY_UNDERSTAND_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
            break;
          case MsgId.PLAY_UNDERSTAND_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(9, writer);
            break;
          case MsgId.SIGN_OUT_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(10, writer);
            break;
          case MsgId.SIGN_OUT_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(11, writer);
            break;
          case MsgId.WHISPER_MSG_REQ: 
            global::ProtoBuf.ProtoWriter.WriteInt32(12, writer);
            break;
          case MsgId.WHISPER_MSG_RES: 
            global::ProtoBuf.ProtoWriter.WriteInt32(13, writer);
            break;
          case MsgId.WHISPER_MSG_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(14, writer);
            break;
          case MsgId.HEARTBEAT_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(15, writer);
            break;
          case MsgId.ROOM_RELAY_ERR_NOTI: 
            global::ProtoBuf.ProtoWriter.WriteInt32(16, writer);
            break;
          default:
            global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) msgidValue);
            break;
        }

      }
      string name = obj.name;
      // A null name is omitted. Otherwise it is written as field 2, length-delimited.
      if(name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(name, writer);
      }
      byte[] whisperMsg = obj.whisperMsg;
      // The whisper payload is written as raw bytes under field 3 with the same length-delimited
      // wire type as a string. A null array writes nothing, while an empty array writes header
      // 0x1A and length 0.
      if(whisperMsg != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteBytes(whisperMsg, writer);
      }
      KindOfMsg _kindOfMsg = obj.kindOfMsg;
      // kindOfMsg is skipped when it is NOT_DEFINED, so only the four message kinds reach the wire
      // under field 4.
      if(_kindOfMsg != KindOfMsg.NOT_DEFINED)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
        KindOfMsg kindOfMsgValue = _kindOfMsg;
        // The message kinds map to wire numbers 1 to 4. For example, MSG_OTHER_ALL is written as
        // 3.
        switch(kindOfMsgValue)
        {
          case KindOfMsg.MSG_ALL: 
            global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          case KindOfMsg.MSG_ONE: 
            global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            break;
          case KindOfMsg.MSG_OTHER_ALL: 
            global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            break;
          case KindOfMsg.MSG_OTHER_ONE: 
            global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            break;
          case KindOfMsg.NOT_DEFINED: 
            global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            break;
          default:
            // An unlisted KindOfMsg value throws instead of being encoded.
            global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) kindOfMsgValue);
            break;
        }

      }
      // Extension data is appended after field 4, which keeps unknown fields after the known ones,
      // as in the other writers.
      global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
}
