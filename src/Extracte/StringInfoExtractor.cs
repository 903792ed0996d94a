/*
 * Validates a Chinese resident ID number and turns it into a readable summary of region, birth
 * date and sex. The input must pass StringValidator.IsIdCard, then an 18-character checksum, then
 * a region lookup on its first two digits, then a date parse. Each failure returns its own message
 * string instead of throwing.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using ElleRa.Base;
using ElleRa.Validate;

namespace ElleRa.Extracte
{
    /// <summary>
    ///StringInfoExtractor 的摘要说明
    /// 2013-5-30 草拟
    /// 2013-6-2  已经完善
    /// 2013-6-23 身份证信息获取
    /// </summary>
    public sealed class StringInfoExtractor
    {
        #region 身份证信息提取
        /// <summary>
        /// 效验身份证并获得相关信息
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string GetIDCardInfo(string input)
        {
            if (!StringValidator.IsIdCard(input))
            {
                return "身份信息提取失败，请检查您输入的身份证号码!";
            }
            // Lowercasing and mapping x to a lets a final X parse as hexadecimal 10 in the
            // checksum loop.
            input = input.ToLower().Replace("x", "a");
            double sumC = 0.0;
            for (int i = 17; i >= 0; i--)
            {
                // The character at position k = 17 - i is weighted by 2^(17-k) mod 11, so the
                // first gets 131072 mod 11 = 7 and the last gets 1; a valid number's weighted sum
                // leaves remainder 1 modulo 11.
                sumC += (Math.Pow(2, i) % 11) * int.Parse(
                    input[17 - i].ToString(),
                    System.Globalization.NumberStyles.HexNumber);
            }
            if (sumC % 11 != 1)
            {
                return "非法证号";
            }
            // The index is the two-digit area code; unlisted indices such as 10 or 20 stay null
            // and are rejected below.
            string[] code = new string[92];
            code[11] = "北京"; code[12] = "天津"; code[13] = "河北"; code[14] = "山西"; code[15] = "内蒙古";
            code[21] = "辽宁"; code[22] = "吉林"; code[23] = "黑龙江"; code[31] = "上海"; code[32] = "江苏";
            code[33] = "浙江"; code[34] = "安微"; code[35] = "福建"; code[36] = "江西"; code[37] = "山东";
            code[41] = "河南"; code[42] = "湖北"; code[43] = "湖南"; code[44] = "广东"; code[45] = "广西";
            code[46] = "海南"; code[50] = "重庆"; code[51] = "四川"; code[52] = "贵州"; code[53] = "云南";
            code[54] = "西藏"; code[61] = "陕西"; code[62] = "甘肃"; code[63] = "青海"; code[64] = "宁夏";
            code[65] = "新疆"; code[71] = "台湾"; code[81] = "香港"; code[82] = "澳门"; code[91] = "国外";
            int areaCode = Int32.Parse(input.Substring(0, 2));
            // Codes 92 to 99 fall outside the array and are handled like unlisted ones.
            string areaName = areaCode < code.Length ? code[areaCode] : null;
            if (areaName == null)
            {
                return "身份信息中的地区非法！";
            }
            StringBuilder result = new StringBuilder("地区：" + areaName);
            DateTime datetime;
            try
            {
                // Characters 6 to 13 hold the date as yyyyMMdd, so 19900115 becomes 1990-01-15; an
                // impossible date such as month 13 throws into the catch.
                datetime = DateTime.Parse(
                    input.Substring(6, 4) + "-"
                    + input.Substring(10, 2) + "-"
                    + input.Substring(12, 2));
                result.Append("\n出生日期：" + datetime.ToString("d"));
            }
            catch (Exception ex)
            {
                ErrorLog.Instance.Write(ex);
                return "身份信息中的出生日期非法！";
            }
            // The character at index 16 decides sex: odd is male, even is female.
            bool isMale = ((Int32.Parse(input.Substring(16, 1))) % 2 == 1);
            result.Append("\n性别：" + (isMale ? "男" : "女"));
            return result.ToString();
        }
        #endregion
    }
}
