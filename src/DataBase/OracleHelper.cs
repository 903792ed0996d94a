/*
 * Adapts the abstract helper to Oracle through System.Data.OracleClient. The constructor creates
 * the OracleConnection that every inherited method shares. The overrides supply Oracle parameters,
 * commands and data adapters, and report DatabaseType.Oracle.
 */
using System;
using System.Data.OracleClient;
using ElleRa.Base;
using System.Data.Common;
namespace ElleRa.Database
{
    /// <summary>
    /// The collection of Util methods of Oracle DataBase
    /// </summary>
    public class OracleHelper:absDbHelper
    {
        public override DbDataAdapter CreateDataAdapter(string sqlString)
        {
            return new OracleDataAdapter(sqlString, this.Connection as OracleConnection);
        }
        public OracleHelper(string connectionString)
            : base(connectionString)
        {
            //必须为该变量赋值
            connection = new OracleConnection(connectionString);
        }

        public override DbDataAdapter CreateDataAdapter(string sqlString, params DbParameter[] cmdParms)
        {
            //创建带有参数的数据适配器
            return new OracleDataAdapter(CreateComand(sqlString,cmdParms)as OracleCommand);
        }

        public override DbParameter CreateParameter()
        {
            return new OracleParameter();
        }

        public override DbCommand CreateComand()
        {
            return new OracleCommand();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new OracleDataAdapter();
        }

        public override DatabaseType Type
        {
            get { return DatabaseType.Oracle; }
        }


    }
}
