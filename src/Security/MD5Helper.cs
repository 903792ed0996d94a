using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Web.Security;
using ElleRa.Base;

namespace ElleRa.Security
{
    /// <summary>
    /// Use MD5 calculate hash or md5 Encrypt and using one key to symmetric decrypt.
    /// </summary>
    public sealed class MD5Helper
    {
        /// <summary>
        /// Use md5 to calculate hash.
        /// </summary>
        /// <param name="input">The input data.</param>
        /// <returns></returns>
        public static string GetHash(string input)
        {
            MD5 md5 = MD5.Create();
            // Encoding.Default is the system code page, so the same text can hash differently
            // where the code page differs. The result is 32 lower-case hex characters.
            byte[] buffer = md5.ComputeHash(Encoding.Default.GetBytes(input));
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < buffer.Length; i++)
            {
                builder.Append(buffer[i].ToString("x2"));
            }

            md5.Clear();
            return builder.ToString();
        }

        /// <summary>
        /// Encrypt the input using DES arithmetic and key.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Encrypt(string input, string key)
        {
            // Output is upper-case hex, two characters per byte, which Decrypt accepts.
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            MemoryStream stream = new MemoryStream();
            CryptoStream cryptoStream = null;

            try
            {
                byte[] bytes = Encoding.Default.GetBytes(input);

                // The ASCII bytes of key are used as both key and IV, so key must be exactly 8
                // ASCII characters. Any other length makes the setter throw, and the method
                // returns null.
                provider.Key = Encoding.ASCII.GetBytes(key);
                provider.IV = Encoding.ASCII.GetBytes(key);
                cryptoStream = new CryptoStream(stream, provider.CreateEncryptor(), CryptoStreamMode.Write);
                cryptoStream.Write(bytes, 0, bytes.Length);
                // FlushFinalBlock pads and writes the last block. Without it, the stream would
                // hold only the complete blocks.
                cryptoStream.FlushFinalBlock();

                StringBuilder sb = new StringBuilder();
                foreach (byte num in stream.ToArray())
                {
                    sb.AppendFormat("{0:X2}", num);
                }

                provider.Clear();

                return sb.ToString();
            }
            catch (Exception e) 
            {
                ErrorLog.Instance.Write(e);
                return null;
            }
            finally
            {
                provider.Clear(); 
                stream.Close();
                if (cryptoStream != null)
                {
                    cryptoStream.Close();
                }
            }
        }

        /// <summary>
        /// Decrypt the input using DES arithmetic and key.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Decrypt(string input, string key)
        {
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            MemoryStream stream = new MemoryStream();
            CryptoStream cryptoStream = null;
            try
            {
                // input is read as hex pairs in either case. A trailing odd character is ignored.
                int length = input.Length / 2;
                byte[] buffer = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    buffer[i] = (byte)Convert.ToInt32(input.Substring(i * 2, 2), 0x10);
                }

                provider.Key = Encoding.ASCII.GetBytes(key);
                provider.IV = Encoding.ASCII.GetBytes(key);
                cryptoStream = new CryptoStream(stream, provider.CreateDecryptor(), CryptoStreamMode.Write);
                cryptoStream.Write(buffer, 0, buffer.Length);
                cryptoStream.FlushFinalBlock();

                // Decoding with Encoding.Default mirrors Encrypt, so both sides need the same code
                // page to get the same text back.
                return Encoding.Default.GetString(stream.ToArray());
            }
            catch (Exception e)
            {
                //末块解密失败的加密流不再关闭：关闭会重做末块并再次抛出
                cryptoStream = null;
                ErrorLog.Instance.Write(e);
                return null;
            }
            finally
            {
                provider.Clear();
                stream.Close();

                if (cryptoStream != null)
                {
                    cryptoStream.Close();
                }
            }
        }

        /// <summary>
        /// Verify the input and MD5Hash is equal.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="hash"></param>
        /// <returns></returns>
        public static bool VerifyMD5Hash(string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetHash(input);

            // Create a StringComparer an comare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // OrdinalIgnoreCase accepts hash in upper- or lower-case hex.
            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Generate Hash value for using MD5 arithmetic
        /// </summary>
        /// <param name="str">Plain text</param>
        /// <param name="is16bit">16 or 32 characters Hash</param>
        /// <returns></returns>
        public static string Hash(string str, bool is16bit)
        {
            if (is16bit)//16bit
            {
                // Offsets 8..23 of the 32 lower-case hex characters form the 16-character form.
                return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower().Substring(8, 16);
            }
            else//32bit
            {
                return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower();
            }
        }
    }
}
