/*
 * Wraps one INI file, zmStart.ini in the application base directory, behind a lazily built
 * singleton, and reads or writes its entries through the kernel32 profile-string functions.
 * Instance creates the file empty when it is missing and writes the InitializeInfo entries before
 * it publishes the object. Writes and section clears take the same lock as the singleton builder,
 * while reads take no lock. Every method passes the stored path to the native call, so all callers
 * share the one file.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace ElleRa.Base.IO
{
    public sealed class IniFile
    {
        #region Constructor ...

        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static IniFile instance = null;

        /// <summary>
        /// Guards both singleton creation and every write. Monitor locks are reentrant, so the
        /// WriteValue calls made while Instance is being built do not block on this lock.
        /// </summary>
        private static readonly object syncObject = new object();

        public static IniFile Instance
        {
            get
            {
                if (null != instance) return instance;

                lock (syncObject)
                {
                    // The second check inside the lock stops a thread that waited on the first
                    // builder from creating and initialising a second instance.
                    if (null != instance) return instance;

                    string fullFilePath = AppDomain.CurrentDomain.BaseDirectory + "zmStart.ini";
                    // The using block disposes the stream from File.Create at once, so the file is
                    // not held open when the native calls write to it.
                    if (!File.Exists(fullFilePath))
                        using (File.Create(fullFilePath)) { }
                    //初始项写完后才发布实例，锁外的检查不会拿到未初始化的实例
                    IniFile ini = new IniFile(fullFilePath);
                    ini.WriteValue("InitializeInfo", "CompanyName", "ElleRaInfo");
                    // WriteDate is rewritten in the current culture's format each time the
                    // singleton is built, that is once per application domain.
                    ini.WriteValue("InitializeInfo", "WriteDate", DateTime.Now.ToString());
                    instance = ini;

                    return instance;
                }
            }
        }

        private string path = string.Empty;

        private IniFile(string path) 
        {
            this.path = path;
        }

        #endregion

        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// 读取INI文件中以 "XXXX=XXXXX" 的形式定义的变量值
        /// </summary>
        /// <param name="section">段名</param>
        /// <param name="key">变量名</param>
        /// <returns>变量值</returns>
        public string ReadValue(string section, string key) 
        {
            //每次从ini中读取多少字节
            System.Text.StringBuilder temp = new System.Text.StringBuilder(255);

            // On a missing key or section the empty default is copied. The native call writes at
            // most Capacity - 1 characters plus a terminator, so longer values come back cut to
            // 254 characters.
            GetPrivateProfileString(section, key, string.Empty, temp, temp.Capacity, path);

            return temp.ToString(); 
        }

        /// <summary>
        /// 读取INI文件中以 "XXXX=XXXXX" 的形式定义的变量值
        /// </summary>
        /// <param name="section">段名</param>
        /// <param name="key">变量名</param>
        /// <returns>变量值</returns>
        public byte[] ReadValues(string section, string key)
        {
            byte[] temp = new byte[255];

            // i is the count of bytes copied, not counting the terminating null.
            int i = GetPrivateProfileString(section, key, string.Empty, temp, temp.Length, path);

            //只返回读到的字节
            Array.Resize(ref temp, i);
            return temp;
        }

        /// <summary>
        /// 写入INI文件中以 "XXXX=XXXXX" 的形式定义的变量值
        /// </summary>
        /// <param name="section">段名</param>
        /// <param name="key">变量名</param>
        /// <param name="value">变量值</param>
        /// <returns></returns>
        public bool WriteValue(string section, string key, string value)
        {
            lock (syncObject)
            {
                int result = WritePrivateProfileString(section, key, value, path);

                if (result == 0) return false;

                else return true;
            }
        }

        /// <summary>
        /// 注销指定segment所有Item
        /// </summary>
        /// <param name="section">需要注销的session</param>
        /// <returns></returns>
        public bool ClearSection(string section)
        {
            lock (syncObject)
            {
                // A null key tells WritePrivateProfileString to delete the whole section with all
                // its keys.
                int result = WritePrivateProfileString(section, null, null, path);

                if (result == 0) return false;

                return true;
            }
        }

        /// <summary>
        /// 读取INI文件中指定Session的变量值
        /// </summary>
        /// <param name="section">段名</param>
        /// <param name="key">变量名</param>
        /// <param name="def">默认值</param>
        /// <param name="retVal">变量值</param>
        /// <param name="size">字符串大小</param>
        /// <param name="filePath">文件完整路径名</param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, byte[] retVal, int size, string filePath);
    }
}
