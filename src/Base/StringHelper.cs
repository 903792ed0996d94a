/*
 * Static text utilities: width conversion between ASCII and full-width forms, substring counting
 * and splitting around a marker, pinyin initials or full pinyin built from system ANSI code page
 * bytes, and writing a decimal amount in Chinese capital numerals. The pinyin methods read the
 * tables in StringResource, and GetLongPinyin(string) clears PinyinHash when it finishes.
 * FullWidthToHalfWidth, HalfWidthToFullWidth, GetFirstCharByChar and both GetLongPinyin overloads
 * catch any exception, log it through ErrorLog.Instance and return null. The other methods let
 * exceptions through.
 */
using System;
using System.Text;

using ElleRa.Base.Resource;


namespace ElleRa.Base
{
    /// <summary>
    /// StringHelper
    /// </summary>
    public sealed class StringHelper
    {
        /// <summary>
        /// Converts full-width characters to corresponding half-width characters Method(全角转半角方法)
        /// </summary>
        /// <param name="input">Converted string</param>
        /// <returns>Converted result</returns>
        public static string FullWidthToHalfWidth(string input)
        {
            try
            {
                char[] c = input.ToCharArray();
                for (int i = 0, Len = c.Length; i < Len; i++)
                {
                    // Encoding.Unicode is little-endian UTF-16, so b[0] is the low byte and b[1]
                    // the high byte of the character.
                    byte[] b = System.Text.Encoding.Unicode.GetBytes(c, i, 1);
                    if (b.Length == 2)
                    {
                        //只转换全角字符 U+FF01 到 U+FF5E
                        if (b[1] == 255 && b[0] >= 0x01 && b[0] <= 0x5E)
                        {
                            // Adding 0x20 to the low byte and clearing the high byte moves U+FFxx
                            // down to ASCII: full-width A, U+FF21, has low byte 0x21 and becomes
                            // 0x41, which is A.
                            b[0] = (byte)(b[0] + 32);
                            b[1] = 0;
                            c[i] = System.Text.Encoding.Unicode.GetChars(b)[0];
                        }
                    }
                }
                return new string(c);
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                // A null input fails at ToCharArray and ends here, so callers get null back for
                // null input.
                return null;
            }
        }

        /// <summary>
        /// Converts half-width  characters to corresponding full-width characters.(半角转全角方法)
        /// </summary>
        /// <param name="input">Converted string</param>
        /// <returns>Converted string</returns>
        public static string HalfWidthToFullWidth(string input)
        {
            try
            {
                char[] c = input.ToCharArray();
                for (int i = 0, Len = c.Length; i < Len; i++)
                {
                    byte[] b = System.Text.Encoding.Unicode.GetBytes(c, i, 1);
                    if (b.Length == 2)
                    {
                        //只转换可见的半角字符 U+0021 到 U+007E
                        if (b[1] == 0 && b[0] >= 0x21 && b[0] <= 0x7E)
                        {
                            // This is the reverse shift: A, 0x41, becomes low byte 0x21 with high
                            // byte 0xFF, that is U+FF21. The space 0x20 is outside the range and
                            // stays half-width.
                            b[0] = (byte)(b[0] - 32);
                            b[1] = 255;
                            c[i] = System.Text.Encoding.Unicode.GetChars(b)[0];
                        }
                    }
                }
                return new string(c);
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }
        }

        /// <summary>
        /// Picture a existing string for which several times?(给定的string在字符串中出现几次?)
        /// </summary>
        /// <param name="orginal">Converted string</param>
        /// <param name="symbol">Search symbol</param>
        /// <returns></returns>
        public static int GetStringInStringCount(string orginal, string symbol)
        {
            int count = 0;
            // Len is the number of start positions where symbol still fits. When symbol is longer
            // than orginal, Len is zero or less, the loop does not run, and the result is 0.
            for (int i = 0, Len = orginal.Length - symbol.Length + 1; i < Len; i++)
            {
                // Every start position is tested, so overlapping matches count: "aaa" with "aa"
                // gives 2.
                if (orginal.Substring(i, symbol.Length) == symbol) count++;
            }
            return count;
        }

        /// <summary>
        /// Gets the string of forefront in the specified search symbol(获取指定搜索符号前面的字符串)
        /// </summary>
        /// <param name="orginal">Converted string</param>
        /// <param name="symbol">Search symbol</param>
        /// <returns></returns>
        public static string GetFirstFrontString(string orginal, string symbol)
        {
            int index = orginal.IndexOf(symbol);
            if (index == -1)
            {
                return orginal;
            }
            else
            {
                return orginal.Substring(0, index);
            }
        }

        /// <summary>
        /// Gets the string of behind in the specified search symbol(获取指定搜索符号后面的字符串)
        /// </summary>
        /// <param name="orginal">Converted string</param>
        /// <param name="symbol">Search symbol</param>
        /// <returns></returns>
        public static string GetLastBehindString(string orginal, string symbol)
        {
            // index is the position just past the first match: "abc=def" with "=" gives 3 + 1 = 4,
            // and Substring(4) is "def".
            int index = (orginal.IndexOf(symbol) + symbol.Length);
            // index equals symbol.Length - 1 exactly when IndexOf returned -1, so a missing symbol
            // yields the empty string.
            if (index == symbol.Length - 1)
            {
                return string.Empty;
            }
            else
            {
                return orginal.Substring(index);
            }
        }

        /// <summary>
        /// Converts the Chinese speech of the first word Method(汉字转化为汉语拼音首字母)
        /// </summary>
        /// <param name="input">Convert to a single word</param>
        /// <returns>Words of the first letter</returns>
        public static string GetFirstCharByChar(string input)
        {
            try
            {
                byte[] bytes = System.Text.Encoding.Default.GetBytes(input);

                // The first two bytes are read as one big-endian number. A character that encodes
                // to a single byte makes bytes[1] throw, which is logged and gives null.
                int i = bytes[0] * 256 + bytes[1];

                // The thresholds rise, so the first bound that i stays under picks the letter.
                // Bytes 0xB0 0xA1 give i = 0xB0A1, which fails the first test and passes the
                // second, returning A. Values at or above 0xD7FA fall through to *.
                if (i < 0xB0A1) return "*";
                if (i < 0xB0C5) return "A";
                if (i < 0xB2C1) return "B";
                if (i < 0xB4EE) return "C";
                if (i < 0xB6EA) return "D";
                if (i < 0xB7A2) return "E";
                if (i < 0xB8C1) return "F";
                if (i < 0xB9FE) return "G";
                if (i < 0xBBF7) return "H";
                if (i < 0xBFA6) return "J";
                if (i < 0xC0AC) return "K";
                if (i < 0xC2E8) return "L";
                if (i < 0xC4C3) return "M";
                if (i < 0xC5B6) return "N";
                if (i < 0xC5BE) return "O";
                if (i < 0xC6DA) return "P";
                if (i < 0xC8BB) return "Q";
                if (i < 0xC8F6) return "R";
                if (i < 0xCBFA) return "S";
                if (i < 0xCDDA) return "T";
                if (i < 0xCEF4) return "W";
                if (i < 0xD1B9) return "X";
                if (i < 0xD4D1) return "Y";
                if (i < 0xD7FA) return "Z";

                return "*";
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }
        }

        /// <summary>
        /// Converts the Chinese speech of the first letter(汉字转化为汉语拼音首字母)
        /// </summary>
        public static string GetShortPinyin(string input)
        {
            string returnstr = string.Empty;

            foreach (char c in input)
            {
                // Characters up to '~' (U+007E) are copied as they are. All others go one at a
                // time through GetFirstCharByChar, and a null result from it adds nothing to the
                // string.
                if (c <= '~')
                {
                    returnstr += c.ToString();
                    continue;
                }

                returnstr += GetFirstCharByChar(c.ToString());
            }

            return returnstr;
        }

        /// <summary>
        /// Returns all the chinese '"+num+"' digital of speech string((返回中文'" + num + "'数字的拼音字符串)
        /// </summary>
        /// <param name="num">Numerical value</param>
        /// <returns></returns>
        private static string GetLongPinyin(int num)
        {
            try
            {
                if (num >= -20319 && num <= -10247)
                {
                    // Steps num down until a key in PinyinHash is found, so a code between two
                    // keys takes the value of the nearest key below it.
                    while (!StringResource.PinyinHash.ContainsKey(num))
                    {
                        num--;
                    }
                    return StringResource.PinyinHash[num].ToString();
                }
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }

            // Codes outside the range give an empty string, so those characters vanish from the
            // pinyin.
            return string.Empty;
        }

        /// <summary>
        /// Converts the Chinese speech of the spell(根据输入的汉字转化为拼音)这是接口方法
        /// </summary>
        /// <param name="inputChinese">Converts a string</param>
        /// <param name="isKeepSpecial">Whether to retain the special character</param>
        /// <returns></returns>
        public static string GetLongPinyin(string inputChinese, bool isKeepSpecial = false)
        {
            try
            {
                byte[] bytes = System.Text.Encoding.Default.GetBytes(inputChinese);
                StringBuilder pinyin = new StringBuilder();

                int code;

                for (int i = 0; i < bytes.Length; i++)
                {
                    code = bytes[i];

                    //判断是不是特殊的字符
                    if (code > 160 && code < 170)
                    {
                        if (isKeepSpecial)
                        {
                            pinyin.Append(System.Text.Encoding.Default.GetChars(bytes, i, 2));
                        }
                        i++;
                    }
                    //判断是不是汉字
                    else if (code > 170)
                    {
                        // Joins the lead and following byte and subtracts 65536 to get the
                        // negative code looked up in PinyinHash: 0xB0 0xA1 gives 176 * 256 + 161 -
                        // 65536 = -20319, the low end of the range checked in GetLongPinyin(int).
                        // A lead byte at the end of the input has no partner and throws here.
                        code = bytes[i] * 256 + bytes[++i] - 65536;
                        pinyin.Append(GetLongPinyin(code));
                    }
                    //不是汉字和特殊字符的情况
                    else
                    {
                        // Bytes up to 160, and a byte of exactly 170, are appended as the char
                        // with that code.
                        pinyin.Append((char)code);
                    }
                }

                // PinyinHash is shared through StringResource and is emptied only after all
                // lookups for this input are done.
                StringResource.PinyinHash.Clear();

                return pinyin.ToString();
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }
        }

        /// <summary>
        /// Converts a string to be capitalized(数字转化为金额的大写)
        /// </summary>
        /// <param name="money">Number formatted</param>
        /// <returns></returns>
        public static string ConvertMoney(decimal money)
        {
            if (money == 0)
            {
                return "零元整";
            }

            string chineseNumber = StringResource.ChineseNumber;
            string chineseUnit = StringResource.ChineseUnit;

            // Truncates to whole cents: 12.345 becomes the digit string 1234.
            string cents = ((Int64)(Math.Abs(money) * 100)).ToString();  //金额绝对值乘100后转为字符串，即分为单位。

            System.Text.StringBuilder capitals = new System.Text.StringBuilder();

            for (int i = 0; i < cents.Length; i++)   //将数字替换为对应汉字，并逐个存入对应的货币单位。
            {
                string strNumber = string.Empty;
                string strUnit = string.Empty;

                for (int digit = 0; digit < chineseNumber.Length; digit++)    //查找对应的大写数字
                {
                    if (Convert.ToInt32(cents.Substring(i, 1)) == digit)
                    {
                        strNumber = chineseNumber.Substring(digit, 1);   //对应大写汉字。
                        // Units are taken right-aligned from ChineseUnit, so the last digit of
                        // cents always gets its last unit character. A cents string longer than
                        // ChineseUnit makes the start index negative and throws.
                        strUnit = chineseUnit.Substring(chineseUnit.Length - cents.Length).Substring(i, 1);   //对应大写货币单位。
                        break;
                    }
                }

                capitals.Append(strNumber);
                capitals.Append(strUnit);
            }

            string result = capitals.Append("整").ToString();    //生成结果，添加'整'。

            // Each pass rewrites capitals in place and refreshes result, so a pattern made by one
            // replacement is removed in a later pass; for example, the 零零 left behind after 零分
            // turns into 零. The loop ends when no listed pattern remains.
            while (result.Contains("零分")
                || result.Contains("零角")
                || result.Contains("零佰")
                || result.Contains("零仟")
                || result.Contains("零万")
                || result.Contains("零亿")
                || result.Contains("零零")
                || result.Contains("零圆")
                || result.Contains("亿万")
                || result.Contains("零整")
                || result.Contains("分整")
            )    //精简大写金额字符串。
            {
                capitals.Replace("零分", "零");
                capitals.Replace("零角", "零");
                capitals.Replace("零拾", "零");
                capitals.Replace("零佰", "零");
                capitals.Replace("零仟", "零");
                capitals.Replace("零万", "万");
                capitals.Replace("零亿", "亿");
                capitals.Replace("亿万", "亿");
                capitals.Replace("零零", "零");
                capitals.Replace("零圆", "圆零");
                capitals.Replace("零整", "整");
                capitals.Replace("分整", "分");
                result = capitals.ToString();
            }
            
            System.GC.Collect();
            return (money < 0 ? "负" : "") + capitals.ToString();
        }
    }
}
