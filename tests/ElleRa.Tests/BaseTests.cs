/*
 * xUnit facts that pin the static helpers in StringHelper and CommonMath to exact expected values.
 * They cover width conversion and substring search, pinyin lookup, money capitals, factorial-based
 * counting and unit conversions. No fact shares state with another, so they can run in any order.
 */
using ElleRa.Base;
using Xunit;

namespace ElleRa.Tests
{
    /// <summary>
    /// 字符串、拼音、金额大写与常用数学
    /// </summary>
    public class BaseTests
    {
        [Fact]
        public void WidthAndSymbolHelpers()
        {
            Assert.Equal("ABC 1", StringHelper.FullWidthToHalfWidth("ＡＢＣ 1"));
            Assert.Equal("ＡＢ１", StringHelper.HalfWidthToFullWidth("AB1"));
            // 只换 U+0021 到 U+007E 与其全角，空白、换行、拉丁字母与半角片假名不变
            Assert.Equal("ａ ｂ\né", StringHelper.HalfWidthToFullWidth("a b\né"));
            // Full-width ａ maps back to a, while the half-width katakana and the full-width yen
            // sign come through unchanged.
            Assert.Equal("aｱ￥", StringHelper.FullWidthToHalfWidth("ａｱ￥"));
            Assert.Equal(3, StringHelper.GetStringInStringCount("a,b,c,d", ","));
            // Expecting 2 means overlapping matches count: "aa" is found starting at index 0 and
            // again at index 1.
            Assert.Equal(2, StringHelper.GetStringInStringCount("aaa", "aa"));
            Assert.Equal("key", StringHelper.GetFirstFrontString("key=value=x", "="));
            // When the separator is absent the whole input is returned. GetLastBehindString
            // returns an empty string in the same case.
            Assert.Equal("none", StringHelper.GetFirstFrontString("none", "="));
            // The result is the text after the first "=", so the later "=" stays inside it.
            Assert.Equal("value=x", StringHelper.GetLastBehindString("key=value=x", "="));
            Assert.Equal(string.Empty, StringHelper.GetLastBehindString("none", "="));
        }

        [Fact]
        public void PinyinOfGb2312Hanzi()
        {
            Assert.Equal("ZG", StringHelper.GetShortPinyin("中国"));
            Assert.Equal("ZhongGuo", StringHelper.GetLongPinyin("中国"));
            // Characters with no pinyin, such as a and 1, pass through unchanged, and each
            // syllable starts with a capital letter.
            Assert.Equal("a1BeiJing", StringHelper.GetLongPinyin("a1北京"));
            Assert.Equal("B", StringHelper.GetFirstCharByChar("北"));
            // 非 GB2312 汉字区的字符（全角标点）首字母为 *
            Assert.Equal("*", StringHelper.GetFirstCharByChar("，"));
            Assert.Equal("x*", StringHelper.GetShortPinyin("x，"));
            // With true the full-width comma is kept as it is. By default a character with no
            // pinyin is dropped, which leaves an empty string.
            Assert.Equal("，", StringHelper.GetLongPinyin("，", true));
            Assert.Equal("", StringHelper.GetLongPinyin("，"));
        }

        [Fact]
        public void ConvertMoneyToCapitals()
        {
            // Zero gives 元整, while the other amounts shown use 圆.
            Assert.Equal("零元整", StringHelper.ConvertMoney(0));
            Assert.Equal("壹佰贰拾叁圆肆角伍分", StringHelper.ConvertMoney(123.45m));
            Assert.Equal("壹佰圆整", StringHelper.ConvertMoney(100));
            // A run of zeros between digits collapses to one 零, and a zero jiao before a nonzero
            // fen is written as 零.
            Assert.Equal("壹仟零伍圆零壹分", StringHelper.ConvertMoney(1005.01m));
            // The empty thousands, hundreds and tens between 亿 and 伍万 also reduce to a single 零.
            Assert.Equal("壹亿零伍万圆整", StringHelper.ConvertMoney(100050000));
            Assert.Equal("负壹佰贰拾叁圆肆角伍分", StringHelper.ConvertMoney(-123.45m));
        }

        [Fact]
        public void FactorialCombinationArrangement()
        {
            Assert.Equal(120m, CommonMath.Factorial(5));
            Assert.Equal(1m, CommonMath.Factorial(0));
            // A negative argument yields 0 rather than throwing.
            Assert.Equal(0m, CommonMath.Factorial(-3));
            Assert.Equal(10m, CommonMath.Combination(5, 2));
            Assert.Equal(1m, CommonMath.Combination(4, 4));
            // When k is larger than n, both Combination and Arrangement give 0.
            Assert.Equal(0m, CommonMath.Combination(2, 5));
            Assert.Equal(20m, CommonMath.Arrangement(5, 2));
            Assert.Equal(24m, CommonMath.Arrangement(4, 4));
            Assert.Equal(0m, CommonMath.Arrangement(2, 5));
            // 阶乘超出 decimal 范围时结果仍可算
            Assert.Equal(435m, CommonMath.Combination(30, 2));
            Assert.Equal(435m, CommonMath.Combination(30, 28));
            Assert.Equal(870m, CommonMath.Arrangement(30, 2));
        }

        [Fact]
        public void UnitConversions()
        {
            // By default one inch is 96 pixels: 12 pt × 96 / 72 = 16 px. Passing 144 gives 12 ×
            // 144 / 72 = 24.
            Assert.Equal(16d, CommonMath.PoundToPixel(12));
            Assert.Equal(24d, CommonMath.PoundToPixel(12, 144));
            Assert.Equal(1d, CommonMath.PoundToInch(72));
            Assert.Equal(72d, CommonMath.InchToPound(1));
            // Equality to six places holds when the factor is exactly 2.834645 points per
            // millimetre in both directions: 28.34645 / 2.834645 = 10.
            Assert.Equal(10d, CommonMath.PoundToMillimetre(28.34645), 6);
            Assert.Equal(28.34645, CommonMath.MillimetreToPound(10), 6);
            Assert.Equal(12d, CommonMath.PiexlToPound(16));
            Assert.Equal(0.5d, CommonMath.PiexlToInch(48, 96));
            // Six-place precision pins the factor at 0.03937 inch per millimetre: 100 × 0.03937 =
            // 3.937.
            Assert.Equal(3.937, CommonMath.MillimetreToInch(100), 6);
        }
    }
}
