/*
 * Serializes and deserializes JoinChannelReq, JoinChannelRes and the KindOfMsg enum in protobuf
 * wire format, as members of a partial TypeModel subclass. Each message Write rejects subclasses,
 * then emits known fields in ascending field-number order, mapping enums through explicit
 * wire-number tables, and finishes with any extension data kept from an earlier read. Each message
 * Read loops over field headers until the reader reports none left. It creates the message lazily
 * on the first field and registers it with the reader, and stores unrecognised fields as extension
 * data. Enum values outside the tables raise in both directions, so a new enum member needs a case
 * in both the Write and the Read switch.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;

public sealed partial class RoomRelayProtocolSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Writes a JoinChannelReq as field 1 (msgid, optional), field 2 (channelNo) and field 3
	/// (echoOpt, optional), followed by stored extension data.
	/// </summary>
	private static void Write(dravelio.gsf.room_relay.protocol.JoinChannelReq message, ProtoBuf.ProtoWriter writer)
	{
		// Only the exact JoinChannelReq type is accepted; an instance of any subclass makes
		// ThrowUnexpectedSubtype raise instead of being written with this layout.
		if (((object)(message)).GetType() != typeof(dravelio.gsf.room_relay.protocol.JoinChannelReq))
			TypeModel.ThrowUnexpectedSubtype(typeof(dravelio.gsf.room_relay.protocol.JoinChannelReq), ((object)(message)).GetType());
		dravelio.gsf.room_relay.protocol.MsgId

		 msgId = message.msgid;
		// Field 1 is left out entirely when msgid is LeaveChannelReq, so that value never reaches
		// the wire for this message; a reader then leaves msgid as the target instance already had
		// it.
		if (msgId != dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelReq)
		{
			// The header goes out before the value is mapped, and the mapping below is a fixed
			// table rather than the enum's numeric value: JoinChannelReq becomes varint 1, PingReq
			// 9, CommandNoti 16.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch (msgId)
			{
				case dravelio.gsf.room_relay.protocol.MsgId.JoinChannelReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 1), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.JoinChannelRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 2), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 3), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 4), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.UserJoinedToChannelNoti:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 5), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.UserLeavedFromChannelNoti:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 6), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.SetMatchingBlindnessReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 7), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.SetMatchingBlindnessRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 8), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.PingReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 9), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.PingRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 10), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.BroadcastReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 11), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.BroadcastRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 12), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.UnicastReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 13), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.UnicastRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 14), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.CommandRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 15), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.CommandNoti:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 16), writer);
					break;
				// Any MsgId without a case here, for example one cast from an int outside the
				// table, makes ThrowEnumException raise.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, msgId);
					break;
			}
		}
		
		// channelNo is written unconditionally, so channel 0 still produces a field-2 header
		// followed by varint 0.
		int channelNo = message.channelNo;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
		ProtoBuf.ProtoWriter.WriteInt32(channelNo, writer);
		// echoOpt is written only when true. False stays off the wire, and Read then keeps
		// whatever value the target instance already holds.
		if (message.echoOpt != default(bool))
		{
			bool echoOpt = message.echoOpt;
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(echoOpt, writer);
		}
		
		// Re-emits the unknown fields that Read stored through AppendExtensionData, placed after
		// the known fields, so they survive a read-write round trip.
		ProtoBuf.ProtoWriter.AppendExtensionData(message, writer);
	}
	
	/// <summary>
	/// Fills the given message, or a new JoinChannelReq when message is null, from the reader's
	/// fields and returns the instance that was filled; with a non-null argument the wire fields
	/// are merged into it.
	/// </summary>
	private static dravelio.gsf.room_relay.protocol.JoinChannelReq Read(dravelio.gsf.room_relay.protocol.JoinChannelReq message, ProtoBuf.ProtoReader reader)
	{
		// Scratch for the mapped enum; message.msgid is assigned only when a field-1 entry is
		// actually present.
		dravelio.gsf.room_relay.protocol.MsgId msgId = default(dravelio.gsf.room_relay.protocol.MsgId);
		int fieldNumber;
		// ReadFieldHeader returns 0 at the end of the message, which ends the loop; fields may
		// arrive in any order, and a field seen twice overwrites the earlier value.
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			switch (fieldNumber)
			{
				case 1:
					// Every case repeats this lazy creation, so the instance exists and is
					// registered with the reader through NoteObject before its first field is
					// stored.
					if (message == null)
					{
						message = new dravelio.gsf.room_relay.protocol.JoinChannelReq();
						ProtoBuf.ProtoReader.NoteObject(message, reader);
					}
					int msgIdValue = reader.ReadInt32();
					// Inverse of the Write table: varint 1 becomes JoinChannelReq and 16 becomes
					// CommandNoti, so a wire value of 9 yields PingReq.
					switch (msgIdValue)
					{
						case ((int)1):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.JoinChannelReq;
							break;
case ((int)2):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.JoinChannelRes;
							break;
case ((int)3):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelReq;
							break;
case ((int)4):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelRes;
							break;
case ((int)5):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.UserJoinedToChannelNoti;
							break;
case ((int)6):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.UserLeavedFromChannelNoti;
							break;
case ((int)7):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.SetMatchingBlindnessReq;
							break;
case ((int)8):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.SetMatchingBlindnessRes;
							break;
case ((int)9):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.PingReq;
							break;
case ((int)10):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.PingRes;
							break;
case ((int)11):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.BroadcastReq;
							break;
case ((int)12):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.BroadcastRes;
							break;
case ((int)13):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.UnicastReq;
							break;
case ((int)14):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.UnicastRes;
							break;
case ((int)15):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.CommandRes;
							break;
case ((int)16):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.CommandNoti;
							break;
						// A wire value outside 1 to 16, such as 0 or 17, is not kept as a raw enum
						// value; ThrowEnumException raises instead.
						default:
							reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.MsgId), msgIdValue);
							break;
					}
					message.msgid = msgId;
					break;
				case 2:
					if (message == null)
					{
						message = new dravelio.gsf.room_relay.protocol.JoinChannelReq();
						ProtoBuf.ProtoReader.NoteObject(message, reader);
					}
					int channelNo = reader.ReadInt32();
					message.channelNo = channelNo;
					break;
				case 3:
					if (message == null)
					{
						message = new dravelio.gsf.room_relay.protocol.JoinChannelReq();
						ProtoBuf.ProtoReader.NoteObject(message, reader);
					}
					bool echoOpt = reader.ReadBoolean();
					message.echoOpt = echoOpt;
					break;
				// Unknown field numbers are kept in the message's extension data rather than
				// discarded, which is what lets Write re-emit them later.
				default:
				{
					if (message == null)
					{
						message = new dravelio.gsf.room_relay.protocol.JoinChannelReq();
						ProtoBuf.ProtoReader.NoteObject(message, reader);
					}
					reader.AppendExtensionData(message);
					break;
				}
			}
		// Input with no fields at all still yields a fresh JoinChannelReq, not null.
		if (message == null)
		{
			message = new dravelio.gsf.room_relay.protocol.JoinChannelReq();
			ProtoBuf.ProtoReader.NoteObject(message, reader);
		}
		
		return message;
	}
	
	/// <summary>
	/// Writes a JoinChannelRes as field 1 (msgid, optional), field 2 (result), field 3 (channelNo)
	/// and repeated field 4 (user names), followed by stored extension data.
	/// </summary>
	private static void Write(dravelio.gsf.room_relay.protocol.JoinChannelRes message, ProtoBuf.ProtoWriter writer)
	{
		// Same exact-type rule as the request writer: a subclass instance raises instead of being
		// written.
		if (((object)(message)).GetType() != typeof(dravelio.gsf.room_relay.protocol.JoinChannelRes))
			TypeModel.ThrowUnexpectedSubtype(typeof(dravelio.gsf.room_relay.protocol.JoinChannelRes), ((object)(message)).GetType());
		dravelio.gsf.room_relay.protocol.MsgId

		 msgId = message.msgid;
		// Here the skipped value is LeaveChannelRes, not LeaveChannelReq as in the request writer;
		// every other MsgId is written as field 1 using the same 1 to 16 table.
		if (msgId != dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelRes)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch (msgId)
			{
				case dravelio.gsf.room_relay.protocol.MsgId.JoinChannelReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 1), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.JoinChannelRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 2), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 3), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 4), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.UserJoinedToChannelNoti:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 5), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.UserLeavedFromChannelNoti:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 6), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.SetMatchingBlindnessReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 7), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.SetMatchingBlindnessRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 8), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.PingReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 9), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.PingRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 10), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.BroadcastReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 11), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.BroadcastRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 12), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.UnicastReq:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 13), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.UnicastRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 14), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.CommandRes:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 15), writer);
					break;

case dravelio.gsf.room_relay.protocol.MsgId.CommandNoti:
					ProtoBuf.ProtoWriter.WriteInt32(((int) 16), writer);
					break;
				// Unmapped MsgId values raise, as in the request writer.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, msgId);
					break;
			}
		}
		
		// result is always written, including Success, which goes out as varint 0.
		dravelio.gsf.room_relay.protocol.RelayErrorNo result = message.result;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
		// The wire numbers are explicit and have gaps: Success 0, FailToLogin 1, ChannelFull 10 to
		// AlreadyJoined 12, AlreadyLeaved 20 to ExceedLimitPayloadPerSecond 26, YouAreKicked 30,
		// then 40, 50, 60, 70 and 71 for the MigrationFail members.
		switch (result)
		{
			case dravelio.gsf.room_relay.protocol.RelayErrorNo.Success:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 0), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.FailToLogin:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 1), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.ChannelFull:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 10), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.ChannelClosed:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 11), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.AlreadyJoined:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 12), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.AlreadyLeaved:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 20), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.IgnoreUserNo:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 21), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitBufferingCount:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 22), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitBufferingSeconds:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 23), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitMaxPacketSize:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 24), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitPacketPerSecond:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 25), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitPayloadPerSecond:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 26), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.YouAreKicked:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 30), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnNewChannelFolder:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 40), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnSaveChannelIndex:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 50), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnMoveChannelFotder:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 60), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnSaveLogInfo:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 70), writer);
				break;

case dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnSaveFile:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 71), writer);
				break;
			// A RelayErrorNo with no case here raises rather than being written as its numeric
			// value.
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, result);
				break;
		}
		
		// channelNo is always written as field 3, zero included.
		int channelNo = message.channelNo;
		ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
		ProtoBuf.ProtoWriter.WriteInt32(channelNo, writer);
		// A null list writes nothing. An empty list also writes nothing, so the two look the same
		// on the wire.
		if (message.userList != null)
		{
			System.Collections.Generic.List<string> userList = message.userList;
			foreach (string user in userList)
			{
				// Each element gets its own field-4 header with length-delimited wire type, in
				// list order; the list is not packed, so three names produce three separate
				// field-4 entries.
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(user, writer);
			}
		}
		
		ProtoBuf.ProtoWriter.AppendExtensionData(message, writer);
	}
	
	/// <summary>
	/// Fills the given message, or a new JoinChannelRes when message is null, from the reader's
	/// fields and returns it, following the same lazy-creation pattern as the request reader.
	/// </summary>
	private static dravelio.gsf.room_relay.protocol.JoinChannelRes Read(dravelio.gsf.room_relay.protocol.JoinChannelRes message, ProtoBuf.ProtoReader reader)
	{
		dravelio.gsf.room_relay.protocol.MsgId msgId = default(dravelio.gsf.room_relay.protocol.MsgId);
		// Scratch for the mapped error code; message.result is set only when field 2 appears.
		dravelio.gsf.room_relay.protocol.RelayErrorNo result = default(dravelio.gsf.room_relay.protocol.RelayErrorNo);
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			switch (fieldNumber)
			{
				case 1:
					if (message == null)
					{
						message = new dravelio.gsf.room_relay.protocol.JoinChannelRes();
						ProtoBuf.ProtoReader.NoteObject(message, reader);
					}
					int msgIdValue = reader.ReadInt32();
					switch (msgIdValue)
					{
						case ((int)1):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.JoinChannelReq;
							break;
case ((int)2):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.JoinChannelRes;
							break;
case ((int)3):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelReq;
							break;
case ((int)4):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.LeaveChannelRes;
							break;
case ((int)5):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.UserJoinedToChannelNoti;
							break;
case ((int)6):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.UserLeavedFromChannelNoti;
							break;
case ((int)7):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.SetMatchingBlindnessReq;
							break;
case ((int)8):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.SetMatchingBlindnessRes;
							break;
case ((int)9):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.PingReq;
							break;
case ((int)10):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.PingRes;
							break;
case ((int)11):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.BroadcastReq;
							break;
case ((int)12):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.BroadcastRes;
							break;
case ((int)13):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.UnicastReq;
							break;
case ((int)14):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.UnicastRes;
							break;
case ((int)15):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.CommandRes;
							break;
case ((int)16):
							msgId = dravelio.gsf.room_relay.protocol.MsgId.CommandNoti;
							break;
						default:
							reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.MsgId), msgIdValue);
							break;
					}
					message.msgid = msgId;
					break;
				case 2:
					if (message == null)
					{
						message = new dravelio.gsf.room_relay.protocol.JoinChannelRes();
						ProtoBuf.ProtoReader.NoteObject(message, reader);
					}
					int resultValue = reader.ReadInt32();
					// Inverse of the Write table for RelayErrorNo, so wire 25 yields
					// ExceedLimitPacketPerSecond and wire 71 yields MigrationFail_OnSaveFile.
					switch (resultValue)
					{
						case ((int)0):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.Success;
							break;
case ((int)1):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.FailToLogin;
							break;
case ((int)10):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.ChannelFull;
							break;
case ((int)11):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.ChannelClosed;
							break;
case ((int)12):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.AlreadyJoined;
							break;
case ((int)20):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.AlreadyLeaved;
							break;
case ((int)21):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.IgnoreUserNo;
							break;
case ((int)22):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitBufferingCount;
							break;
case ((int)23):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitBufferingSeconds;
							break;
case ((int)24):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitMaxPacketSize;
							break;
case ((int)25):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitPacketPerSecond;
							break;
case ((int)26):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.ExceedLimitPayloadPerSecond;
							break;
case ((int)30):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.YouAreKicked;
							break;
case ((int)40):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnNewChannelFolder;
							break;
case ((int)50):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnSaveChannelIndex;
							break;
case ((int)60):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnMoveChannelFotder;
							break;
case ((int)70):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnSaveLogInfo;
							break;
case ((int)71):
							result = dravelio.gsf.room_relay.protocol.RelayErrorNo.MigrationFail_OnSaveFile;
							break;
						// Values in the gaps of the table, such as 2, 13 or 27, raise instead of
						// mapping to a member.
						default:
							reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.RelayErrorNo), resultValue);
							break;
					}
					message.result = result;
					break;
				case 3:
					if (message == null)
					{
						message = new dravelio.gsf.room_relay.protocol.JoinChannelRes();
						ProtoBuf.ProtoReader.NoteObject(message, reader);
					}
					int channelNo = reader.ReadInt32();
					message.channelNo = channelNo;
					break;
				case 4:
					if (message == null)
					{
						message = new dravelio.gsf.room_relay.protocol.JoinChannelRes();
						ProtoBuf.ProtoReader.NoteObject(message, reader);
					}
					System.Collections.Generic.List<string>
					 userList = message.userList;
					if (userList == null)
					{
						userList = new System.Collections.Generic.List<string>
						();
					}
					// The current field number is captured so the loop below can keep reading
					// elements while the following headers repeat it.
					int listFieldNumber = reader.FieldNumber;
					// The outer loop has already consumed this element's header, so one string is
					// read before any check. TryReadFieldHeader consumes the next header only when
					// it carries the same number; any other header is left for the outer loop. For
					// example, three adjacent field-4 entries are handled in one visit to this
					// case.
					do
					{
						userList.Add(reader.ReadString());
					} while(reader.TryReadFieldHeader(listFieldNumber));
					break;
				// Unrecognised fields go to extension data, the same as in the request reader.
				default:
				{
					if (message == null)
					{
						message = new dravelio.gsf.room_relay.protocol.JoinChannelRes();
						ProtoBuf.ProtoReader.NoteObject(message, reader);
					}
					reader.AppendExtensionData(message);
					break;
				}
			}
		// Input with no fields still yields a fresh JoinChannelRes, not null.
		if (message == null)
		{
			message = new dravelio.gsf.room_relay.protocol.JoinChannelRes();
			ProtoBuf.ProtoReader.NoteObject(message, reader);
		}
		
		return message;
	}
	
	/// <summary>
	/// Writes a KindOfMsg as field 1 using MSG_ALL 1, MSG_ONE 2, MSG_OTHER_ALL 3, MSG_OTHER_ONE 4
	/// and NOT_DEFINED 5. Unlike the message writers, it has no subtype check, no skipped value and
	/// no extension data.
	/// </summary>
	private static void Write(dravelio.gsf.room_relay.protocol.KindOfMsg kind, ProtoBuf.ProtoWriter writer)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		switch (kind)
		{
			case dravelio.gsf.room_relay.protocol.KindOfMsg.MSG_ALL:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 1), writer);
				break;

case dravelio.gsf.room_relay.protocol.KindOfMsg.MSG_ONE:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 2), writer);
				break;

case dravelio.gsf.room_relay.protocol.KindOfMsg.MSG_OTHER_ALL:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 3), writer);
				break;

case dravelio.gsf.room_relay.protocol.KindOfMsg.MSG_OTHER_ONE:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 4), writer);
				break;

case dravelio.gsf.room_relay.protocol.KindOfMsg.NOT_DEFINED:
				ProtoBuf.ProtoWriter.WriteInt32(((int) 5), writer);
				break;
			// Any KindOfMsg outside those five members raises through ThrowEnumException.
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, kind);
				break;
		}
	}
	
	/// <summary>
	/// Reads a single varint directly, with no header loop, and maps 1 to 5 back to KindOfMsg; for
	/// example, wire 3 yields MSG_OTHER_ALL.
	/// </summary>
	private static dravelio.gsf.room_relay.protocol.KindOfMsg Read(dravelio.gsf.room_relay.protocol.KindOfMsg kind, ProtoBuf.ProtoReader reader)
	{
		dravelio.gsf.room_relay.protocol.KindOfMsg result = default(dravelio.gsf.room_relay.protocol.KindOfMsg);
		int value = reader.ReadInt32();
		switch (value)
		{
			case ((int)1):
				result = dravelio.gsf.room_relay.protocol.KindOfMsg.MSG_ALL;
				break;
case ((int)2):
				result = dravelio.gsf.room_relay.protocol.KindOfMsg.MSG_ONE;
				break;
case ((int)3):
				result = dravelio.gsf.room_relay.protocol.KindOfMsg.MSG_OTHER_ALL;
				break;
case ((int)4):
				result = dravelio.gsf.room_relay.protocol.KindOfMsg.MSG_OTHER_ONE;
				break;
case ((int)5):
				result = dravelio.gsf.room_relay.protocol.KindOfMsg.NOT_DEFINED;
				break;
			// Wire values outside 1 to 5, including 0, raise rather than returning
			// default(KindOfMsg).
			default:
				reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.KindOfMsg), value);
				break;
		}
		
		return result;
	}
	
}
