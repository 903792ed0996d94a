/*
 * Runs external programs through System.Diagnostics.Process and blocks until each one exits.
 * ExeCommand sends a batch of command lines to a hidden cmd.exe over redirected standard input and
 * returns what cmd wrote to standard output. StartApp launches a program with a chosen window
 * style and reports only whether it started and finished. The shorter overloads forward to the
 * fullest one, filling in a one-element array, an empty argument string or
 * ProcessWindowStyle.Hidden. Failures on both paths are written to ErrorLog.Instance rather than
 * thrown.
 */
using System;
namespace ElleRa.Base.Client
{
    using System.Diagnostics;

    /// <summary>
    /// APP的预定义操作
    /// 2013-7-19
    /// </summary>
    public sealed class AppHelper
    {
        #region 应用程序接口方法代理
        /// <summary>
        /// command代理
        /// 2013-7-19
        /// </summary>
        /// <param name="commandText">要执行的DOS命令</param>
        /// <returns>得到返回结果</returns>
        public static string ExeCommand(string[] commandText)
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe"; // 设置要启动的应用程序
            // Standard streams can only be redirected with shell execution off; if it were on,
            // Start would throw.
            p.StartInfo.UseShellExecute = false;  // 是否使用操作系统shell启动     
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardInput = true; // 接受来自调用程序的输入信
            p.StartInfo.RedirectStandardOutput = true;  // 输出信息
            p.StartInfo.CreateNoWindow = true; // 不显示程序窗口
            try
            {
                p.Start();// 启动程序
                // No ErrorDataReceived handler is attached, so the drained error text never
                // reaches the returned string.
                p.BeginErrorReadLine();// 不断读走错误输出，以免其缓冲区写满而互相等待
                //向cmd窗口发送输入信息
                foreach (string cmd in commandText)
                {
                    // All lines run in array order inside one cmd session, so a cd or set in an
                    // earlier line affects the later ones.
                    p.StandardInput.WriteLine(cmd);
                }
                //退出
                p.StandardInput.WriteLine("exit");
                // 获取输出信息
                string output = p.StandardOutput.ReadToEnd();
                //等待程序执行完退出进程
                p.WaitForExit();
                p.Close();
                // The result is the whole standard output of the session, which can hold cmd's own
                // banner and prompt lines along with the command results.
                return output;
            }
            catch (Exception ex)
            {
                ErrorLog.Instance.Write(ex);
                // On failure the exception message comes back in place of output, so the caller
                // cannot tell an error from command text by the return type.
                return ex.Message;
            }
            finally
            {
                p.Dispose();
            }
        }

        /// <summary>
        /// 调用cmd执行给定语句
        /// </summary>
        /// <param name="commandText">要执行的单条语句</param>
        /// <returns>执行结果文本</returns>
        public static string ExeCommand(string commandText)
        {
            // A single statement runs as a one-element batch through the array overload.
            return ExeCommand(new[] { commandText });
        }

        /// <summary>
        /// 启动APP程序
        /// </summary>
        /// <param name="appName">要启动的应用程序名称</param>
        /// <param name="arguments">启动所要带的参数</param>
        /// <param name="style">启动窗口的风格</param>
        /// <returns>执行标记——是否成功</returns>
        public static bool StartApp(string appName, string arguments, ProcessWindowStyle style)
        {
            Process p = new Process();
            try
            {
                p.StartInfo.FileName = appName;
                p.StartInfo.WindowStyle = style;
                p.StartInfo.Arguments = arguments;
                p.Start();//启动应用程序
                // The call blocks until the started program exits, so calling it from a UI thread
                // holds that thread for the program's whole run.
                p.WaitForExit();//等待程序执行完退出进程
                p.Close();
                // True means the process started and exited; its exit code is not checked.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.Instance.Write(ex);
                // Any exception, such as a file name that cannot be found, yields false.
                return false;
            }
            finally
            {
                p.Close();
            }
        }

        /// <summary>
        /// 启动APP程序
        /// </summary>
        /// <param name="appName">要启动的应用程序名称</param>
        /// <param name="arguments">启动所要带的参数</param>
        /// <returns>执行标记——是否成功</returns>
        public static bool StartApp(string appName, string arguments)
        {
            // Arguments given without a style run in a hidden window.
            return StartApp(appName, arguments, ProcessWindowStyle.Hidden);
        }

        /// <summary>
        /// 启动APP程序
        /// </summary>
        /// <param name="appName">要启动的应用程序名称</param>
        /// <param name="style">启动窗口的风格</param>
        /// <returns>执行标记——是否成功</returns>
        public static bool StartApp(string appName, ProcessWindowStyle style)
        {
            // A style given without arguments starts the program with an empty argument string.
            return StartApp(appName, string.Empty, style);
        }

        /// <summary>
        /// 启动APP程序
        /// </summary>
        /// <param name="appName">要启动的应用程序名称</param>
        /// <returns>执行标记——是否成功</returns>
        public static bool StartApp(string appName)
        {
            // Name only: no arguments and a hidden window.
            return StartApp(appName, string.Empty, ProcessWindowStyle.Hidden);
        }
        #endregion
    }
}
