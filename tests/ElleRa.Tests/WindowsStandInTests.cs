/*
 * Exercises the INI file helper and the command runner against real files and processes on the
 * current system. IniFile.Instance reads and writes zmStart.ini in the application base directory,
 * which is expected to already hold an InitializeInfo section. AppHelper runs shell commands and
 * returns their output, or starts a program and reports whether it ran.
 */
using System;
using System.IO;
using System.Text;
using ElleRa.Base.Client;
using ElleRa.Base.IO;
using Xunit;

namespace ElleRa.Tests
{
    /// <summary>
    /// IniFile（kernel32 替身）与 AppHelper（cmd.exe 替身）
    /// </summary>
    public class WindowsStandInTests
    {
        [Fact]
        public void IniFileWritesReadsAndClearsSections()
        {
            IniFile ini = IniFile.Instance;
            // The path is used only to confirm on disk that clearing one section left the other
            // section's entries in place.
            string file = AppDomain.CurrentDomain.BaseDirectory + "zmStart.ini";
            Assert.Equal("ElleRaInfo", ini.ReadValue("InitializeInfo", "CompanyName"));
            Assert.NotEqual(string.Empty, ini.ReadValue("InitializeInfo", "WriteDate"));

            Assert.True(ini.WriteValue("Db", "Server", "127.0.0.1"));
            Assert.True(ini.WriteValue("Db", "Port", "5432"));
            // Writing Server a second time replaces its value instead of adding a second entry.
            Assert.True(ini.WriteValue("Db", "Server", "localhost"));
            Assert.Equal("localhost", ini.ReadValue("Db", "Server"));
            Assert.Equal("5432", ini.ReadValue("Db", "Port"));
            // ReadValues returns raw ASCII bytes that may be padded with NUL characters, so they
            // are trimmed before comparing.
            byte[] bytes = ini.ReadValues("Db", "Port");
            Assert.Equal("5432", Encoding.ASCII.GetString(bytes).TrimEnd('\0'));
            // Missing keys and missing sections both read as an empty string, not null.
            Assert.Equal(string.Empty, ini.ReadValue("Db", "Missing"));
            Assert.Equal(string.Empty, ini.ReadValue("Nowhere", "Server"));

            Assert.True(ini.ClearSection("Db"));
            Assert.Equal(string.Empty, ini.ReadValue("Db", "Server"));
            Assert.Equal(string.Empty, ini.ReadValue("Db", "Port"));
            Assert.Equal("ElleRaInfo", ini.ReadValue("InitializeInfo", "CompanyName"));
            Assert.Contains("CompanyName=ElleRaInfo", File.ReadAllText(file));
        }

        [Fact]
        public void ExeCommandReturnsTheOutputOfEachCommand()
        {
            // Outputs appear in the order the commands were given.
            string output = AppHelper.ExeCommand(new[] { "echo first", "echo second" });
            Assert.Contains("first", output);
            Assert.True(output.IndexOf("second") > output.IndexOf("first"));
            Assert.Contains("single", AppHelper.ExeCommand("echo single"));

            // 大量错误输出不会让调用卡住
            System.Threading.Tasks.Task<string> noisy = System.Threading.Tasks.Task.Run(
                () => AppHelper.ExeCommand(new[] { "head -c 1000000 /dev/zero | tr '\\0' x >&2", "echo done" }));
            // The first command writes 1,000,000 x characters to standard error. The task must
            // finish within 60 seconds and still return the output of the later echo.
            Assert.True(noisy.Wait(60000));
            Assert.Contains("done", noisy.Result);
        }

        [Fact]
        public void StartAppRunsToItsEnd()
        {
            string mark = Path.Combine(Path.GetTempPath(), "ellera-startapp");
            // Deleted first so that the file existing afterwards shows this run of touch created
            // it.
            File.Delete(mark);
            Assert.True(AppHelper.StartApp("touch", mark));
            Assert.True(File.Exists(mark));
            // StartApp returns false when the program cannot be started, rather than throwing.
            Assert.False(AppHelper.StartApp("no-such-program-ellera"));
        }
    }
}
