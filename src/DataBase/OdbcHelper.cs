/*
 * Supplies the ODBC objects that the absDbHelper base class asks for: the connection built from
 * the connection string, plus commands, parameters and data adapters from System.Data.Odbc. Type
 * reports DatabaseType.Odbc.
 */
using System.Data.Common;
using System.Data.Odbc;

namespace ElleRa.Database
{
    /// <summary>
    ///Odbc数据库连接组件
    ///实现Odbc操作
    /// </summary>
    public class OdbcHelper : absDbHelper
    {

        /// <summary>
        /// The adapter runs sqlString on this helper's Connection; the as-cast yields null if
        /// Connection is not an OdbcConnection.
        /// </summary>
        public override DbDataAdapter CreateDataAdapter(string sqlString)
        {
            return new OdbcDataAdapter(sqlString, this.Connection as OdbcConnection);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectionString">数据链接参数</param>
        public OdbcHelper(string connectionString) : base(connectionString)
        {
            // The base constructor runs first with the same string; the provider connection is
            // assigned only here.
            this.connection = new OdbcConnection(connectionString);
        }

        /// <summary>
        /// 获取数据适配器
        /// </summary>
        /// <param name="sqlString">执行的SQL语句</param>
        /// <param name="cmdParms">SQL附属参数数组</param>
        /// <returns>数据适配器</returns>
        public override DbDataAdapter CreateDataAdapter(string sqlString, params DbParameter[] cmdParms)
        {
            // The command comes from the base CreateComand(sqlString, cmdParms) and is cast to
            // OdbcCommand to become the adapter's select command.
            return new OdbcDataAdapter(this.CreateComand(sqlString, cmdParms) as OdbcCommand);
        }
        /// <summary>
        /// 获取参数对象
        /// </summary>
        /// <returns>参数对象</returns>
        public override DbParameter CreateParameter()
        {
            // A bare parameter with no name, type or value set.
            return new OdbcParameter();
        }
        /// <summary>
        /// 获取SQL命令对象
        /// </summary>
        /// <returns>SQL命令对象</returns>
        public override DbCommand CreateComand()
        {
            return new OdbcCommand();
        }
        /// <summary>
        /// 数据适配
        /// </summary>
        /// <returns>数据适配器</returns>
        public override DbDataAdapter CreateDataAdapter()
        {
            // An adapter with no command or connection; the caller must set them before use.
            return new OdbcDataAdapter();
        }
        #region 属性
        /// <summary>
        /// 得到数据读取器类型
        /// </summary>
        public override DatabaseType Type
        {
            get { return DatabaseType.Odbc; }
        }
        #endregion
    }
}
