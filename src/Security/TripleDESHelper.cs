/*
 * Binds SymmetricAlgorithmHelper to TripleDESCryptoServiceProvider, with the one-argument
 * constructor using a fixed IV string.
 */
using System.Security.Cryptography;

namespace ElleRa.Security
{
    /// <summary>
    /// TripleDES加密锅炉盘
    /// 2012-6-11
    /// </summary>
    public sealed  class TripleDESHelper:SymmetricAlgorithmHelper
    {

        public TripleDESHelper(string key, string iv)
            : base(key, iv)
        {
            // Assign sa first: the Key and IV setters call into it and would throw if it were
            // still null.
            this.sa = new TripleDESCryptoServiceProvider();
            this.Key = key;
            this.IV = iv;
        }
        public TripleDESHelper(string key)
            : base(key)
        {
            this.sa = new TripleDESCryptoServiceProvider();
            this.Key = key;
            this.IV = "#$^%&&*Yisifhsfjsljfslhgosdshf26382837sdfjskhf97(*&(*";//常量不可改动
        }
    }
}
