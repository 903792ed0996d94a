/*
 * Wraps one provider connection with helpers that run SQL text, parameterized SQL, batches and
 * stored procedures, and return row counts, scalars, readers, DataTables or DataSets. A subclass
 * supplies the connection object and builds parameters, commands and adapters. Every CreateComand
 * overload that takes SQL or a procedure name calls Open, and each execute method closes the
 * connection in its finally block. Reader-returning methods pass CommandBehavior.CloseConnection
 * instead, so the connection stays open until the caller closes the reader. Most failures are
 * written to ErrorLog and turned into -1, null or false rather than thrown.
 */
using System;
using System.Data;
using System.Collections;
using System.Text.RegularExpressions;
using ElleRa.Base;
using System.Data.Common;
namespace ElleRa.Database
{
    /// <summary>
    /// Every helper works on the single connection field, so all calls on one instance use one
    /// connection object. A returned reader keeps that connection open until the reader is closed.
    /// </summary>
    public abstract class absDbHelper
    {
        /// <summary>
        /// This string is only exposed through ConnectionString; the base class never builds a
        /// connection from it.
        /// </summary>
        private readonly string connectionString;
        public string ConnectionString
        {          
            get {return connectionString;}
        }
        /// <summary>
        /// This base constructor never assigns the field. A subclass constructor must assign it, or
        /// Open and the command builders dereference null.
        /// </summary>
        protected DbConnection connection;
        public DbConnection Connection
        {
            get { return connection; }
        }

        public absDbHelper(string connectionString)
        {
            this.connectionString = connectionString;
            
        }
        public abstract DatabaseType Type{get;}
        #region 【抽象方法】

        /// <summary>
        /// 产生DbParameter对象
        /// </summary>
        public abstract DbParameter CreateParameter();

        /// <summary>
        /// 创建DBCOMMAND不带参数
        /// </summary>
        public abstract DbCommand CreateComand();

        /// <summary>
        /// 创建DbDataAdapter
        /// </summary>
        public abstract DbDataAdapter CreateDataAdapter();
        /// <summary>
        /// 创建DbDataAdapter
        /// </summary>
        public abstract DbDataAdapter CreateDataAdapter(string sqlString);
        /// <summary>
        /// 创建DbDataAdapter
        /// </summary>
        public abstract DbDataAdapter CreateDataAdapter(string sqlString, params DbParameter[] cmdParms);
        #endregion

        #region 【命令类函数】
        /// <summary>
        /// 创建DBCOMMAND 带SQL语句
        /// </summary>
        public DbCommand CreateComand(string sqlString)
        {
            // The command comes back on an open connection, and whichever method runs it is
            // responsible for closing the connection.
            Open();
            DbCommand cmd = Connection.CreateCommand();
            cmd.CommandText = sqlString;
            return cmd;

        }

        /// <summary>
        /// 创建DBCOMMAND 带SQL语句 和 传入的事务与参数
        /// </summary>
        public DbCommand CreateComand(string sqlString, DbTransaction trans, params DbParameter[] cmdParms)
        {
            Open();
            DbCommand cmd = Connection.CreateCommand();
            cmd.Connection = Connection;
            cmd.CommandText = sqlString;
            // ExecuteSql(Hashtable) passes the transaction it began here, so every entry of that
            // batch runs inside the same transaction.
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            // An explicit null argument adds no parameters instead of throwing.
            if (cmdParms != null)
            {
                foreach (DbParameter parameter in cmdParms)
                {
                    cmd.Parameters.Add(parameter);
                }
            }
            return cmd;
        }
        /// <summary>
        /// 创建DBCOMMAND 带SQL语句 和 传入的参数
        /// </summary>
        public DbCommand CreateComand(string sqlString, params DbParameter[] cmdParms)
        {
            Open();
            DbCommand cmd = Connection.CreateCommand();
            cmd.Connection = Connection;
            cmd.CommandText = sqlString;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (DbParameter parameter in cmdParms)
                {
                    cmd.Parameters.Add(parameter);
                }
            }
            return cmd;
        }
        /// <summary>
        /// 创建DBCOMMAND 带存储过程的名称和传入的参数
        /// </summary>
        public DbCommand CreateComand(string storedProcessName, IDataParameter[] parameters)
        {
            // An argument typed DbParameter[] binds to the params text overload above. A
            // stored-procedure call therefore needs an array typed IDataParameter[] to reach this
            // overload.
            Open();
            DbCommand cmd = Connection.CreateCommand();
            cmd.CommandText = storedProcessName;
            cmd.CommandType = CommandType.StoredProcedure;
            // Each element is cast to DbParameter, so an element of another type throws
            // InvalidCastException and a null array throws NullReferenceException. Nothing is
            // caught here.
            foreach (DbParameter parameter in parameters)
            {
                cmd.Parameters.Add(parameter);
            }
            return cmd;
        }

        /// <summary>
        /// 带返回值的的参数  创建DBCOMMAND
        /// </summary>
        public DbCommand CreateComand(string storedProcName, IDataParameter[] parameters, bool returnInt)
        {
            // The stored-procedure command is built first, and the return-value parameter is then
            // added in front of the caller's parameters.
            DbCommand command = CreateComand(storedProcName, parameters);
            if (returnInt)
            {
                DbParameter returnValue = CreateParameter();
                returnValue.ParameterName = "zmReturnValue";
                returnValue.DbType = DbType.Int32;
                returnValue.Size = 4;
                returnValue.Direction = ParameterDirection.ReturnValue;
                returnValue.SourceColumn = string.Empty;
                returnValue.SourceVersion = DataRowVersion.Default;
                returnValue.Value = null;
                // The parameter is inserted at index 0 and named zmReturnValue. RunProcedure reads
                // it back by that name, so both places must use the same name.
                command.Parameters.Insert(0, returnValue);

            }
            return command;
        }
        #endregion


        #region 执行SQL语句
        /// <summary>
        /// 执行SQL语句，无返回值及参数
        /// </summary>
        public void ExecuteSql(string sqlString)
        {
            // cmd starts as null so the catch can tell whether CreateComand failed before any
            // command existed.
            DbCommand cmd=null;
            try
            {
                 cmd= CreateComand(sqlString);
                cmd.ExecuteNonQuery();
                
            }
            catch (System.Exception e)
            {
                // The method returns void, so a failed statement shows up only in the error log.
                ErrorLog.Instance.Write(e);
                if (cmd != null)
                    cmd.Cancel();
            }finally
            {
                cmd.Dispose();
                Connection.Close();
            }
        }
        /// <summary>
        /// 执行里面的SQLLIST，无返回
        /// </summary>
        public void ExecuteSql(string[] sqlStringList)
        {
            // All statements share one command and one transaction on the opened connection.
            // Commit is reached only after every statement has run, so a single failing statement
            // leaves the whole batch uncommitted.
            Open();
            DbCommand cmd = Connection.CreateCommand();
            DbTransaction trans = Connection.BeginTransaction();
            cmd.Transaction = trans;            
            try
            {
                foreach (string strSQL in sqlStringList)
                {
                    // Strings of length 0 or 1, such as "" or ";", are skipped. A null element
                    // throws, which aborts the batch before Commit.
                    if (strSQL.Length > 1)
                    {
                        cmd.CommandText = strSQL;
                        cmd.ExecuteNonQuery();
                    }
                }
                trans.Commit();

            }
            catch(Exception e)
            {
                ErrorLog.Instance.Write(e);
                if (cmd != null)
                    cmd.Cancel();
            }finally
            {
                Connection.Close();
                cmd.Dispose();
                trans.Dispose();
            }
        }
        /// <summary>
        /// 执行里面的SQLLIST，无返回
        /// </summary>
        public void ExecuteSql(Hashtable sqlStringList)
        {
            // Keys are SQL texts and values are their parameter arrays. Hashtable enumeration does
            // not follow insertion order, so no statement may depend on running after another one.
            Open();
            DbTransaction trans = Connection.BeginTransaction();

            DbCommand cmd = Connection.CreateCommand();
            cmd.Transaction = trans;            
            try
            {
                foreach (DictionaryEntry myDE in sqlStringList)
                {
                    // Each entry gets a fresh command bound to trans, which replaces the command
                    // created above. A null value adds no parameters, while a value of any other
                    // type makes the cast throw and aborts the batch.
                    cmd = CreateComand(myDE.Key.ToString(),trans,(DbParameter[])myDE.Value);
                    cmd.ExecuteNonQuery();
                    // This detaches the entry's parameter objects from the command before the next
                    // entry is processed.
                    cmd.Parameters.Clear();
                }
                trans.Commit();
            }
            catch(Exception e)
            {
                ErrorLog.Instance.Write(e);
                if (cmd != null)
                    cmd.Cancel();
            }finally
            {
                Connection.Close();
                trans.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的行数
        /// </summary>
        public int ExecuteNonQuery(string sqlString)
        {
            DbCommand cmd=null;
            try
            {
                 // If the statement runs, the result is its affected-row count; for example, an
                 // UPDATE that matches 3 rows returns 3.
                 cmd = CreateComand(sqlString);
                return cmd.ExecuteNonQuery();
            }
            catch(System.Exception e)
            {
                ErrorLog.Instance.Write(e);
                //如果产生错误，将影响的行数设置为-1
                if (cmd != null)
                    cmd.Cancel();
                // -1 is the failure result for any exception, including one thrown while opening
                // or building the command.
                return -1;
            }finally
            {
                cmd.Dispose();
                Connection.Close();
            }
        }
        /// <summary>
        /// 带参数的SQL语句
        /// 执行SQL语句，返回影响的行数
        /// </summary>
        public int ExecuteNonQuery(string sqlString,params DbParameter[] cmdParms)
        {
            DbCommand cmd=null;
            try
            {
                 cmd = CreateComand(sqlString,cmdParms);
                int result=cmd.ExecuteNonQuery();
                // The parameters are cleared once the count is read, so the same parameter objects
                // can be passed to a later call.
                cmd.Parameters.Clear();
                return result;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                if (cmd != null)
                    cmd.Cancel();
                return -1;
            }finally
            {
                Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// 执行SQL语句，返回值为第一行第一列的值
        /// </summary>
        public Object ExecuteScalar(string sqlString)
        {
            DbCommand cmd=null;
            try
            {
                 cmd = CreateComand(sqlString);
                Object result = cmd.ExecuteScalar();
                // A missing row (null) and a SQL NULL (DBNull.Value) both map to null. For
                // example, select max(id) on an empty table gives DBNull and returns null.
                if ((Object.Equals(result, null)) || (Object.Equals(result, System.DBNull.Value)))
                {
                    return null;
                }
                else
                {
                    return result;
                }
            }
            catch (System.Exception e)
            {
                ErrorLog.Instance.Write(e);
                if (cmd != null)
                    cmd.Cancel();
                // Failure also returns null, so null can mean no value, a NULL value, or an error.
                return null;
            }finally
            {
                cmd.Dispose();
                Connection.Close();
            }
        }
        /// <summary>
        /// 执行SQL语句，返回值为第一行第一列的值
        /// </summary>
        public Object ExecuteScalar(string sqlString, params DbParameter[] cmdParms)
        {
            DbCommand cmd=null;
            try
            {
                 cmd = CreateComand(sqlString, cmdParms);
                Object result = cmd.ExecuteScalar();
                // The result has already been read, so the parameters can be detached before it is
                // returned.
                cmd.Parameters.Clear();
                if ((Object.Equals(result, null)) || (Object.Equals(result, System.DBNull.Value)))
                {
                    return null;
                }
                else
                {
                    return result;
                }
            }
                
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                if (cmd != null)
                    cmd.Cancel();
                return null;
            }finally
            {
                Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// 返回DbDataReader  
        /// </summary>
        public DbDataReader ExecuteReader(string sqlString)
        {
            DbCommand cmd=null;
            try
            {
                 cmd = CreateComand(sqlString);
                // The reader closes the shared connection when the caller closes it.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                // No reader exists to close the connection on failure, so it is closed here
                // instead.
                Connection.Close();
                return null;
            }finally
            {
                cmd.Dispose();
            }
            
        }
        /// <summary>
        /// 带参数，返回DbDataReader  
        /// </summary>
        public DbDataReader ExecuteReader(string sqlString, params DbParameter[] cmdParms)
        {
            DbCommand cmd=null;
            try
            {
                 cmd = CreateComand(sqlString, cmdParms);
                // CloseConnection ties the shared connection to the returned reader, so the caller
                // must close the reader to release it.
                DbDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return myReader;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                if (cmd != null)
                    cmd.Cancel();
                // On failure the command is cancelled and the connection closed, because no reader
                // will do it.
                Connection.Close();
                return null;
            }
            finally
            {
                cmd.Dispose();
            }
        }
        #endregion

        #region 返回DataTable
        /// <summary>
        /// 返回一个DataTable
        /// </summary>
        /// <param name="sqlString">执行的语句</param>
        /// <returns>返回DataTable.</returns>
        public DataTable GetDataTable(string sqlString)
        {
            // The adapter's select command uses Connection. Fill opens a closed connection itself
            // and closes it again, and the Close in finally covers the case where the connection
            // was already open.
            DbDataAdapter dataAdapter = CreateDataAdapter(sqlString);
            try
            {
                DataTable dataTable = new DataTable();
                dataAdapter.Fill(dataTable);
                return dataTable;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                // Errors return null, not an empty table, so callers have to check for null.
                return null;
            }finally
            {
                Connection.Close();
                dataAdapter.Dispose();

            }
        }
        /// <summary>
        /// 返回一个DataTable
        /// </summary>
        /// <param name="sqlString">执行的语句</param>
        /// <returns>返回DataTable.</returns>
        public DataTable GetDataTable(string sqlString,params DbParameter[] cmdParms)
        {
            // This adapter's command comes from CreateComand, which has already opened the
            // connection. Fill therefore leaves it open, and the Close in finally is what closes
            // it.
            DbDataAdapter dataAdapter = CreateDataAdapter(sqlString,cmdParms);
            try
            {
                DataTable dataTable = new DataTable();
                dataAdapter.Fill(dataTable);
                return dataTable;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }finally
            {
                Connection.Close();
                dataAdapter.Dispose();
            }
        }
        #endregion

        #region 返回DataSet
        /// <summary>
        /// 获得数据库信息存储到DataSet里
        /// </summary>
        /// <param name="sqlString">执行的语句</param>
        /// <returns>返回DATASET.</returns>
        public DataSet GetDataSet(string sqlString)
        {
            DbDataAdapter dataAdapter = CreateDataAdapter(sqlString);
            try
            {
                DataSet ds = new DataSet();
                // Fill adds one table per result set, named Table, Table1 and so on.
                dataAdapter.Fill(ds);
                return ds;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }finally
            {
                Connection.Close();
                dataAdapter.Dispose();
            }
        }
        /// <summary>
        /// 获得数据库信息存储到DataSet里
        /// </summary>
        /// <param name="sqlString">执行的语句</param>
        /// <returns>返回DATASET.</returns>
        public DataSet GetDataSet(string sqlString, params DbParameter[] cmdParms)
        {
            DbDataAdapter dataAdapter = CreateDataAdapter(sqlString, cmdParms);
            try
            {
                DataSet ds = new DataSet();
                // The parameterized command was opened by CreateComand, so the connection is
                // released by the finally block, not by Fill.
                dataAdapter.Fill(ds);
                return ds;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }finally
            {
                Connection.Close();
                dataAdapter.Dispose();
            }
        }
        #endregion

        #region 其他
        /// <summary>
        /// 返回该查询条件下的记录是否存在bool型
        /// </summary>
        public bool Exists(string sqlString)
        {
            DbCommand cmd=null;
            try
            {
                 cmd = CreateComand(sqlString);
                // The query must put a number in the first column of the first row, as select
                // count(*) does. A result of 3 gives true, 0 gives false, and no row or NULL gives
                // false.
                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                {
                    return false;
                }
                else
                {
                    // int.Parse works on the value's text, so a value such as 2.5 or a count
                    // beyond Int32 throws, is logged, and yields false.
                    int cmdresult = int.Parse(obj.ToString());
                    if (cmdresult > 0)
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return false;
            }finally
            {
                //成功或出错都释放命令、关闭连接
                if (cmd != null)
                    cmd.Dispose();
                Connection.Close();
            }
        }
        /// <summary>
        /// 是否存在数据,带参数
        /// </summary>
        public bool Exists(string sqlString, params DbParameter[] cmdParms)
        {
            DbCommand cmd=null;
            try
            {
                 cmd = CreateComand(sqlString, cmdParms);
                // The parameterized form follows the same rules: a positive integer gives true,
                // and zero, NULL, no row or a parse error gives false.
                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                {
                    return false;
                }
                else
                {
                    int cmdresult = int.Parse(obj.ToString());
                    if (cmdresult > 0)
                        return true;
                    else
                        return false;
                    }
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return false;
            }finally
            {
                //成功或出错都释放命令、关闭连接
                if (cmd != null)
                    cmd.Dispose();
                Connection.Close();
            }
        }
        /// <summary>
        /// 判断表是否存在信息
        /// </summary>
        public bool ExistsTable(string name)
        {
            // Only letters, digits, underscore, $, # and '.' are allowed. A name such as
            // HR.EMPLOYEES passes, while a name containing a space, a quote or ';' returns false
            // before it is formatted into SQL.
            if (string.IsNullOrEmpty(name) || !Regex.IsMatch(name, @"^[\w$#\.]+$"))
                return false;
            DbCommand cmd=null;
            try
            {
                 // Existence is tested by running the select and treating any exception as
                 // absence. Unlike the other methods, this catch writes nothing to the log.
                 cmd = CreateComand(string.Format("select * from {0}", name));
                cmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }finally
            {
                cmd.Dispose();
                Connection.Close();
            }
        }
        #endregion
        
        #region 存储过程操作


        /// <summary>
        /// 执行存储过程，表存储过程有返回值
        /// </summary>
        public int RunProcedure(string storedProcessName, IDataParameter[] parameters, out int rowsAffected)
        {
            DbCommand cmd=null;
            try
            {
                // The returnInt overload is used so the zmReturnValue parameter is present at
                // index 0.
                cmd = CreateComand(storedProcessName, parameters,true);
                // rowsAffected comes from ExecuteNonQuery, and the procedure's own result from the
                // return-value parameter. The cast to int throws unless that parameter holds a
                // boxed int, and the catch then reports -1 for both.
                rowsAffected = cmd.ExecuteNonQuery();
                //最终的返回值
                int result = (int)cmd.Parameters["zmReturnValue"].Value;

                //清除所有参数
                cmd.Parameters.Clear();
                return result;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                // An out parameter must be assigned on every path, so it is set to -1 on failure
                // as well.
                rowsAffected = -1;
                if (cmd != null)
                    cmd.Cancel();
                return -1;
            }finally
            {
                Connection.Close();
                cmd.Dispose();
            }
        }
       
        /// <summary>
        /// 执行存储过程，不将存储过程的返回值作为返回
        /// </summary>
        public DbDataReader RunProcedure(string storedProcessName, IDataParameter[] parameters)
        {
            DbCommand cmd=null;
            try
            {
                 cmd = CreateComand(storedProcessName, parameters);
                // With CloseConnection the connection stays open for the returned reader and
                // closes when the reader is closed.
                DbDataReader result = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                //清除所有参数
                cmd.Parameters.Clear();
                return result;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                // No reader is returned on failure, so the connection is closed directly.
                Connection.Close();
                return null;
            }finally
            {
                 cmd.Dispose();
            }
        }
        /// <summary>
        /// 执行存储过程，结果存入DataSet
        /// </summary>
        /// <param name="storedProcName">存储过程名</param>
        /// <param name="parameters">参数</param>
        /// <param name="tableName">表名</param>
        public DataSet RunProcedure(string storedProcName, IDataParameter[] parameters, string tableName)
        {
            // The adapter is created without a command; its SelectCommand becomes the
            // stored-procedure command, which has already opened the connection.
            DbDataAdapter dataAdapter = CreateDataAdapter();
            try
            {
                DataSet dataSet = new DataSet();
                dataAdapter.SelectCommand = CreateComand(storedProcName, parameters);
                // The first result set goes into a table named tableName. Any further result sets
                // become tableName1, tableName2 and so on.
                dataAdapter.Fill(dataSet, tableName);
                return dataSet;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }finally
            {
                dataAdapter.Dispose();
                Connection.Close();
            }
        }
        #endregion

        /// <summary>
        /// Opens a Closed connection and reopens a Broken one, and leaves any other state, such as
        /// Open, as it is. Errors are logged and swallowed, so a failed open surfaces later, when
        /// the command runs.
        /// </summary>
        protected void Open()
        {
            try
            {
                if (Connection.State == ConnectionState.Closed)
                {
                    Connection.Open();
                }
                if (Connection.State == ConnectionState.Broken)
                {
                    // A Broken connection is closed first so that Open can be called on it again.
                    Connection.Close();
                    Connection.Open();
                }
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
            }
        }
    }
}
