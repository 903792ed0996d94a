/*
 * xUnit facts for a set of helpers: random numbers and random GDI objects, the ErrorLog singleton
 * and its log file, the SQL text builders in SqlPrepare, ID card parsing, bitmap filters on a 3x3
 * sample, ConsoleHelper output, regex validators and verification codes. ErrorLog.Instance is
 * process-wide. IsThrowError is reset in a finally block, while MaxSize is left at the value set.
 * DatabaseTests also reads the log through LogText to check that database errors were recorded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using ElleRa.Base;
using ElleRa.Base.Resource;
using ElleRa.Common;
using ElleRa.Extracte;
using ElleRa.Media;
using ElleRa.Test;
using ElleRa.Validate;
using Xunit;

namespace ElleRa.Tests
{
    /// <summary>
    /// 随机数、日志、SQL 拼接、身份证、图像、控制台输出与校验
    /// </summary>
    public class CommonTests
    {
        /// <summary>
        /// Actually throws and catches, so the exception carries a stack trace, a source and a
        /// target method. The log assertions below match on all three.
        /// </summary>
        static Exception Thrown(string message)
        {
            try
            {
                throw new InvalidOperationException(message);
            }
            catch (Exception e)
            {
                return e;
            }
        }

        internal static string LogText()
        {
            // Reads the whole ErrorLog.log in the application base directory. Entries from earlier
            // writes and runs may still be there, which is why callers search for unique markers.
            return File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "ErrorLog.log");
        }

        [Fact]
        public void RandomNumbersAndGdiValuesStayInRange()
        {
            // Upper bounds are exclusive: Next(1) can only return 0, and Next(3, 4) only 3.
            Assert.Equal(0, CommonRandom.Next(1));
            Assert.Equal(3, CommonRandom.Next(3, 4));
            Assert.InRange(CommonRandom.Next(), 0, int.MaxValue);
            Assert.InRange(CommonRandom.NextDouble(), 0d, 0.9999999999);
            byte[] buffer = new byte[64];
            CommonRandom.NextBytes(buffer);
            // An all-zero 64-byte buffer is practically impossible, so any nonzero byte shows that
            // NextBytes filled it.
            Assert.Contains(buffer, b => b != 0);

            // With maximums of 1, the only value for each channel and coordinate is 0, which makes
            // these random factories deterministic.
            Assert.Equal(Color.FromArgb(0, 0, 0), GDIHelper.GetRandomColor(1, 1, 1));
            Assert.Equal(new Point(0, 0), GDIHelper.GetRandomPoint(1, 1));
            Assert.Equal(Color.FromArgb(0, 0, 0), GDIHelper.GetRandomPen(1, 1, 1).Color);
            Assert.Equal(Color.FromArgb(0, 0, 0), ((SolidBrush)GDIHelper.GetRandomBrush(1, 1, 1)).Color);
            Point p = GDIHelper.RandomPoint;
            // The parameterless properties are expected to stay within 0 to 512 and to give fully
            // opaque colours.
            Assert.InRange(p.X, 0, 512);
            Assert.InRange(p.Y, 0, 512);
            Assert.Equal(255, GDIHelper.RandomColor.A);
            Assert.Equal(255, GDIHelper.RandomPen.Color.A);
            Assert.IsType<SolidBrush>(GDIHelper.RandomBrush);
        }

        [Fact]
        public void ErrorLogWritesAnExceptionAndThrowsOnlyWhenAsked()
        {
            // A fresh GUID marker proves the text comes from this write, since the log file
            // persists between runs.
            string marker = "marker-" + Guid.NewGuid();
            Exception e = Thrown(marker);
            ErrorLog.Instance.Write(e);
            string log = LogText();
            Assert.Contains("出错时间:    ", log);
            Assert.Contains("错误原因:    " + marker, log);
            Assert.Contains("错误源:    ElleRa.Tests", log);
            Assert.Contains("异常发生方法:    System.Exception Thrown(System.String)", log);
            Assert.Contains("堆栈帧信息:      at ElleRa.Tests.CommonTests.Thrown", log);
            Assert.Contains(StringResource.Line, log);

            // With IsThrowError set, Write throws the very exception object it was given. The
            // finally block clears the flag because the singleton is shared with every other fact.
            ErrorLog.Instance.IsThrowError = true;
            try
            {
                Assert.Same(e, Assert.Throws<InvalidOperationException>(() => ErrorLog.Instance.Write(e)));
            }
            finally
            {
                ErrorLog.Instance.IsThrowError = false;
            }
            ErrorLog.Instance.Write(e);
        }

        [Fact]
        public void ErrorLogClearsAFileOverMaxSize()
        {
            // Appending 100001 characters pushes the file past MaxSize. The next Write then starts
            // the file over, so the padding is gone and the new entry comes first. MaxSize stays
            // at 100000 afterwards.
            ErrorLog.Instance.MaxSize = 100000;
            Assert.Equal(100000, ErrorLog.Instance.MaxSize);
            File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "ErrorLog.log", new string('x', 100001));
            string marker = "after-clear-" + Guid.NewGuid();
            ErrorLog.Instance.Write(Thrown(marker));
            string log = LogText();
            Assert.DoesNotContain("xxxxxxxxxx", log);
            Assert.StartsWith("出错时间:", log);
            Assert.Contains(marker, log);
        }

        [Fact]
        public void SqlPrepareEscapesTextAndKeepsNumbersBare()
        {
            // Quotes in text values are doubled: a'b becomes 'a''b'.
            Assert.Equal("select name as 机房名称,code as 机房编码,position as 机房位置,note as 备注 from gis_jifang where bdz_id = 'a''b'",
                SqlPrepare.GetSql_JIFANG_List("a'b"));
            Assert.Equal("delete from gis_device where device_id = '7'", SqlPrepare.GetSql_Device_Del("7"));

            // The coordinates, the 4th and 5th arguments, are emitted bare and reused inside
            // sdo_point_type. The text "1,000" stays quoted, and the empty 8th argument becomes
            // null.
            string sql = SqlPrepare.GetSql_BDZ_Modify("N'1", "addr", "type", "103.5", "-1e3", "2013", "1,000", "", "who", "phone", "note", "ID", "code", "110kv", "G");
            Assert.Equal("update gis_bdz set name = 'N''1',address = 'addr',type_id='type',pos_x = 103.5,pos_y = -1e3,build_time = '2013',lan_count = '1,000',jigui_count = null,people = 'who',phone = 'phone',note = 'note',code = 'code',mi_style='Symbol (\"110kv.bmp\",255,6,0) ',geoloc=mdsys.sdo_geometry(2001,8307,mdsys.sdo_point_type(103.5,-1e3,null),null,null),grade = 'G' where id = 'ID'", sql);
            // The voltage argument is matched regardless of case. 330kv and 35kv give symbol size
            // 8, 110kv gives size 6, and 500kv gives jv.BMP with size 13.
            Assert.Contains("Symbol (\"330kv.bmp\",255,8,0) ", SqlPrepare.GetSql_BDZ_Modify("n", "a", "t", "1", "2", "d", "3", "4", "p", "f", "o", "i", "c", "330KV", "g"));
            Assert.Contains("Symbol (\"35kv.bmp\",255,8,0) ", SqlPrepare.GetSql_BDZ_Modify("n", "a", "t", "1", "2", "d", "3", "4", "p", "f", "o", "i", "c", "35kv", "g"));
            Assert.Contains("Symbol (\"jv.BMP\",255,13,0) ", SqlPrepare.GetSql_BDZ_Modify("n", "a", "t", "1", "2", "d", "3", "4", "p", "f", "o", "i", "c", "500kv", "g"));

            // The integer argument 9 is inserted unquoted, and 110KV selects the same symbol as
            // 110kv.
            string add = SqlPrepare.GetSql_BDZ_Info_Add("n", "a", "t", "x'1", "2", "d", "3", "4", "p", "f", "o", "c", 9, "110KV", "g");
            Assert.Contains("values('n','a','t','x''1',2,'d',3,'4','p','f','o','c',9,'Symbol (\"110kv.bmp\",255,6,0) ',mdsys.sdo_geometry(2001,8307,mdsys.sdo_point_type('x''1',2,null),null,null),'g')", add);

            // 名称查重与按机柜取设备都是整值比较
            Assert.EndsWith("where name = 'a'", SqlPrepare.DataInfoMan_GL_Add_exist("a"));
            Assert.Contains("where cabinet_id = '1' order by", SqlPrepare.DataInfo_Device("1"));
            // 搜索光路与全部列表同一可见规则：已设计的，或本人设计、审核的
            Assert.EndsWith("where t.name like '%a%' and (t.designstate=2 or (t.designstate<>2 and (t.designerid='u' or t.designcheckerid='u')))",
                SqlPrepare.DataInfoMan_GL_Sear("a", "u"));
        }

        [Fact]
        public void IdCardInfo()
        {
            // The result is three lines joined by \n. The birth date uses the current culture's
            // short date pattern, so the expectation is built with ToString("d").
            string info = StringInfoExtractor.GetIDCardInfo("320106199001010016");
            Assert.Equal("地区：江苏\n出生日期：" + new DateTime(1990, 1, 1).ToString("d") + "\n性别：男", info);
            Assert.EndsWith("性别：女", StringInfoExtractor.GetIDCardInfo("11010519491231002X"));
            // A wrong final check character gives 非法证号. The next cases give separate messages for
            // a bad region, an impossible birth date and a wrong length.
            Assert.Equal("非法证号", StringInfoExtractor.GetIDCardInfo("110105194912310021"));
            Assert.Equal("身份信息中的地区非法！", StringInfoExtractor.GetIDCardInfo("990105194912310023"));
            Assert.Equal("身份信息中的出生日期非法！", StringInfoExtractor.GetIDCardInfo("110105194913310021"));
            Assert.Equal("身份信息提取失败，请检查您输入的身份证号码!", StringInfoExtractor.GetIDCardInfo("12345"));
        }

        /// <summary>
        /// 3x3 灰 (100,100,100)，中心 (201,51,15)
        /// </summary>
        static Bitmap Sample()
        {
            Bitmap bmp = new Bitmap(3, 3);
            for (int x = 0; x < 3; x++)
                for (int y = 0; y < 3; y++)
                    bmp.SetPixel(x, y, Color.FromArgb(100, 100, 100));
            bmp.SetPixel(1, 1, Color.FromArgb(201, 51, 15));
            return bmp;
        }

        static void Pixel(Bitmap bmp, int x, int y, int r, int g, int b)
        {
            // Compares ToArgb integers, so only the channel values matter, not how each Color was
            // made.
            Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), bmp.GetPixel(x, y).ToArgb());
        }

        [Fact]
        public void ImageFilters()
        {
            // The negative is 255 minus each channel: 255-201=54, 255-51=204, 255-15=240.
            Pixel(ImageHelper.GetNegative(Sample()), 1, 1, 54, 204, 240);
            // Each result matches the pixel minus its lower-right neighbour plus 128:
            // 100-201+128=27, 100-51+128=177, 100-15+128=213.
            Pixel(ImageHelper.GetRelief(Sample()), 0, 0, 27, 177, 213);
            Pixel(ImageHelper.GetMonochrome(Sample(), MonochromeType.MaxValue), 1, 1, 201, 201, 201);
            // The average is (201+51+15)/3 = 267/3 = 89, applied to all three channels.
            Pixel(ImageHelper.GetMonochrome(Sample(), MonochromeType.AverageValue), 1, 1, 89, 89, 89);
            Pixel(ImageHelper.GetMonochrome(Sample()), 1, 1, 151, 151, 151);
            // 3x3 窗口的结果写在窗口中心
            Pixel(ImageHelper.GetSoften(Sample()), 1, 1, 125, 87, 78);
            // Sharpening pushes the centre beyond the byte range, and the result is clamped to 255
            // and 0.
            Pixel(ImageHelper.GetSharpen(Sample()), 1, 1, 255, 0, 0);
            // 自给矩阵按权值之和归一：全 1 矩阵即 9 点平均
            Pixel(ImageHelper.GetSoften(Sample(), new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 }), 1, 1, 111, 94, 90);

            // Fogging is random, so only the preserved size is checked.
            Bitmap fog = ImageHelper.GetAtomization(Sample(), 2);
            Assert.Equal(new Size(3, 3), fog.Size);
            Bitmap light = ImageHelper.GetIllumination(Sample());
            Assert.Equal(new Size(3, 3), light.Size);
            Pixel(light, 1, 1, 255, 255, 235);
            // 角点距光源 √2（直线距离）
            Pixel(light, 2, 2, 216, 216, 216);
            // A null bitmap returns null rather than throwing.
            Assert.Null(ImageHelper.GetNegative(null));
        }

        /// <summary>
        /// Captures whatever the action writes to Console.Out, and restores the previous writer
        /// even if it throws. CRLF becomes \n so expectations hold on any platform. The method's
        /// name forces the fully qualified System.Console.
        /// </summary>
        static string Console(Action action)
        {
            TextWriter old = System.Console.Out;
            StringWriter writer = new StringWriter();
            System.Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                System.Console.SetOut(old);
            }
            return writer.ToString().Replace("\r\n", "\n");
        }

        [Fact]
        public void ConsoleHelperDisplaysEachKind()
        {
            Assert.Equal("a\nb\n", Console(() => ConsoleHelper.Dispaly(new[] { "a", "b" })));
            Hashtable hash = new Hashtable();
            hash.Add("k", 1);
            Assert.Equal("Key: k\tValue:1\n", Console(() => ConsoleHelper.Dispaly(hash)));
            DataTable table = new DataTable();
            table.Columns.Add("a");
            table.Columns.Add("b");
            table.Rows.Add("x", "y");
            // The second argument is the column width, with each cell right-aligned in 5
            // characters. The DataSet overload uses 10, and column headers are not printed.
            Assert.Equal("    x    y\n", Console(() => ConsoleHelper.Dispaly(table, 5)));
            DataSet set = new DataSet();
            set.Tables.Add(table);
            Assert.Equal("         x         y\n", Console(() => ConsoleHelper.Dispaly(set)));
            Assert.Equal("1\n2\n", Console(() => ConsoleHelper.Dispaly(new List<int> { 1, 2 })));
            // Null input prints a message instead of throwing.
            Assert.Equal("输入对象没有引用！\n", Console(() => ConsoleHelper.Dispaly((DataTable)null)));
            Assert.Equal("输入对象没有引用！\n", Console(() => ConsoleHelper.Dispaly((IList)null)));
        }

        [Fact]
        public void StringValidatorChecks()
        {
            // Accepts 18 characters ending in X and 15 digits, and rejects 16 and 19 characters.
            Assert.True(StringValidator.IsIdCard("11010519491231002X"));
            Assert.True(StringValidator.IsIdCard("110105491231002"));
            Assert.False(StringValidator.IsIdCard("1101051949123100"));
            Assert.False(StringValidator.IsIdCard("11010519491231002Xa"));
            Assert.True(StringValidator.IsEmail("user.name@example.com"));
            // A leading digit and a .org domain are both rejected here.
            Assert.False(StringValidator.IsEmail("1user@example.com"));
            Assert.False(StringValidator.IsEmail("user@example.org"));
            Assert.True(StringValidator.IsContainChinese("abc中"));
            Assert.False(StringValidator.IsContainChinese("abc"));
            Assert.True(StringValidator.IsPhoneCode("13812345678"));
            Assert.False(StringValidator.IsPhoneCode("12345"));
            Assert.False(StringValidator.IsPhoneCode("138123456789"));
            // A leading zero is rejected at any length.
            Assert.True(StringValidator.IsQQNumber("10001"));
            Assert.False(StringValidator.IsQQNumber("0123"));
            Assert.False(StringValidator.IsQQNumber("012345"));
            Assert.True(StringValidator.IsPostcode("100080"));
            Assert.False(StringValidator.IsPostcode("012345"));
            Assert.False(StringValidator.IsPostcode("a100080"));
            Assert.True(StringValidator.IsIPAddress("192.168.1.254"));
            // Each octet must be at most 255.
            Assert.False(StringValidator.IsIPAddress("256.1.1.1"));
            Assert.True(StringValidator.Validate("^a+$", "aaa"));
            Assert.False(StringValidator.Validate("^a+$", "ab"));
        }

        [Fact]
        public void VerificationCodesComeFromTheirSets()
        {
            // Length 0 gives an empty string. Otherwise every character is drawn from the named or
            // given set.
            Assert.Equal(string.Empty, VerificationCoder.GenerateCode(0, VerificationCodeType.Numeri));
            Assert.Matches("^[0-9]{6}$", VerificationCoder.GenerateCode(6, VerificationCodeType.Numeri));
            Assert.Matches("^[0-9A-Za-z]{8}$", VerificationCoder.GenerateCode(8, VerificationCodeType.NumericAndEnglishChar));
            Assert.Matches("^[ab]{5}$", VerificationCoder.GenerateCode(5, new[] { 'a', 'b' }));
        }
    }
}
