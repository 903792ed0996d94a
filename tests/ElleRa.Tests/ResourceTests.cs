/*
 * Reads embedded resources from the library assembly and from the test assembly, then checks the
 * word lists, generated names, sentences and verification codes built from them. Library resources
 * are addressed by Prefix plus a category and file name, while the test assembly's resources use
 * bare names and cover encodings without a byte order mark. Names that do not exist are expected
 * to yield null rather than throw. Files written to the temp folder are reopened to check their
 * signature or image size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ElleRa.Base.IO;
using ElleRa.Base.Resource;
using ElleRa.Media;
using ElleRa.Test;
using ElleRa.Validate;
using Xunit;

namespace ElleRa.Tests
{
    /// <summary>
    /// ElleRa.dll 内嵌资源：字库、日期、图片
    /// </summary>
    public class ResourceTests
    {
        /// <summary>
        /// Manifest names in the library are this prefix followed by a category folder and a file
        /// name, such as String.MostFamilyNames.
        /// </summary>
        const string Prefix = "ElleRa.Base.Resource.Persistent.";

        [Fact]
        public void BinaryReadsTextLinesImageIconAndFile()
        {
            string dll = StringResource.AssemblyPath;
            // Text resources are decoded as UTF-16 with Encoding.Unicode. The whole-string reader
            // returns the pipe-separated list, and the line reader returns an array that is
            // searched for one entry.
            Assert.StartsWith("赵|钱|孙|李", Binary.ReadAllStringFromBinaryFile(dll, Prefix + "String.MostFamilyNames", Encoding.Unicode));
            Assert.Contains("10-01 国庆节", Binary.ReadStringsFromBinaryFile(dll, Prefix + "Date.WorldHoliday", Encoding.Unicode));
            Assert.Equal(16, Binary.GetImageFromBinaryFile(dll, Prefix + "Image.logo.PNG").Width);
            Assert.Equal(16, Binary.GetIconFromBinaryFile(dll, Prefix + "Image.defaultIcon.ico").Height);

            string path = Path.Combine(Path.GetTempPath(), "ellera-logo.png");
            Binary.GetFileFromBinaryFile(dll, Prefix + "Image.logo.PNG", path);
            // A written PNG must begin with 0x89 followed by the letters PNG, which shows the raw
            // resource bytes were copied unchanged.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(path).Take(4));

            // 程序集中没有的名称
            Assert.Null(Binary.ReadAllStringFromBinaryFile(dll, Prefix + "String.Missing", Encoding.Unicode));
            Assert.Null(Binary.ReadStringsFromBinaryFile(dll, Prefix + "Date.Missing", Encoding.Unicode));
            Assert.Null(Binary.GetImageFromBinaryFile(dll, Prefix + "Image.missing.png"));
            Assert.Null(Binary.GetIconFromBinaryFile(dll, Prefix + "Image.missing.ico"));

            // 没有字节顺序标记的资源从第一个字节读起，行按给定编码解码
            string tests = typeof(ResourceTests).Assembly.Location;
            // The whole-text reader keeps the newline between the two lines, while the line reader
            // returns them as two elements without it.
            Encoding gb2312 = Encoding.GetEncoding("GB2312");
            Assert.Equal("中文\n拼音", Binary.ReadAllStringFromBinaryFile(tests, "gb2312.txt", gb2312));
            Assert.Equal(new[] { "中文", "拼音" }, Binary.ReadStringsFromBinaryFile(tests, "gb2312.txt", gb2312));
            Assert.Equal("中文", Binary.ReadAllStringFromBinaryFile(tests, "utf8.txt", Encoding.UTF8));
        }

        [Fact]
        public void CharacterSetsAndSurnames()
        {
            // MostChineseChars holds 6763 characters, with the first-level block at indexes 0 to
            // 3754, which is 3755 characters.
            Assert.Equal(500, StringResource.CommonChineseChars.Length);
            string most = StringResource.MostChineseChars;
            Assert.Equal(6763, most.Length);
            // GB2312 编码顺序：一级字以“啊”起，“座”止，二级字以“亍”起
            Assert.Equal('啊', most[0]);
            Assert.Equal('座', most[3754]);
            Assert.Equal('亍', most[3755]);
            // Surnames are pipe-separated single characters, at least 300 of them, while compound
            // surnames are pipe-separated pairs.
            Assert.True(StringResource.MostFamilyNames.Split('|').Length >= 300);
            Assert.All(StringResource.MostFamilyNames.Split('|'), s => Assert.Equal(1, s.Length));
            Assert.Contains("欧阳", StringResource.CompoundSurname.Split('|'));
            Assert.All(StringResource.CompoundSurname.Split('|'), s => Assert.Equal(2, s.Length));
        }

        [Fact]
        public void DateLists()
        {
            // Date lists are arrays of lines in the form date, space, name. Lunar holidays use
            // lunar month-day text, celebrities use a full year-month-day, and there are exactly
            // 24 solar terms.
            Assert.Contains("01-01 元旦", DateResource.WorldHoliday);
            Assert.Contains("正月初一 春节", DateResource.ChinsesHoliday);
            Assert.Contains("1879-03-14 爱因斯坦", DateResource.Celebrity);
            Assert.Equal(24, DateResource.SolarTerms.Length);
            Assert.Contains("04-05 清明", DateResource.SolarTerms);
        }

        [Fact]
        public void ChineseNamesAndSentences()
        {
            string surnames = StringResource.MostFamilyNames, most = StringResource.MostChineseChars;
            string common = StringResource.CommonChineseChars;
            // Each generated name is one surname character plus one or two characters drawn only
            // from the first-level range, indexes 0 to 3754.
            foreach (string name in StringCreator.ChineseNames(20))
            {
                Assert.InRange(name.Length, 2, 3);
                Assert.Contains(name[0], surnames);
                Assert.All(name.Substring(1), c => Assert.InRange(most.IndexOf(c), 0, 3754));
            }
            // According to these assertions, an argument of 5 still gives a 3-character name,
            // while 0 gives an empty string.
            Assert.Equal(3, StringCreator.ChineseName(5).Length);
            Assert.Equal(string.Empty, StringCreator.ChineseName(0));
            // With arguments 5, 3 and 6, each sentence is 3 to 5 characters long and uses only the
            // 500 common characters.
            foreach (string s in StringCreator.ChineseInsignificanceSentences(5, 3, 6))
            {
                Assert.InRange(s.Length, 3, 5);
                Assert.All(s, c => Assert.Contains(c, common));
            }
            // With defaults, Chinese sentences have 15 to 29 characters and English sentences 20
            // to 29 lowercase letters, while an English name is capitalised and has the requested
            // length.
            Assert.InRange(StringCreator.ChineseInsignificanceSentence().Length, 15, 29);
            Assert.Equal(3, StringCreator.EnglishNames(4, 3).Length);
            Assert.Matches("^[A-Z][a-z]{5}$", StringCreator.EnglishName(6));
            Assert.Matches("^[a-z]{20,29}$", StringCreator.EnglishInsignificanceSentence());
        }

        [Fact]
        public void ChineseVerificationCodeAndImage()
        {
            string most = StringResource.MostChineseChars;
            // Chinese codes may use any of the 6763 characters, not just the first-level block.
            Assert.All(VerificationCoder.GenerateCode(10, VerificationCodeType.ChineseChar), c => Assert.Contains(c, most));

            string path = Path.Combine(Path.GetTempPath(), "ellera-code.png");
            // Deleted first so that the Bitmap opened below can only be the newly written file.
            File.Delete(path);
            string code = VerificationCoder.GenerateCode(path, 4, VerificationCodeType.NumericAndEnglishChar, 30);
            Assert.Matches("^[0-9A-Za-z]{4}$", code);
            using (Bitmap image = new Bitmap(path))
            {
                // Width is expected to be 60 both for four alphanumeric characters at height 30
                // and for three Chinese characters at height 20.
                Assert.Equal(60, image.Width);
                Assert.Equal(30, image.Height);
            }
            code = VerificationCoder.GenerateCode(path, 3, VerificationCodeType.ChineseChar, 20);
            Assert.Equal(3, code.Length);
            using (Bitmap image = new Bitmap(path))
            {
                Assert.Equal(60, image.Width);
            }
            // A zero-length request returns null rather than an empty code or an image.
            Assert.Null(VerificationCoder.GenerateCode(path, 0, VerificationCodeType.Numeri));
        }

        [Fact]
        public void LogoAndDefaultNotifyIcon()
        {
            Assert.NotNull(ImageHelper.Logo);
            Assert.NotNull(ImageHelper.defaultNotifyIcon);
        }
    }
}
