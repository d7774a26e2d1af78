/*
 * Encodes and decodes the Ping, Pong and RelayMsgNoti messages and the MsgId, RelayErrorNo and
 * KindOfMsg enums as protocol buffer fields, through ProtoBuf.ProtoWriter and
 * ProtoBuf.ProtoReader. Each message writer first checks the exact runtime type. It then writes
 * its known fields in ascending field-number order, leaving some out when they hold a chosen skip
 * value, and finally writes any unknown fields kept as extension data. The Ping and Pong readers
 * loop over field headers, create the target object when the first field arrives and register it
 * with the reader. They store unrecognised fields as extension data, so a later Write passes those
 * fields on. Enum values go through explicit switches, so a value outside the listed members
 * throws instead of travelling as a raw number.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using dravelio.gsf.room_relay.protocol;

    public sealed partial class RoomRelayProtocolSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes a Ping's single known field, msgid, as field 1 with varint wire type, followed by
        /// its extension data. obj must be non-null, since GetType is called on it first.
        /// </summary>
        private static void Write(dravelio.gsf.room_relay.protocol.Ping obj, ProtoBuf.ProtoWriter writer)
        {
            global::System.Type actualType = obj.GetType();
            // Only an exact Ping is accepted; an instance of a derived type throws here because
            // this method handles only Ping's own fields.
            if (actualType != typeof(Ping)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Ping), actualType);
            // Field 1 is left out entirely when msgid equals CommandRes, so that value produces no
            // bytes. When such a message is read back, Read leaves msgid as whatever the Ping it
            // creates or receives already holds.
            if(obj.msgid != MsgId.CommandRes)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                // Each listed MsgId member is written as its integer value. Any other value, such
                // as an undefined number cast to MsgId, goes to ThrowEnumException after the field
                // header has already been written.
                switch (obj.msgid)
                {
                    case MsgId.CP_PING: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.CP_PING, writer); break;
                    case MsgId.PC_PONG: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.PC_PONG, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_REQ: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_REQ, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_RES: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_RES, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_T1_NOTI: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_T1_NOTI, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_T2_NOTI: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_T2_NOTI, writer); break;
                    case MsgId.SWITCH_CP_TO_PC_RES: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_CP_TO_PC_RES, writer); break;
                    case MsgId.ShowMessage: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.ShowMessage, writer); break;
                    case MsgId.ChecksumReq: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.ChecksumReq, writer); break;
                    case MsgId.ChecksumRes: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.ChecksumRes, writer); break;
                    case MsgId.AdminClientConnectionState: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.AdminClientConnectionState, writer); break;
                    case MsgId.SwitchPcToCpGetPeerStatusReq: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SwitchPcToCpGetPeerStatusReq, writer); break;
                    case MsgId.SwitchPcToCpGetPeerStatusRes: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SwitchPcToCpGetPeerStatusRes, writer); break;
                    case MsgId.CommandReq: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.CommandReq, writer); break;
                    case MsgId.CommandRes: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.CommandRes, writer); break;
                    case MsgId.LapFinish: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.LapFinish, writer); break;
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.msgid); break;
                }
            }
            // Unknown fields captured by Read are appended after the known field, so a Ping that
            // is read and written back keeps data this model does not recognise.
            ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Reads Ping fields until the end of the message. If obj is passed in non-null, the fields
        /// are merged into that instance rather than into a new one.
        /// </summary>
        private static dravelio.gsf.room_relay.protocol.Ping Read(Ping obj, ProtoBuf.ProtoReader reader)
        {
            // Holds the decoded enum between the inner switch and the store into obj. It starts at
            // default but reaches obj only after a recognised wire value.
            MsgId msgid_ = default;
             int num;
            // ReadFieldHeader returns the next field number, and zero or less at the end of the
            // message, which ends the loop.
            while ((num = reader.ReadFieldHeader()) > 0)
            {switch (num)
                {
                    case 1:
                        // The object is created on the first field seen and registered with the
                        // reader through NoteObject as the instance being built.
                        if(obj == default(Ping)) { obj = new Ping(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        int value = reader.ReadInt32();
                        // Wire values 1 through 16 map to the MsgId members in the listed order;
                        // for example, 8 becomes ShowMessage and 15 becomes CommandRes. A value
                        // such as 0 or 17 goes to ThrowEnumException. If field 1 appears more than
                        // once, the last occurrence wins.
                        switch (value)
                        {
                            case 1: msgid_ = MsgId.CP_PING; break;
                            case 2: msgid_ = MsgId.PC_PONG; break;
                            case 3: msgid_ = MsgId.SWITCH_PC_TO_CP_REQ; break;
                            case 4: msgid_ = MsgId.SWITCH_PC_TO_CP_RES; break;
                            case 5: msgid_ = MsgId.SWITCH_PC_TO_CP_T1_NOTI; break;
                            case 6: msgid_ = MsgId.SWITCH_PC_TO_CP_T2_NOTI; break;
                            case 7: msgid_ = MsgId.SWITCH_CP_TO_PC_RES; break;
                            case 8: msgid_ = MsgId.ShowMessage; break;
                            case 9: msgid_ = MsgId.ChecksumReq; break;
                            case 10: msgid_ = MsgId.ChecksumRes; break;
                            case 11: msgid_ = MsgId.AdminClientConnectionState; break;
                            case 12: msgid_ = MsgId.SwitchPcToCpGetPeerStatusReq; break;
                            case 13: msgid_ = MsgId.SwitchPcToCpGetPeerStatusRes; break;
                            case 14: msgid_ = MsgId.CommandReq; break;
                            case 15: msgid_ = MsgId.CommandRes; break;
                            case 16: msgid_ = MsgId.LapFinish; break;
                            default: reader.ThrowEnumException(typeof(MsgId), value); break;
                        }
                        // Because the store comes after the switch, an unknown wire value never
                        // reaches obj.msgid, since ThrowEnumException ends the read first.
                        obj.msgid = msgid_; break;
                    // Any field number other than 1 is kept as extension data instead of being
                    // discarded, which lets Write emit it again later.
                    default:
                        if(obj == default(Ping)) { obj = new Ping(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.AppendExtensionData(obj); break;
                }
            }
            // A message with no fields still yields a new Ping, so this method never returns null.
            if(obj == default(global::dravelio.gsf.room_relay.protocol.Ping)) { obj = new global::dravelio.gsf.room_relay.protocol.Ping(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Uses the same layout as the Ping writer, with field 1 carrying msgid, but Pong has a
        /// different skip value.
        /// </summary>
        private static void Write(dravelio.gsf.room_relay.protocol.Pong obj, ProtoBuf.ProtoWriter writer)
        {
            global::System.Type actualType = obj.GetType();
            if (actualType != typeof(Pong)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Pong), actualType);
            // For Pong the skipped value is LapFinish rather than CommandRes. A Pong whose msgid
            // is LapFinish writes no field 1, so Read keeps the msgid the Pong already has.
            if(obj.msgid != MsgId.LapFinish)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                switch (obj.msgid)
                {
                    case MsgId.CP_PING: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.CP_PING, writer); break;
                    case MsgId.PC_PONG: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.PC_PONG, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_REQ: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_REQ, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_RES: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_RES, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_T1_NOTI: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_T1_NOTI, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_T2_NOTI: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_T2_NOTI, writer); break;
                    case MsgId.SWITCH_CP_TO_PC_RES: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_CP_TO_PC_RES, writer); break;
                    case MsgId.ShowMessage: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.ShowMessage, writer); break;
                    case MsgId.ChecksumReq: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.ChecksumReq, writer); break;
                    case MsgId.ChecksumRes: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.ChecksumRes, writer); break;
                    case MsgId.AdminClientConnectionState: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.AdminClientConnectionState, writer); break;
                    case MsgId.SwitchPcToCpGetPeerStatusReq: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SwitchPcToCpGetPeerStatusReq, writer); break;
                    case MsgId.SwitchPcToCpGetPeerStatusRes: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SwitchPcToCpGetPeerStatusRes, writer); break;
                    case MsgId.CommandReq: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.CommandReq, writer); break;
                    case MsgId.CommandRes: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.CommandRes, writer); break;
                    case MsgId.LapFinish: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.LapFinish, writer); break;
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.msgid); break;
                }
            }
            // Extension data follows field 1, matching the Ping writer's order.
            ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
        /// <summary>
        /// Mirrors the Ping reader: fields merge into obj when it is given, the object is otherwise
        /// created on the first field, and unknown fields go to extension data.
        /// </summary>
        private static dravelio.gsf.room_relay.protocol.Pong Read(Pong obj, ProtoBuf.ProtoReader reader)
        {
            MsgId msgid_ = default;
             int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {switch (num)
                {
                    case 1:
                        if(obj == default(Pong)) { obj = new Pong(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        int value = reader.ReadInt32();
                        // Uses the same 1 to 16 mapping as the Ping reader. Wire value 16 becomes
                        // LapFinish, a value this type's Write never emits because LapFinish is
                        // its skipped value.
                        switch (value)
                        {
                            case 1: msgid_ = MsgId.CP_PING; break;
                            case 2: msgid_ = MsgId.PC_PONG; break;
                            case 3: msgid_ = MsgId.SWITCH_PC_TO_CP_REQ; break;
                            case 4: msgid_ = MsgId.SWITCH_PC_TO_CP_RES; break;
                            case 5: msgid_ = MsgId.SWITCH_PC_TO_CP_T1_NOTI; break;
                            case 6: msgid_ = MsgId.SWITCH_PC_TO_CP_T2_NOTI; break;
                            case 7: msgid_ = MsgId.SWITCH_CP_TO_PC_RES; break;
                            case 8: msgid_ = MsgId.ShowMessage; break;
                            case 9: msgid_ = MsgId.ChecksumReq; break;
                            case 10: msgid_ = MsgId.ChecksumRes; break;
                            case 11: msgid_ = MsgId.AdminClientConnectionState; break;
                            case 12: msgid_ = MsgId.SwitchPcToCpGetPeerStatusReq; break;
                            case 13: msgid_ = MsgId.SwitchPcToCpGetPeerStatusRes; break;
                            case 14: msgid_ = MsgId.CommandReq; break;
                            case 15: msgid_ = MsgId.CommandRes; break;
                            case 16: msgid_ = MsgId.LapFinish; break;
                            default: reader.ThrowEnumException(typeof(MsgId), value); break;
                        }
                        obj.msgid = msgid_; break;
                    default:
                        if(obj == default(Pong)) { obj = new Pong(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.AppendExtensionData(obj); break;
                }
            }
            // Guarantees a non-null Pong even for a zero-length message.
            if(obj == default(global::dravelio.gsf.room_relay.protocol.Pong)) { obj = new global::dravelio.gsf.room_relay.protocol.Pong(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        /// <summary>
        /// Writes a RelayErrorNo as field 1 with varint wire type. Unlike the message writers, it
        /// has no skip value, so NO_ERROR is written too, and there is no type check or extension
        /// data.
        /// </summary>
        private static void Write(dravelio.gsf.room_relay.protocol.RelayErrorNo obj, ProtoBuf.ProtoWriter writer)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            // Listed members are written as their integer value; any other number cast to
            // RelayErrorNo throws after the header has already been written.
            switch (obj)
            {
                case RelayErrorNo.NO_ERROR: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.NO_ERROR, writer); break;
                case RelayErrorNo.ERR_MARSHAL_AGAIN: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_MARSHAL_AGAIN, writer); break;
                case RelayErrorNo.ERR_NO_SUCH_ROOM: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_NO_SUCH_ROOM, writer); break;
                case RelayErrorNo.ERR_ROOM_SEQUENCE_NO: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_ROOM_SEQUENCE_NO, writer); break;
                case RelayErrorNo.ERR_NOT_READY_OPPONENT: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_NOT_READY_OPPONENT, writer); break;
                case RelayErrorNo.ERR_SAME_IS_ALREADY_JOINED: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_SAME_IS_ALREADY_JOINED, writer); break;
                case RelayErrorNo.ERR_NOT_ALLOW_JOINING: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_NOT_ALLOW_JOINING, writer); break;
                case RelayErrorNo.ERR_OWN_IS_ALREADY_JOINED: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_OWN_IS_ALREADY_JOINED, writer); break;
                case RelayErrorNo.ERR_NOT_OPENED_MODULE: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_NOT_OPENED_MODULE, writer); break;
                case RelayErrorNo.ERR_NOT_OPENED_TERMINAL: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_NOT_OPENED_TERMINAL, writer); break;
                case RelayErrorNo.ERR_INVALID_REQ_SRC_MODULE: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_INVALID_REQ_SRC_MODULE, writer); break;
                case RelayErrorNo.ERR_INVALID_REQ_SRC_TERMINAL: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_INVALID_REQ_SRC_TERMINAL, writer); break;
                case RelayErrorNo.ERR_INVALID_MSG_ID: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_INVALID_MSG_ID, writer); break;
                case RelayErrorNo.ERR_ENCODE_MSG: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_ENCODE_MSG, writer); break;
                case RelayErrorNo.ERR_DECODE_MSG: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_DECODE_MSG, writer); break;
                case RelayErrorNo.ERR_CONTROL_SERVER: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_CONTROL_SERVER, writer); break;
                case RelayErrorNo.ERR_UNKOWN: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_UNKOWN, writer); break;
                case RelayErrorNo.ERR_EXCEPTION: ProtoBuf.ProtoWriter.WriteInt32((int)RelayErrorNo.ERR_EXCEPTION, writer); break;
                default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj); break;
            }
        }
        /// <summary>
        /// Reads one int32 from the current position without reading a field header, so the caller
        /// must already have consumed the header. The result depends only on the value read, not on
        /// obj.
        /// </summary>
        private static dravelio.gsf.room_relay.protocol.RelayErrorNo Read(RelayErrorNo obj, ProtoBuf.ProtoReader reader)
        {
            global::dravelio.gsf.room_relay.protocol.RelayErrorNo result = default;
            int value = reader.ReadInt32();
            // The accepted wire numbers are sparse: 0 and 1, then 10 to 12, 20 to 26, 30, 40, 50,
            // 60, 70 and 71. For example, 24 becomes ERR_NOT_OPENED_TERMINAL, while 2 or 13 falls
            // through to ThrowEnumException.
            switch (value)
            {
                case 0: result = RelayErrorNo.NO_ERROR; break;
                case 1: result = RelayErrorNo.ERR_MARSHAL_AGAIN; break;
                case 10: result = RelayErrorNo.ERR_NO_SUCH_ROOM; break;
                case 11: result = RelayErrorNo.ERR_ROOM_SEQUENCE_NO; break;
                case 12: result = RelayErrorNo.ERR_NOT_READY_OPPONENT; break;
                case 20: result = RelayErrorNo.ERR_SAME_IS_ALREADY_JOINED; break;
                case 21: result = RelayErrorNo.ERR_NOT_ALLOW_JOINING; break;
                case 22: result = RelayErrorNo.ERR_OWN_IS_ALREADY_JOINED; break;
                case 23: result = RelayErrorNo.ERR_NOT_OPENED_MODULE; break;
                case 24: result = RelayErrorNo.ERR_NOT_OPENED_TERMINAL; break;
                case 25: result = RelayErrorNo.ERR_INVALID_REQ_SRC_MODULE; break;
                case 26: result = RelayErrorNo.ERR_INVALID_REQ_SRC_TERMINAL; break;
                case 30: result = RelayErrorNo.ERR_INVALID_MSG_ID; break;
                case 40: result = RelayErrorNo.ERR_ENCODE_MSG; break;
                case 50: result = RelayErrorNo.ERR_DECODE_MSG; break;
                case 60: result = RelayErrorNo.ERR_CONTROL_SERVER; break;
                case 70: result = RelayErrorNo.ERR_UNKOWN; break;
                case 71: result = RelayErrorNo.ERR_EXCEPTION; break;
                default: reader.ThrowEnumException(typeof(RelayErrorNo), value); break;
            }
            return result;
        }
        /// <summary>
        /// Writes a RelayMsgNoti's known fields in ascending order from 1 to 5, then its extension
        /// data. As with Ping, a derived type is rejected by the exact type check.
        /// </summary>
        private static void Write(dravelio.gsf.room_relay.protocol.RelayMsgNoti obj, ProtoBuf.ProtoWriter writer)
        {
            global::System.Type actualType = obj.GetType();
            if (actualType != typeof(RelayMsgNoti)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(RelayMsgNoti), actualType);
            // msgid is left out when it equals ChecksumReq, the skip value for this message, which
            // differs from the skip values used for Ping and Pong.
            if(obj.msgid != MsgId.ChecksumReq)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                switch (obj.msgid)
                {
                    case MsgId.CP_PING: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.CP_PING, writer); break;
                    case MsgId.PC_PONG: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.PC_PONG, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_REQ: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_REQ, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_RES: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_RES, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_T1_NOTI: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_T1_NOTI, writer); break;
                    case MsgId.SWITCH_PC_TO_CP_T2_NOTI: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_PC_TO_CP_T2_NOTI, writer); break;
                    case MsgId.SWITCH_CP_TO_PC_RES: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SWITCH_CP_TO_PC_RES, writer); break;
                    case MsgId.ShowMessage: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.ShowMessage, writer); break;
                    case MsgId.ChecksumReq: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.ChecksumReq, writer); break;
                    case MsgId.ChecksumRes: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.ChecksumRes, writer); break;
                    case MsgId.AdminClientConnectionState: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.AdminClientConnectionState, writer); break;
                    case MsgId.SwitchPcToCpGetPeerStatusReq: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SwitchPcToCpGetPeerStatusReq, writer); break;
                    case MsgId.SwitchPcToCpGetPeerStatusRes: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.SwitchPcToCpGetPeerStatusRes, writer); break;
                    case MsgId.CommandReq: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.CommandReq, writer); break;
                    case MsgId.CommandRes: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.CommandRes, writer); break;
                    case MsgId.LapFinish: ProtoBuf.ProtoWriter.WriteInt32((int)MsgId.LapFinish, writer); break;
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.msgid); break;
                }
            }
            // name is written as a length-delimited UTF-8 string only when it is not null, so an
            // empty string still produces field 2 with length zero.
            if(obj.name != default)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(obj.name, writer);
            }
            {
                // channelNo has no skip check, so field 3 is written every time, zero included. A
                // negative value takes ten bytes, because protobuf int32 varints sign-extend.
                var __value = obj.channelNo;
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(__value, writer);
            }
            // relayMsg is written as length-delimited bytes only when it is not null; an empty
            // array still produces field 4 with length zero.
            if(obj.relayMsg != default)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteBytes(obj.relayMsg, writer);
            }
            // kindOfMsg is left out when it equals MSG. CONNECTED, DISCONNECTED, CONNECT_REJECTED
            // and DELAY_TEST_PING are written as field 5, and any unlisted value throws after the
            // header has been written.
            if(obj.kindOfMsg != KindOfMsg.MSG)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
                switch (obj.kindOfMsg)
                {
                    case KindOfMsg.MSG: ProtoBuf.ProtoWriter.WriteInt32((int)KindOfMsg.MSG, writer); break;
                    case KindOfMsg.CONNECTED: ProtoBuf.ProtoWriter.WriteInt32((int)KindOfMsg.CONNECTED, writer); break;
                    case KindOfMsg.DISCONNECTED: ProtoBuf.ProtoWriter.WriteInt32((int)KindOfMsg.DISCONNECTED, writer); break;
                    case KindOfMsg.CONNECT_REJECTED: ProtoBuf.ProtoWriter.WriteInt32((int)KindOfMsg.CONNECT_REJECTED, writer); break;
                    case KindOfMsg.DELAY_TEST_PING: ProtoBuf.ProtoWriter.WriteInt32((int)KindOfMsg.DELAY_TEST_PING, writer); break;
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.kindOfMsg); break;
                }
            }
            // Extension data comes last, after field 5, so unknown fields are written back behind
            // the known ones.
            ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
        }
    }


#pragma warning restore CS1591, CS0612, CS3021, IDE1006
