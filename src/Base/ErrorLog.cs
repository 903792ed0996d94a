using System;
using System.Collections;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using ElleRa.Base.IO;
using ElleRa.Base.Resource;
using ElleRa.Database;

namespace ElleRa.Base
{
    public sealed class ErrorLog
    {
        /// <summary>
        /// 单体实例
        /// </summary>
        public static ErrorLog Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ErrorLog();
                }

                return instance;
            }
        }
        /// <summary>
        /// 日志文件最大长度
        /// </summary>
        public int MaxSize
        {
            get
            {
                return maxSize;
            }
            set
            {
                if (maxSize != 2000000)
                {
                    return;
                }

                if (value != 2000000)
                {
                    maxSize = value;
                }
            }
        }
        /// <summary>
        /// 是否自动清理日志大文件
        /// </summary>
        public bool IsAutoClearBigFile
        {
            get
            {
                return isAutoClearBigFile;
            }
            set
            {
                if (!isAutoClearBigFile)
                {
                    return;
                }

                isAutoClearBigFile = value;
            }
        }
        /// <summary>
        /// 是否抛出错误信息
        /// </summary>
        public bool IsThrowError
        {
            get
            {
                if (!IsUseSimplenessLog && !IsUseAnalyse)
                {
                    return true;
                }

                return isThrowError;
            }
            set
            {
                isThrowError = value;
            }
        }
        /// <summary>
        /// 是否使用简单文本日志
        /// </summary>
        public bool IsUseSimplenessLog
        {
            get
            {
                return isUseSimplenessLog;
            }
            set
            {
                if (!isUseSimplenessLog)
                {
                    return;
                }

                if (!value)
                {
                    //如果是将之前的状态从使用转为不使用则删除日志文件
                    if (File.Exists(errorLogFilePath))
                    {
                        File.Delete(errorLogFilePath);
                    }
                }

                isUseSimplenessLog = value;
               
            }
        }
        /// <summary>
        /// 是否使用Access日志
        /// </summary>
        public bool IsUseAnalyse
        {
            get
            {
                return isUseAnalyse;
            }
            set
            {
                if (isUseAnalyse)
                {
                    return;
                }

                if (value)
                {
                    if (!File.Exists(errorDbPath))
                    {
                        Binary.GetFileFromBinaryFile(StringResource.AssemblyPath,
                            "ElleRa.Base.Resource.Persistent.Template.ErrorLog.dat", errorDbPath);
                    }

                    helper = DbHelperFactory.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                    errorDbPath+";Jet OLEDB:Database Password=YOUR_DB_PASSWORD;", DatabaseType.OleDb);
                }

                isUseAnalyse = value;
            }
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="e">异常对象</param>
        public void Write(Exception e)
        {
            //同步
            lock (syncObject)
            {
                if (Instance.IsAutoClearBigFile)
                {
                    Clear();
                }

                string errorTime = DateTime.Now.ToString();
                string errorInformation = e.Message;
                string errorSource = e.Source;
                string targetSiteMethod = e.TargetSite == null ? "未发现!" : 
                    e.TargetSite.ToString();
                string stackTrace = e.StackTrace;

                #region 文本日志附加数据
                if (IsUseSimplenessLog)
                {

                    Write("出错时间", errorTime);
                    Write("错误原因", errorInformation);
                    Write("错误源", errorSource);
                    Write("异常发生方法", targetSiteMethod);
                    Write("堆栈帧信息", stackTrace);

                    foreach (DictionaryEntry dicKeyValue in e.Data)
                    {
                        Write(dicKeyValue.Key.ToString(), Convert.ToString(dicKeyValue.Value));
                    }

                    File.AppendAllText(errorLogFilePath,StringResource.Line+
                        "\n\n\n");
                   
                    using (StreamWriter writer = File.AppendText(Instance.errorLogFilePath))
                    {

                        writer.WriteLine("\n\n\n");
                    }
                }
                #endregion

                #region Access数据库日志附加数据

                if (IsUseAnalyse)
                {
                    helper.ExecuteSql(String.Format(insertString, EscapeSql(errorTime), EscapeSql(errorInformation),
                        EscapeSql(errorSource), EscapeSql(targetSiteMethod), EscapeSql(stackTrace)));
                }

                #endregion
            }

            if (IsThrowError)
            {
                ShowError(e);
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>转义后的值</returns>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 清空简单文本日志
        /// </summary>
        private void ClearSimplenessLog()
        {
            //删除文件
            if (File.Exists(errorLogFilePath))
            {
                File.Delete(errorLogFilePath);
            }

            if (!File.Exists(errorLogFilePath))
            {
                //新建空文件
                using (File.CreateText(errorLogFilePath))
                {
                }
            }
        }

        /// <summary>
        /// 清空Access数据库日志
        /// </summary>
        private void ClearAnalyseLog()
        {
            if (File.Exists(errorDbPath))
            {
                File.Delete(errorDbPath);
            }

            if (!File.Exists(errorDbPath))
            {
                Binary.GetFileFromBinaryFile(StringResource.AssemblyPath,
                    "ElleRa.Base.Resource.Persistent.Template.ErrorLog.dat", errorDbPath);
            }

            helper = DbHelperFactory.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                    errorDbPath + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD;", DatabaseType.OleDb);

        }

        /// <summary>
        /// 清空日志
        /// </summary>
        private void Clear()
        {
            if (!(IsUseAnalyse || IsUseSimplenessLog))
            {
                return;
            }

            if (isUseSimplenessLog && File.Exists(errorLogFilePath))
            {
                long fl = 0;
                using (FileStream fsRead = File.Open(errorLogFilePath, FileMode.Open))
                {
                    // Obtains the current open stream size.
                    fl = fsRead.Length;
                }

                if (fl > MaxSize)
                {
                    ClearSimplenessLog();
                }
            }

            if (isUseAnalyse && File.Exists(errorDbPath))
            {
                long fl = 0;
                using (FileStream fsRead = File.Open(errorDbPath, FileMode.Open))
                {
                    // Obtains the current open stream size.
                    fl = fsRead.Length;
                }

                if (fl > MaxSize)
                {
                    ClearAnalyseLog();
                }
            }
        }
        /// <summary>
        /// 抛出异常
        /// </summary>
        /// <param name="e">异常对象</param>
        private void ShowError(Exception e)
        {
            throw e;
        }

        private int maxSize = 2000000;
        //是否抛出错误
        private bool isThrowError;
        //是否自动清理大日志
        private bool isAutoClearBigFile = true;
        //是否使用简单文本日志
        private bool isUseSimplenessLog = true;
        //是否使用Access数据库日志
        private bool isUseAnalyse;
        //错误文本日志路径
        private string errorLogFilePath;
        //错误Acccess数据库日志路径
        private string errorDbPath;
        //单体实例
        private static ErrorLog instance;
        //数据库辅助类
        private absDbHelper helper;

        /// <summary>
        /// 构造器
        /// </summary>
        private ErrorLog()
        {
            //错误文本日志路径
            errorLogFilePath = AppDomain.CurrentDomain.BaseDirectory + "ErrorLog.log";
            //错误Acccess数据库日志路径
            errorDbPath = AppDomain.CurrentDomain.BaseDirectory + "ErrorLog.dat";

            //创建初始日志文件
            if (!File.Exists(errorLogFilePath))
            {
                using (File.CreateText(errorLogFilePath))
                {
                }
            }
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="key">题目</param>
        /// <param name="content">详细内容</param>
        private void Write(string key, string content)
        {
            using (StreamWriter writer = File.AppendText(errorLogFilePath))
            {
                writer.WriteLine(key + ":    " + content);
            }
        }

        #region 常量，静态字段
        /// <summary>
        /// 记录对象
        /// </summary>
        private static readonly object syncObject=new object();
        /// <summary>
        /// 插入日志
        /// </summary> 
        private const String insertString = "INSERT INTO ERROR (ErrorTime,Message,Source,TargetSite,StackTrace) VALUES ('{0}','{1}','{2}','{3}','{4}')";
        #endregion

    }
}
