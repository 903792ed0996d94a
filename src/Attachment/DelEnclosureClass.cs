/*
 * Removes an attachment in two steps. First it deletes the attachment's gis_attachment row by id.
 * Only when exactly one row is reported removed does it delete the named file on the FTP server
 * whose details are stored in gis_ftp. Any exception at either level becomes a false result.
 */
using System;
using System.Data;
using ElleRa.DataBase;


namespace ElleRa.Attachment
{
    public class DelEnclosureClass
    {
        public static Boolean Del(String fName, String fDir, String id)
        {
            try
            {
                return DelOperate(fName, fDir, id);
            }
            catch
            {
                return false;
            }

        }

        private static Boolean DelOperate(String fName, String fDir, String id)
        {
            try
            {
               
                String SqlStr = "";
               
                SqlStr = string.Format("delete from gis_attachment where attachment_id = '{0}'",(id ?? "").Replace("'", "''"));
                // The row delete comes first; when ExecSql's result is not 1 (no match, or more
                // than one row), the FTP file is left alone and false is returned.
                if (System.Convert.ToInt32(OracleHelper.ExecSql(SqlStr)) == 1) //数据库中删除文件成功
                {
                    String GetSqlStr = "select server_ip,user_name,user_password,server_path from gis_ftp";
                    DataTable dt1 = OracleHelper.GetDataTable(GetSqlStr);
                    // Only the first gis_ftp row is read: columns 0, 1 and 2 give host, user name
                    // and password, and the client starts at "/" on port 21; an empty gis_ftp
                    // throws at Rows[0] and the catch returns false with the row already deleted.
                    FTPClient ftpClient = new FTPClient(dt1.Rows[0][0].ToString(), "/", dt1.Rows[0][1].ToString(), dt1.Rows[0][2].ToString(),21);
                    //删除FTP中的文件
                    try
                    {
                        ftpClient.Delete(fName);
                    }
                    finally
                    {
                        // The finally disconnects even when Delete throws; that exception then
                        // reaches the outer catch, so the result is false.
                        ftpClient.DisConnect();
                    }
                    return true;

                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
