/*
 * Encrypts and decrypts with RSA and OAEP padding for Base64 strings, byte arrays and whole files,
 * all through one RSACryptoServiceProvider. Each Encrypt and Decrypt call first loads the given
 * XML key into that instance. GetPublicKey and GetPrivateKey then return the key loaded last, not
 * the one generated at construction. Files are processed in blocks, because RSA can only encrypt
 * data shorter than its key. Errors are logged and produce null or a partly written output file.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using ElleRa.Base;

namespace ElleRa.Security
{
	public sealed class RSAHelper
	{
        /// <summary>
        /// This instance is shared by all methods, and every Encrypt or Decrypt call replaces its
        /// key.
        /// </summary>
        private RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        /// <summary>
        /// 获取公钥
        /// </summary>
		public string GetPublicKey()
		{
            return rsa.ToXmlString(false);

		}
        /// <summary>
        /// 获取私钥
        /// </summary>
        public string GetPrivateKey()
		{
            return rsa.ToXmlString(true);
		}



		#region 加密方法

		/// <summary>
		/// input must be Base64 text, which is decoded to bytes before encryption, and the
		/// ciphertext is returned as Base64.
		/// </summary>
		public string Encrypt(string input, string publicKey)
		{
			try
			{
                rsa.FromXmlString(publicKey);
                byte[] data = rsa.Encrypt(Convert.FromBase64String(input), true);
                return Convert.ToBase64String(data);
			}
			catch (Exception e)
			{
                ErrorLog.Instance.Write(e);
				return null;
			}
		}


		#endregion

		#region 解密方法

		/// <summary>
		/// The decrypted bytes are returned Base64-encoded rather than as text, so a round trip
		/// gives back the Base64 string passed to Encrypt.
		/// </summary>
		public string Decrypt(string input, string privateKey)
		{
			try
			{
				rsa.FromXmlString(privateKey);
                byte[] data=rsa.Decrypt(Convert.FromBase64String(input), true);
                return Convert.ToBase64String(data);

			}
			catch (Exception e)
			{
                ErrorLog.Instance.Write(e);
                return null;
			}
		}


		#endregion

        #region 加密方法
        public byte[] Encrypt(byte[] input, string publicKey)
        {
            try
            {
                rsa.FromXmlString(publicKey);
                return rsa.Encrypt(input, true);
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }
        }
        #endregion

        #region 解密方法
        public byte[] Decrypt(byte[] input, string privateKey)
        {
            try
            {
                rsa.FromXmlString(privateKey);
                return rsa.Decrypt(input, true);
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
                return null;
            }
        }
        #endregion

        #region 加密文件方法
        public void Encrypt(string inFileName,string outFileName,string publicKey)
        {
            FileStream ifs = null;
            FileStream ofs = null;
            try
            {
                rsa.FromXmlString(publicKey);
                ifs=new FileStream(inFileName,FileMode.Open,FileAccess.Read);
                ofs =new  FileStream(outFileName,FileMode.OpenOrCreate,FileAccess.Write);
                // OpenOrCreate keeps an existing file, so it is truncated here to stop old bytes
                // from remaining after shorter output.
                ofs.SetLength(0);
                // OAEP with SHA-1 leaves the key length in bytes minus 42 for data. For example, a
                // 1024-bit key gives 128 - 42 = 86 plaintext bytes per block, and each block
                // encrypts to 128 bytes.
                int blockSize = rsa.KeySize / 8 - 42;
                byte[] buffer=new byte[blockSize];
                long offset=0;
                long length=ifs.Length;
                while(offset<length)
                {
                    int size=ifs.Read(buffer,0,blockSize);
                    if (size <= 0)
                    {
                        break;
                    }
                    // The last read may return fewer bytes than blockSize, so only the bytes
                    // actually read are encrypted.
                    byte[] chunk = new byte[size];
                    Array.Copy(buffer, chunk, size);
                    byte[] value=rsa.Encrypt(chunk, true);
                    ofs.Write(value,0,value.Length);
                    offset+= size;
                }
                
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
            }finally
            {
                if(ofs!=null)
                {
                    ofs.Close();
                }
                if(ifs!=null)
                {
                    ifs.Close();
                }
            }
        }
        #endregion

        #region 解密文件方法
        public void Decrypt(string inFileName,string outFileName,string privateKey)
        {
            FileStream ifs = null;
            FileStream ofs = null;
            try
            {
                rsa.FromXmlString(privateKey);
                ifs=new FileStream(inFileName,FileMode.Open,FileAccess.Read);
                ofs =new  FileStream(outFileName,FileMode.OpenOrCreate,FileAccess.Write);
                ofs.SetLength(0);
                // Each encrypted block is exactly the key length, so a 1024-bit key reads 128-byte
                // blocks and each one yields at most 86 plaintext bytes.
                int blockSize = rsa.KeySize / 8;
                byte[] buffer=new byte[blockSize];
                long offset=0;
                long length=ifs.Length;
                while(offset<length)
                {
                    int size=ifs.Read(buffer,0,blockSize);
                    if (size <= 0)
                    {
                        break;
                    }
                    byte[] chunk = new byte[size];
                    Array.Copy(buffer, chunk, size);
                    byte[] value=rsa.Decrypt(chunk, true);
                    ofs.Write(value,0,value.Length);
                    offset+= size;
                }
                
            }
            catch (Exception e)
            {
                ErrorLog.Instance.Write(e);
            }finally
            {
                if(ofs!=null)
                {
                    ofs.Close();
                }
                if(ifs!=null)
                {
                    ifs.Close();
                }
            }
        }
        #endregion
    }



}
