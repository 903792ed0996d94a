/*
 * Reads a user's permissions for a module from user_role_relation joined to tab_users by role_id.
 * The result comes either as the three operation flags or as a yes/no check for any matching
 * relation.
 */
using System;
using System.Data;
using ElleRa.DataBase;

namespace ElleRa.Common
{
    /// <summary>
    /// 权限
    /// </summary>
    public static class RoleHelper
    {
        /// <summary>
        /// 获取某个用户在某个模块的权限
        /// </summary>
        /// <param name="sUserID"></param>
        /// <param name="sModelid"></param>
        /// <returns></returns>
        public static DataTable getAuth(string sUserID, string sModelid)
        {
            // Every matching relation row is returned with its oper_add, oper_edit and oper_delete
            // values; ids have quotes doubled and null treated as empty.
            string sqlStr = string.Format("select oper_add,oper_edit,oper_delete from user_role_relation left join tab_users on user_role_relation.role_id=tab_users.role_id where tab_users.user_id='{0}' and user_role_relation.module_id='{1}'", (sUserID ?? "").Replace("'", "''"), (sModelid ?? "").Replace("'", "''"));
            DataTable dt = OracleHelper.GetDataTable(sqlStr);
            // With no match, one row of "0" flags is added, so callers can read row 0 and all
            // three columns without checking the count.
            if (dt.Rows.Count == 0)
            {
                DataRow dr = dt.NewRow();
                dr[0] = "0";
                dr[1] = "0";
                dr[2] = "0";
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// 是否具有某个权限
        /// </summary>
        /// <param name="sUserID"></param>
        /// <param name="sModelid"></param>
        /// <returns></returns>
        public static bool judgeAuth(string sUserID, string sModelid)
        {
            // count(*) returns one row, so Rows[0][0] is read without a check; true means at least
            // one relation row exists for this user and module.
            string sqlStr = string.Format("select count(*) from user_role_relation left join tab_users on user_role_relation.role_id=tab_users.role_id where tab_users.user_id='{0}' and user_role_relation.module_id='{1}'", (sUserID ?? "").Replace("'", "''"), (sModelid ?? "").Replace("'", "''"));
            DataTable dt = OracleHelper.GetDataTable(sqlStr);
            if (Convert.ToInt32(dt.Rows[0][0]) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
