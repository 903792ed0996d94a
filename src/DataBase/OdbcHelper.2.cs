using System;
using System.Data.Common;
using System.Data.Odbc;

namespace ElleRa.Database
{
    /// <summary>
    /// Odbc数据库辅助类
    /// </summary>
    public class OdbcHelper : absDbHelper
    {
        /// <summary>
        /// 数据库类型
        /// </summary>
        public override DatabaseType Type
        {
            get
            {
                return DatabaseType.Odbc;
            }
        }

        /// <summary>
        /// 创建数据适配器
        /// <param name="sqlString">sql字符串</param>
        /// <returns>数据适配器</returns>
        /// </summary>
        public override DbDataAdapter CreateDataAdapter(string sqlString)
        {
            return new OdbcDataAdapter(sqlString, Connection as OdbcConnection);
        }

        /// <summary>
        /// 构造器
        /// <param name="connectionString">数据库连接串</param>
        /// </summary>
        public OdbcHelper(string connectionString)
            : base(connectionString)
        {
            connection = new OdbcConnection(connectionString);
        }

        /// <summary>
        /// 创建数据适配器
        /// <param name="sqlString">sql字符串</param>
        /// <param name="cmdParms">参数列表</param>
        /// <returns>数据适配器</returns>
        /// </summary>
        public override DbDataAdapter CreateDataAdapter(string sqlString, params DbParameter[] cmdParms)
        {
            OdbcDataAdapter da = new OdbcDataAdapter(CreateComand(sqlString, cmdParms) as OdbcCommand);
            return da;
        }

        /// <summary>
        /// 创建参数
        /// <returns>DbParameter</returns>
        /// </summary>
        public override DbParameter CreateParameter()
        {
            return new OdbcParameter();
        }

        /// <summary>
        /// 创建Command
        /// <returns>DbCommand</returns>
        /// </summary>
        public override DbCommand CreateComand()
        {
            return new OdbcCommand();
        }

        /// <summary>
        /// 创建数据适配器
        /// <returns>数据适配器</returns>
        /// </summary>
        public override DbDataAdapter CreateDataAdapter()
        {
            return new OdbcDataAdapter();
        }
    }
}
