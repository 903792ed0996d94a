using System.Web;
using System.Text.RegularExpressions;

namespace ElleRa.Validate
{
    /// <summary>
    ///StringValidator 的摘要说明
    /// 2013-5-29 草拟
    /// </summary>
    public sealed class StringValidator
    {
        ///<summary>
        /// 检查指定字符串是否与指定的正则表达式匹配
        ///</summary>
        ///<param name="regularExpressions">正则表达式</param>
        ///<param name="input">待验证字符串</param>
        ///<returns>
        ///<c>true</c> 表示匹配
        ///</returns>
        public static bool Validate(string regularExpressions, string input)
        {
            // A new Regex is built on every call. A null input makes IsMatch throw
            // ArgumentNullException.
            Regex regex = new Regex(regularExpressions);
            return regex.IsMatch(input);
        }

        #region 提取某个字符串中的特定类型对象
        /// <summary>
        /// 检查指定字符串是否为身份证字符串
        /// </summary>
        /// <param name="input">待验证字符串</param>
        /// <returns><c>true </c>表示为匹配身份证</returns>
        public static bool IsIdCard(string input)
        {
            // The length alone picks the format, and any other length is false. A null input
            // throws here.
            if (input.Length == 18)
            {
                return IsIdCard18(input);
            }
            else if (input.Length == 15)
            {
                return IsIdCard15(input);
            }
            return false;
        }
        /// <summary>
        /// 检查指定字符串是否为18位身份证字符串
        /// </summary>
        /// <param name="input">待验证字符串</param>
        /// <returns><c>true </c>表示为18位身份证</returns>
        public static bool IsIdCard18(string input)
        {
            // This checks shape only: 17 digits and then one word character (letter, digit or
            // underscore). The empty group "()?" consumes nothing, and .NET \d accepts any Unicode
            // decimal digit.
            Regex regex = new Regex("^(\\d{6})()?(\\d{4})(\\d{2})(\\d{2})(\\d{3})(\\w)$", RegexOptions.IgnoreCase);
            return regex.IsMatch(input);

        }
        /// <summary>
        /// 检查指定字符串是否为15位的身份证字符串
        /// </summary>
        /// <param name="input">待验证字符串</param>
        /// <returns><c>true </c>表示为15位身份证</returns>
        public static bool IsIdCard15(string input)
        {
            // 14 digits followed by one word character make up the 15 characters.
            return Validate(@"^(\d{6})()?(\d{2})(\d{2})(\d{2})(\d{2})(\w)$", input);
        }
        /// <summary>
        /// 检查指定字符串是否为Email
        /// </summary>
        /// <param name="input">待验证字符串</param>
        /// <returns><c>true </c>表示为Email表达式</returns>
        public static bool IsEmail(string input)
        {
            return Validate(@"^[a-zA-Z][a-zA-Z0-9._-]*@([a-zA-Z0-9-_]+\.)+(com|gov|net|com\.cn|edu\.cn)$", input);
        }
        /// <summary>
        /// 检查指定字符串是否包含中文
        /// </summary>
        /// <param name="input">待验证字符串</param>
        /// <returns><c>true </c>表示包含汉字</returns>
        public static bool IsContainChinese(string input)
        {
            // The range is U+4E00-U+9FA5. The pattern is unanchored, so one such character
            // anywhere is enough.
            return Validate(@"[一-龥]", input);
        }
        /// <summary>
        /// 检查指定字符串是否为电话号码字符串
        /// </summary>
        /// <param name="input">待验证字符串</param>
        /// <returns><c>true </c>表示为电话号码表达式</returns>
        public static bool IsPhoneCode(string input)
        {
            // A landline is 0 + area code (10, 2x or a three-digit code starting 3-9), then 7-8
            // digits starting 2-8. A mobile is 13/15/18 + 9 digits, e.g. "13812345678". Separators
            // such as "-" fail.
            return Validate(@"^(0([3-9]\d\d|10|2[1-9])[2-8]\d{6,7}|(13|15|18)\d{9})$", input);      
        }
        /// <summary>
        /// 检查指定字符串是否为QQ
        /// </summary>
        /// <param name="input">待验证字符串</param>
        /// <returns><c>true </c>表示为QQ</returns>
        public static bool IsQQNumber(string input)
        {
            //QQ号不能以0开始
            return Validate("^[1-9][0-9]{4,}$", input);
        }
        /// <summary>
        /// 检查指定字符串是否为邮编
        /// </summary>
        /// <param name="input">待验证字符串</param>
        /// <returns><c>true </c>表示为国内邮编</returns>
        public static bool IsPostcode(string input)
        {
            // Six digits, and the first may not be 0.
            return Validate(@"^[1-9]\d{5}$", input);
        }
        /// <summary>
        /// 检查指定字符串是否为IP地址
        /// </summary>
        /// <param name="input">待验证字符串</param>
        /// <returns><c>true </c>表示为IPV4合法地址</returns>
        public static bool IsIPAddress(string input)
        {
            return Validate("^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$", input);
        }
        #endregion
    }
}
