/*
 * Serializes the relay protocol messages by mapping each type to an integer key and dispatching on
 * that key. GetKeyImpl takes a type's key from its position in knownTypes. Serialize and
 * Deserialize then switch on that key to the matching Write or Read overload, so the case numbers
 * must follow knownTypes order or the casts fail. Four keys (ConstValue, KindOfMsg, MsgId,
 * RelayErrorNo) go through helpers that pass a default value in place of null.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using dravelio.gsf.room_relay.protocol;
public sealed partial class RoomRelayProtocolSerializer : TypeModel {
  /// <summary>
  /// Reads field headers until ReadFieldHeader returns zero or less, which ends the message, and
  /// fills fields by number. A non-null instance passed in is updated in place rather than
  /// replaced.
  /// </summary>
  private static WhisperMsgNoti Read(WhisperMsgNoti instance, ProtoReader reader) {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0) {
      // The object is created only once a field arrives, and NoteObject registers the new object
      // with the reader.
      if (instance == null) {
        instance = new WhisperMsgNoti();
        ProtoReader.NoteObject(instance, reader);
      }
      switch(field) {
        case 1: {
          int msgId = reader.ReadInt32();
          // Only 1 to 16 are accepted before the cast. For example, 0 or 17 throws through
          // ThrowEnumException.
          if (msgId < 1 || msgId > 16) reader.ThrowEnumException(typeof(MsgId), msgId);
          instance.msgid = (MsgId)msgId;
          break;
        }
        case 2: {
          string name = reader.ReadString();
          // A null string leaves any existing name unchanged.
          if (name != null) instance.name = name;
          break;
        }
        case 3: {
          // The current array is passed in, so bytes from a repeated field 3 extend it rather than
          // overwrite it.
          byte[] whisperMsg = ProtoReader.AppendBytes(instance.whisperMsg, reader);
          if (whisperMsg != null) instance.whisperMsg = whisperMsg;
          break;
        }
        case 4: {
          int kindOfMsg = reader.ReadInt32();
          // Only 1 to 5 are valid KindOfMsg values; anything else throws.
          if (kindOfMsg < 1 || kindOfMsg > 5) reader.ThrowEnumException(typeof(KindOfMsg), kindOfMsg);
          instance.kindOfMsg = (KindOfMsg)kindOfMsg;
          break;
        }
        default:
          // Unrecognised field numbers are kept as extension data rather than discarded.
          reader.AppendExtensionData(instance);
          break;
      }
    }
    // A message with no fields still yields a new, registered instance, so this method never
    // returns null.
    if (instance == null) {
      instance = new WhisperMsgNoti();
      ProtoReader.NoteObject(instance, reader);
    }
    return instance;
  }
  /// <summary>
  /// Returns -1 when the type is absent from knownTypes.
  /// </summary>
  protected override int GetKeyImpl(Type type) {
    return ((System.Collections.IList)knownTypes).IndexOf(type);
  }
  /// <summary>
  /// A key outside 0 to 19 matches no case and writes nothing.
  /// </summary>
  protected override void Serialize(int key, object value, ProtoWriter writer) {
    switch(key) {
      case 0: Write((BroadcastNoitMsgReq)value, writer); break;
      case 1: Write((BroadcastNoitMsgRes)value, writer); break;
      case 2: Write((ConstValue)value, writer); break;
      case 3: Write((JoinChannelReq)value, writer); break;
      case 4: Write((JoinChannelRes)value, writer); break;
      case 5: Write((KindOfMsg)value, writer); break;
      case 6: Write((LeaveChannelReq)value, writer); break;
      case 7: Write((LeaveChannelRes)value, writer); break;
      case 8: Write((MsgId)value, writer); break;
      case 9: Write((Ping)value, writer); break;
      case 10: Write((Pong)value, writer); break;
      case 11: Write((RelayErrorNo)value, writer); break;
      case 12: Write((RelayMsgNoti)value, writer); break;
      case 13: Write((SendRelayMsgReq)value, writer); break;
      case 14: Write((SendRelayMsgRes)value, writer); break;
      case 15: Write((SendWhisperMsgReq)value, writer); break;
      case 16: Write((SendWhisperMsgRes)value, writer); break;
      case 17: Write((SignInReq)value, writer); break;
      case 18: Write((SignInRes)value, writer); break;
      case 19: Write((WhisperMsgNoti)value, writer); break;
    }
  }
  protected override object Deserialize(int key, object value, ProtoReader reader) {
    switch(key) {
      case 0: return Read((BroadcastNoitMsgReq)value, reader);
      case 1: return Read((BroadcastNoitMsgRes)value, reader);
      // Key 2 goes through a helper rather than a direct cast, because value may be null.
      case 2: return DeserializeConstValue(value, reader);
      case 3: return Read((JoinChannelReq)value, reader);
      case 4: return Read((JoinChannelRes)value, reader);
      case 5: return DeserializeKindOfMsg(value, reader);
      case 6: return Read((LeaveChannelReq)value, reader);
      case 7: return Read((LeaveChannelRes)value, reader);
      case 8: return DeserializeMsgId(value, reader);
      case 9: return Read((Ping)value, reader);
      case 10: return Read((Pong)value, reader);
      case 11: return DeserializeRelayErrorNo(value, reader);
      case 12: return Read((RelayMsgNoti)value, reader);
      case 13: return Read((SendRelayMsgReq)value, reader);
      case 14: return Read((SendRelayMsgRes)value, reader);
      case 15: return Read((SendWhisperMsgReq)value, reader);
      case 16: return Read((SendWhisperMsgRes)value, reader);
      case 17: return Read((SignInReq)value, reader);
      case 18: return Read((SignInRes)value, reader);
      case 19: return Read((WhisperMsgNoti)value, reader);
      // An unknown key returns null instead of throwing.
      default: return null;
    }
  }
  internal static object DeserializeConstValue(object value, ProtoReader reader) {
    return value != null ? Read((ConstValue)value, reader) : Read(default(ConstValue), reader);
  }
  internal static object DeserializeKindOfMsg(object value, ProtoReader reader) {
    // Casting null to KindOfMsg, an enum, would throw, so default(KindOfMsg) is passed when value
    // is null.
    return value != null ? Read((KindOfMsg)value, reader) : Read(default(KindOfMsg), reader);
  }
  internal static object DeserializeMsgId(object value, ProtoReader reader) {
    // As above, default(MsgId) stands in for a null value.
    return value != null ? Read((MsgId)value, reader) : Read(default(MsgId), reader);
  }
  internal static object DeserializeRelayErrorNo(object value, ProtoReader reader) {
    return value != null ? Read((RelayErrorNo)value, reader) : Read(default(RelayErrorNo), reader);
  }
}
