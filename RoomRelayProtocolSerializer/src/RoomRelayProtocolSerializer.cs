/*
 * Converts the room relay protocol messages and enums to and from the protobuf wire format by
 * hand, with one static Write and Read pair per type on top of protobuf-net's TypeModel,
 * ProtoWriter and ProtoReader. Each Write emits known fields as a tag plus wire type, skipping a
 * field only where it holds its own marker default, then appends any unknown fields kept from an
 * earlier read. Each Read loops over field headers, creates the target object on first need, and
 * fills it field by field. Enums pass through explicit switches in both directions, so a value not
 * listed there throws instead of passing through. The warnings turned off here (missing XML docs,
 * obsolete members, CLS attributes) are restored at the end.
 */
#pragma warning disable CS1591, CS0612, CS3021
using dravelio.gsf.room_relay.protocol;

  public sealed partial class RoomRelayProtocolSerializer : ProtoBuf.Meta.TypeModel {
    
    /// <summary>
    /// Holds no state; every serialization method below is static and works only on its arguments.
    /// </summary>
    public RoomRelayProtocolSerializer() {
    }
    /// <summary>
    /// The twenty types this model handles, in alphabetical order by full name, including the enum
    /// types ConstValue, MsgId and RelayErrorNo whose conversions appear below.
    /// </summary>
    private static readonly System.Type[] knownTypes = new System.Type[] {
      typeof(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq)
      ,typeof(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes)
      ,typeof(dravelio.gsf.room_relay.protocol.ConstValue)
      ,typeof(dravelio.gsf.room_relay.protocol.JoinChannelReq)
      ,typeof(dravelio.gsf.room_relay.protocol.JoinChannelRes)
      ,typeof(dravelio.gsf.room_relay.protocol.KindOfMsg)
      ,typeof(dravelio.gsf.room_relay.protocol.LeaveChannelReq)
      ,typeof(dravelio.gsf.room_relay.protocol.LeaveChannelRes)
      ,typeof(dravelio.gsf.room_relay.protocol.MsgId)
      ,typeof(dravelio.gsf.room_relay.protocol.Ping)
      ,typeof(dravelio.gsf.room_relay.protocol.Pong)
      ,typeof(dravelio.gsf.room_relay.protocol.RelayErrorNo)
      ,typeof(dravelio.gsf.room_relay.protocol.RelayMsgNoti)
      ,typeof(dravelio.gsf.room_relay.protocol.SendRelayMsgReq)
      ,typeof(dravelio.gsf.room_relay.protocol.SendRelayMsgRes)
      ,typeof(dravelio.gsf.room_relay.protocol.SendWhisperMsgReq)
      ,typeof(dravelio.gsf.room_relay.protocol.SendWhisperMsgRes)
      ,typeof(dravelio.gsf.room_relay.protocol.SignInReq)
      ,typeof(dravelio.gsf.room_relay.protocol.SignInRes)
      ,typeof(dravelio.gsf.room_relay.protocol.WhisperMsgNoti)};
    /// <summary>
    /// Field 1 is msgid, field 2 is notiMsg as length-delimited bytes and field 3 is channelNo.
    /// Unknown fields picked up by Read are written after these three.
    /// </summary>
    private static void Write(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq obj, ProtoBuf.ProtoWriter writer) {
      // Only the exact type is accepted; a subclass instance throws, so no members a subclass adds
      // can be silently dropped.
      if((object)obj.GetType() != (object)typeof(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq), obj.GetType());
      dravelio.gsf.room_relay.protocol.MsgId enumTmp11 = obj.msgid;
      // broadcastNoitMsg_t is treated as the default and not written. Read never assigns msgid
      // when field 1 is absent, so this value survives a round trip only if a new
      // BroadcastNoitMsgReq already starts with msgid equal to broadcastNoitMsg_t.
      if(enumTmp11 != MsgId.broadcastNoitMsg_t) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        // Each listed member is written as a fixed integer, for example relayMsg_n as 9 and MAX as
        // 16. Any other MsgId value, such as one cast from an unlisted integer, goes to
        // ThrowEnumException and nothing further is written.
        switch(enumTmp11) {
          case MsgId.signIn_t: ProtoBuf.ProtoWriter.WriteInt32((int) 1, writer); break;
          case MsgId.signIn_r: ProtoBuf.ProtoWriter.WriteInt32((int) 2, writer); break;
          case MsgId.joinChannel_t: ProtoBuf.ProtoWriter.WriteInt32((int) 3, writer); break;
          case MsgId.joinChannel_r: ProtoBuf.ProtoWriter.WriteInt32((int) 4, writer); break;
          case MsgId.leaveChannel_t: ProtoBuf.ProtoWriter.WriteInt32((int) 5, writer); break;
          case MsgId.leaveChannel_r: ProtoBuf.ProtoWriter.WriteInt32((int) 6, writer); break;
          case MsgId.relayMsg_t: ProtoBuf.ProtoWriter.WriteInt32((int) 7, writer); break;
          case MsgId.relayMsg_r: ProtoBuf.ProtoWriter.WriteInt32((int) 8, writer); break;
          case MsgId.relayMsg_n: ProtoBuf.ProtoWriter.WriteInt32((int) 9, writer); break;
          case MsgId.broadcastNoitMsg_t: ProtoBuf.ProtoWriter.WriteInt32((int) 10, writer); break;
          case MsgId.broadcastNoitMsg_r: ProtoBuf.ProtoWriter.WriteInt32((int) 11, writer); break;
          case MsgId.sendWhisperMsg_t: ProtoBuf.ProtoWriter.WriteInt32((int) 12, writer); break;
          case MsgId.sendWhisperMsg_r: ProtoBuf.ProtoWriter.WriteInt32((int) 13, writer); break;
          case MsgId.whisperMsg_n: ProtoBuf.ProtoWriter.WriteInt32((int) 14, writer); break;
          case MsgId.MIN: ProtoBuf.ProtoWriter.WriteInt32((int) 15, writer); break;
          case MsgId.MAX: ProtoBuf.ProtoWriter.WriteInt32((int) 16, writer); break;
          default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, enumTmp11); break;
        }
      }
      byte[] valueTmp22 = obj.notiMsg;
      // A null array omits field 2 entirely. An empty array is still written, as a header followed
      // by a zero length.
      if(valueTmp22 != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        ProtoBuf.ProtoWriter.WriteBytes(valueTmp22, writer);
      }
      int valueTmp33 = obj.channelNo;
      // channelNo is always written, even when it is 0: one byte of header (tag 3, varint) plus
      // one byte of value. A negative number takes ten bytes as a varint, following protobuf int32
      // rules.
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32((int) valueTmp33, writer);
      // Emits the raw unknown fields stored on obj by a previous Read, so fields this model does
      // not know survive a read/write round trip.
      ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// obj may be null or an existing instance to merge into. The loop ends when ReadFieldHeader
    /// returns 0 at the end of the message. Fields may arrive in any order and may repeat, in which
    /// case later scalar values overwrite earlier ones.
    /// </summary>
    private static dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq Read(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq obj, ProtoBuf.ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          // Every branch creates the object lazily and registers it with the reader through
          // NoteObject before filling it, so the instance exists before any of its fields is
          // assigned.
          if(obj == null) {
            dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq newObj = new dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq();
            ProtoBuf.ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
          }
          int enumTmp00 = reader.ReadInt32();
          // The wire integer is compared with each member's numeric value. A number that matches
          // no listed member throws, so msgid never holds an undefined value.
          switch(enumTmp00) {
            case (int)(MsgId.signIn_t): obj.msgid = MsgId.signIn_t; break;
            case (int)(MsgId.signIn_r): obj.msgid = MsgId.signIn_r; break;
            case (int)(MsgId.joinChannel_t): obj.msgid = MsgId.joinChannel_t; break;
            case (int)(MsgId.joinChannel_r): obj.msgid = MsgId.joinChannel_r; break;
            case (int)(MsgId.leaveChannel_t): obj.msgid = MsgId.leaveChannel_t; break;
            case (int)(MsgId.leaveChannel_r): obj.msgid = MsgId.leaveChannel_r; break;
            case (int)(MsgId.relayMsg_t): obj.msgid = MsgId.relayMsg_t; break;
            case (int)(MsgId.relayMsg_r): obj.msgid = MsgId.relayMsg_r; break;
            case (int)(MsgId.relayMsg_n): obj.msgid = MsgId.relayMsg_n; break;
            case (int)(MsgId.broadcastNoitMsg_t): obj.msgid = MsgId.broadcastNoitMsg_t; break;
            case (int)(MsgId.broadcastNoitMsg_r): obj.msgid = MsgId.broadcastNoitMsg_r; break;
            case (int)(MsgId.sendWhisperMsg_t): obj.msgid = MsgId.sendWhisperMsg_t; break;
            case (int)(MsgId.sendWhisperMsg_r): obj.msgid = MsgId.sendWhisperMsg_r; break;
            case (int)(MsgId.whisperMsg_n): obj.msgid = MsgId.whisperMsg_n; break;
            case (int)(MsgId.MIN): obj.msgid = MsgId.MIN; break;
            case (int)(MsgId.MAX): obj.msgid = MsgId.MAX; break;
            default: reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.MsgId), enumTmp00); break;
          }
          break;
        case 2:
          if(obj == null) {
            dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq newObj = new dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq();
            ProtoBuf.ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
          }
          // AppendBytes adds the incoming bytes after any existing notiMsg, so merging into an
          // object that already holds 3 bytes, with 2 more on the wire, leaves 5. A repeated field
          // 2 concatenates in the same way.
          byte[] list = ProtoBuf.ProtoReader.AppendBytes(obj.notiMsg, reader);
          // A null result leaves the current notiMsg unchanged.
          if(list != null) obj.notiMsg = list;
          break;
        case 3:
          if(obj == null) {
            dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq newObj = new dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq();
            ProtoBuf.ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
          }
          obj.channelNo = reader.ReadInt32();
          break;
        default:
          if(obj == null) {
            dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq newObj = new dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq();
            ProtoBuf.ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
          }
          // Field numbers other than 1 to 3 are kept as extension data on obj instead of being
          // dropped, which is what lets AppendExtensionData in Write send them back out.
          reader.AppendExtensionData(obj);
          break;
      }
      // With no fields at all and no incoming instance, a fresh default object is still returned,
      // so callers never receive null.
      if(obj == null) {
        dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq newObj = new dravelio.gsf.room_relay.protocol.BroadcastNoitMsgReq();
        ProtoBuf.ProtoReader.NoteObject(newObj, reader);
        obj = newObj;
      }
      return obj;
    }
    /// <summary>
    /// Field 1 is msgid, skipped when it equals broadcastNoitMsg_r. Field 2 is result, which is
    /// always written.
    /// </summary>
    private static void Write(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes obj, ProtoBuf.ProtoWriter writer) {
      if((object)obj.GetType() != (object)typeof(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes), obj.GetType());
      dravelio.gsf.room_relay.protocol.MsgId enumTmp11 = obj.msgid;
      // The same default rule applies as in the request: when field 1 is absent, Read leaves msgid
      // at the value a new BroadcastNoitMsgRes starts with.
      if(enumTmp11 != MsgId.broadcastNoitMsg_r) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch(enumTmp11) {
          case MsgId.signIn_t: ProtoBuf.ProtoWriter.WriteInt32((int) 1, writer); break;
          case MsgId.signIn_r: ProtoBuf.ProtoWriter.WriteInt32((int) 2, writer); break;
          case MsgId.joinChannel_t: ProtoBuf.ProtoWriter.WriteInt32((int) 3, writer); break;
          case MsgId.joinChannel_r: ProtoBuf.ProtoWriter.WriteInt32((int) 4, writer); break;
          case MsgId.leaveChannel_t: ProtoBuf.ProtoWriter.WriteInt32((int) 5, writer); break;
          case MsgId.leaveChannel_r: ProtoBuf.ProtoWriter.WriteInt32((int) 6, writer); break;
          case MsgId.relayMsg_t: ProtoBuf.ProtoWriter.WriteInt32((int) 7, writer); break;
          case MsgId.relayMsg_r: ProtoBuf.ProtoWriter.WriteInt32((int) 8, writer); break;
          case MsgId.relayMsg_n: ProtoBuf.ProtoWriter.WriteInt32((int) 9, writer); break;
          case MsgId.broadcastNoitMsg_t: ProtoBuf.ProtoWriter.WriteInt32((int) 10, writer); break;
          case MsgId.broadcastNoitMsg_r: ProtoBuf.ProtoWriter.WriteInt32((int) 11, writer); break;
          case MsgId.sendWhisperMsg_t: ProtoBuf.ProtoWriter.WriteInt32((int) 12, writer); break;
          case MsgId.sendWhisperMsg_r: ProtoBuf.ProtoWriter.WriteInt32((int) 13, writer); break;
          case MsgId.whisperMsg_n: ProtoBuf.ProtoWriter.WriteInt32((int) 14, writer); break;
          case MsgId.MIN: ProtoBuf.ProtoWriter.WriteInt32((int) 15, writer); break;
          case MsgId.MAX: ProtoBuf.ProtoWriter.WriteInt32((int) 16, writer); break;
          default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, enumTmp11); break;
        }
      }
      dravelio.gsf.room_relay.protocol.RelayErrorNo valueTmp22 = obj.result;
      // result has no default skip, so even OK costs two bytes on the wire: a header for tag 2 and
      // a zero.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      // Error codes are written in numbered bands: 0, 1, 10 to 12, 20 to 26, 30, 40, 50, 60, and
      // 70 to 71. For example, WHISPER_NOT_SIGNIN_ERROR is sent as 71. Any unlisted value throws.
      switch(valueTmp22) {
        case RelayErrorNo.OK: ProtoBuf.ProtoWriter.WriteInt32((int) 0, writer); break;
        case RelayErrorNo.SIGNIN_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 1, writer); break;
        case RelayErrorNo.JOIN_CHANNEL_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 10, writer); break;
        case RelayErrorNo.JOIN_CHANNEL_FULL_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 11, writer); break;
        case RelayErrorNo.JOIN_CHANNEL_WRONG_PASS: ProtoBuf.ProtoWriter.WriteInt32((int) 12, writer); break;
        case RelayErrorNo.LEAVE_CHANNEL_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 20, writer); break;
        case RelayErrorNo.CHANNEL_ROOM_MASTER_ONLY_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 21, writer); break;
        case RelayErrorNo.CHANNEL_ROOM_GUEST_ONLY_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 22, writer); break;
        case RelayErrorNo.CHANNEL_ROOM_INVALID_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 23, writer); break;
        case RelayErrorNo.CHANNEL_SYNC_HOST_INVALID_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 24, writer); break;
        case RelayErrorNo.CHANNEL_VULNERABILITY_INFO_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 25, writer); break;
        case RelayErrorNo.CHANNEL_SYNC_HOST_ORIGINAL_HOST_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 26, writer); break;
        case RelayErrorNo.SEND_RELAY_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 30, writer); break;
        case RelayErrorNo.BROADCAST_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 40, writer); break;
        case RelayErrorNo.RELAY_MSG_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 50, writer); break;
        case RelayErrorNo.SEND_WHISPER_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 60, writer); break;
        case RelayErrorNo.WHISPER_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 70, writer); break;
        case RelayErrorNo.WHISPER_NOT_SIGNIN_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int) 71, writer); break;
        default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, valueTmp22); break;
      }
      ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Mirrors the request reader. Fields 1 and 2 are decoded through enum switches, and any other
    /// field number becomes extension data.
    /// </summary>
    private static dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes Read(dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes obj, ProtoBuf.ProtoReader reader) {
      int num;
      while((num = reader.ReadFieldHeader()) > 0) switch(num) {
        case 1:
          if(obj == null) {
            dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes newObj = new dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes();
            ProtoBuf.ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
          }
          int enumTmp00 = reader.ReadInt32();
          switch(enumTmp00) {
            case (int)(MsgId.signIn_t): obj.msgid = MsgId.signIn_t; break;
            case (int)(MsgId.signIn_r): obj.msgid = MsgId.signIn_r; break;
            case (int)(MsgId.joinChannel_t): obj.msgid = MsgId.joinChannel_t; break;
            case (int)(MsgId.joinChannel_r): obj.msgid = MsgId.joinChannel_r; break;
            case (int)(MsgId.leaveChannel_t): obj.msgid = MsgId.leaveChannel_t; break;
            case (int)(MsgId.leaveChannel_r): obj.msgid = MsgId.leaveChannel_r; break;
            case (int)(MsgId.relayMsg_t): obj.msgid = MsgId.relayMsg_t; break;
            case (int)(MsgId.relayMsg_r): obj.msgid = MsgId.relayMsg_r; break;
            case (int)(MsgId.relayMsg_n): obj.msgid = MsgId.relayMsg_n; break;
            case (int)(MsgId.broadcastNoitMsg_t): obj.msgid = MsgId.broadcastNoitMsg_t; break;
            case (int)(MsgId.broadcastNoitMsg_r): obj.msgid = MsgId.broadcastNoitMsg_r; break;
            case (int)(MsgId.sendWhisperMsg_t): obj.msgid = MsgId.sendWhisperMsg_t; break;
            case (int)(MsgId.sendWhisperMsg_r): obj.msgid = MsgId.sendWhisperMsg_r; break;
            case (int)(MsgId.whisperMsg_n): obj.msgid = MsgId.whisperMsg_n; break;
            case (int)(MsgId.MIN): obj.msgid = MsgId.MIN; break;
            case (int)(MsgId.MAX): obj.msgid = MsgId.MAX; break;
            default: reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.MsgId), enumTmp00); break;
          }
          break;
        case 2:
          if(obj == null) {
            dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes newObj = new dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes();
            ProtoBuf.ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
          }
          int enumTmp11 = reader.ReadInt32();
          // Write emits fixed integers for these members, but here each one is matched against the
          // enum's own numeric value, so the two methods agree only while those numbers are the
          // same.
          switch(enumTmp11) {
            case (int)(RelayErrorNo.OK): obj.result = RelayErrorNo.OK; break;
            case (int)(RelayErrorNo.SIGNIN_ERROR): obj.result = RelayErrorNo.SIGNIN_ERROR; break;
            case (int)(RelayErrorNo.JOIN_CHANNEL_ERROR): obj.result = RelayErrorNo.JOIN_CHANNEL_ERROR; break;
            case (int)(RelayErrorNo.JOIN_CHANNEL_FULL_ERROR): obj.result = RelayErrorNo.JOIN_CHANNEL_FULL_ERROR; break;
            case (int)(RelayErrorNo.JOIN_CHANNEL_WRONG_PASS): obj.result = RelayErrorNo.JOIN_CHANNEL_WRONG_PASS; break;
            case (int)(RelayErrorNo.LEAVE_CHANNEL_ERROR): obj.result = RelayErrorNo.LEAVE_CHANNEL_ERROR; break;
            case (int)(RelayErrorNo.CHANNEL_ROOM_MASTER_ONLY_ERROR): obj.result = RelayErrorNo.CHANNEL_ROOM_MASTER_ONLY_ERROR; break;
            case (int)(RelayErrorNo.CHANNEL_ROOM_GUEST_ONLY_ERROR): obj.result = RelayErrorNo.CHANNEL_ROOM_GUEST_ONLY_ERROR; break;
            case (int)(RelayErrorNo.CHANNEL_ROOM_INVALID_ERROR): obj.result = RelayErrorNo.CHANNEL_ROOM_INVALID_ERROR; break;
            case (int)(RelayErrorNo.CHANNEL_SYNC_HOST_INVALID_ERROR): obj.result = RelayErrorNo.CHANNEL_SYNC_HOST_INVALID_ERROR; break;
            case (int)(RelayErrorNo.CHANNEL_VULNERABILITY_INFO_ERROR): obj.result = RelayErrorNo.CHANNEL_VULNERABILITY_INFO_ERROR; break;
            case (int)(RelayErrorNo.CHANNEL_SYNC_HOST_ORIGINAL_HOST_ERROR): obj.result = RelayErrorNo.CHANNEL_SYNC_HOST_ORIGINAL_HOST_ERROR; break;
            case (int)(RelayErrorNo.SEND_RELAY_ERROR): obj.result = RelayErrorNo.SEND_RELAY_ERROR; break;
            case (int)(RelayErrorNo.BROADCAST_ERROR): obj.result = RelayErrorNo.BROADCAST_ERROR; break;
            case (int)(RelayErrorNo.RELAY_MSG_ERROR): obj.result = RelayErrorNo.RELAY_MSG_ERROR; break;
            case (int)(RelayErrorNo.SEND_WHISPER_ERROR): obj.result = RelayErrorNo.SEND_WHISPER_ERROR; break;
            case (int)(RelayErrorNo.WHISPER_ERROR): obj.result = RelayErrorNo.WHISPER_ERROR; break;
            case (int)(RelayErrorNo.WHISPER_NOT_SIGNIN_ERROR): obj.result = RelayErrorNo.WHISPER_NOT_SIGNIN_ERROR; break;
            default: reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.RelayErrorNo), enumTmp11); break;
          }
          break;
        default:
          if(obj == null) {
            dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes newObj = new dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes();
            ProtoBuf.ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
          }
          reader.AppendExtensionData(obj);
          break;
      }
      // Returns a new default response when the stream held no fields and no instance was passed
      // in.
      if(obj == null) {
        dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes newObj = new dravelio.gsf.room_relay.protocol.BroadcastNoitMsgRes();
        ProtoBuf.ProtoReader.NoteObject(newObj, reader);
        obj = newObj;
      }
      return obj;
    }
    /// <summary>
    /// A bare enum is written as a single field 1 carrying its mapped integer. For example,
    /// MAX_BUFF_SIZE writes 50000, which needs three varint bytes after the one-byte header.
    /// </summary>
    private static void Write(dravelio.gsf.room_relay.protocol.ConstValue obj, ProtoBuf.ProtoWriter writer) {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(obj) {
        case ConstValue.MAX_HEADER_SIZE: ProtoBuf.ProtoWriter.WriteInt32((int) 512, writer); break;
        case ConstValue.HEADER_CHECKSUM_SIZE: ProtoBuf.ProtoWriter.WriteInt32((int) 8, writer); break;
        case ConstValue.MAX_MSG_SIZE: ProtoBuf.ProtoWriter.WriteInt32((int) 504, writer); break;
        case ConstValue.INIT_RECV_BUFF_SIZE: ProtoBuf.ProtoWriter.WriteInt32((int) 3000, writer); break;
        case ConstValue.INIT_SEND_BUFF_SIZE: ProtoBuf.ProtoWriter.WriteInt32((int) 2700, writer); break;
        case ConstValue.MAX_BUFF_SIZE: ProtoBuf.ProtoWriter.WriteInt32((int) 50000, writer); break;
        // Values outside the six listed members throw.
        default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj); break;
      }
    }
    /// <summary>
    /// The obj argument is ignored; the result comes entirely from one varint at the reader's
    /// current position, and no field header is read here.
    /// </summary>
    private static dravelio.gsf.room_relay.protocol.ConstValue Read(dravelio.gsf.room_relay.protocol.ConstValue obj, ProtoBuf.ProtoReader reader) {
      dravelio.gsf.room_relay.protocol.ConstValue newObj;
      int enumTmp = reader.ReadInt32();
      switch(enumTmp) {
        case (int)(ConstValue.MAX_HEADER_SIZE): newObj = ConstValue.MAX_HEADER_SIZE; break;
        case (int)(ConstValue.HEADER_CHECKSUM_SIZE): newObj = ConstValue.HEADER_CHECKSUM_SIZE; break;
        case (int)(ConstValue.MAX_MSG_SIZE): newObj = ConstValue.MAX_MSG_SIZE; break;
        case (int)(ConstValue.INIT_RECV_BUFF_SIZE): newObj = ConstValue.INIT_RECV_BUFF_SIZE; break;
        case (int)(ConstValue.INIT_SEND_BUFF_SIZE): newObj = ConstValue.INIT_SEND_BUFF_SIZE; break;
        case (int)(ConstValue.MAX_BUFF_SIZE): newObj = ConstValue.MAX_BUFF_SIZE; break;
        // newObj still has to be assigned on this path under C# definite-assignment rules, because
        // the throwing call is an ordinary method call.
        default: reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.ConstValue), enumTmp); newObj = default(dravelio.gsf.room_relay.protocol.ConstValue); break;
      }
      return newObj;
    }
  }

#pragma warning restore CS1591, CS0612, CS3021
