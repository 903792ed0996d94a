/*
 * Supplies the OLE DB objects that the absDbHelper base class asks for: the connection from the
 * connection string, plus commands, parameters and data adapters from System.Data.OleDb. Type
 * reports DatabaseType.OleDb.
 */
using System.Data.Common;
using System.Data.OleDb;

namespace ElleRa.Database
{
    /// <summary>
    ///OleDb数据库连接组件
    ///实现OleDb操作
    ///2013-6-26 
    /// </summary>
    public class OleDBHelper : absDbHelper
    {

        public override DbDataAdapter CreateDataAdapter(string sqlString)
        {
            // The adapter runs sqlString on this helper's Connection; the as-cast gives null if
            // Connection is not an OleDbConnection.
            return new OleDbDataAdapter(sqlString, this.Connection as OleDbConnection);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectionString">数据链接参数</param>
        public OleDBHelper(string connectionString) : base(connectionString)
        {
            // The base constructor has already run with the same string; the provider connection
            // is created here.
            this.connection = new OleDbConnection(connectionString);
        }

        /// <summary>
        /// 获取数据适配器
        /// </summary>
        /// <param name="sqlString">执行的SQL语句</param>
        /// <param name="cmdParms">SQL附属参数数组</param>
        /// <returns>数据适配器</returns>
        public override DbDataAdapter CreateDataAdapter(string sqlString, params DbParameter[] cmdParms)
        {
            // The command built by the base CreateComand(sqlString, cmdParms) is cast to
            // OleDbCommand and used as the adapter's select command.
            return new OleDbDataAdapter(this.CreateComand(sqlString, cmdParms) as OleDbCommand);
        }
        /// <summary>
        /// 获取参数对象
        /// </summary>
        /// <returns>参数对象</returns>
        public override DbParameter CreateParameter()
        {
            return new OleDbParameter();
        }
        /// <summary>
        /// 获取SQL命令对象
        /// </summary>
        /// <returns>SQL命令对象</returns>
        public override DbCommand CreateComand()
        {
            // A bare command with no text or connection attached.
            return new OleDbCommand();
        }
        /// <summary>
        /// 数据适配
        /// </summary>
        /// <returns>数据适配器</returns>
        public override DbDataAdapter CreateDataAdapter()
        {
            // An adapter with no command or connection; these must be set before use.
            return new OleDbDataAdapter();
        }
        #region 属性
        /// <summary>
        /// 得到数据读取器类型
        /// 2013-6-26
        /// </summary>
        public override DatabaseType Type
        {
            get { return DatabaseType.OleDb; }
        }
        #endregion
    }
}
