/*
 * Opens MapInfo server tables through SDE using the connection string held here. If the open
 * fails, the first overload returns the table already open under that alias, while the second
 * closes it and opens it again. The second overload also narrows three design tables by user and
 * network type, building the query text from those values.
 */
using System;
using System.Windows.Forms;
using MapInfo.Data;
using MapInfo.Mapping;
using MapInfo.Mapping.Thematics;

namespace ElleRa.Common
{
    public static class MapHelper
    {
        #region Global Variable

        #region sConString
        /// <summary>
        /// Connection string given to every TableInfoServer that both openTable overloads build.
        /// </summary>
        public static string sConString = "SRVR=gis_server;UID=gis_user;PWD=<password>";
        #endregion

        #endregion

        #region openTable
        /// <summary>
        /// 打开table
        /// </summary>
        /// <param name="sTableName"></param>
        /// <param name="mc"></param>
        /// <returns></returns>
        public static MapInfo.Data.Table openTable(string sTableName, MIConnection mc)
        {
            // Only this overload opens a closed connection; the second uses mc as it is handed in.
            if (mc.State == System.Data.ConnectionState.Closed)
            {
                mc.Open();
            }
            MapInfo.Data.Table tbl;
            TableInfoServer tableInfoEdittable = new TableInfoServer(sTableName);
            tableInfoEdittable.Alias = sTableName;
            tableInfoEdittable.ConnectString = ElleRa.Common.MapHelper.sConString;
            // The table name goes straight into the query and also serves as the alias, which the
            // catalog fallback below looks up.
            tableInfoEdittable.Query = "Select * From " + sTableName;
            tableInfoEdittable.Toolkit = ServerToolkit.Sde;
            tableInfoEdittable.CacheSettings.CacheType = CacheOption.DynamicReadAhead;
            try
            {
                tbl = mc.Catalog.OpenTable(tableInfoEdittable);
            }
            catch (Exception)
            {
                // When OpenTable throws, the table already in the catalog under this alias is
                // returned instead, keeping whatever query it was first opened with.
                tbl = mc.Catalog.GetTable(tableInfoEdittable.Alias);
            }
            return tbl;
        }
        /// <summary>
        /// 打开table
        /// </summary>
        /// <param name="sTableName"></param>
        /// <param name="iNetType"></param>
        /// <param name="mc"></param>
        /// <returns></returns>
        public static MapInfo.Data.Table openTable(string sTableName, int iNetType, string sUserId, MIConnection mc)
        {
            // Any network type other than 0, 1 or 2 is treated as 2, which means no nettype
            // condition; for example -1 or 5 both become 2.
            if (iNetType != 0 && iNetType != 1 && iNetType != 2)
            {
                iNetType = 2;
            }
            sUserId = (sUserId ?? "").Replace("'", "''");
            MapInfo.Data.Table tbl;
            TableInfoServer tableInfoEdittable = new TableInfoServer(sTableName);
            tableInfoEdittable.Alias = sTableName;
            tableInfoEdittable.ConnectString = ElleRa.Common.MapHelper.sConString;
            tableInfoEdittable.Query = "Select * From " + sTableName; 
            //判断权限
            if (sTableName == "gis_jxh" || sTableName == "gis_node" || sTableName == "gis_lan_segment")
            {
                // A row is visible when DesignState is 2 or the user is its designer or checker;
                // for example, user U7 with type 1 on gis_jxh gives "... DesignerId='U7' or
                // DesignCheckerID='U7') and nettype=1".
                tableInfoEdittable.Query = string.Format("select * from {2} where (DesignState=2 or DesignerId='{0}' or DesignCheckerID='{0}') and nettype={1}",
                         sUserId, iNetType, sTableName);
                // Type 2 drops the nettype condition and keeps only the user condition.
                if (iNetType == 2)
                {
                    tableInfoEdittable.Query = string.Format("select * from {1} where (DesignState=2 or DesignerId='{0}' or DesignCheckerID='{0}')",
                                              sUserId, sTableName);
                }
                // For gis_node this replaces the query built above so that rows with a null
                // nettype also pass; type 2 again drops the nettype condition.
                if (sTableName == "gis_node")
                {
                    //考虑nettype为空的情况
                    tableInfoEdittable.Query = string.Format("select * from {2} where (DesignState=2 or DesignerId='{0}' or DesignCheckerID='{0}') and (nettype={1} or nettype is null)", sUserId, iNetType, sTableName);
                    if (iNetType == 2)
                    {
                        tableInfoEdittable.Query = string.Format("select * from {1} where (DesignState=2 or DesignerId='{0}' or DesignCheckerID='{0}')", sUserId, sTableName);
                    }
                }
            }
            tableInfoEdittable.Toolkit = ServerToolkit.Sde;
            tableInfoEdittable.CacheSettings.CacheType = CacheOption.DynamicReadAhead;
            try
            {
                tbl = mc.Catalog.OpenTable(tableInfoEdittable);
            }
            catch (Exception)
            {
                //同名表已打开（可能带着其他用户的权限条件）：关闭后按本次的查询重新打开
                mc.Catalog.CloseTable(tableInfoEdittable.Alias);
                // A failure on this second attempt is not caught and reaches the caller.
                tbl = mc.Catalog.OpenTable(tableInfoEdittable);
            }
            return tbl;
        }
        #endregion
    }
}
