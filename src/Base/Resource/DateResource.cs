/*
 * Exposes four read-only string arrays of date resources: world holidays, Chinese holidays,
 * celebrity birthdays and solar terms. Each getter passes the assembly path from StringResource, a
 * resource name under ElleRa.Base.Resource.Persistent.Date and UTF-16 (Encoding.Unicode) to
 * Binary.ReadStringsFromBinaryFile. Nothing is cached here, so every property read calls the
 * reader again, and a caller that loops over an array should read the property once into a local.
 */
using System.Text;
using ElleRa.Base.IO;

namespace ElleRa.Base.Resource
{
    /// <summary>
    /// 特定的数据资源
    /// 2013-7-8 提供时间资源
    /// </summary>
    public sealed class DateResource
    {
        #region Properties
        /// <summary>
        /// 世界历法节日
        /// 2013-7-8
        /// </summary>
        public static string[] WorldHoliday
        {
            get
            {
                // Every getter uses the same assembly path and encoding; only the resource name
                // differs between them.
                return Binary.ReadStringsFromBinaryFile(
                      StringResource.AssemblyPath,
                      "ElleRa.Base.Resource.Persistent.Date.WorldHoliday",
                      System.Text.Encoding.Unicode);
            }
        }

        /// <summary>
        /// 中国历法节日
        /// 2013-7-8
        /// </summary>
        public static string[] ChinsesHoliday
        {
            get
            {
                return Binary.ReadStringsFromBinaryFile(
                      StringResource.AssemblyPath,
                      "ElleRa.Base.Resource.Persistent.Date.ChinsesHoliday",
                      System.Text.Encoding.Unicode);
            }
        }

        /// <summary>
        /// 名人的生日
        /// 2013-7-8
        /// </summary>
        public static string[] Celebrity
        {
            get
            {
                return Binary.ReadStringsFromBinaryFile(
                    StringResource.AssemblyPath,
                    "ElleRa.Base.Resource.Persistent.Date.Celebrity",
                    System.Text.Encoding.Unicode);
            }
        }

        /// <summary>
        /// SolarTerms节日
        /// 2013-7-8
        /// </summary>
        public static string[] SolarTerms
        {
            get
            {
                return Binary.ReadStringsFromBinaryFile(
                    StringResource.AssemblyPath,
                    "ElleRa.Base.Resource.Persistent.Date.SolarTerms",
                    System.Text.Encoding.Unicode);
            }
        }
        #endregion
    }
}
