/*
 * Writes one row per call into tab_log_operate through OracleHelper.ExecSql, letting the database
 * stamp the time with sysdate. Every string argument first passes through Quote so it stays inside
 * its single-quoted SQL literal. Exceptions from the insert propagate to the caller.
 */
using System;
using ElleRa.DataBase;

namespace ElleRa.Common
{
	/// <summary>
	/// LogMClass 的摘要说明。
	/// </summary>
    public class LogMClass
    {
        public void LogWrite(string user_id,string content,string remark)
        {
			try
			{               
                OracleHelper.ExecSql(string.Format("insert into tab_log_operate (operate_user_id,operate_content,operate_time,operate_remark) values ('{0}','{1}',sysdate,'{2}')", Quote(user_id), Quote(content), Quote(remark)));
			}
			catch(Exception ex)
			{
                 throw(ex);
			}
		}
		
        public void LogWrite(string user_id, string content, string remark, string operate_ip, string operate_object, string operate_value)
        {

            try
            {
                // The value gets a leading underscore and its single quotes become double quotes
                // before Quote runs, so "a'b" is stored as _a"b. A null value becomes just "_".
                operate_value = "_" + operate_value;
                operate_value = operate_value.Replace("'", "\""); 

                OracleHelper.ExecSql(string.Format("insert into tab_log_operate (operate_user_id,operate_content,operate_time,operate_remark,operate_ip,operate_object,operate_value) values ('{0}','{1}',sysdate,'{2}','{3}','{4}','{5}')", Quote(user_id), Quote(content), Quote(remark), Quote(operate_ip), Quote(operate_object), Quote(operate_value)));


            }
            catch (Exception ex)
            {
                throw (ex);
            }

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string Quote(string value)
        {
            // Doubling turns O'Neil into O''Neil. Null stays null, and string.Format renders a
            // null argument as empty text, so that column receives ''.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
