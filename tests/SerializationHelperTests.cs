/*
 * Checks that SerializationHelper round-trips the two wire shapes: a RequestData carrying a string
 * variable table and an object table of already-serialized blobs, and a reply that is a serialized
 * list of serialized Message byte arrays. Each test serializes, decodes through the Deserialize
 * extension and compares every field.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Xunit;

public class SerializationHelperTests
{
    [Fact]
    public void ARequestRoundTripsAsTheClientSendsIt()
    {
        object passport = null;
        var request = new RequestData { Type = 3, Sign = "QQQ" };
        request.VarTable.AddRange(new[] { "user", "token", "1.2.2" });
        // A null object still takes a slot in the object table, and the assertions expect that
        // slot to come back as an empty array rather than null.
        request.ObjectTable.Add(SerializationHelper.Serialize(passport));
        request.ObjectTable.Add(SerializationHelper.Serialize(new List<int> { 4, 5 }));

        var received = SerializationHelper.Serialize(request).Deserialize<RequestData>();

        Assert.Equal(3, received.Type);
        Assert.Equal("QQQ", received.Sign);
        Assert.Equal(new[] { "user", "token", "1.2.2" }, received.VarTable);
        Assert.Empty(received.ObjectTable[0]);
        Assert.Equal(new[] { 4, 5 }, received.ObjectTable[1].Deserialize<List<int>>());
    }

    [Fact]
    public void AReplyOfMessagesRoundTripsAsTheServerSendsIt()
    {
        var sent = new Message(GameLogType.ServerVersion, 42);
        sent.AddString("1.0");
        sent.AddInt(2);
        sent.AddBool(true);
        sent.AddDouble(0.5);
        sent.AddDateTime(new DateTime(2020, 1, 2, 3, 4, 5));
        sent.AddObj(new List<string> { "x" });
        // The reply has two layers: each message is turned into bytes by GetData, and the list of
        // those byte arrays is then serialized as a whole.
        var reply = SerializationHelper.Serialize(new List<byte[]> { sent.GetData(), new Message(GameLogType.Success).GetData() });

        // Decoding undoes the layers in reverse: first the outer list, then each element into its
        // own Message.
        var messages = SerializationHelper.Deserialize<List<byte[]>>(reply).ConvertAll(m => m.Deserialize<Message>());

        Assert.Equal(2, messages.Count);
        var first = messages[0];
        Assert.Equal((int)GameLogType.ServerVersion, first.Type);
        Assert.Equal(42, first.session);
        Assert.Equal("1.0", first.Str.Get(0));
        Assert.Equal(2, first.Int.Get(0));
        Assert.True(first.Bool.Get(0));
        Assert.Equal(0.5, first.Dbl.Get(0));
        Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), first.Dat.Get(0));
        Assert.Equal("x", first.Obj.Get(0).Deserialize<List<string>>()[0]);
        // ServerTime travels inside the message, so the receiver sees the sender's value, not its
        // own clock.
        Assert.Equal(sent.ServerTime, first.ServerTime);
        Assert.Equal((int)GameLogType.Success, messages[1].Type);
        // A null byte array decodes to null instead of throwing.
        Assert.Null(((byte[])null).Deserialize<Message>());
    }
}
