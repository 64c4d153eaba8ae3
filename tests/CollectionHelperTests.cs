/*
 * Pins down the collection helpers' forgiving reads: a positional or keyed read that misses,
 * whether past the end, negative or on a null list, gives the type's default or the given fallback
 * instead of throwing.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Xunit;

public class CollectionHelperTests
{
    [Fact]
    public void PositionalReadsPastTheEndGiveTheDefault()
    {
        var ints = new List<int> { 7 };
        var strings = new List<string> { "a" };
        var objects = new List<byte[]>();

        Assert.Equal(7, ints.Get(0));
        Assert.Equal(0, ints.Get(1));
        Assert.Equal(0, CollectionHelper.Get<int>(ints, -1));
        Assert.Null(strings.Get(3));
        Assert.Null(CollectionHelper.Get<byte[]>(objects, 0));
        Assert.Equal("none", strings.Get(2, "none"));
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
        // The split trims each field and keeps the empty one, giving "3", "x", "" and "1.5"; the
        // reads below show that a non-number gives 0, while an empty field or a missing index
        // gives the fallback.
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
