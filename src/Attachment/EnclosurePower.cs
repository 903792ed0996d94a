/*
 * Checks whether an active user (user_state = 1) with the given name has a role linked to the
 * given module. Any matching row means the permission is granted.
 */
using System;
using ElleRa.DataBase;
using System.Data;

namespace ElleRa.Attachment
{
    class EnclosurePower
    {
        #region userenclosurePower方法
        /// <summary>
        /// 对附件相关的权限
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public bool userenclosurePower(String username,String modelid)
        {
            string SqlStr = "";

            // Quotes in both values are doubled so each stays inside its string literal, and null
            // is treated as empty.
            SqlStr = "select b.module_id,a.user_id from tab_users a,user_role_relation b where a.user_state = 1 and a.user_name = '" + (username ?? "").Replace("'", "''") + "' and b.module_id = '"+(modelid ?? "").Replace("'", "''")+"'  and a.role_id=b.role_id";

            DataTable dt = OracleHelper.GetDataTable(SqlStr);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
