/*
 * Gives static access to the Jet database file local.db in the application's startup folder,
 * through one shared OleDbConnection. Every method opens that connection on demand. ExecuteNonQury
 * and GetDataSet close it afterwards, while GetReader leaves it open until the returned reader is
 * closed.
 */
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace ElleRa.DataBase
{
    public class DataAccess
    {
        /// <summary>
        /// Created on the first Open and reused by every later call; Close only changes its state
        /// and never clears it.
        /// </summary>
        private static OleDbConnection con;
        public DataAccess()
        {

        }
        public static void Open()
        {
            //打开数据库

            string sconStr = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + @"\local.db";
            if (con == null)
            {
                con = new OleDbConnection(sconStr);
            }
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
        }


        public static OleDbCommand CreateCommand(string sqlStr)
        {
            Open();
            //创建命令
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sqlStr;
            cmd.Connection = con;
            return cmd;
        }

        public static OleDbCommand CreateCommand(string sqlStr,OleDbParameter[] parame)
        {
            Open();
            //创建命令
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandType = CommandType.Text;

            cmd.CommandText = sqlStr;
            cmd.Connection = con;
            // A null parameter array is allowed and gives a command with no parameters.
            if (parame != null)
            {
                foreach (OleDbParameter p in parame)
                {
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        public static OleDbDataReader GetReader(string sqlStr)
        {
            OleDbCommand cmd = CreateCommand(sqlStr);
            // CloseConnection ties the shared connection to this reader, so it stays open until
            // the caller closes the reader.
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public static bool ExecuteNonQury(string sqlStr)
        {
            OleDbCommand cmd = CreateCommand(sqlStr);
            int i;
            try
            {
                i = cmd.ExecuteNonQuery();
            }
            catch
            {
                //出错时同样释放命令、关闭连接
                cmd.Dispose();
                Close();
                throw;
            }
            // Both -1 and 0 count as failure, so a statement that affects no rows returns false;
            // for example, an update matching 3 rows returns 3 and so true.
            if (i == -1 | i == 0)
            {
                cmd.Dispose();
                Close();
                return false;
            }
            else
            {
                cmd.Dispose();
                Close();
                return true;
            }
        }

        public static DataTable GetDataSet(string sqlStr)
        {
            // The whole result is loaded into a fresh DataTable, so the connection can be closed
            // before the table is returned.
            DataTable dt = new DataTable();
            OleDbCommand cmd = CreateCommand(sqlStr);
            OleDbDataAdapter oda = new OleDbDataAdapter(cmd);
            try
            {
                oda.Fill(dt);
            }
            catch
            {
                //出错时同样释放命令、适配器，关闭连接
                cmd.Dispose();
                Close();
                oda.Dispose();
                throw;
            }
            cmd.Dispose();
            Close();
            oda.Dispose();
            return dt;
        }
        /// <summary>
        /// Keeps the connection object so the next Open can reopen it.
        /// </summary>
        private static void Close()
        {
            if (con != null)
            {
                con.Close();
            }
        }
    }
}
