/*
 * Wraps a SymmetricAlgorithm, supplied by a derived class, with string keys and encrypt/decrypt
 * helpers for strings, byte arrays and files. Setting Key or IV stores the string and at once
 * converts it to ASCII bytes of exactly the length the algorithm currently expects, so a derived
 * constructor must assign sa before either property. String methods use UTF-8 plaintext and Base64
 * ciphertext, byte methods use raw bytes, and file methods stream through a CryptoStream. Errors
 * are logged to ErrorLog.Instance and reported as an empty string or null, or for files not
 * reported to the caller at all.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace ElleRa.Security
{
    /// <summary>
    /// 对称加密锅炉盘
    /// 2012-6-11
    /// </summary>
    public abstract class SymmetricAlgorithmHelper
    {
        /// <summary>
        /// 对称加密算法实例
        /// </summary>
        protected SymmetricAlgorithm sa;
        /// <summary>
        /// 对称加密盐值
        /// </summary>
        private string key;
        /// <summary>
        /// 操作数值
        /// </summary>
        private string iv;

        /// <summary>
        /// 对称加密盐值
        /// </summary>
        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                this.key = value;
                // The algorithm's key is replaced on every set, so changing Key on a live instance
                // affects all later encrypt and decrypt calls.
                sa.Key = GetLegalKey();
            }
        }

        /// <summary>
        /// 操作数值
        /// </summary>
        public string IV
        {
            get
            {
                return iv;
            }
            set
            {
                iv = value;
                // As with Key, every set replaces the IV used by all later operations.
                sa.IV = GetLegalIV();
            }
        }

        /// <summary>
        /// 对称加密密钥（加解密）
        /// </summary>
        /// <returns></returns>
        private byte[] GetLegalKey()
        {
            string Key = this.key;
            // GenerateKey is called only to learn the byte length for the current key size; the
            // random key it makes is overwritten when the setter assigns the result.
            sa.GenerateKey();
            byte[] bytes = sa.Key;
            int KeyLength = bytes.Length;
            if (Key.Length > KeyLength)
            {
                Key = Key.Substring(0, KeyLength);
            }
            else
            {
                // Short keys are padded with spaces on the left; with a 16-byte key, "abc" becomes
                // 13 spaces followed by abc. A null key string throws when its length is read.
                Key = Key.PadLeft(KeyLength, ' ');
            }
            // ASCII encoding gives one byte per character, turning any non-ASCII character into
            // '?', so the byte count still equals the fitted length.
            return Encoding.ASCII.GetBytes(Key);
        }

        /// <summary>
        /// 对称加密操作数值（加解密）
        /// </summary>
        private byte[] GetLegalIV()
        {
            string iv = this.iv;
            // Same sizing step as GetLegalKey, applied to the block-sized IV.
            sa.GenerateIV();
            byte[] bytes = sa.IV;
            int IVLength = bytes.Length;
            if (iv.Length > IVLength)
            {
                iv = iv.Substring(0, IVLength);
            }
            else if (iv.Length < IVLength)
            {
                // Unlike the key, a short IV is padded on the right; with an 8-byte block, "abc"
                // becomes abc followed by five spaces. An IV already of the right length is used
                // unchanged.
                iv = iv.PadRight(IVLength, ' ');
            }
            return Encoding.ASCII.GetBytes(iv);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Key">盐值</param>
        /// <param name="IV">操作数值</param>
        public SymmetricAlgorithmHelper(string key, string iv)
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Key">盐值</param>
        public SymmetricAlgorithmHelper(string key)
        {
            
        }

        /// <summary>
        /// 加密功能
        /// </summary>
        /// <param name="input">输入数据</param>
        /// <returns>加密后的数据</returns>
        public string Encrypt(string input)
        {
            
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = null;
            try
            {
                // Plaintext is encoded as UTF-8, which StreamReader in Decrypt(string) also reads
                // by default.
                byte[] buffer = UTF8Encoding.UTF8.GetBytes(input);
                ICryptoTransform encryptor = sa.CreateEncryptor();
                cStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write);
                cStream.Write(buffer, 0, buffer.Length);
                // FlushFinalBlock writes the padded last block; "hi" (2 bytes) with an 8-byte
                // block gives 8 bytes of ciphertext, which is 12 Base64 characters.
                cStream.FlushFinalBlock();
                byte[] ret = mStream.ToArray();
                return Convert.ToBase64String(ret);
            }
            catch (Exception ex)
            {
                Base.ErrorLog.Instance.Write(ex);
                // Even empty input yields one padded block, so successful output is never empty
                // and an empty string here means failure.
                return string.Empty;
            }
            finally
            {
                mStream.Close();
                if (cStream != null)
                {
                    cStream.Close();
                }
            }
        }

        /// <summary>
        /// 解密功能
        /// </summary>
        /// <param name="input">输入的待解密字符串</param>
        /// <returns>解密后的数据</returns>
        public string Decrypt(string input)
        {
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = null;
            try
            {
                // Input must be Base64 such as Encrypt(string) produces; other text throws
                // FormatException into the catch.
                byte[] buffer = Convert.FromBase64String(input);
                mStream = new MemoryStream(buffer, 0, buffer.Length);
                ICryptoTransform decryptor = sa.CreateDecryptor();
                cStream = new CryptoStream(mStream, decryptor, CryptoStreamMode.Read);
                StreamReader sReader = new StreamReader(cStream);
                // ReadToEnd pulls every block through the decryptor, so a wrong key or IV, or
                // damaged data, typically fails here on the padding check.
                return sReader.ReadToEnd();
            }
            catch (Exception ex)
            {
                //末块解密失败的加密流不再关闭：关闭会重做末块并再次抛出
                cStream = null;
                Base.ErrorLog.Instance.Write(ex);
                // An empty string also results from decrypting an empty plaintext, so callers see
                // the two cases alike.
                return string.Empty;
            }
            finally
            {
                mStream.Close();
                if (cStream != null)
                {
                    cStream.Close();
                }
            }
        }

        /// <summary>
        /// 加密功能
        /// </summary>
        /// <param name="input">输入的待加密的数据</param>
        /// <returns>加密后的数据</returns>
        public byte[] Encrypt(byte[] input)
        {
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = null;
            try
            {
                mStream = new MemoryStream();
                ICryptoTransform encryptor = sa.CreateEncryptor();
                cStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write);
                cStream.Write(input, 0, input.Length);
                cStream.FlushFinalBlock();
                mStream.Close();
                // MemoryStream.ToArray still returns the written bytes after Close, so closing
                // mStream first does not lose the result.
                return mStream.ToArray();
            }
            catch (Exception ex)
            {
                Base.ErrorLog.Instance.Write(ex);
                // null marks failure; successful output always holds at least one block.
                return null;
            }
            finally
            {
                mStream.Close();
                if (cStream != null)
                {
                    cStream.Close();
                }
            }
        }

        /// <summary>
        /// 解密功能
        /// </summary>
        /// <param name="input">输入的待解密的数据</param>
        /// <returns>解密后的数据</returns>
        public byte[] Decrypt(byte[] input)
        {
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = null;
            try
            {
                mStream = new MemoryStream(input, 0, input.Length);
                ICryptoTransform decryptor = sa.CreateDecryptor();
                cStream = new CryptoStream(mStream, decryptor, CryptoStreamMode.Read);
                MemoryStream output = new MemoryStream();
                // CopyTo drains the decrypting stream to its end, which also checks and strips the
                // last block's padding.
                cStream.CopyTo(output);
                return output.ToArray();
                
            }
            catch (Exception ex)
            {
                //末块解密失败的加密流不再关闭：关闭会重做末块并再次抛出
                cStream = null;
                Base.ErrorLog.Instance.Write(ex);
                // null marks failure, distinct from the empty array returned for an empty
                // plaintext.
                return null;
            }
            finally
            {
                mStream.Close();
                if (cStream != null)
                {
                    cStream.Close();
                }
            }
        }

        /// <summary>
        /// 加密文件
        /// </summary>
        /// <param name="inFileName">输入文件名称</param>
        /// <param name="outFileName">输出文件名称</param>
        public void Encrypt(string inFileName, string outFileName)
        {
            FileStream inStream = null;
            FileStream outStream = null;
            CryptoStream encStream = null;
            try
            {
                //打开需加密的文件         
                inStream = new FileStream(inFileName, FileMode.Open, FileAccess.Read);
                //打开或创建加密后生成的密文文件
                outStream = new FileStream(outFileName, FileMode.OpenOrCreate, FileAccess.Write);
                // OpenOrCreate keeps an existing file's content, so SetLength(0) clears any older,
                // longer data before writing.
                outStream.SetLength(0);
                // Data moves in 100-byte chunks; a 250-byte file takes reads of 100, 100 and 50.
                byte[] bin = new byte[100];
                long rdlen = 0;
                long total = inStream.Length;

                int len;
                //创建加密流对象
                ICryptoTransform encrypto = sa.CreateEncryptor();

                encStream = new CryptoStream(outStream, encrypto, CryptoStreamMode.Write);
                // The loop ends once the bytes read reach the length taken before it started.
                while (rdlen < total)
                {
                    len = inStream.Read(bin, 0, bin.Length);
                    encStream.Write(bin, 0, len);
                    rdlen = rdlen + len;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the caller gets no signal and the output file may hold
                // partial data.
                Base.ErrorLog.Instance.Write(ex);
            }
            finally
            {
                //关闭加密流、输入文件流和输出文件流
                if (encStream != null)
                {
                    // Closing the CryptoStream writes the final padded block into outStream, so it
                    // has to happen before outStream is closed, as this order keeps.
                    encStream.Close();
                }
                if (outStream != null)
                {
                    outStream.Close();
                }
                if (inStream != null)
                {
                    inStream.Close();
                }
            }
        }

        /// <summary>
        /// 解密文件
        /// </summary>
        /// <param name="inFileName">加密后文件名称</param>
        /// <param name="outFileName">解密后文件名称</param>
        public void Decrypt(string inFileName, string outFileName)
        {
            FileStream inStream = null;
            FileStream outStream = null;
            CryptoStream decStream = null;
            try
            {
                //打开需解密的、已加密的文件
                inStream = new FileStream(inFileName, FileMode.Open, FileAccess.Read);
                //打开或创建解密后生成的文件
                outStream = new FileStream(outFileName, FileMode.OpenOrCreate, FileAccess.Write);
                // Clears a pre-existing output file, as in Encrypt, so no old bytes remain after
                // the plaintext.
                outStream.SetLength(0);
                byte[] bin = new byte[100];
                long rdlen = 0;
                long total = inStream.Length;

                int len;
                //创建解密流对象
                ICryptoTransform decrypto = sa.CreateDecryptor();

                // Ciphertext is written into a decrypting stream over the output file, so
                // plaintext lands in outFileName as it is produced.
                decStream = new CryptoStream(outStream, decrypto, CryptoStreamMode.Write);
                while (rdlen < total)
                {
                    len = inStream.Read(bin, 0, bin.Length);
                    decStream.Write(bin, 0, len);
                    rdlen = rdlen + len;
                }
            }
            catch (Exception ex)
            {
                // As in Encrypt, failures are only logged and the output file may be partly
                // written.
                Base.ErrorLog.Instance.Write(ex);
            }
            finally
            {
                //关闭解密流、输入文件流和输出文件流
                if (decStream != null)
                {
                    // Closing decStream handles the last block and strips its padding, so it has
                    // to come before outStream is closed.
                    decStream.Close();
                }
                if (outStream != null)
                {
                    outStream.Close();
                }
                if (inStream != null)
                {
                    inStream.Close();
                }
            }
        }
    }
}
