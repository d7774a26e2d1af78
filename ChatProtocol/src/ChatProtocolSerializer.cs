/*
 * Converts eleven chat message classes and four chat enums to and from the protocol buffers wire
 * format, using one Write and Read pair per type plugged into protobuf-net's TypeModel. The
 * runtime asks GetKeyImpl for a type's position in knownTypes, then hands that key to Serialize or
 * Deserialize, whose switches call the matching overload. The array order and both switches must
 * stay aligned. Message writers emit fields by number, leave out some values that match a per-type
 * default, and append stored unknown fields. Message readers loop over field headers, create the
 * target only when needed, and keep unknown fields as extension data.
 */
using System;
using ProtoBuf;
using MsgId = dravelio.gsf.chat.protocol.MsgId;
using ConstValue = dravelio.gsf.chat.protocol.ConstValue;
using KindOfMsg = dravelio.gsf.chat.protocol.KindOfMsg;
using ChatErrorNo = dravelio.gsf.chat.protocol.ChatErrorNo;


/// <summary>
/// A TypeModel with no reflection: every supported type is listed in knownTypes, and the overloads
/// below know each type's field numbers and wire types directly. Adding a field to a message class
/// has no effect on the wire until both its Write and Read overloads here handle the new field
/// number.
/// </summary>
public sealed class ChatProtocolSerializer : global::ProtoBuf.Meta.TypeModel {
  /// <summary>
  /// Holds no state, because all lookup data lives in static members. Any number of instances
  /// behave the same and can share the static overloads.
  /// </summary>
  public ChatProtocolSerializer() {
  }
  /// <summary>
  /// The position of each type in this array is its key for Serialize and Deserialize:
  /// BroadcastNoitMsgReq is 0, ChatErrorNo is 2, MsgId is 10 and SignInRes is 14, which gives 15
  /// keys. Inserting, removing or reordering an entry shifts every later key. After any such change
  /// the case numbers in both switches must be renumbered to match, or values are cast to the wrong
  /// type.
  /// </summary>
  private static readonly System.Type[] knownTypes = new global::System.Type[] {
    typeof( global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq),
    typeof( global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes),
    typeof( global::dravelio.gsf.chat.protocol.ChatErrorNo),
    typeof( global::dravelio.gsf.chat.protocol.ChatMsgNoti),
    typeof( global::dravelio.gsf.chat.protocol.ConstValue),
    typeof( global::dravelio.gsf.chat.protocol.JoinChannelReq),
    typeof( global::dravelio.gsf.chat.protocol.JoinChannelRes),
    typeof( global::dravelio.gsf.chat.protocol.KindOfMsg),
    typeof( global::dravelio.gsf.chat.protocol.LeaveChannelReq),
    typeof( global::dravelio.gsf.chat.protocol.LeaveChannelRes),
    typeof( global::dravelio.gsf.chat.protocol.MsgId),
    typeof( global::dravelio.gsf.chat.protocol.SendChatMsgReq),
    typeof( global::dravelio.gsf.chat.protocol.SendChatMsgRes),
    typeof( global::dravelio.gsf.chat.protocol.SignInReq),
    typeof( global::dravelio.gsf.chat.protocol.SignInRes)
  };
  /// <summary>
  /// Writes a BroadcastNoitMsgReq as field 1 (msgid, varint), field 2 (notiMsg, length-delimited
  /// string) and field 3 (channelNo, varint), in that order, followed by any unknown fields kept
  /// from an earlier read. obj must be non-null, since GetType() is called on it before anything is
  /// written.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq obj, ProtoWriter writer) {
    // Accepts only the exact BroadcastNoitMsgReq type. A derived instance makes
    // ThrowUnexpectedSubtype throw, because this method writes only the base fields and would
    // silently drop whatever the subclass adds.
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    // msgid is left off the wire when it equals this message's own id. Read never assigns msgid
    // when field 1 is absent, so the value survives a round trip only if a freshly constructed
    // BroadcastNoitMsgReq starts with MSGID_BROADCAST_NITIFY_MSG_REQ. Any other id is written
    // explicitly.
    if(val__msgid != MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ)
    {
      // The header packs the field number and wire type into one varint, (field << 3) | type. For
      // field 1 with Variant (type 0) that is the single byte 0x08.
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      // Each case writes the same integer the enum already holds. The switch exists to reject
      // values outside the eleven listed members rather than to translate them. C# forbids
      // duplicate case labels, so the eleven members carry distinct values.
      switch(val__msgid)
      {
        // An out-of-range value, such as an int cast to MsgId that matches no member, throws here.
        // By then the field header has already been written to the writer.
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    // A null notiMsg writes nothing at all, so null and an empty string differ on the wire: an
    // empty string still writes the header 0x12 followed by a zero length byte.
    if(obj.notiMsg != null)
    {
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoWriter.WriteString(obj.notiMsg, writer);
    }
    
      // channelNo is written even when it is 0, unlike msgid. Zero costs two bytes (0x18 0x00). A
      // negative channelNo is written as a ten-byte varint because it is sign-extended to 64 bits;
      // for example, -1 becomes 0x18 followed by nine 0xFF bytes and a final 0x01.
      System.Int32 val_channelNo = obj.channelNo;
      ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(val_channelNo, writer);
    
    // Re-emits unknown fields that Read stored through AppendExtensionData. They always come after
    // the known fields, whatever their original position in the input.
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills obj from the reader, or builds a new BroadcastNoitMsgReq when obj is null. A non-null
  /// obj is merged into: fields absent from the stream keep their current values, and a field that
  /// appears twice ends with the last value read.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq Read(global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq obj, ProtoReader reader) {
    int field;
    // ReadFieldHeader returns 0 when the current message or stream ends, which stops the loop.
    // Fields may arrive in any order because each case is chosen by number alone.
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        // Unknown field numbers, for example a field 7 from a newer sender, are stored on obj
        // instead of being dropped. The matching Write later appends them again. Afterwards the
        // loop ends with break and goes back to the while condition, the same as the known cases'
        // continue.
        default:
          // The instance is created only once a field is actually present. NoteObject registers
          // the new object with the reader before any field is assigned to it. This null check is
          // repeated in every case so that no path can reach obj while it is still null.
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq(); ProtoReader.NoteObject(obj, reader); }
          // Uses the MsgId overload, which reads one varint and rejects any number that is not a
          // MsgId member. The default(MsgId) argument exists only to pick that overload; its value
          // plays no part in the result.
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq(); ProtoReader.NoteObject(obj, reader); }
          {
            global::System.String parsed__notiMsg = reader.ReadString();
            // Keeps the current notiMsg whenever ReadString yields null. An empty string, in
            // contrast, does replace it.
            if(parsed__notiMsg != null) obj.notiMsg = parsed__notiMsg;
          }
          continue;
        case 3:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq(); ProtoReader.NoteObject(obj, reader); }
          // Reads a plain varint with no range check, so any 32-bit channel number is accepted,
          // negative values included.
          obj.channelNo = reader.ReadInt32();
          continue;
      }
    }
    // An empty input, where the very first header read is 0, still returns a new default
    // BroadcastNoitMsgReq rather than null. Callers can therefore rely on a non-null result when
    // obj is null.
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes a BroadcastNoitMsgRes as field 1 (msgid) and field 2 (result), then its extension data.
  /// msgid is left out when it equals MSGID_BROADCAST_NITIFY_MSG_RES, under the same round-trip
  /// rule as the request type.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    if(val__msgid != MsgId.MSGID_BROADCAST_NITIFY_MSG_RES)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    
      // result has no default skip, so it is always written, CHAT_ERROR_OK included. A response
      // with the default msgid and a valid result therefore encodes as 0x10 followed by the
      // result's varint.
      global::dravelio.gsf.chat.protocol.ChatErrorNo val_result = obj.result;
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      switch(val_result)
      {
        // A result outside the sixteen ChatErrorNo members throws here, after the field 2 header
        // has already been written.
        default: ProtoWriter.ThrowEnumException(writer, val_result); break;
        case ChatErrorNo.CHAT_ERROR_OK: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_OK, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO, writer); break; 
        case ChatErrorNo.CHAT_ERROR_TRUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_TRUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_FALSDE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_FALSDE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_CHANNEL_FULL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_CHANNEL_FULL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_ID: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_ID, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_STOP_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_STOP_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_GONE_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_GONE_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL, writer); break; 
      }
    
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a BroadcastNoitMsgRes from field 1 (msgid) and field 2 (result), keeping any
  /// other field numbers as extension data. A result missing from the stream leaves whatever the
  /// instance already holds.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes Read(global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes(); ProtoReader.NoteObject(obj, reader); }
          // A result number outside ChatErrorNo's members throws in the enum reader. Because of
          // that, an unexpected error code from a peer fails the whole message instead of arriving
          // as an unknown value.
          obj.result = Read(default(ChatErrorNo), reader);
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes a bare ChatErrorNo, used when the enum itself is the top-level value (key 2). It is
  /// wrapped as field 1 of an implicit message, so the output is 0x08 followed by the member's
  /// varint.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.ChatErrorNo val_result, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch(val_result)
    {
      // Numbers outside the sixteen listed members throw instead of being written.
      default: ProtoWriter.ThrowEnumException(writer, val_result); break;
      case ChatErrorNo.CHAT_ERROR_OK: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_OK, writer); break; 
      case ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE, writer); break; 
      case ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON, writer); break; 
      case ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO, writer); break; 
      case ChatErrorNo.CHAT_ERROR_TRUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_TRUE, writer); break; 
      case ChatErrorNo.CHAT_ERROR_FALSDE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_FALSDE, writer); break; 
      case ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX, writer); break; 
      case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX, writer); break; 
      case ChatErrorNo.CHAT_ERROR_CHANNEL_FULL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_CHANNEL_FULL, writer); break; 
      case ChatErrorNo.CHAT_ERROR_WRONG_USER_ID: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_ID, writer); break; 
      case ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME, writer); break; 
      case ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL, writer); break; 
      case ChatErrorNo.CHAT_ERROR_STOP_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_STOP_CHANNEL, writer); break; 
      case ChatErrorNo.CHAT_ERROR_GONE_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_GONE_CHANNEL, writer); break; 
      case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG, writer); break; 
      case ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL, writer); break; 
    }
  }
  /// <summary>
  /// Reads one varint from the reader's current position and maps it to a ChatErrorNo member. The
  /// method does not read a field header itself; inside message readers the loop has already
  /// consumed it. The __val argument is not consulted.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.ChatErrorNo Read(global::dravelio.gsf.chat.protocol.ChatErrorNo __val, ProtoReader reader)
  {
    global::dravelio.gsf.chat.protocol.ChatErrorNo ChatErrorNo__inst = default(ChatErrorNo);
    // The raw number is read as a signed 32-bit value. That is also how ProtoWriter.WriteInt32
    // stores the member values, so negative members round-trip as well.
    int raw = reader.ReadInt32();
    switch(raw)
    {
      // A number matching no member makes ThrowEnumException throw, naming the enum type and the
      // raw value. The following return is only reached through one of the member cases.
      default: reader.ThrowEnumException(typeof(global::dravelio.gsf.chat.protocol.ChatErrorNo), raw); break;
      case (int)ChatErrorNo.CHAT_ERROR_OK: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_OK; break;
      case (int)ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE; break;
      case (int)ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON; break;
      case (int)ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO; break;
      case (int)ChatErrorNo.CHAT_ERROR_TRUE: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_TRUE; break;
      case (int)ChatErrorNo.CHAT_ERROR_FALSDE: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_FALSDE; break;
      case (int)ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX; break;
      case (int)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX; break;
      case (int)ChatErrorNo.CHAT_ERROR_CHANNEL_FULL: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_CHANNEL_FULL; break;
      case (int)ChatErrorNo.CHAT_ERROR_WRONG_USER_ID: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_WRONG_USER_ID; break;
      case (int)ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME; break;
      case (int)ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL; break;
      case (int)ChatErrorNo.CHAT_ERROR_STOP_CHANNEL: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_STOP_CHANNEL; break;
      case (int)ChatErrorNo.CHAT_ERROR_GONE_CHANNEL: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_GONE_CHANNEL; break;
      case (int)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG; break;
      case (int)ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL: ChatErrorNo__inst = ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL; break;
    }
    return ChatErrorNo__inst;
  }
  
  /// <summary>
  /// Writes a ChatMsgNoti as field 1 (msgid), 2 (name), 3 (channelNo), 4 (chatMsg) and 5
  /// (kindOfMsg), followed by extension data. This message carries the most fields, and it is the
  /// only one that combines two optional strings with a skipped enum.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.ChatMsgNoti obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.ChatMsgNoti)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.ChatMsgNoti), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    // msgid is left out when it equals MSGID_SEND_CHAT_MSG_NOTI. The default that Read relies on
    // when field 1 is absent must be that same id for the value to survive a round trip.
    if(val__msgid != MsgId.MSGID_SEND_CHAT_MSG_NOTI)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    // A null name writes nothing. On read, a missing field 2 leaves name as the constructor set
    // it.
    if(obj.name != null)
    {
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoWriter.WriteString(obj.name, writer);
    }
    
      // channelNo is always written as field 3, header 0x18. For example, channel 300 encodes as
      // 0x18 0xAC 0x02, because varints carry seven bits per byte and 300 = 44 + 2 * 128.
      System.Int32 val_channelNo = obj.channelNo;
      ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(val_channelNo, writer);
    
    // chatMsg goes out as field 4 with header 0x22 only when it is non-null. Its length prefix
    // counts the UTF-8 bytes, not the characters.
    if(obj.chatMsg != null)
    {
      ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
      ProtoWriter.WriteString(obj.chatMsg, writer);
    }
    
      global::dravelio.gsf.chat.protocol.KindOfMsg val_kindOfMsg = obj.kindOfMsg;
      // kindOfMsg is skipped when it is MSG_GLOBAL, so a global message adds no bytes for this
      // field. Read leaves kindOfMsg untouched when field 5 is absent, so a new ChatMsgNoti must
      // start as MSG_GLOBAL for a round trip to keep the value. The MSG_GLOBAL case inside the
      // switch cannot be reached from here.
      if(val_kindOfMsg != KindOfMsg.MSG_GLOBAL)
      {
        // Field 5 with Variant gives the header byte 0x28, followed by the member's number.
        ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
        switch(val_kindOfMsg)
        {
          // Values outside the four KindOfMsg members throw after the field 5 header has been
          // written.
          default: ProtoWriter.ThrowEnumException(writer, val_kindOfMsg); break;
          case KindOfMsg.MSG_GLOBAL: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_GLOBAL, writer); break; 
          case KindOfMsg.MSG_CHANNEL: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_CHANNEL, writer); break; 
          case KindOfMsg.MSG_PROPOSAL: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_PROPOSAL, writer); break; 
          case KindOfMsg.MSG_WHISPER: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_WHISPER, writer); break; 
        }
      }
      
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a ChatMsgNoti from fields 1 to 5, keeping other field numbers as extension
  /// data. Strings that come back null keep their previous values, and the two enum fields throw on
  /// unknown numbers.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.ChatMsgNoti Read(global::dravelio.gsf.chat.protocol.ChatMsgNoti obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.ChatMsgNoti(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.ChatMsgNoti(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.ChatMsgNoti(); ProtoReader.NoteObject(obj, reader); }
          {
            global::System.String parsed__name = reader.ReadString();
            if(parsed__name != null) obj.name = parsed__name;
          }
          continue;
        case 3:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.ChatMsgNoti(); ProtoReader.NoteObject(obj, reader); }
          // A plain varint read with no range check against any channel limit; any 32-bit value is
          // accepted.
          obj.channelNo = reader.ReadInt32();
          continue;
        case 4:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.ChatMsgNoti(); ProtoReader.NoteObject(obj, reader); }
          {
            global::System.String parsed__chatMsg = reader.ReadString();
            if(parsed__chatMsg != null) obj.chatMsg = parsed__chatMsg;
          }
          continue;
        case 5:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.ChatMsgNoti(); ProtoReader.NoteObject(obj, reader); }
          // An unknown kind number throws here and aborts the whole notification, including fields
          // already read into obj.
          obj.kindOfMsg = Read(default(KindOfMsg), reader);
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.ChatMsgNoti(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes a bare ConstValue (key 4) as field 1. Only the six listed members are accepted; any
  /// other number throws instead of being written.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.ConstValue val, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch(val)
    {
      default: ProtoWriter.ThrowEnumException(writer, val); break;
      case ConstValue.MAX_MSG_LEN: ProtoWriter.WriteInt32((System.Int32)ConstValue.MAX_MSG_LEN, writer); break; 
      case ConstValue.NICKNAME_LEN: ProtoWriter.WriteInt32((System.Int32)ConstValue.NICKNAME_LEN, writer); break; 
      case ConstValue.MAX_CHANNEL_COUNT: ProtoWriter.WriteInt32((System.Int32)ConstValue.MAX_CHANNEL_COUNT, writer); break; 
      case ConstValue.DISPLAY_MSG_COUNT_IN_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ConstValue.DISPLAY_MSG_COUNT_IN_CHANNEL, writer); break; 
      case ConstValue.DISPLAY_MSG_COUNT_IN_POPUP: ProtoWriter.WriteInt32((System.Int32)ConstValue.DISPLAY_MSG_COUNT_IN_POPUP, writer); break; 
      case ConstValue.SEND_MSG_BASICCK_INTERVAL: ProtoWriter.WriteInt32((System.Int32)ConstValue.SEND_MSG_BASICCK_INTERVAL, writer); break; 
    }
  }
  /// <summary>
  /// Reads one varint and maps it to one of the six ConstValue members, throwing for any other
  /// number. As with the other enum readers, no field header is consumed and __val is ignored.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.ConstValue Read(global::dravelio.gsf.chat.protocol.ConstValue __val, ProtoReader reader)
  {
    global::dravelio.gsf.chat.protocol.ConstValue ConstValue__inst = default(ConstValue);
    int raw = reader.ReadInt32();
    switch(raw)
    {
      default: reader.ThrowEnumException(typeof(global::dravelio.gsf.chat.protocol.ConstValue), raw); break;
      case (int)ConstValue.MAX_MSG_LEN: ConstValue__inst = ConstValue.MAX_MSG_LEN; break;
      case (int)ConstValue.NICKNAME_LEN: ConstValue__inst = ConstValue.NICKNAME_LEN; break;
      case (int)ConstValue.MAX_CHANNEL_COUNT: ConstValue__inst = ConstValue.MAX_CHANNEL_COUNT; break;
      case (int)ConstValue.DISPLAY_MSG_COUNT_IN_CHANNEL: ConstValue__inst = ConstValue.DISPLAY_MSG_COUNT_IN_CHANNEL; break;
      case (int)ConstValue.DISPLAY_MSG_COUNT_IN_POPUP: ConstValue__inst = ConstValue.DISPLAY_MSG_COUNT_IN_POPUP; break;
      case (int)ConstValue.SEND_MSG_BASICCK_INTERVAL: ConstValue__inst = ConstValue.SEND_MSG_BASICCK_INTERVAL; break;
    }
    return ConstValue__inst;
  }
  
  /// <summary>
  /// Writes a JoinChannelReq as field 1 (msgid) and field 2 (channelNo), then extension data. For
  /// example, a request holding MSGID_JOIN_CHANNEL_REQ and channel 5 becomes just 0x10 0x05, since
  /// the msgid is skipped as the type's own id.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.JoinChannelReq obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.JoinChannelReq)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.JoinChannelReq), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    if(val__msgid != MsgId.MSGID_JOIN_CHANNEL_REQ)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    
      // channelNo is always written as field 2, so a request for channel 0 still carries the two
      // bytes 0x10 0x00.
      System.Int32 val_channelNo = obj.channelNo;
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(val_channelNo, writer);
    
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a JoinChannelReq. Field 1 maps to msgid and field 2 to channelNo; everything
  /// else is kept as extension data.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.JoinChannelReq Read(global::dravelio.gsf.chat.protocol.JoinChannelReq obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.JoinChannelReq(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.JoinChannelReq(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.JoinChannelReq(); ProtoReader.NoteObject(obj, reader); }
          obj.channelNo = reader.ReadInt32();
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.JoinChannelReq(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes a JoinChannelRes as field 1 (msgid, skipped when equal to MSGID_JOIN_CHANNEL_RES),
  /// field 2 (result, always written) and field 3 (channelNo, always written), then extension data.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.JoinChannelRes obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.JoinChannelRes)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.JoinChannelRes), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    if(val__msgid != MsgId.MSGID_JOIN_CHANNEL_RES)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    
      // result is written unconditionally, so even CHAT_ERROR_OK costs two bytes.
      global::dravelio.gsf.chat.protocol.ChatErrorNo val_result = obj.result;
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      switch(val_result)
      {
        default: ProtoWriter.ThrowEnumException(writer, val_result); break;
        case ChatErrorNo.CHAT_ERROR_OK: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_OK, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO, writer); break; 
        case ChatErrorNo.CHAT_ERROR_TRUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_TRUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_FALSDE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_FALSDE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_CHANNEL_FULL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_CHANNEL_FULL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_ID: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_ID, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_STOP_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_STOP_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_GONE_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_GONE_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL, writer); break; 
      }
    
    
      // channelNo is field 3 here, not field 2 as in JoinChannelReq. Field numbers are only unique
      // within a message, so the request and response layouts cannot be read with each other's
      // overloads.
      System.Int32 val_channelNo = obj.channelNo;
      ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(val_channelNo, writer);
    
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a JoinChannelRes from fields 1 (msgid), 2 (result) and 3 (channelNo). An
  /// unrecognised result number throws instead of being kept.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.JoinChannelRes Read(global::dravelio.gsf.chat.protocol.JoinChannelRes obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.JoinChannelRes(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.JoinChannelRes(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.JoinChannelRes(); ProtoReader.NoteObject(obj, reader); }
          obj.result = Read(default(ChatErrorNo), reader);
          continue;
        case 3:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.JoinChannelRes(); ProtoReader.NoteObject(obj, reader); }
          obj.channelNo = reader.ReadInt32();
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.JoinChannelRes(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes a bare KindOfMsg (key 7) as field 1. Unlike the message writers, it has no MSG_GLOBAL
  /// skip, so every accepted value produces the header 0x08 and a varint.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.KindOfMsg val, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch(val)
    {
      default: ProtoWriter.ThrowEnumException(writer, val); break;
      case KindOfMsg.MSG_GLOBAL: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_GLOBAL, writer); break; 
      case KindOfMsg.MSG_CHANNEL: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_CHANNEL, writer); break; 
      case KindOfMsg.MSG_PROPOSAL: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_PROPOSAL, writer); break; 
      case KindOfMsg.MSG_WHISPER: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_WHISPER, writer); break; 
    }
  }
  /// <summary>
  /// Reads one varint and maps it to one of the four KindOfMsg members, throwing for anything else.
  /// It is used both for the top-level key 7 and for the kindOfMsg fields inside ChatMsgNoti and
  /// SendChatMsgReq.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.KindOfMsg Read(global::dravelio.gsf.chat.protocol.KindOfMsg __val, ProtoReader reader)
  {
    global::dravelio.gsf.chat.protocol.KindOfMsg KindOfMsg__inst = default(KindOfMsg);
    int raw = reader.ReadInt32();
    switch(raw)
    {
      default: reader.ThrowEnumException(typeof(global::dravelio.gsf.chat.protocol.KindOfMsg), raw); break;
      case (int)KindOfMsg.MSG_GLOBAL: KindOfMsg__inst = KindOfMsg.MSG_GLOBAL; break;
      case (int)KindOfMsg.MSG_CHANNEL: KindOfMsg__inst = KindOfMsg.MSG_CHANNEL; break;
      case (int)KindOfMsg.MSG_PROPOSAL: KindOfMsg__inst = KindOfMsg.MSG_PROPOSAL; break;
      case (int)KindOfMsg.MSG_WHISPER: KindOfMsg__inst = KindOfMsg.MSG_WHISPER; break;
    }
    return KindOfMsg__inst;
  }
  /// <summary>
  /// Writes a LeaveChannelReq with the same two-field layout as JoinChannelReq: msgid as field 1,
  /// skipped when equal to MSGID_LEAVE_CHANNEL_REQ, and channelNo as field 2, always written.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.LeaveChannelReq obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.LeaveChannelReq)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.LeaveChannelReq), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    if(val__msgid != MsgId.MSGID_LEAVE_CHANNEL_REQ)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    
      // Written even for channel 0. Read has no other way to tell a missing channel from channel 0
      // apart from the type's own initial value.
      System.Int32 val_channelNo = obj.channelNo;
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(val_channelNo, writer);
    
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a LeaveChannelReq from field 1 (msgid) and field 2 (channelNo). Other numbers
  /// are kept as extension data and written back by the matching Write.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.LeaveChannelReq Read(global::dravelio.gsf.chat.protocol.LeaveChannelReq obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.LeaveChannelReq(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.LeaveChannelReq(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.LeaveChannelReq(); ProtoReader.NoteObject(obj, reader); }
          obj.channelNo = reader.ReadInt32();
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.LeaveChannelReq(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes a LeaveChannelRes with the same layout as JoinChannelRes: msgid as field 1 (skipped
  /// when equal to MSGID_LEAVE_CHANNEL_RES), result as field 2 and channelNo as field 3, both
  /// always written.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.LeaveChannelRes obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.LeaveChannelRes)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.LeaveChannelRes), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    if(val__msgid != MsgId.MSGID_LEAVE_CHANNEL_RES)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    
      global::dravelio.gsf.chat.protocol.ChatErrorNo val_result = obj.result;
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      switch(val_result)
      {
        default: ProtoWriter.ThrowEnumException(writer, val_result); break;
        case ChatErrorNo.CHAT_ERROR_OK: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_OK, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO, writer); break; 
        case ChatErrorNo.CHAT_ERROR_TRUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_TRUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_FALSDE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_FALSDE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_CHANNEL_FULL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_CHANNEL_FULL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_ID: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_ID, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_STOP_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_STOP_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_GONE_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_GONE_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL, writer); break; 
      }
    
    
      // channelNo is field 3 in this response, matching the JoinChannelRes layout, whereas it is
      // field 2 in LeaveChannelReq.
      System.Int32 val_channelNo = obj.channelNo;
      ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(val_channelNo, writer);
    
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a LeaveChannelRes from fields 1 to 3. A result number outside ChatErrorNo
  /// throws and ends the read.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.LeaveChannelRes Read(global::dravelio.gsf.chat.protocol.LeaveChannelRes obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.LeaveChannelRes(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.LeaveChannelRes(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.LeaveChannelRes(); ProtoReader.NoteObject(obj, reader); }
          obj.result = Read(default(ChatErrorNo), reader);
          continue;
        case 3:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.LeaveChannelRes(); ProtoReader.NoteObject(obj, reader); }
          obj.channelNo = reader.ReadInt32();
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.LeaveChannelRes(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes a bare MsgId (key 10) as field 1. Here there is no default skip, so every one of the
  /// eleven members is written, and any other value throws.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.MsgId val, ProtoWriter writer)
  {
    ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
    switch(val)
    {
      default: ProtoWriter.ThrowEnumException(writer, val); break;
      case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
      case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
      case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
      case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
      case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
      case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
      case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
      case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
      case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
      case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
      case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
    }
  }
  /// <summary>
  /// Reads one varint and maps it to one of the eleven MsgId members. Every message reader calls
  /// this for field 1, so an unknown message id from a peer fails the read of any message type.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.MsgId Read(global::dravelio.gsf.chat.protocol.MsgId __val, ProtoReader reader)
  {
    global::dravelio.gsf.chat.protocol.MsgId MsgId__inst = default(MsgId);
    int raw = reader.ReadInt32();
    switch(raw)
    {
      default: reader.ThrowEnumException(typeof(global::dravelio.gsf.chat.protocol.MsgId), raw); break;
      case (int)MsgId.MSGID_SIGN_IN_REQ: MsgId__inst = MsgId.MSGID_SIGN_IN_REQ; break;
      case (int)MsgId.MSGID_SIGN_IN_RES: MsgId__inst = MsgId.MSGID_SIGN_IN_RES; break;
      case (int)MsgId.MSGID_JOIN_CHANNEL_REQ: MsgId__inst = MsgId.MSGID_JOIN_CHANNEL_REQ; break;
      case (int)MsgId.MSGID_JOIN_CHANNEL_RES: MsgId__inst = MsgId.MSGID_JOIN_CHANNEL_RES; break;
      case (int)MsgId.MSGID_LEAVE_CHANNEL_REQ: MsgId__inst = MsgId.MSGID_LEAVE_CHANNEL_REQ; break;
      case (int)MsgId.MSGID_LEAVE_CHANNEL_RES: MsgId__inst = MsgId.MSGID_LEAVE_CHANNEL_RES; break;
      case (int)MsgId.MSGID_SEND_CHAT_MSG_REQ: MsgId__inst = MsgId.MSGID_SEND_CHAT_MSG_REQ; break;
      case (int)MsgId.MSGID_SEND_CHAT_MSG_RES: MsgId__inst = MsgId.MSGID_SEND_CHAT_MSG_RES; break;
      case (int)MsgId.MSGID_SEND_CHAT_MSG_NOTI: MsgId__inst = MsgId.MSGID_SEND_CHAT_MSG_NOTI; break;
      case (int)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: MsgId__inst = MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ; break;
      case (int)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: MsgId__inst = MsgId.MSGID_BROADCAST_NITIFY_MSG_RES; break;
    }
    return MsgId__inst;
  }
  
  /// <summary>
  /// Writes a SendChatMsgReq as field 1 (msgid, skipped when equal to MSGID_SEND_CHAT_MSG_REQ),
  /// field 2 (chatMsg, only when non-null) and field 3 (kindOfMsg, skipped when MSG_GLOBAL). A
  /// global request with the default id and a null chatMsg therefore writes no known fields at all.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.SendChatMsgReq obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.SendChatMsgReq)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.SendChatMsgReq), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    if(val__msgid != MsgId.MSGID_SEND_CHAT_MSG_REQ)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    // chatMsg is field 2 here but field 4 in ChatMsgNoti. Text copied between the two types must
    // go through their properties, not through raw field numbers.
    if(obj.chatMsg != null)
    {
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoWriter.WriteString(obj.chatMsg, writer);
    }
    
      global::dravelio.gsf.chat.protocol.KindOfMsg val_kindOfMsg = obj.kindOfMsg;
      // Same MSG_GLOBAL skip as ChatMsgNoti, but under field number 3, so its header byte is 0x18
      // instead of 0x28.
      if(val_kindOfMsg != KindOfMsg.MSG_GLOBAL)
      {
        ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
        switch(val_kindOfMsg)
        {
          default: ProtoWriter.ThrowEnumException(writer, val_kindOfMsg); break;
          case KindOfMsg.MSG_GLOBAL: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_GLOBAL, writer); break; 
          case KindOfMsg.MSG_CHANNEL: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_CHANNEL, writer); break; 
          case KindOfMsg.MSG_PROPOSAL: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_PROPOSAL, writer); break; 
          case KindOfMsg.MSG_WHISPER: ProtoWriter.WriteInt32((System.Int32)KindOfMsg.MSG_WHISPER, writer); break; 
        }
      }
      
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a SendChatMsgReq from field 1 (msgid), field 2 (chatMsg) and field 3
  /// (kindOfMsg). A null string result keeps the previous chatMsg, and an unknown kind number
  /// throws.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.SendChatMsgReq Read(global::dravelio.gsf.chat.protocol.SendChatMsgReq obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SendChatMsgReq(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SendChatMsgReq(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SendChatMsgReq(); ProtoReader.NoteObject(obj, reader); }
          {
            global::System.String parsed__chatMsg = reader.ReadString();
            if(parsed__chatMsg != null) obj.chatMsg = parsed__chatMsg;
          }
          continue;
        case 3:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SendChatMsgReq(); ProtoReader.NoteObject(obj, reader); }
          obj.kindOfMsg = Read(default(KindOfMsg), reader);
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SendChatMsgReq(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes a SendChatMsgRes as field 1 (msgid, skipped when equal to MSGID_SEND_CHAT_MSG_RES) and
  /// field 2 (result, always written), then extension data. It has the same shape as
  /// BroadcastNoitMsgRes apart from the skipped id.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.SendChatMsgRes obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.SendChatMsgRes)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.SendChatMsgRes), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    if(val__msgid != MsgId.MSGID_SEND_CHAT_MSG_RES)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    
      // Always written. A response carrying CHAT_ERROR_OK and the default msgid still encodes as
      // 0x10 followed by OK's varint.
      global::dravelio.gsf.chat.protocol.ChatErrorNo val_result = obj.result;
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      switch(val_result)
      {
        default: ProtoWriter.ThrowEnumException(writer, val_result); break;
        case ChatErrorNo.CHAT_ERROR_OK: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_OK, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO, writer); break; 
        case ChatErrorNo.CHAT_ERROR_TRUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_TRUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_FALSDE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_FALSDE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_CHANNEL_FULL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_CHANNEL_FULL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_ID: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_ID, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_STOP_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_STOP_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_GONE_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_GONE_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL, writer); break; 
      }
    
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a SendChatMsgRes from field 1 (msgid) and field 2 (result), keeping other
  /// field numbers as extension data.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.SendChatMsgRes Read(global::dravelio.gsf.chat.protocol.SendChatMsgRes obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SendChatMsgRes(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SendChatMsgRes(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SendChatMsgRes(); ProtoReader.NoteObject(obj, reader); }
          obj.result = Read(default(ChatErrorNo), reader);
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SendChatMsgRes(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  
  /// <summary>
  /// Writes a SignInReq as field 1 (msgid, skipped when equal to MSGID_SIGN_IN_REQ) and field 2
  /// (sessionId, only when non-null), then extension data.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.SignInReq obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.SignInReq)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.SignInReq), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    if(val__msgid != MsgId.MSGID_SIGN_IN_REQ)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    // A null sessionId writes nothing. An empty one still writes the header 0x12 and a zero length
    // byte, so a receiver can tell the two apart only when its own initial value is null.
    if(obj.sessionId != null)
    {
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
      ProtoWriter.WriteString(obj.sessionId, writer);
    }
    
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a SignInReq from field 1 (msgid) and field 2 (sessionId). If ReadString
  /// returns null, the previous sessionId stays in place.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.SignInReq Read(global::dravelio.gsf.chat.protocol.SignInReq obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInReq(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInReq(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInReq(); ProtoReader.NoteObject(obj, reader); }
          {
            global::System.String parsed__sessionId = reader.ReadString();
            if(parsed__sessionId != null) obj.sessionId = parsed__sessionId;
          }
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInReq(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Writes a SignInRes as field 1 (msgid, skipped when equal to MSGID_SIGN_IN_RES), field 2
  /// (result), field 3 (channelCount) and field 4 (channelNo); the last three are always written.
  /// Extension data follows.
  /// </summary>
  private static void Write(global::dravelio.gsf.chat.protocol.SignInRes obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::dravelio.gsf.chat.protocol.SignInRes)) ThrowUnexpectedSubtype(typeof(global::dravelio.gsf.chat.protocol.SignInRes), obj.GetType());
    global::dravelio.gsf.chat.protocol.MsgId val__msgid = obj.msgid;
    if(val__msgid != MsgId.MSGID_SIGN_IN_RES)
    {
      ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      switch(val__msgid)
      {
        default: ProtoWriter.ThrowEnumException(writer, val__msgid); break;
        case MsgId.MSGID_SIGN_IN_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_REQ, writer); break; 
        case MsgId.MSGID_SIGN_IN_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SIGN_IN_RES, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_JOIN_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_JOIN_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_REQ, writer); break; 
        case MsgId.MSGID_LEAVE_CHANNEL_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_LEAVE_CHANNEL_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_REQ, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_RES, writer); break; 
        case MsgId.MSGID_SEND_CHAT_MSG_NOTI: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_SEND_CHAT_MSG_NOTI, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_REQ, writer); break; 
        case MsgId.MSGID_BROADCAST_NITIFY_MSG_RES: ProtoWriter.WriteInt32((System.Int32)MsgId.MSGID_BROADCAST_NITIFY_MSG_RES, writer); break; 
      }
    }
    
      global::dravelio.gsf.chat.protocol.ChatErrorNo val_result = obj.result;
      ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
      switch(val_result)
      {
        default: ProtoWriter.ThrowEnumException(writer, val_result); break;
        case ChatErrorNo.CHAT_ERROR_OK: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_OK, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_IN_QUEUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_SIGNED_ON, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_QUEUE_INFO, writer); break; 
        case ChatErrorNo.CHAT_ERROR_TRUE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_TRUE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_FALSDE: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_FALSDE, writer); break; 
        case ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_INVALID_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_INDEX, writer); break; 
        case ChatErrorNo.CHAT_ERROR_CHANNEL_FULL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_CHANNEL_FULL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_ID: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_ID, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_NICKNAME, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_USER_LEVEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_STOP_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_STOP_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_GONE_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_GONE_CHANNEL, writer); break; 
        case ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_WRONG_CHANNEL_FLAG, writer); break; 
        case ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL: ProtoWriter.WriteInt32((System.Int32)ChatErrorNo.CHAT_ERROR_NOT_FOUND_CHANNEL, writer); break; 
      }
    
    
      // channelCount is written as field 3 (header 0x18) with no range check, even when it is 0.
      System.Int32 val_channelCount = obj.channelCount;
      ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(val_channelCount, writer);
    
    
      // channelNo follows as field 4, header 0x20; for example, channel 2 adds the bytes 0x20
      // 0x02.
      System.Int32 val_channelNo = obj.channelNo;
      ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
      ProtoWriter.WriteInt32(val_channelNo, writer);
    
    global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Fills or creates a SignInRes from fields 1 to 4, keeping any other field numbers as extension
  /// data. The two integer fields are taken exactly as read, and an unknown result number throws.
  /// </summary>
  private static global::dravelio.gsf.chat.protocol.SignInRes Read(global::dravelio.gsf.chat.protocol.SignInRes obj, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0)
    {
      switch(field)
      {
        default:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInRes(); ProtoReader.NoteObject(obj, reader); }
          reader.AppendExtensionData(obj);
          break;
        case 1:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInRes(); ProtoReader.NoteObject(obj, reader); }
          obj.msgid = Read(default(MsgId), reader);
          continue;
        case 2:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInRes(); ProtoReader.NoteObject(obj, reader); }
          obj.result = Read(default(ChatErrorNo), reader);
          continue;
        case 3:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInRes(); ProtoReader.NoteObject(obj, reader); }
          obj.channelCount = reader.ReadInt32();
          continue;
        case 4:
          if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInRes(); ProtoReader.NoteObject(obj, reader); }
          obj.channelNo = reader.ReadInt32();
          continue;
      }
    }
    if(obj == null) { obj = new global::dravelio.gsf.chat.protocol.SignInRes(); ProtoReader.NoteObject(obj, reader); }
    return obj;
  }
  /// <summary>
  /// Maps a type to its key by position in knownTypes, for example typeof(JoinChannelReq) to 5. A
  /// type not in the array, including a subclass of a listed type, gives -1, which is handled by
  /// neither switch.
  /// </summary>
  protected override int GetKeyImpl(System.Type type) {
    return global::System.Array.IndexOf(knownTypes, type);
  }
  /// <summary>
  /// Routes a key from GetKeyImpl to the matching Write overload. The cast must agree with the type
  /// at that knownTypes index; otherwise it throws InvalidCastException before any bytes are
  /// written.
  /// </summary>
  protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest) {
    switch(key) {
      // Keys with no case, -1 included, fall through here and write nothing, without raising any
      // error.
      default: break;case 0:
        Write((global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq)value, dest);
        break;case 1:
        Write((global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes)value, dest);
        break;case 2:
        Write((global::dravelio.gsf.chat.protocol.ChatErrorNo)value, dest);
        break;case 3:
        Write((global::dravelio.gsf.chat.protocol.ChatMsgNoti)value, dest);
        break;case 4:
        Write((global::dravelio.gsf.chat.protocol.ConstValue)value, dest);
        break;case 5:
        Write((global::dravelio.gsf.chat.protocol.JoinChannelReq)value, dest);
        break;case 6:
        Write((global::dravelio.gsf.chat.protocol.JoinChannelRes)value, dest);
        break;case 7:
        Write((global::dravelio.gsf.chat.protocol.KindOfMsg)value, dest);
        break;case 8:
        Write((global::dravelio.gsf.chat.protocol.LeaveChannelReq)value, dest);
        break;case 9:
        Write((global::dravelio.gsf.chat.protocol.LeaveChannelRes)value, dest);
        break;case 10:
        Write((global::dravelio.gsf.chat.protocol.MsgId)value, dest);
        break;case 11:
        Write((global::dravelio.gsf.chat.protocol.SendChatMsgReq)value, dest);
        break;case 12:
        Write((global::dravelio.gsf.chat.protocol.SendChatMsgRes)value, dest);
        break;case 13:
        Write((global::dravelio.gsf.chat.protocol.SignInReq)value, dest);
        break;case 14:
        Write((global::dravelio.gsf.chat.protocol.SignInRes)value, dest);
        break;
    }
  }
  /// <summary>
  /// Routes a key to the matching Read overload and returns the result boxed as object. A null
  /// value makes the message readers create a new instance, while a non-null value is merged into
  /// and returned.
  /// </summary>
  protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source) {
    switch(key) {
      // Keys with no case return null without reading anything from source.
      default: return null;
      case 0:
        return Read((global::dravelio.gsf.chat.protocol.BroadcastNoitMsgReq)value, source);
      case 1:
        return Read((global::dravelio.gsf.chat.protocol.BroadcastNoitMsgRes)value, source);
      case 2:
        // The enum keys go through helper methods because casting a null value straight to an enum
        // would throw. The message cases need no helper, since casting null to a class type is
        // allowed.
        return ReadChatErrorNo(value, source);
      case 3:
        return Read((global::dravelio.gsf.chat.protocol.ChatMsgNoti)value, source);
      case 4:
        return ReadConstValue(value, source);
      case 5:
        return Read((global::dravelio.gsf.chat.protocol.JoinChannelReq)value, source);
      case 6:
        return Read((global::dravelio.gsf.chat.protocol.JoinChannelRes)value, source);
      case 7:
        return ReadKindOfMsg(value, source);
      case 8:
        return Read((global::dravelio.gsf.chat.protocol.LeaveChannelReq)value, source);
      case 9:
        return Read((global::dravelio.gsf.chat.protocol.LeaveChannelRes)value, source);
      case 10:
        return ReadMsgId(value, source);
      case 11:
        return Read((global::dravelio.gsf.chat.protocol.SendChatMsgReq)value, source);
      case 12:
        return Read((global::dravelio.gsf.chat.protocol.SendChatMsgRes)value, source);
      case 13:
        return Read((global::dravelio.gsf.chat.protocol.SignInReq)value, source);
      case 14:
        return Read((global::dravelio.gsf.chat.protocol.SignInRes)value, source);
    }
  }
  /// <summary>
  /// Unboxes value only when it is non-null; otherwise it passes default(ChatErrorNo). Both
  /// branches reach the same reader, and that reader ignores the argument, so the result always
  /// comes from the next varint in the stream.
  /// </summary>
  internal static object ReadChatErrorNo(object value, ProtoReader reader) {
    if(value != null) return Read((global::dravelio.gsf.chat.protocol.ChatErrorNo)value, reader);
    return Read(default(global::dravelio.gsf.chat.protocol.ChatErrorNo), reader);
  }
  /// <summary>
  /// Same null guard as ReadChatErrorNo, applied to ConstValue for key 4. A non-null value of any
  /// type other than a boxed ConstValue fails the unboxing with InvalidCastException.
  /// </summary>
  internal static object ReadConstValue(object value, ProtoReader reader) {
    if(value != null) return Read((global::dravelio.gsf.chat.protocol.ConstValue)value, reader);
    return Read(default(global::dravelio.gsf.chat.protocol.ConstValue), reader);
  }
  /// <summary>
  /// Same null guard for KindOfMsg under key 7. The result depends only on the varint that is read,
  /// never on value.
  /// </summary>
  internal static object ReadKindOfMsg(object value, ProtoReader reader) {
    if(value != null) return Read((global::dravelio.gsf.chat.protocol.KindOfMsg)value, reader);
    return Read(default(global::dravelio.gsf.chat.protocol.KindOfMsg), reader);
  }
  /// <summary>
  /// Same null guard for MsgId under key 10. An unknown number in the stream throws from the MsgId
  /// reader instead of returning a default.
  /// </summary>
  internal static object ReadMsgId(object value, ProtoReader reader) {
    if(value != null) return Read((global::dravelio.gsf.chat.protocol.MsgId)value, reader);
    return Read(default(global::dravelio.gsf.chat.protocol.MsgId), reader);
  }
}
