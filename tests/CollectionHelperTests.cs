using System.Collections.Generic;
using Destiny.Framework;
using Xunit;

public class CollectionHelperTests
{
    [Fact]
    public void PositionalReadsPastTheEndGiveTheDefault()
    {
        var msg = new Message();
        msg.Int.Add(7);
        msg.Str.Add("a");

        Assert.Equal(7, msg.Int.Get(0));
        Assert.Equal(0, msg.Int.Get(1));
        Assert.Equal(0, CollectionHelper.Get<int>(msg.Int, -1));
        Assert.Null(msg.Str.Get(3));
        Assert.Null(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        Assert.Equal("none", msg.Str.Get(2, "none"));
        Assert.Equal(0, ((List<int>)null).Get(0));
    }

    [Fact]
    public void KeyedReadsOfAMissingKeyGiveTheDefault()
    {
        var table = new Dictionary<int, string> { { 1, "one" } };

        Assert.Equal("one", table.Get(1));
        Assert.Null(table.Get(2));
        Assert.Equal("-", CollectionHelper.Get(table, 2, "-"));
    }

    [Fact]
    public void SplitFieldsAreReadByPosition()
    {
        string[] values = "3, x ,,1.5".SplitTrim(",");

        Assert.Equal(4, values.Length);
        Assert.Equal(3, values.GetInt(0));
        Assert.Equal(0, values.GetInt(1));
        Assert.Equal(9, values.GetInt(2, 9));
        Assert.Equal(1.5f, values.GetFloat(3));
        Assert.Equal(5, values.GetInt(4, 5));
        Assert.Empty(((string)null).SplitTrim(","));
    }
}
