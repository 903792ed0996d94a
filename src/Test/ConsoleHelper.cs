/*
 * Writes arrays, hash tables, data tables, data sets and lists to the console for checking results
 * by eye. Every overload first checks for null, prints a fixed message and returns, so a null
 * input never throws. The DataSet overload hands each table to the DataTable overload.
 */
using System;
using System.Collections;
using System.Data;

namespace ElleRa.Test
{
    public sealed class ConsoleHelper
    {
        public static void Dispaly(String[] input)
        {
            if (input == null)
            {
                Console.WriteLine("输入对象没有引用！");
                return;
            }
            foreach (String obj in input)
            {
                Console.WriteLine(obj);
            }
        }

        public static void Dispaly(Hashtable input)
        {
            if (input == null)
            {
                Console.WriteLine("输入对象没有引用！");
                return;
            }
            // Entries print in the Hashtable's own enumeration order, which is not the order they
            // were added.
            foreach (DictionaryEntry obj in input)
            {
                Console.WriteLine("Key: " + obj.Key + "\tValue:" + obj.Value);
            }
        }

        /// <summary>
        /// itemMaxLength becomes the alignment in a format such as "{0,10}": each cell is
        /// right-aligned in that width, a negative value left-aligns, and longer values are printed
        /// in full. With 10, "abc" prints as seven spaces then abc. Column names are not printed.
        /// </summary>
        public static void Dispaly(DataTable input, int itemMaxLength = 10)
        {
            if (input == null)
            {
                Console.WriteLine("输入对象没有引用！");
                return;
            }
            int columnCount = input.Columns.Count;
            String format = "{0," + itemMaxLength + "}";
            foreach (DataRow row in input.Rows)
            {
                for (int i = 0; i < columnCount; i++)
                {
                    Console.Write(format, row[i]);
                }
                Console.WriteLine();
            }
        }

        public static void Dispaly(DataSet input, int itemMaxLength = 10)
        {
            if (input == null)
            {
                Console.WriteLine("输入对象没有引用！");
                return;
            }
            foreach (DataTable obj in input.Tables)
            {
                // Tables print one after another with no blank line or title between them.
                Dispaly(obj, itemMaxLength);
            }
        }

        public static void Dispaly(IList input)
        {
            if (input == null)
            {
                Console.WriteLine("输入对象没有引用！");
                return;
            }
            int length = input.Count;
            for (int i = 0; i < length; i++)
            {
                Console.WriteLine(input[i]);
            }
        }
    }
}
