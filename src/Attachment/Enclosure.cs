/*
 * Loads the gis_enclosure rows for one tab_name and relation_id pair: GetEnclosure builds the
 * query, doubling any single quote in the table name, and returns the DataTable that OracleHelper
 * fills.
 */
using System;

using System.Windows.Forms;
using ElleRa.DataBase;
using System.Data;

namespace ElleRa.Attachment
{
    public static class Enclosure
    {
        public static DataTable GetEnclosure(string tabName, int RelationId)
        {
            DataTable dt =
            OracleHelper.GetDataTable(
            string.Format(@"select tab_enclosure_id,tab_name,relation_id,file_title,file_name,file_type,update_date,file_author,remark from gis_enclosure where tab_name = '{0}' and relation_id = {1}", tabName == null ? null : tabName.Replace("'", "''"), RelationId));
            return dt;

        }
    }
}
