/*
 * Holds two standalone string helpers: a character screen for query text and an MD5 hex digest.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace ElleRa.Common
{
    public static class ComFunction
    {
        /// <summary>
        /// 判断查询字符串是否合法
        /// </summary>
        /// <param name="sCheckStr"></param>
        /// <returns></returns>
        public static int chekString(string sCheckStr)
        {
            // Returns 1 if the text holds any of eleven characters (' * = ( ) & % $ # ! ;) and 0
            // otherwise; a null argument throws, since Contains is called on it.
            if (sCheckStr.Contains("'") || sCheckStr.Contains("*") || sCheckStr.Contains("=") || sCheckStr.Contains("(") ||
                              sCheckStr.Contains(")") || sCheckStr.Contains("&") || sCheckStr.Contains("%") || sCheckStr.Contains("$") ||
                              sCheckStr.Contains("#") || sCheckStr.Contains("!") || sCheckStr.Contains(";"))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// md5加密
        /// </summary>
        /// <param name="strPassword"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string strPassword)
        {
            try
            {
                // Bytes come from the system default code page, so non-ASCII input can hash
                // differently on machines with other settings.
                byte[] b = System.Text.Encoding.Default.GetBytes(strPassword);
                //new 一个md5对象，用来计算哈希值
                MD5 md5 = new MD5CryptoServiceProvider();
                //计算指定Byte型数组的哈希值
                byte[] output = md5.ComputeHash(b);
                // BitConverter gives upper-case pairs joined by dashes, and removing the dashes
                // leaves 32 hex characters; any exception, such as null input, yields an empty
                // string.
                return BitConverter.ToString(output).Replace("-", "");
            }
            catch
            {
                return String.Empty;
            }
        }
    }
}
