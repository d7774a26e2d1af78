public sealed partial class RoomRelayProtocolSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Builds a RelayMsgNoti from the reader by looping over field headers and dispatching on the
    /// field number. The obj argument may be null; every branch creates the instance on first use
    /// and registers it with NoteObject, so whichever field arrives first triggers creation. Fields
    /// assign into obj, so a non-null obj passed in is filled in place. Wire layout here is
    /// msgid=1, name=2, channelNo=3, relayMsg=4, kindOfMsg=5, which differs from SendRelayMsgReq
    /// below.
    /// </summary>
    static dravelio.gsf.room_relay.protocol.RelayMsgNoti Read(dravelio.gsf.room_relay.protocol.RelayMsgNoti obj, ProtoBuf.ProtoReader reader) {
        // ReadFieldHeader returns 0 when the current message ends, so the loop stops there; fields
        // may arrive in any order and each is handled as it comes.
        while (reader.ReadFieldHeader() > 0)
            switch (reader.FieldNumber)
            {
                // Field numbers without a case are not dropped: they are stored on obj as
                // extension data, so unrecognised fields stay attached to the object instead of
                // being lost.
                default:
                    {
                        // This null check is repeated in every branch because any field can be the
                        // first one read, and obj must exist before AppendExtensionData or a field
                        // assignment touches it.
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.RelayMsgNoti(), reader);
                        reader.AppendExtensionData(obj);
                        continue;
                    }
                case 1:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.RelayMsgNoti(), reader);
                        // The wire integer is mapped to MsgId through an explicit table rather
                        // than a cast, so only the sixteen listed numbers are accepted.
                        var value = default(dravelio.gsf.room_relay.protocol.MsgId);
                        // Read as a varint Int32; for example a wire value of 11 selects
                        // MID_COREQ_SEND_TO_ROOM_INDI below.
                        var number = reader.ReadInt32();
                        switch (number)
                        {
                            case 1: value = dravelio.gsf.room_relay.protocol.MsgId.MID_BCREQ_PACKET_TO_RELAY; break;
                            case 2: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RELAY_LOGIN; break;
                            case 3: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RELAY_LOGOUT; break;
                            case 4: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RPOOM_INFO; break;
                            case 5: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_ROOM_LOBBY_ENTER; break;
                            case 6: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_ROOM_LOBBY_LEAVE; break;
                            case 7: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL; break;
                            case 8: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL_TCP; break;
                            case 9: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_EXCEPT_ME; break;
                            case 10: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_EXCEPT_ME_TCP; break;
                            case 11: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_INDI; break;
                            case 12: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_INDI_TCP; break;
                            case 13: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_ALL; break;
                            case 14: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_ALL_TCP; break;
                            case 15: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME; break;
                            case 16: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME_TCP; break;
                            // Any number outside 1 to 16 goes to ThrowEnumException, so an unknown
                            // MsgId aborts the whole read instead of being stored as a raw value.
                            default: reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.MsgId), number); break;
                        }
                        // Assigned only after the switch succeeds; a repeated field 1 overwrites
                        // the earlier value, so the last occurrence wins.
                        obj.msgid = value;
                        continue;
                    }
                case 2:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.RelayMsgNoti(), reader);
                        // The null check below keeps any existing name when ReadString yields
                        // null, so only a real string replaces the field.
                        var x = reader.ReadString();
                        if (x != null) obj.name = x;
                        continue;
                    }
                case 3:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.RelayMsgNoti(), reader);
                        // channelNo is taken as a plain varint Int32 with no range check, so
                        // whatever number the sender wrote is stored as is.
                        var value = reader.ReadInt32();
                        obj.channelNo = value;
                        continue;
                    }
                case 4:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.RelayMsgNoti(), reader);
                        // AppendBytes joins the incoming bytes onto the current relayMsg array, so
                        // if field 4 appears twice the payloads are concatenated: an existing
                        // 3-byte array plus a 2-byte chunk becomes 5 bytes.
                        var x = ProtoBuf.ProtoReader.AppendBytes(obj.relayMsg, reader);
                        if (x != null) obj.relayMsg = x;
                        continue;
                    }
                case 5:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.RelayMsgNoti(), reader);
                        // Same table-mapping approach as msgid: only wire values 1 to 5 are valid
                        // KindOfMsg values.
                        var value = default(dravelio.gsf.room_relay.protocol.KindOfMsg);
                        var number = reader.ReadInt32();
                        switch (number)
                        {
                            case 1: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_BASIC_MSG; break;
                            case 2: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_BOOMERANG; break;
                            case 3: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_INFORM_LOGIN; break;
                            case 4: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_INFORM_LOGOUT; break;
                            case 5: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_SEAT; break;
                            // Values outside 1 to 5 throw, ending the read, rather than storing an
                            // undefined KindOfMsg.
                            default: reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.KindOfMsg), number); break;
                        }
                        obj.kindOfMsg = value;
                        continue;
                    }
            }
        // Reached with obj still null only when the message had no fields at all; an empty message
        // therefore still yields a fresh instance rather than null.
        if (obj == null)
            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.RelayMsgNoti(), reader);
        return obj;
    }
    /// <summary>
    /// Serialises a SendRelayMsgReq as msgid=1, relayMsg=2, kindOfMsg=3, echoOpt=4, then any stored
    /// extension data. Fields equal to their chosen default are skipped, so the Read for this type
    /// below must rely on the new instance already holding those defaults for a round trip to
    /// restore them.
    /// </summary>
    static void Write(dravelio.gsf.room_relay.protocol.SendRelayMsgReq obj, ProtoBuf.ProtoWriter writer) {
        // Only the exact type is accepted; a derived instance is rejected because this writer
        // emits just this type's fields and would silently drop any a subtype adds.
        if(obj.GetType() != typeof(dravelio.gsf.room_relay.protocol.SendRelayMsgReq)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(dravelio.gsf.room_relay.protocol.SendRelayMsgReq), obj.GetType());
        {
            var value = (dravelio.gsf.room_relay.protocol.MsgId)obj.msgid;
            // MID_COREQ_SEND_TO_ROOM_ALL is treated as the default and not written at all; on
            // read, msgid is then left as the freshly constructed object holds it, so it comes
            // back as that value only if a new SendRelayMsgReq starts with it.
            if(value != dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL) { 
                // The header is written before the value switch, so if the value is not in the
                // table the exception is raised after field 1's header is already in the output.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                switch (value)
                {
                    // Each MsgId is written as its fixed wire number rather than its underlying
                    // enum value; these numbers must stay in step with the table in Read, for
                    // example MID_COREQ_SEND_TO_RUNNER_ALL is 13 in both.
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_BCREQ_PACKET_TO_RELAY: ProtoBuf.ProtoWriter.WriteInt32(1, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RELAY_LOGIN: ProtoBuf.ProtoWriter.WriteInt32(2, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RELAY_LOGOUT: ProtoBuf.ProtoWriter.WriteInt32(3, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RPOOM_INFO: ProtoBuf.ProtoWriter.WriteInt32(4, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_ROOM_LOBBY_ENTER: ProtoBuf.ProtoWriter.WriteInt32(5, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_ROOM_LOBBY_LEAVE: ProtoBuf.ProtoWriter.WriteInt32(6, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL: ProtoBuf.ProtoWriter.WriteInt32(7, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL_TCP: ProtoBuf.ProtoWriter.WriteInt32(8, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_EXCEPT_ME: ProtoBuf.ProtoWriter.WriteInt32(9, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_EXCEPT_ME_TCP: ProtoBuf.ProtoWriter.WriteInt32(10, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_INDI: ProtoBuf.ProtoWriter.WriteInt32(11, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_INDI_TCP: ProtoBuf.ProtoWriter.WriteInt32(12, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_ALL: ProtoBuf.ProtoWriter.WriteInt32(13, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_ALL_TCP: ProtoBuf.ProtoWriter.WriteInt32(14, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME: ProtoBuf.ProtoWriter.WriteInt32(15, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME_TCP: ProtoBuf.ProtoWriter.WriteInt32(16, writer); break;
                    // A MsgId not listed above, such as a value cast from an arbitrary integer,
                    // cannot be encoded and throws.
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, value); break;
                }
            }
        }
        // A null relayMsg is omitted entirely, while an empty array is still written as a
        // zero-length field 2, so a reader gets an empty array back rather than keeping its prior
        // value.
        if(obj.relayMsg != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            // Writes the length prefix and raw bytes; the payload is opaque here and not
            // inspected.
            ProtoBuf.ProtoWriter.WriteBytes(obj.relayMsg, writer);
        }
        {
            var value = (dravelio.gsf.room_relay.protocol.KindOfMsg)obj.kindOfMsg;
            // KIND_OF_BASIC_MSG counts as the default and is skipped, the same rule as msgid; any
            // other kind is written as field 3.
            if(value != dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_BASIC_MSG) { 
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                switch (value)
                {
                    // Each KindOfMsg value has a fixed wire number from 1 to 5 that must match the
                    // Read table.
                    case dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_BASIC_MSG: ProtoBuf.ProtoWriter.WriteInt32(1, writer); break;
                    case dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_BOOMERANG: ProtoBuf.ProtoWriter.WriteInt32(2, writer); break;
                    case dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_INFORM_LOGIN: ProtoBuf.ProtoWriter.WriteInt32(3, writer); break;
                    case dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_INFORM_LOGOUT: ProtoBuf.ProtoWriter.WriteInt32(4, writer); break;
                    case dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_SEAT: ProtoBuf.ProtoWriter.WriteInt32(5, writer); break;
                    // Out-of-table KindOfMsg values throw after field 3's header is already
                    // written.
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, value); break;
                }
            }
        }
        {
            var value = (System.Boolean)obj.echoOpt;
            // Only true is written; false produces no field 4, so the reader keeps whatever
            // echoOpt the new instance starts with.
            if(value == true) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                // WriteBoolean encodes the flag as a varint, which ReadBoolean on field 4 reads
                // back.
                ProtoBuf.ProtoWriter.WriteBoolean(value, writer);
            }
        }
        // Extension data goes last, after the known fields, so unknown fields captured by Read's
        // default branch are written back out with the object.
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Reads a SendRelayMsgReq using the same field numbers that Write above emits, creating obj
    /// lazily in each branch exactly as the RelayMsgNoti reader does; Write's skip-the-default rule
    /// relies on this reader leaving absent fields untouched.
    /// </summary>
    static dravelio.gsf.room_relay.protocol.SendRelayMsgReq Read(dravelio.gsf.room_relay.protocol.SendRelayMsgReq obj, ProtoBuf.ProtoReader reader) {
        // Loops until ReadFieldHeader reports the end of the message; fields that Write skipped as
        // defaults simply never appear here.
        while (reader.ReadFieldHeader() > 0)
            switch (reader.FieldNumber)
            {
                // Unknown field numbers are kept as extension data on obj, which Write later
                // appends after fields 1 to 4.
                default:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.SendRelayMsgReq(), reader);
                        reader.AppendExtensionData(obj);
                        continue;
                    }
                case 1:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.SendRelayMsgReq(), reader);
                        var value = default(dravelio.gsf.room_relay.protocol.MsgId);
                        // Wire numbers 1 to 16 map to MsgId with the same table Write uses, so a
                        // value written as 9 reads back as MID_COREQ_SEND_TO_ROOM_EXCEPT_ME.
                        var number = reader.ReadInt32();
                        switch (number)
                        {
                            case 1: value = dravelio.gsf.room_relay.protocol.MsgId.MID_BCREQ_PACKET_TO_RELAY; break;
                            case 2: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RELAY_LOGIN; break;
                            case 3: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RELAY_LOGOUT; break;
                            case 4: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RPOOM_INFO; break;
                            case 5: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_ROOM_LOBBY_ENTER; break;
                            case 6: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_ROOM_LOBBY_LEAVE; break;
                            case 7: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL; break;
                            case 8: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL_TCP; break;
                            case 9: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_EXCEPT_ME; break;
                            case 10: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_EXCEPT_ME_TCP; break;
                            case 11: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_INDI; break;
                            case 12: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_INDI_TCP; break;
                            case 13: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_ALL; break;
                            case 14: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_ALL_TCP; break;
                            case 15: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME; break;
                            case 16: value = dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME_TCP; break;
                            // Any other number throws and the whole message fails to read.
                            default: reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.MsgId), number); break;
                        }
                        obj.msgid = value;
                        continue;
                    }
                case 2:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.SendRelayMsgReq(), reader);
                        // Bytes for field 2 are appended to the current relayMsg, so a repeated
                        // field concatenates; when relayMsg starts null the result is just the
                        // incoming bytes.
                        var x = ProtoBuf.ProtoReader.AppendBytes(obj.relayMsg, reader);
                        if (x != null) obj.relayMsg = x;
                        continue;
                    }
                case 3:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.SendRelayMsgReq(), reader);
                        // KindOfMsg uses the same 1-to-5 mapping as Write's field 3.
                        var value = default(dravelio.gsf.room_relay.protocol.KindOfMsg);
                        var number = reader.ReadInt32();
                        switch (number)
                        {
                            case 1: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_BASIC_MSG; break;
                            case 2: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_BOOMERANG; break;
                            case 3: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_INFORM_LOGIN; break;
                            case 4: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_INFORM_LOGOUT; break;
                            case 5: value = dravelio.gsf.room_relay.protocol.KindOfMsg.KIND_OF_SEAT; break;
                            // An unlisted KindOfMsg number throws instead of being stored.
                            default: reader.ThrowEnumException(typeof(dravelio.gsf.room_relay.protocol.KindOfMsg), number); break;
                        }
                        obj.kindOfMsg = value;
                        continue;
                    }
                case 4:
                    {
                        if (obj == null)
                            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.SendRelayMsgReq(), reader);
                        // Since Write emits field 4 only for true, this normally reads true; a
                        // sender that writes false explicitly is still honoured.
                        var value = reader.ReadBoolean();
                        obj.echoOpt = value;
                        continue;
                    }
            }
        // An input with no fields still returns a new instance, with every field as the
        // constructor left it.
        if (obj == null)
            ProtoBuf.ProtoReader.NoteObject(obj = new dravelio.gsf.room_relay.protocol.SendRelayMsgReq(), reader);
        return obj;
    }
    /// <summary>
    /// Serialises a SendRelayMsgRes as msgid=1 and result=2 followed by extension data. Unlike the
    /// request, its msgid default is MID_COREQ_SEND_TO_ROOM_ALL_TCP, and result is written
    /// unconditionally.
    /// </summary>
    static void Write(dravelio.gsf.room_relay.protocol.SendRelayMsgRes obj, ProtoBuf.ProtoWriter writer) {
        // Rejects subtypes for the same reason as the request writer: only this type's two fields
        // would be emitted.
        if(obj.GetType() != typeof(dravelio.gsf.room_relay.protocol.SendRelayMsgRes)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(dravelio.gsf.room_relay.protocol.SendRelayMsgRes), obj.GetType());
        {
            var value = (dravelio.gsf.room_relay.protocol.MsgId)obj.msgid;
            // Here MID_COREQ_SEND_TO_ROOM_ALL_TCP is the skipped default, so a response carrying
            // that id has no field 1 on the wire, while MID_COREQ_SEND_TO_ROOM_ALL is written as
            // 7.
            if(value != dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL_TCP) { 
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                switch (value)
                {
                    // Uses the same 1-to-16 MsgId wire numbering as the request, so both messages
                    // decode msgid with one table.
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_BCREQ_PACKET_TO_RELAY: ProtoBuf.ProtoWriter.WriteInt32(1, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RELAY_LOGIN: ProtoBuf.ProtoWriter.WriteInt32(2, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RELAY_LOGOUT: ProtoBuf.ProtoWriter.WriteInt32(3, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_RPOOM_INFO: ProtoBuf.ProtoWriter.WriteInt32(4, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_ROOM_LOBBY_ENTER: ProtoBuf.ProtoWriter.WriteInt32(5, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_ROOM_LOBBY_LEAVE: ProtoBuf.ProtoWriter.WriteInt32(6, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL: ProtoBuf.ProtoWriter.WriteInt32(7, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_ALL_TCP: ProtoBuf.ProtoWriter.WriteInt32(8, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_EXCEPT_ME: ProtoBuf.ProtoWriter.WriteInt32(9, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_EXCEPT_ME_TCP: ProtoBuf.ProtoWriter.WriteInt32(10, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_INDI: ProtoBuf.ProtoWriter.WriteInt32(11, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_ROOM_INDI_TCP: ProtoBuf.ProtoWriter.WriteInt32(12, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_ALL: ProtoBuf.ProtoWriter.WriteInt32(13, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_ALL_TCP: ProtoBuf.ProtoWriter.WriteInt32(14, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME: ProtoBuf.ProtoWriter.WriteInt32(15, writer); break;
                    case dravelio.gsf.room_relay.protocol.MsgId.MID_COREQ_SEND_TO_RUNNER_EXCEPT_ME_TCP: ProtoBuf.ProtoWriter.WriteInt32(16, writer); break;
                    // Unlisted MsgId values throw after the field 1 header is written.
                    default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, value); break;
                }
            }
        }
        {
            // result has no default check, so it is always written, including SUCCESS_OP as wire
            // value 0.
            var value = (dravelio.gsf.room_relay.protocol.RelayErrorNo)obj.result;
            // Field 2 is written before validating the value, so an unlisted result throws with a
            // header already emitted.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            switch (value)
            {
                // RelayErrorNo wire numbers are sparse rather than sequential: 0, 1, 10 to 12, 20
                // to 26, 30, 40, 50, 60, 70 and 71; a reader must use the same numbers, for
                // example ERROR_RELAY_NO_MORE_SEAT is 60.
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.SUCCESS_OP: ProtoBuf.ProtoWriter.WriteInt32(0, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_BASIC: ProtoBuf.ProtoWriter.WriteInt32(1, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_BASIC_NOT_OWNER: ProtoBuf.ProtoWriter.WriteInt32(10, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_BASIC_INDI_NO_TARGET: ProtoBuf.ProtoWriter.WriteInt32(11, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_BASIC_INDI_NO_USER: ProtoBuf.ProtoWriter.WriteInt32(12, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_DEPRIVE_NOT_ALLOWED: ProtoBuf.ProtoWriter.WriteInt32(20, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_RELAY_LOGOUT_NO_RSP: ProtoBuf.ProtoWriter.WriteInt32(21, writer); break;
                // Two neighbouring members map to 22 and 23; each name keeps its own wire number,
                // so they stay distinct on the wire.
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_LOGIN_DUPLICATED_SEAT: ProtoBuf.ProtoWriter.WriteInt32(22, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_LOGIN_DUPLCATED_SEAT: ProtoBuf.ProtoWriter.WriteInt32(23, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_NOTI_RELAY_LOGOUT: ProtoBuf.ProtoWriter.WriteInt32(24, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_CAMERA_ORDER_INVALID_VALUE: ProtoBuf.ProtoWriter.WriteInt32(25, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_CAMERA_ORDER_UNKNOWN_GRPID: ProtoBuf.ProtoWriter.WriteInt32(26, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ALREADY_IN_LOBBY: ProtoBuf.ProtoWriter.WriteInt32(30, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.INVALID_RELAY_MSG: ProtoBuf.ProtoWriter.WriteInt32(40, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_RELAY_BASIC_ERROR: ProtoBuf.ProtoWriter.WriteInt32(50, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_RELAY_NO_MORE_SEAT: ProtoBuf.ProtoWriter.WriteInt32(60, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_RELAY_SAME_SEAT: ProtoBuf.ProtoWriter.WriteInt32(70, writer); break;
                case dravelio.gsf.room_relay.protocol.RelayErrorNo.ERROR_RELAY_BACKEND_HUNG_APP: ProtoBuf.ProtoWriter.WriteInt32(71, writer); break;
                // Any RelayErrorNo value outside this table cannot be encoded and throws.
                default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, value); break;
            }
        }
        // Appends stored extension data after the two known fields, so unknown fields on the
        // object travel with the response.
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }
}
