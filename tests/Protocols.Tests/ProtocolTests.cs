/*
 * Tests two protobuf-net type models, one for the chat protocol and one for the room-relay
 * protocol, by writing messages to bytes and reading bytes back into messages. Write and Read are
 * the only paths into the models, so every assertion is about what a model puts on or takes off
 * the wire. Tests that check exact bytes follow protobuf encoding, where each field opens with a
 * tag byte of field number times eight plus wire type. The theory feeds hand-built byte pairs
 * whose numbers have no enum member, and expects each read to be refused.
 */
using System;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using Xunit;
using Chat = dravelio.gsf.chat.protocol;
using Relay = dravelio.gsf.room_relay.protocol;

public class ProtocolTests
{
    /// <summary>
    /// Built once and shared by all tests; each call makes its own stream, so no stream state
    /// carries over between tests.
    /// </summary>
    static readonly TypeModel chat = new ChatProtocolSerializer();
    static readonly TypeModel relay = new RoomRelayProtocolSerializer();

    static byte[] Write(TypeModel model, object message)
    {
        MemoryStream stream = new MemoryStream();
        model.Serialize(stream, message);
        // ToArray copies the whole written buffer whatever the stream's position, so no rewind is
        // needed.
        return stream.ToArray();
    }

    static object Read(TypeModel model, Type type, byte[] bytes)
    {
        // Passing null as the existing value makes the model create a fresh instance of type.
        return model.Deserialize(new MemoryStream(bytes), null, type);
    }

    [Fact]
    public void ChatNoticeTravelsThroughTheChatSerializer()
    {
        Chat.ChatMsgNoti sent = new Chat.ChatMsgNoti { name = "kim", channelNo = 3, chatMsg = "hello", kindOfMsg = Chat.KindOfMsg.SYSTEM };
        // The tag 0x12 checked below is (2 << 3) | 2: field 2, length-delimited, as a string is.
        byte[] bytes = Write(chat, sent);

        // The notice's own msgid is left off: the first field on the wire is the name.
        Assert.Equal(0x12, bytes[0]);
        Chat.ChatMsgNoti got = (Chat.ChatMsgNoti)Read(chat, typeof(Chat.ChatMsgNoti), bytes);
        Assert.Equal(Chat.MsgId.MSGID_SEND_CHAT_MSG_NOTI, got.msgid);
        Assert.Equal(("kim", 3, "hello", Chat.KindOfMsg.MSG_CHANNEL), (got.name, got.channelNo, got.chatMsg, got.kindOfMsg));
    }

    [Fact]
    public void RelayJoinReplyTravelsThroughTheRelaySerializer()
    {
        Relay.JoinChannelRes sent = new Relay.JoinChannelRes { result = Relay.RelayErrorNo.ERR_INVALID_CHANNEL_NO, channelNo = 7 };
        sent.userList.AddRange(new[] { "a", "b" });
        byte[] bytes = Write(relay, sent);

        Relay.JoinChannelRes got = (Relay.JoinChannelRes)Read(relay, typeof(Relay.JoinChannelRes), bytes);
        Assert.Equal(Relay.MsgId.joinChannel_r, got.msgid);
        Assert.Equal(Relay.RelayErrorNo.ExceedLimitBufferingCount, got.result);
        Assert.Equal(7, got.channelNo);
        Assert.Equal(new[] { "a", "b" }, got.userList);
    }

    [Fact]
    public void RelayResultsGoOutAsTheirWireNumbers()
    {
        // Success is written as an explicit 0; 71 reads back as the last code.
        Assert.Equal(new byte[] { 0x10, 0x00 }, Write(relay, new Relay.SendRelayMsgRes { result = Relay.RelayErrorNo.RERR_ALLOW }));
        // 0x10 is field 2 as a varint and 0x18 is field 3 as a varint, so this reads result 71 and
        // channelCount 2.
        Relay.SignInRes got = (Relay.SignInRes)Read(relay, typeof(Relay.SignInRes), new byte[] { 0x10, 71, 0x18, 2 });
        Assert.Equal(Relay.RelayErrorNo.ERR_NOT_PERMITTED_USER, got.result);
        Assert.Equal(2, got.channelCount);
    }

    [Fact]
    public void UnknownFieldsSurviveARoundTrip()
    {
        // result 0, then field 9 = 5, which neither message knows.
        byte[] bytes = { 0x10, 0x00, 0x48, 0x05 };
        // The bytes match only if the read object keeps field 9 and writes it back after result,
        // in the same order.
        Assert.Equal(bytes, Write(chat, Read(chat, typeof(Chat.SendChatMsgRes), bytes)));
        Assert.Equal(bytes, Write(relay, Read(relay, typeof(Relay.SendWhisperMsgRes), bytes)));
    }

    /// <summary>
    /// Each pair is a varint tag and a value: 0x08 is field 1, 0x10 field 2, and 0x28 field 5.
    /// </summary>
    public static TheoryData<string, Type, byte[]> Unmapped = new TheoryData<string, Type, byte[]>
    {
        { "relay", typeof(Relay.SignInReq), new byte[] { 0x08, 17 } },         // msgid 17
        { "relay", typeof(Relay.SendWhisperMsgRes), new byte[] { 0x10, 13 } }, // result 13, a gap
        { "relay", typeof(Relay.RelayMsgNoti), new byte[] { 0x28, 0 } },       // kind 0
        { "chat", typeof(Chat.ChatMsgNoti), new byte[] { 0x28, 5 } },          // kind 5
    };

    [Theory]
    [MemberData(nameof(Unmapped))]
    public void ANumberWithNoMemberIsRefused(string model, Type type, byte[] bytes)
    {
        // Any name other than "chat" selects the relay model.
        Assert.Throws<ProtoException>(() => Read(model == "chat" ? chat : relay, type, bytes));
    }

    [Fact]
    public void AResultWithNoMemberIsNotWritten()
    {
        // The cast forces 2 into the enum; the write is expected to throw rather than put that
        // number on the wire.
        Assert.Throws<ProtoException>(() => Write(relay, new Relay.BroadcastNoitMsgRes { result = (Relay.RelayErrorNo)2 }));
    }
}
