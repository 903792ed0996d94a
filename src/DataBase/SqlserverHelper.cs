using System;
using System.Data.Common;
using System.Data.SqlClient;

namespace ElleRa.Database
{
    /// <summary>
    /// Sqlserver数据库辅助类
    /// </summary>
    public class SqlserverHelper : absDbHelper
    {
        /// <summary>
        /// 创建数据适配器
        /// <param name="sqlString">sql字符串</param>
        /// <returns>数据适配器</returns>
        /// </summary>
        public override DbDataAdapter CreateDataAdapter(string sqlString)
        {
            return new SqlDataAdapter(sqlString, Connection as SqlConnection);
        }
        /// <summary>
        /// 构造器
        /// <param name="connectionString">数据库连接串</param>
        /// </summary>
        public SqlserverHelper(string connectionString)
            : base(connectionString)
        {
            connection = new SqlConnection(connectionString);
        }

        /// <summary>
        /// 创建数据适配器
        /// <param name="sqlString">sql字符串</param>
        /// <param name="cmdParms">参数列表</param>
        /// <returns>数据适配器</returns>
        /// </summary>
        public override DbDataAdapter CreateDataAdapter(string sqlString,params DbParameter[] cmdParms)
        {
            return new SqlDataAdapter(CreateComand(sqlString, cmdParms) as SqlCommand);
        }

        /// <summary>
        /// 创建参数
        /// <returns>DbParameter</returns>
        /// </summary>
        public override DbParameter CreateParameter()
        {
            return new SqlParameter();
        }

        /// <summary>
        /// 创建Command
        /// <returns>DbCommand</returns>
        /// </summary>
        public override DbCommand CreateComand()
        {
            return new SqlCommand();
        }

        /// <summary>
        /// 创建数据适配器
        /// <returns>数据适配器</returns>
        /// </summary>
        public override DbDataAdapter CreateDataAdapter()
        {
            return new SqlDataAdapter();
        }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public override DatabaseType Type
        {
            get
            {
                return DatabaseType.SqlServer;
            }
        }
    }
}
