/*
 * Copies the rows of a DataTable into an existing database table by generating one INSERT
 * statement per row and handing the whole array to absDbHelper.ExecuteSql in one call. The target
 * is the explicit name if one is given, else the DataTable's TableName. Nothing is written if the
 * input, the helper or the target table is missing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ElleRa.Database
{
    /// <summary>
    /// 数据库操作良好格式
    /// 2013-7-24
    /// </summary>
    public sealed class DataHelper
    {
        #region IO

        /// <summary>
        /// 导入数据
        /// 2013-7-24
        /// </summary>
        /// <param name="input">数据表</param>
        /// <param name="helper">数据库</param>
        /// <param name="name">表名</param>
        public static void WriteDataTable(DataTable input,absDbHelper helper,string name=null)
        {
            #region 不可达性记录
            if (input==null)
            {
                return;
            }
            if (helper==null)
            {
                return;
            }
            string tableName = name == null ? input.TableName : name;
            // A missing table makes the method return silently; it never creates the table.
            if (!helper.ExistsTable(tableName))
            {
                return;
            }
            #endregion

            int columnCount = input.Columns.Count;
            string[] sqls = new string[input.Rows.Count];
            StringBuilder csb = new StringBuilder();
            csb.Append("Insert into "); csb.Append(tableName); csb.Append(" (");
            for (int j = 0; j < columnCount; j++)
            {
                csb.Append(input.Columns[j].ColumnName);
                csb.Append(",");
            }
            //remove end 1 char
            csb.Remove(csb.Length - 1, 1);
            csb.Append(") values (");
            StringBuilder rsb = new StringBuilder();
            // This length marks the end of the shared prefix, such as Insert into T (A,B) values
            // (, so each row's values can be appended and then cut off again.
            int headerLength = csb.Length;
            int index = 0;

            //每一行都循环一次
            foreach (DataRow r in input.Rows)
            {
                for (int j = 0; j < columnCount; j++)
                {
                    //空值写为null
                    if (r.IsNull(j))
                    {
                        rsb.Append("null,");
                        continue;
                    }
                    rsb.Append("'");
                    // Every non-null value is written as quoted text with embedded single quotes
                    // doubled, so O'Neil becomes 'O''Neil'; numbers and dates also go in through
                    // ToString.
                    rsb.Append(r[j].ToString().Replace("'", "''"));
                    rsb.Append("'");
                    rsb.Append(",");
                }
                //remove end 1 char
                rsb.Remove(rsb.Length - 1, 1);
                rsb.Append(")");
                csb.Append(rsb.ToString());
                rsb.Remove(0, rsb.Length);
                //组织一条SQL
                sqls[index++] = csb.ToString();
                csb.Remove(headerLength, csb.Length - headerLength);
            }
            // With zero rows the array passed here is empty.
            helper.ExecuteSql(sqls);
        }

        #endregion
    }
}
