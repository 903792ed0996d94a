/*
 * Runs absDbHelper implementations from DbHelperFactory against a live ODBC connection named
 * ellera in the configuration file. Oracle and SQL Server helpers are only built and inspected,
 * never queried. xUnit creates a new instance for each fact, so helper is a fresh factory result
 * each time. Table drops and recreates each fact's own table so reruns start empty. Failing
 * statements are expected to give null or -1 and to be logged through ErrorLog rather than thrown.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OracleClient;
using System.Data.SqlClient;
using ElleRa.Database;
using Xunit;

namespace ElleRa.Tests
{
    /// <summary>
    /// absDbHelper、DbHelperFactory、DataHelper：ODBC 连到 test.sh 启动的 PostgreSQL
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Read once per process and used as the expected connection string.
        /// </summary>
        static readonly ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["ellera"];
        readonly absDbHelper helper = DbHelperFactory.Create(false, "ellera");

        /// <summary>
        /// Parameters come from the helper so they match its provider. ODBC binds ? markers by
        /// position, so argument order matters and names do not.
        /// </summary>
        DbParameter Param(string name, object value)
        {
            DbParameter p = helper.CreateParameter();
            p.ParameterName = name;
            p.Value = value;
            return p;
        }

        /// <summary>
        /// 新建一张空表
        /// </summary>
        void Table(string name, string columns)
        {
            // Dropping first lets each run start from an empty table, whatever an earlier run left
            // behind.
            helper.ExecuteSql("drop table if exists " + name);
            helper.ExecuteSql("create table " + name + " (" + columns + ")");
        }

        [Fact]
        public void FactoryCreatesHelpersByProviderTypeAndConfigName()
        {
            Assert.IsType<OdbcHelper>(helper);
            Assert.Equal(setting.ConnectionString, helper.ConnectionString);
            // A provider invariant name or a DatabaseType value selects the helper. An unknown
            // name throws exactly System.Exception.
            Assert.IsType<OdbcHelper>(DbHelperFactory.Create(setting.ConnectionString, "System.Data.Odbc"));
            Assert.Equal(DatabaseType.Odbc, DbHelperFactory.Create(setting.ConnectionString, DatabaseType.Odbc).Type);
            Assert.IsType<OdbcParameter>(helper.CreateParameter());
            Assert.IsType<OdbcCommand>(helper.CreateComand());
            Assert.IsType<OdbcDataAdapter>(helper.CreateDataAdapter());
            Assert.Throws<Exception>(() => DbHelperFactory.Create(setting.ConnectionString, "System.Data.Nothing"));

            // Building the helper does not open a connection, so no Oracle server is needed for
            // these type checks.
            absDbHelper oracle = DbHelperFactory.Create("Data Source=orcl;User Id=u;Password=p;", DatabaseType.Oracle);
            Assert.IsType<OracleHelper>(oracle);
            Assert.Equal(DatabaseType.Oracle, oracle.Type);
            Assert.IsType<OracleParameter>(oracle.CreateParameter());
            Assert.IsType<OracleCommand>(oracle.CreateComand());
            Assert.IsType<OracleDataAdapter>(oracle.CreateDataAdapter());
            Assert.IsType<OracleConnection>(oracle.Connection);

            absDbHelper sql = DbHelperFactory.Create("Server=127.0.0.1;Database=d;User Id=u;Password=p;", "System.Data.SqlClient");
            Assert.IsType<SqlserverHelper>(sql);
            Assert.Equal(DatabaseType.SqlServer, sql.Type);
            Assert.IsType<SqlParameter>(sql.CreateParameter());
            Assert.IsType<SqlCommand>(sql.CreateComand());
            Assert.IsType<SqlDataAdapter>(sql.CreateDataAdapter());
        }

        [Fact]
        public void ConfigKeepsOneHelper()
        {
            // 按 App.config 中连接串的名称配置一次，此后的配置都得到同一个辅助类
            absDbHelper configured = DbHelperFactory.Config(false, "ellera");
            Assert.IsType<OdbcHelper>(configured);
            Assert.Equal(setting.ConnectionString, configured.ConnectionString);
            // Later Config calls ignore their arguments, even a bogus connection string, and
            // return the first helper.
            Assert.Same(configured, DbHelperFactory.Config(setting.ConnectionString, DatabaseType.Odbc));
            Assert.Same(configured, DbHelperFactory.Config("other", "System.Data.Odbc"));
            Assert.Same(configured, DbHelperFactory.Helper);
            Assert.Equal(1, configured.ExecuteScalar("select 1"));
        }

        [Fact]
        public void ExecuteSqlOneListAndHashtable()
        {
            Table("t_exec", "id int primary key, name varchar(50)");
            helper.ExecuteSql("insert into t_exec values (1, 'one')");
            // The empty entry does not stop the batch: both inserts land, and the count reaches 3.
            helper.ExecuteSql(new[] { "insert into t_exec values (2, 'two')", "", "insert into t_exec values (3, 'three')" });
            // count(*) comes back as a long through this driver.
            Assert.Equal(3L, helper.ExecuteScalar("select count(*) from t_exec"));

            // 列表中一条失败，整批都不生效；错误写入日志而不抛出
            string missing = "t_missing_" + Guid.NewGuid().ToString("N");
            // The unique table name lets the log check find exactly this failure. The failure
            // rolls back the valid insert before it.
            helper.ExecuteSql(new[] { "insert into t_exec values (4, 'four')", "insert into " + missing + " values (1)" });
            Assert.Null(helper.ExecuteScalar("select name from t_exec where id = 4"));
            Assert.Contains(missing, CommonTests.LogText());

            // Keys are SQL text and values are parameter arrays, so each statement must be
            // distinct. Hashtable order is unspecified, so these two statements touch different
            // rows.
            Hashtable list = new Hashtable();
            list.Add("insert into t_exec values (?, ?)", new[] { Param("id", 5), Param("name", "five") });
            list.Add("update t_exec set name = ? where id = ?", new[] { Param("name", "ONE"), Param("id", 1) });
            helper.ExecuteSql(list);
            Assert.Equal("five", helper.ExecuteScalar("select name from t_exec where id = 5"));
            Assert.Equal("ONE", helper.ExecuteScalar("select name from t_exec where id = 1"));
        }

        [Fact]
        public void NonQueryScalarAndExists()
        {
            Table("t_query", "id int primary key, name varchar(50)");
            // One multi-row insert reports 2 affected rows.
            Assert.Equal(2, helper.ExecuteNonQuery("insert into t_query values (1, 'a'), (2, null)"));
            Assert.Equal(1, helper.ExecuteNonQuery("update t_query set name = ? where id = ?", Param("name", "b"), Param("id", 2)));
            // A duplicate key gives -1 rather than an exception, with or without parameters.
            Assert.Equal(-1, helper.ExecuteNonQuery("insert into t_query values (1, 'again')"));
            Assert.Equal(-1, helper.ExecuteNonQuery("insert into t_query values (?, ?)", Param("id", 1), Param("name", "x")));

            Assert.Equal("a", helper.ExecuteScalar("select name from t_query where id = 1"));
            Assert.Equal("b", helper.ExecuteScalar("select name from t_query where id = ?", Param("id", 2)));
            // Null covers three cases: no row, an SQL NULL, and a failing query.
            Assert.Null(helper.ExecuteScalar("select name from t_query where id = 9"));
            Assert.Null(helper.ExecuteScalar("select null"));
            Assert.Null(helper.ExecuteScalar("select nothing from nowhere"));

            // Exists reads the count query and is true when the count is above zero.
            Assert.True(helper.Exists("select count(*) from t_query"));
            Assert.False(helper.Exists("select count(*) from t_query where id = 9"));
            Assert.True(helper.Exists("select count(*) from t_query where name = ?", Param("name", "a")));
            Assert.False(helper.Exists("select count(*) from t_query where name = ?", Param("name", "z")));
        }

        [Fact]
        public void ReaderTableAndDataSet()
        {
            Table("t_read", "id int, name varchar(50)");
            helper.ExecuteSql("insert into t_read values (1, 'a'), (2, 'b'), (3, 'c')");

            using (DbDataReader reader = helper.ExecuteReader("select id from t_read order by id"))
            {
                Assert.True(reader.Read());
                Assert.Equal(1, reader.GetInt32(0));
            }
            using (DbDataReader reader = helper.ExecuteReader("select name from t_read where id > ? order by id", Param("id", 1)))
            {
                Assert.True(reader.Read());
                Assert.Equal("b", reader.GetString(0));
                Assert.True(reader.Read());
                Assert.False(reader.Read());
            }

            Assert.Equal(3, helper.GetDataTable("select * from t_read").Rows.Count);
            Assert.Equal("c", helper.GetDataTable("select name from t_read where id = ?", Param("id", 3)).Rows[0][0]);
            // A failing query gives null, not an empty table or data set.
            Assert.Null(helper.GetDataTable("select * from nowhere"));
            DataSet ds = helper.GetDataSet("select * from t_read");
            Assert.Equal(3, ds.Tables[0].Rows.Count);
            Assert.Single(helper.GetDataSet("select * from t_read where id < ?", Param("id", 2)).Tables[0].Rows);
            Assert.Null(helper.GetDataSet("select * from nowhere"));
        }

        [Fact]
        public void ExistsTableChecksTheName()
        {
            Table("t_exists", "id int");
            Assert.True(helper.ExistsTable("t_exists"));
            // A schema-qualified name is also recognised.
            Assert.True(helper.ExistsTable("public.t_exists"));
            Assert.False(helper.ExistsTable("t_missing"));
            Assert.False(helper.ExistsTable("t_exists; drop table t_exists"));
            Assert.False(helper.ExistsTable(""));
            // The table still exists after the injection-shaped name, so that name was only looked
            // up, never run.
            Assert.True(helper.ExistsTable("t_exists"));
        }

        [Fact]
        public void RunProcedureInItsThreeForms()
        {
            helper.ExecuteSql("create or replace function addone(i integer) returns integer as 'select i + 1' language sql");
            helper.ExecuteSql("create or replace function numbers(n integer) returns table(v integer) as 'select generate_series(1, n)' language sql");

            int rows;
            // ODBC call escape: the first ? receives the return value, so 41 + 1 = 42 comes back.
            Assert.Equal(42, helper.RunProcedure("{? = call addone(?)}", new IDataParameter[] { Param("i", 41) }, out rows));

            using (DbDataReader reader = helper.RunProcedure("{call numbers(?)}", new IDataParameter[] { Param("n", 2) }))
            {
                Assert.True(reader.Read());
                Assert.Equal(1, reader.GetInt32(0));
            }

            // The third argument names the table inside the returned DataSet.
            DataSet ds = helper.RunProcedure("{call numbers(?)}", new IDataParameter[] { Param("n", 3) }, "numbers");
            Assert.Equal(3, ds.Tables["numbers"].Rows.Count);
        }

        [Fact]
        public void WriteDataTableInsertsItsRows()
        {
            Table("t_write", "id int, name varchar(50)");
            DataTable table = new DataTable("t_write");
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("name", typeof(string));
            table.Rows.Add(1, "plain");
            table.Rows.Add(2, "it's");
            // Without an explicit name, the DataTable's TableName picks the target. The apostrophe
            // in "it's" survives the insert.
            DataHelper.WriteDataTable(table, helper);
            Assert.Equal("it's", helper.ExecuteScalar("select name from t_write where id = 2"));
            Assert.Equal(2L, helper.ExecuteScalar("select count(*) from t_write"));

            // 表名另给；不存在的表什么也不做
            DataHelper.WriteDataTable(table, helper, "t_write");
            Assert.Equal(4L, helper.ExecuteScalar("select count(*) from t_write"));
            // The target table must already exist. Here nothing is written and no table is
            // created.
            DataHelper.WriteDataTable(table, helper, "t_nowhere");
            Assert.False(helper.ExistsTable("t_nowhere"));

            // 空值写为 NULL（数值列也可写入）
            table.Rows.Clear();
            // DBNull is written as NULL, even into the int column.
            table.Rows.Add(DBNull.Value, "no id");
            DataHelper.WriteDataTable(table, helper);
            Assert.Equal(1L, helper.ExecuteScalar("select count(*) from t_write where id is null and name = 'no id'"));
        }
    }
}
