using System.Data.Common;

namespace ElleRa.Database
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum DatabaseType:byte
    {
        SqlServer=0,
        Oracle,
        OleDb,
        Odbc
    }
}
