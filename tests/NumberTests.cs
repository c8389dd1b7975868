/*
 * Checks each digit-display component by writing a value into it through reflection, stepping one
 * frame and reading back the rendered text. The assertions cover thousands separators, blanked
 * leading zeros, kept inner zeros and clamping at the top of each width.
 */
using UnityEngine;
using Xunit;

// The digit cells of the number displays.
public class NumberTests
{
    /// <summary>
    /// The components differ in which field holds the value, so reflection uses Score when the type
    /// has that field and otherwise Num. Every call boots a fresh scene, so no earlier value
    /// carries over.
    /// </summary>
    static string Show<T>(int value) where T : Component, new()
    {
        Scene.Boot();
        var d = Scene.Display<T>();
        typeof(T).GetField(typeof(T).GetField("Score") != null ? "Score" : "Num").SetValue(d, value);
        EngineHost.Step();
        return Scene.Shown(d);
    }

    [Fact]
    public void Number27_10_SeparatesThousandsAndBlanksLeadingZeros()
    {
        Assert.Equal("    1,000,305", Show<Number27_10>(1000305));
        Assert.Equal("            0", Show<Number27_10>(0));
        // Values above the range clamp to the largest displayable value. For example,
        // 2,000,000,000 shows as 1 999 999 999, with spaces in the separator positions.
        Assert.Equal("1 999 999 999", Show<Number27_10>(2000000000));
    }

    [Fact]
    public void Number44_10_SeparatesThousandsAndBlanksLeadingZeros()
    {
        Assert.Equal("   20,040,001", Show<Number44_10>(20040001));
        Assert.Equal("            0", Show<Number44_10>(0));
        Assert.Equal("1 999 999 999", Show<Number44_10>(2000000001));
    }

    [Fact]
    public void Number27_5_ShowsInnerZeros()
    {
        Assert.Equal(" 3005", Show<Number27_5>(3005));
        Assert.Equal("    0", Show<Number27_5>(0));
        // Five cells top out at 99999, so 100000 clamps there. In 3005 the inner zeros stay while
        // the leading cell is blank.
        Assert.Equal("99999", Show<Number27_5>(100000));
    }

    [Fact]
    public void Number27_2_BlanksTheTens()
    {
        Assert.Equal("10", Show<Number27_2>(10));
        Assert.Equal(" 0", Show<Number27_2>(0));
        // The two-cell display keeps the 1 of 10 but blanks the tens cell for 0, and 100 clamps to
        // 99.
        Assert.Equal("99", Show<Number27_2>(100));
    }

    [Fact]
    public void Number33_4_ShowsInnerZeros()
    {
        Assert.Equal("1005", Show<Number33_4>(1005));
        Assert.Equal("   0", Show<Number33_4>(0));
        Assert.Equal("9999", Show<Number33_4>(10000));
    }

    [Fact]
    public void Number33_4_v_ShowsInnerZerosOnItsChildren()
    {
        Assert.Equal(" 405", Show<Number33_4_v>(405));
        Assert.Equal("   0", Show<Number33_4_v>(0));
        Assert.Equal("9999", Show<Number33_4_v>(12345));
    }

    [Fact]
    public void Number44_4_ShowsInnerZeros()
    {
        Assert.Equal("2020", Show<Number44_4>(2020));
        Assert.Equal("   0", Show<Number44_4>(0));
        Assert.Equal("9999", Show<Number44_4>(99999));
    }
}
