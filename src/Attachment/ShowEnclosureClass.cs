/*
 * Shows an attachment by downloading it over FTP and opening it. The first row of the gis_ftp
 * table supplies the server, user and password, read by column position, so the order in the
 * select matters. The file is saved under the working directory's FTPData folder with a timestamp
 * prefix, then opened with its default program.
 */
using System;
using System.Linq;

namespace ElleRa.Attachment
{
    public static class ShowEnclosureClass
    {
        public static void Show(string fileDir,string fileName)
        {
            try
            {
                string path = System.Environment.CurrentDirectory;

                #region 连接FTP,下载后展示附件
                string sql = "select server_ip,user_name,user_password,server_path from gis_ftp";

                System.Data.DataTable dt = ElleRa.DataBase.OracleHelper.GetDataTable(sql);
                FTPClient client = new FTPClient(dt.Rows[0][0].ToString(),"/", dt.Rows[0][1].ToString(), dt.Rows[0][2].ToString(), 21);

                // The timestamp, e.g. 2024-05-01-03-07-09 followed by report.pdf, gives each
                // download a separate local name unless two fall in the same second.
                string time = DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss");
                client.Get(fileName, path + "\\FTPData", time + fileName);
                client.DisConnect();

                string filepath = path + "\\FTPData\\" + time + fileName;
                // Runs only after DisConnect, so the file is complete before it is opened.
                System.Diagnostics.Process.Start(filepath);
                #endregion
            }
            catch (Exception)
            {
            }
        }
    }
}
