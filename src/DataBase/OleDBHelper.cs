/*
 * A static OleDb helper that reuses open connections from a process-wide pool held in three
 * parallel ArrayLists. The lists hold the connection, a state string ("1" busy, anything else
 * free) and the last-use time, all at the same index. Each operation finds or opens a connection
 * with GetConnection(string), claims it with GetConnection(int), runs its command and releases the
 * slot with SetState in finally. ExecuteReader instead drops a slot whose reader it hands out.
 * Refresh closes connections idle over 60 seconds and CloseDB closes them all. Most methods turn
 * errors into false, -1, null or empty results; a few rethrow.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace ElleRa.DataBase
{
    /// <summary>
    /// 数据库操作类
    /// </summary>
    public sealed class OleDBHelper
    {
        /// <summary>
        /// The three lists must stay index-aligned. Add and Remove change all three together.
        /// </summary>
        public static ArrayList ConnPool = new ArrayList();
        public static ArrayList ConnState = new ArrayList();
        public static ArrayList ConnTime = new ArrayList();

        public static string DBMS = "";
        private static string connStr = "";
        /// <summary>
        /// Name of the DataTable each fill creates; multi-query methods append the query index,
        /// giving MedInfo0, MedInfo1 and so on.
        /// </summary>
        private static string DefaultDataSetName = "MedInfo";

        /// <summary>
        /// Written only by TestConnection when opening fails.
        /// </summary>
        private static string msg = "";

        #region 属性
        /// <summary>
        /// Connection String
        /// </summary>
        public static string ConnectionString
        {
            get { return connStr; }

            set { connStr = value; }
        }

        /// <summary>
        /// 消息
        /// </summary>
        public static string Msg
        {
            get { return msg; }

            set { msg = value; }
        }
        #endregion

        /// <summary>
        /// Only static members are used, so no instances are created.
        /// </summary>
        private OleDBHelper()
        {
        }

        #region 数据连接
        /// <summary>
        /// 获得数据库连接
        /// </summary>
        /// <returns>编号</returns>
        private static int GetConnection()
        {
            // Uses ConnectionString, which must be set before any method without a
            // connection-string argument is called.
            return GetConnection(connStr);
        }

        /// <summary>
        /// 获得数据库连接
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        /// <returns>数据库连接编号</returns>
        private static int GetConnection(string connectionString)
        {
            // Returns the index of the first free pooled connection opened with this string, or
            // opens a new one with it and appends it at index k, the old count. A reused entry is
            // still marked free here; the caller claims it through GetConnection(int). If opening
            // fails, the exception reaches the caller and the pool is unchanged.
            int inIndex = -1;

            int k = ConnPool.Count;
            if (k > 0)
            {
                for (int i = 0; i < k; i++)
                {
                    // A slot is reused only if it is free and its connection reports exactly the
                    // same string, compared ordinally.
                    if (ConnState[i].ToString().CompareTo("1") != 0 && ((OleDbConnection)ConnPool[i]).ConnectionString == connectionString)
                    {
                        inIndex = i;
                        break;
                    }
                }
                if (inIndex == -1)
                {
                    OleDbConnection _conn = new OleDbConnection(connectionString);
                    _conn.Open();
                    Add(_conn);
                    // Add appended the new connection at the end, which is the old count k.
                    inIndex = k;
                }
            }
            else
            {
                OleDbConnection _conn = new OleDbConnection(connectionString);
                _conn.Open();
                Add(_conn);
                inIndex = 0;
            }

            return inIndex;
        }

        /// <summary>
        /// 获得数据库连接
        /// </summary>
        /// <returns>数据库连接</returns>
        private static OleDbConnection GetConnection(int inIndex)
        {
            // Claims the slot and restamps its time. It does not check that the slot was free; it
            // relies on the index coming from GetConnection(string).
            OleDbConnection oCnn = (OleDbConnection)ConnPool[inIndex];
            ConnState[inIndex] = "1";
            ConnTime[inIndex] = DateTime.Now;
            return oCnn;
        }


        /// <summary>
        /// 添加连接
        /// </summary>
        /// <param name="inConn">Connection对象</param>
        public static void Add(OleDbConnection inConn)
        {
            try
            {
                ConnPool.Add(inConn);
                // New entries start busy, so a freshly opened connection is already claimed before
                // GetConnection(int) restamps it.
                ConnState.Add("1");
                ConnTime.Add(DateTime.Now);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 删除连接
        /// </summary>
        /// <param name="inIndex">编号</param>
        public static void Remove(int inIndex)
        {
            try
            {
                // Removal shifts every later entry down by one, so indexes held for those entries
                // change. The connection is not closed here.
                ConnPool.RemoveAt(inIndex);
                ConnState.RemoveAt(inIndex);
                ConnTime.RemoveAt(inIndex);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 改变状态
        /// </summary>
        /// <param name="inIndex">编号</param>
        public static void SetState(int inIndex)
        {
            ConnState[inIndex] = "0";
            // Restamping on release starts the idle timer that Refresh measures.
            ConnTime[inIndex] = DateTime.Now;
        }

        /// <summary>
        /// 定时刷新
        /// </summary>
        public static void Refresh()
        {
            DateTime dtime;
            OleDbConnection oCnn;
            // Walks from the end so that Remove only shifts entries already visited; a count of 3
            // visits 2, 1, then 0.
            for (int i = ConnPool.Count; i > 0; i--)
            {
                try
                {
                    if (ConnState[i - 1].ToString().CompareTo("1") != 0)
                    {
                        dtime = (DateTime)ConnTime[i - 1];
                        // Only free connections idle for more than 60 seconds are closed and
                        // dropped; busy ones are left alone.
                        if (dtime.AddSeconds(60) < DateTime.Now)
                        {
                            oCnn = (OleDbConnection)ConnPool[i - 1];
                            oCnn.Close();
                            Remove(i - 1);
                        }
                    }
                }
                catch
                {
                    // Any exception stops the scan, leaving lower indexes unchecked until the next
                    // call.
                    break;
                }
            }
        }

        /// <summary>
        /// 关闭所有数据连接
        /// </summary>
        public static void CloseDB()
        {
            OleDbConnection oCnn;
            for (int i = ConnPool.Count; i > 0; i--)
            {
                // Closes busy entries too, including any connection another caller is still using.
                oCnn = (OleDbConnection)ConnPool[i - 1];
                oCnn.Close();
                Remove(i - 1);
            }
        }

        /// <summary>
        /// 测试数据库连接
        /// </summary>
        /// <returns>如果成功，则返回True,否则，返回False</returns>
        public static bool TestConnection()
        {
            return TestConnection(connStr);
        }

        /// <summary>
        /// 测试数据库连接
        /// </summary>
        /// <param name="inConntionString">连接字符串</param>
        /// <returns>如果成功，则返回True,否则，返回False.</returns>
        public static bool TestConnection(string inConntionString)
        {
            // Uses its own connection outside the pool, so testing does not add or change pool
            // entries.
            OleDbConnection oCnn = new OleDbConnection(inConntionString);
            try
            {
                oCnn.Open();
                // On success the Open state yields true; msg is left as it was.
                if (oCnn.State == ConnectionState.Open)
                {
                    oCnn.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
            finally
            {
                oCnn.Dispose();
            }
        }
        #endregion

        #region 库操作
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="inSQL">SQL语句</param>
        /// <returns>如果成功，则返回true,否则，返回false。</returns>
        public static bool ExecuteSql(string inSQL)
        {
            bool inResult = false;

            // GetConnection sits outside the try, so a failure to open a connection reaches the
            // caller instead of returning false.
            int inIndex = GetConnection();
            OleDbConnection conn = GetConnection(inIndex);
            try
            {

                OleDbCommand _comm = new OleDbCommand(inSQL, conn);
                try
                {
                    // Any statement that runs yields true, also one that reports no row count (-1).
                    // An exception yields false, and its message is discarded.
                    _comm.ExecuteNonQuery();
                    inResult = true;
                }
                catch
                {
                    inResult = false;
                }
                finally
                {
                    _comm.Dispose();
                }
            }
            catch
            {
                inResult = false;
            }
            finally
            {
                // The slot is released whether the statement succeeded or failed.
                SetState(inIndex);
            }
            return inResult;
        }


        /// <summary>
        /// 可以根据参数的类型以及存储过程名来进行SQL语句操作
        /// </summary>        
        /// <param name="connectionString">SQL连接字符串</param>
        /// <param name="commandType">命令类型</param>
        /// <param name="inSQL">批处理的语句或者存储过程名称</param>
        /// <returns>受影响的行数,失败时返回-1</returns>
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string inSQL)
        {
            // The inner catch swallows command errors, so -1 means failure or a statement with no
            // row count. The outer catch only sees errors building the command, and rethrows them.
            int inResult = -1;

            int inIndex = GetConnection(connectionString);
            OleDbConnection conn = GetConnection(inIndex);

            try
            {
                OleDbCommand _comm = new OleDbCommand(inSQL, conn);
                _comm.CommandType = commandType;
                try
                {
                    inResult = _comm.ExecuteNonQuery();
                }
                catch
                {
                }
                finally
                {
                    _comm.Dispose();
                }
            }
            catch (Exception ex)
            {
                inResult = -1;
                throw ex;
            }
            finally
            {
                SetState(inIndex);
            }
            return inResult;
        }

        /// <summary>
        /// 执行SQL语句集合
        /// </summary>
        /// <param name="inSQL">SQL语句集合</param>
        /// <returns>如果成功，则返回true,否则，返回false。</returns>
        public static bool ExecuteSql(string[] inSQL)
        {
            // Each non-blank statement runs on its own without a transaction. A failing statement
            // sets false, but later ones still run and earlier ones stay applied.
            bool inResult = true;

            int inIndex = GetConnection();
            OleDbConnection conn = GetConnection(inIndex);
            OleDbCommand cmd = new OleDbCommand();

            try
            {

                for (int i = 0; i < inSQL.Length; i++)
                {
                    // A null element makes Trim throw; the outer catch then returns false and the
                    // remaining statements are skipped.
                    if (inSQL[i].Trim().CompareTo("") != 0)
                    {
                        cmd = new OleDbCommand(inSQL[i], conn);
                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch
                        {
                            inResult = false;
                        }
                    }
                }
            }
            catch
            {
                inResult = false;
            }
            finally
            {
                cmd.Dispose();
                SetState(inIndex);
            }
            return inResult;
        }


        /// <summary>
        /// 返回数据集
        /// </summary>
        /// <param name="inSelectSQL">查询语句</param>
        /// <returns>数据集</returns>
        public static DataSet getDataSet(string inSelectSQL)
        {
            // Any error, including a failed query, returns a DataSet with no tables; the slot is
            // released either way.
            int inIndex = GetConnection();
            OleDbConnection conn = GetConnection(inIndex);

            try
            {

                // 创建适配器对象
                OleDbDataAdapter da = new OleDbDataAdapter(inSelectSQL, conn);

                // 创建数据集对象
                DataSet ds = new DataSet();

                // 填充数据
                da.Fill(ds, DefaultDataSetName);

                // 返回数据集
                return ds;
            }
            catch
            {
                return (new DataSet());
            }
            finally
            {
                SetState(inIndex);
            }
        }

        /// <summary>
        /// 返回数据表
        /// </summary>
        /// <param name="inSelectSQL">查询语句</param>
        /// <returns>数据表</returns>
        public static DataTable getDataTable(string inSelectSQL)
        {
            // Returns the filled MedInfo table, or an empty DataTable with no columns on any
            // error.
            int inIndex = GetConnection();
            OleDbConnection conn = GetConnection(inIndex);

            try
            {

                // 创建适配器对象
                OleDbDataAdapter da = new OleDbDataAdapter(inSelectSQL, conn);

                // 创建数据集对象
                DataSet ds = new DataSet();

                // 填充数据
                da.Fill(ds, DefaultDataSetName);

                // 返回数据集
                return (ds.Tables[0]);
            }
            catch
            {
                return (new DataTable());
            }
            finally
            {
                SetState(inIndex);
            }
        }

        /// <summary>
        /// 返回数据集集合
        /// </summary>
        /// <param name="inSelectSQL">查询语句集合</param>
        /// <returns>数据集集合</returns>
        public static DataSet getDataSet(string[] inSelectSQL)
        {
            int inIndex = GetConnection();
            OleDbConnection conn = GetConnection(inIndex);

            try
            {

                DataSet ds = new DataSet();

                // Each query fills its own table, MedInfo0, MedInfo1 and so on. One failure
                // discards every table and returns an empty DataSet.
                for (int i = 0; i < inSelectSQL.Length; i++)
                {
                    // 创建适配器对象
                    OleDbDataAdapter da = new OleDbDataAdapter(inSelectSQL[i], conn);
                    // 填充数据
                    da.Fill(ds, DefaultDataSetName + i.ToString());
                }

                // 返回数据集
                return ds;
            }
            catch
            {
                return (new DataSet());
            }
            finally
            {
                SetState(inIndex);
            }
        }


        /// <summary>
        /// 返回DataSet类型的数据集合
        /// </summary>
        /// <param name="connectionString">SQL连接字符串</param>
        /// <param name="commandType">命令类型</param>
        /// <param name="inSelectSQL">批处理的语句或者存储过程名称</param>
        ///<returns>返回一个DataSet</returns>
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string inSelectSQL)
        {
            int inIndex = GetConnection(connectionString);
            OleDbConnection conn = GetConnection(inIndex);

            try
            {
                // 创建适配器对象
                OleDbDataAdapter da = new OleDbDataAdapter(inSelectSQL, conn);
                // With StoredProcedure, inSelectSQL is the procedure name. Unlike getDataSet,
                // errors propagate to the caller, after finally has released the slot.
                da.SelectCommand.CommandType = commandType;

                // 创建数据集对象
                DataSet ds = new DataSet();

                // 填充数据
                da.Fill(ds, DefaultDataSetName);

                // 返回数据集
                return (ds);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                SetState(inIndex);
            }
        }

        /// <summary>
        /// 返回数据集集合
        /// </summary>
        /// <param name="inSelectSQL">查询语句集合</param>
        /// <returns>数据集集合</returns>
        public static DataSet ExecuteDataset(string[] inSelectSQL)
        {
            // Behaves like getDataSet(string[]): a failing query yields an empty DataSet rather
            // than an exception.
            int inIndex = GetConnection();
            OleDbConnection conn = GetConnection(inIndex);

            try
            {

                DataSet ds = new DataSet();

                for (int i = 0; i < inSelectSQL.Length; i++)
                {
                    // 创建适配器对象
                    OleDbDataAdapter da = new OleDbDataAdapter(inSelectSQL[i], conn);
                    // 填充数据
                    da.Fill(ds, DefaultDataSetName + i.ToString());
                }

                // 返回数据集
                return ds;
            }
            catch
            {
                return (new DataSet());
            }
            finally
            {
                SetState(inIndex);
            }
        }

        /// <summary>
        /// 使用指定的 connection 字符串和存储过程执行
        /// </summary>
        /// <param name="connectionString">SQL连接字符串</param>
        /// <param name="commandType">命令类型</param>
        /// <param name="inSQL">批处理的语句或者存储过程名称</param>
        /// <returns>OleDbDataReader 对象</returns>
        public static OleDbDataReader ExecuteReader(string connectionString, System.Data.CommandType commandType, string inSQL)
        {
            // Null means the command failed, and the pooled slot is then only released.
            OleDbDataReader result = null;
            int inIndex = GetConnection(connectionString);
            OleDbConnection conn = GetConnection(inIndex);

            try
            {
                OleDbCommand _comm = new OleDbCommand(inSQL, conn);
                _comm.CommandType = commandType;
                try
                {
                    // The reader owns the connection and closes it when it is closed.
                    result = _comm.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch
                {
                    result = null;
                }
                finally
                {
                    _comm.Dispose();
                }
            }
            catch (Exception ex)
            {
                result = null;
                throw ex;
            }
            finally
            {
                // An open reader takes its connection out of the pool, so no other call reuses
                // it; a failed call releases the slot.
                if (result == null)
                    SetState(inIndex);
                else
                    Remove(inIndex);
            }
            // The caller must close the returned reader to close its connection; after Remove,
            // Refresh and CloseDB no longer see that connection.
            return result;
        }

        ///<summary>
        /// 执行SQL语句，并返回一行一列
        /// </summary>
        /// <param name="inSelectSQL">SQL语句</param>
        /// <returns>执行结果</returns>

        public static String getScalar(string inSelectSQL)
        {
            // An empty query returns "" without touching the pool; a null query throws here.
            if (inSelectSQL.CompareTo("") == 0)
            {
                return "";
            }

            int inIndex = GetConnection();
            OleDbConnection conn = GetConnection(inIndex);

            try
            {
                // 创建命令对象
                OleDbCommand _comm = new OleDbCommand(inSelectSQL, conn);

                // 返回结果
                try
                {
                    Object scalar = _comm.ExecuteScalar();
                    // Null means no row. A database NULL comes back as DBNull, whose ToString
                    // gives "", and any error also yields null.
                    if (scalar == null)
                    {
                        return null;
                    }
                    else
                    {
                        return scalar.ToString();
                    }
                }
                catch
                {
                    return null;
                }
                finally
                {
                    _comm.Dispose();
                }
            }
            catch
            {
                return null;
            }
            finally
            {
                SetState(inIndex);
            }
        }

        /// <summary>
        /// 执行SQL语句，并返回一行一列
        /// </summary>
        /// <param name="connectionString">SQL连接字符串</param>
        /// <param name="commandType">命令类型</param>
        /// <param name="inSelectSQL">批处理的语句或者存储过程名称</param>
        /// <returns>执行结果</returns>
        public static string ExecuteScalar(string connectionString, System.Data.CommandType commandType, string inSelectSQL)
        {
            // Same results as getScalar, but on a pool entry for the given connection string and
            // with the given command type.
            if (inSelectSQL.CompareTo("") == 0)
            {
                return "";
            }

            int inIndex = GetConnection(connectionString);
            OleDbConnection conn = GetConnection(inIndex);

            try
            {
                OleDbCommand _comm = new OleDbCommand(inSelectSQL, conn);
                _comm.CommandType = commandType;
                try
                {
                    Object scalar = _comm.ExecuteScalar();
                    if (scalar == null)
                    {
                        return null;
                    }
                    else
                    {
                        return scalar.ToString();
                    }
                }
                catch
                {
                    return null;
                }
                finally
                {
                    _comm.Dispose();
                }
            }
            catch
            {
                return null;
            }
            finally
            {
                SetState(inIndex);
            }
        }

        /// <summary>
        /// 执行SQL事务操作
        /// </summary>
        /// <param name="inSQL">SQL语句集合</param>
        /// <returns>执行结果</returns>
        public static bool Transaction(string[] inSQL)
        {
            // An empty array counts as success and opens nothing.
            if (inSQL.Length < 1)
                return true;

            bool inResult = false;
            int inIndex = GetConnection();
            OleDbConnection conn = GetConnection(inIndex);

            try
            {

                // BeginTransaction sits outside the inner try, so if it fails the outer catch
                // returns false without a rollback.
                OleDbTransaction myTran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    for (int i = 0; i < inSQL.Length; i++)
                    {
                        // Null or blank entries are skipped rather than failing the transaction.
                        if (inSQL[i] != null && inSQL[i].Trim().CompareTo("") != 0)
                        {
                            OleDbCommand _comm = new OleDbCommand();
                            _comm.Connection = conn;
                            _comm.CommandText = inSQL[i];
                            _comm.Transaction = myTran;

                            // The first failing statement jumps to Rollback, undoing every earlier
                            // statement in the array.
                            _comm.ExecuteNonQuery();
                        }
                    }

                    myTran.Commit();
                    inResult = true;
                }
                catch
                {
                    // If Rollback itself throws, the outer catch still returns false, and the slot
                    // is released in finally.
                    myTran.Rollback();
                    inResult = false;
                }
            }
            catch
            {
                inResult = false;
            }
            finally
            {
                SetState(inIndex);
            }
            return inResult;
        }
        #endregion

    }
}
