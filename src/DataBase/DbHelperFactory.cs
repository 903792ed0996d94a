using System;
using System.Configuration;
using System.Data.OleDb;
using System.Web.Configuration;

using ElleRa.Base;

namespace ElleRa.Database
{
    /// <summary>
    /// 数据库辅助类类
    /// </summary>
    public sealed class DbHelperFactory
    {
        /// <summary>
        /// 数据库配置
        /// <param name="connectionString">指定的链接</param>
        /// <param name="providerName">提供者名称</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Config(string connectionString, string providerName)
        {
            if (helper != null)
            {
                return helper;
            }
            lock (syncRoot)
            {
                //重新判断避免重复配置
                if (helper != null)
                {
                    return helper;
                }
                if (providerName == OdbcproviderName)
                {
                    helper = new OdbcHelper(connectionString);
                }
                else if (providerName == OleDbproviderName)
                {
                    helper = new OleDBHelper(connectionString);
                }
                else if (providerName == OracleproviderName)
                {
                    helper = new OracleHelper(connectionString);
                }
                else if (providerName == SqlserverproviderName)
                {
                    helper = new SqlserverHelper(connectionString);
                }

                if (helper == null)
                {
                    throw new Exception("为类添加的命名空间有误，不能生成辅助类！");
                }
                else
                {
                    return helper;
                }
            }
        }

        /// <summary>
        /// 数据库配置
        /// <param name="connectionString">指定的链接</param>
        /// <param name="type">数据库类型</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Config(string connectionString, DatabaseType type)
        {
            switch (type)
            {
                case DatabaseType.Odbc:
                    helper = Config(connectionString, OdbcproviderName);
                    break;
                case DatabaseType.OleDb:
                    helper = Config(connectionString, OleDbproviderName);
                    break;
                case DatabaseType.Oracle:
                    helper = Config(connectionString, OracleproviderName);
                    break;
                case DatabaseType.SqlServer:
                    helper = Config(connectionString, SqlserverproviderName);
                    break;
                default:
                    break;
            }

            return helper;
        }

        /// <summary>
        /// 数据库配置
        /// <param name="isWebConfig">为true则从Web.Config中获取数据库连接,为false则从App.config中获取数据库连接</param>
        /// <param name="name">节点名称</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Config(bool isWebConfig, string name)
        {
            if (helper != null)
            {
                return helper;
            }
            lock (syncRoot)
            {
                //重新判断避免重复配置
                if (helper != null)
                {
                    return helper;
                }

                string connectionString = string.Empty;
                string providerName = string.Empty;

                if (isWebConfig)
                {
                    connectionString = System.Web.Configuration.WebConfigurationManager.
                       ConnectionStrings[name].ConnectionString;
                    providerName = System.Web.Configuration.WebConfigurationManager.
                        ConnectionStrings[name].ProviderName;
                }
                else
                {
                    connectionString = System.Configuration.ConfigurationManager.
                       ConnectionStrings[name].ConnectionString;
                    providerName = System.Configuration.ConfigurationManager.
                        ConnectionStrings[name].ProviderName;
                }

                if (providerName == OdbcproviderName)
                {
                    helper = new OdbcHelper(connectionString);
                }
                else if (providerName == OleDbproviderName)
                {
                    helper = new OleDBHelper(connectionString);
                }
                else if (providerName == OracleproviderName)
                {
                    helper = new OracleHelper(connectionString);
                }
                else if (providerName == SqlserverproviderName)
                {
                    helper = new SqlserverHelper(connectionString);
                }

                if (helper == null)
                {
                    throw new Exception("为类添加的命名空间有误，不能生成辅助类！");
                }
                else
                {
                    return helper;
                }
            }
        }

        /// <summary>
        /// 数据库配置
        /// <param name="isWebConfig">为true则从Web.Config中获取数据库连接,为false则从App.config中获取数据库连接</param>
        /// <param name="index">节点索引</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Config(bool isWebConfig, int index)
        {
            if (helper != null)
            {
                return helper;
            }
            lock (syncRoot)
            {
                //重新判断避免重复配置
                if (helper != null)
                {
                    return helper;
                }

                string connectionString = string.Empty;
                string providerName = string.Empty;

                if (isWebConfig)
                {
                    connectionString = System.Web.Configuration.WebConfigurationManager.
                       ConnectionStrings[index].ConnectionString;
                    providerName = System.Web.Configuration.WebConfigurationManager.
                        ConnectionStrings[index].ProviderName;
                }
                else
                {
                    connectionString = System.Configuration.ConfigurationManager.
                       ConnectionStrings[index].ConnectionString;
                    providerName = System.Configuration.ConfigurationManager.
                        ConnectionStrings[index].ProviderName;
                }

                if (providerName == OdbcproviderName)
                {
                    helper = new OdbcHelper(connectionString);
                }
                else if (providerName == OleDbproviderName)
                {
                    helper = new OleDBHelper(connectionString);
                }
                else if (providerName == OracleproviderName)
                {
                    helper = new OracleHelper(connectionString);
                }
                else if (providerName == SqlserverproviderName)
                {
                    helper = new SqlserverHelper(connectionString);
                }

                if (helper == null)
                {
                    throw new Exception("为类添加的命名空间有误，不能生成辅助类！");
                }
                else
                {
                    return helper;
                }
            }
        }

        /// <summary>
        /// 数据库配置
        ///<param name="name">链接字串配置的名称</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Config(string name)
        {
            if (helper != null)
            {
                return helper;
            }
            lock (syncRoot)
            {
                //重新判断避免重复配置
                if (helper != null)
                {
                    return helper;
                }

                string connectionString = WebConfigurationManager.
                   ConnectionStrings[name].ConnectionString;
                string providerName = WebConfigurationManager.
                    ConnectionStrings[name].ProviderName;

                if (providerName == OdbcproviderName)
                {
                    helper = new OdbcHelper(connectionString);
                }
                else if (providerName == OleDbproviderName)
                {
                    helper = new OleDBHelper(connectionString);
                }
                else if (providerName == OracleproviderName)
                {
                    helper = new OracleHelper(connectionString);
                }
                else if (providerName == SqlserverproviderName)
                {
                    helper = new SqlserverHelper(connectionString);
                }

                if (helper == null)
                {
                    throw new Exception("为类添加的命名空间有误，不能生成辅助类！");
                }
                else
                {
                    return helper;
                }
            }
        }

        /// <summary>
        /// 创建数据库辅助类
        /// <param name="connectionString">链接到数据库</param>
        /// <param name="providerName">提供者名称</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Create(string connectionString, string providerName)
        {
            absDbHelper tempHelper = null;

            if (providerName == OdbcproviderName)
            {
                tempHelper = new OdbcHelper(connectionString);
            }
            else if (providerName == OleDbproviderName)
            {
                tempHelper = new OleDBHelper(connectionString);
            }
            else if (providerName == OracleproviderName)
            {
                tempHelper = new OracleHelper(connectionString);
            }
            else if (providerName == SqlserverproviderName)
            {
                tempHelper = new SqlserverHelper(connectionString);
            }
            if (tempHelper == null)
            {
                throw new Exception("为类添加的命名空间有误，不能生成辅助类！");
            }
            else
            {
                return tempHelper;
            }
        }

        /// <summary>
        /// 创建数据库辅助类
        /// <param name="connectionString">链接到数据库</param>
        /// <param name="type">数据库类型</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Create(string connectionString, DatabaseType type)
        {
            switch (type)
            {
                case DatabaseType.Odbc:
                    return Create(connectionString, OdbcproviderName);
                case DatabaseType.OleDb:
                    return Create(connectionString, OleDbproviderName);                   
                case DatabaseType.Oracle:
                    return Create(connectionString, OracleproviderName);
                case DatabaseType.SqlServer:
                    return Create(connectionString, SqlserverproviderName);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 创建数据库辅助类
        /// <param name="isWebConfig">为true则从Web.Config中获取数据库连接,为false则从App.config中获取数据库连接</param>
        /// <param name="name">节点名称</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Create(bool isWebConfig, string name)
        {
            string connectionString = string.Empty;
            string providerName = string.Empty;

            if (isWebConfig)
            {
                connectionString = System.Web.Configuration.WebConfigurationManager.
                   ConnectionStrings[name].ConnectionString;
                providerName = System.Web.Configuration.WebConfigurationManager.
                    ConnectionStrings[name].ProviderName;
            }
            else
            {
                connectionString = System.Configuration.ConfigurationManager.
                   ConnectionStrings[name].ConnectionString;
                providerName = System.Configuration.ConfigurationManager.
                    ConnectionStrings[name].ProviderName;
            }
            return Create(connectionString, providerName);
        }

        /// <summary>
        /// 创建数据库辅助类
        /// <param name="isWebConfig">为true则从Web.Config中获取数据库连接,为false则从App.config中获取数据库连接</param>
        /// <param name="index">节点索引</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Create(bool isWebConfig, int index)
        {
            string connectionString = string.Empty;
            string providerName = string.Empty;

            if (isWebConfig)
            {
                connectionString = System.Web.Configuration.WebConfigurationManager.
                   ConnectionStrings[index].ConnectionString;
                providerName = System.Web.Configuration.WebConfigurationManager.
                    ConnectionStrings[index].ProviderName;
            }
            else
            {
                connectionString = System.Configuration.ConfigurationManager.
                   ConnectionStrings[index].ConnectionString;
                providerName = System.Configuration.ConfigurationManager.
                    ConnectionStrings[index].ProviderName;
            }
            return Create(connectionString, providerName);
        }

        /// <summary>
        /// 创建数据库辅助类
        /// <param name="name">链接字串配置的名称</param>
        /// <returns>辅助类</returns>
        /// </summary>
        public static absDbHelper Create(string name)
        {

            string connectionString = WebConfigurationManager.
               ConnectionStrings[name].ConnectionString;

            string providerName = WebConfigurationManager.
                ConnectionStrings[name].ProviderName;

            return Create(connectionString,providerName);
        }

        #region 字段属性

        //数据库辅助类
        public static absDbHelper Helper
        {
            get
            {
                if (helper == null)
                {

                    Exception e = new Exception("未配置数据库辅助类");
                    ErrorLog.Instance.Write(e);
                    return null;
                }
                else
                {
                    return helper;
                }
            }
        }
        #endregion

        #region 常用数据库提供者
        //System.Data.Odbc
        public const string OdbcproviderName = "System.Data.Odbc";
        //System.Data.OleDb
        public const string OleDbproviderName = "System.Data.OleDb";
        //System.Data.OracleClient
        public const string OracleproviderName = "System.Data.OracleClient";
        //System.Data.SqlClient
        public const string SqlserverproviderName = "System.Data.SqlClient";
        #endregion

        public DbHelperFactory()
        {
        }

        #region 字段
        //对象同步辅助块
        private static readonly object syncRoot = new object();
        //数据库辅助类
        private static absDbHelper helper;
        #endregion
    }
}
