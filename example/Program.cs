/*
 * Prints the full pinyin and the initials of the first argument, then the second argument parsed
 * as a decimal and written as capital money characters. With fewer than two arguments it prints
 * usage and returns 1.
 */
using System;
using System.Text;
using ElleRa.Base;

namespace ElleRa.Example
{
    /// <summary>
    /// 示例：打印一段中文的全拼与首字母，以及一个金额的大写
    /// 用法：Example.exe 中国 123.45
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // 终端为 UTF-8；拼音仍按 Encoding.Default（GB2312）取码
            Console.OutputEncoding = new UTF8Encoding(false);
            if (args.Length < 2)
            {
                Console.WriteLine("用法: Example.exe <中文> <金额>");
                return 1;
            }
            Console.WriteLine(StringHelper.GetLongPinyin(args[0]));
            Console.WriteLine(StringHelper.GetShortPinyin(args[0]));
            Console.WriteLine(StringHelper.ConvertMoney(decimal.Parse(args[1])));
            return 0;
        }
    }
}
