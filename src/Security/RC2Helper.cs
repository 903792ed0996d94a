/*
 * Binds SymmetricAlgorithmHelper to RC2CryptoServiceProvider; the one-argument constructor uses a
 * fixed built-in IV string.
 */
using System.Security.Cryptography;

namespace ElleRa.Security
{
    /// <summary>
    /// RC2加密锅炉盘
    /// 2012-6-11
    /// </summary>
    public sealed class RC2Helper : SymmetricAlgorithmHelper
    {
        public RC2Helper(string key, string iv)
            : base(key, iv)
        {
            // sa must be set before Key and IV, since their setters size the values against it.
            this.sa = new RC2CryptoServiceProvider();
            this.Key = key;
            this.IV = iv;
        }
        public RC2Helper(string key)
            : base(key)
        {
            this.sa = new RC2CryptoServiceProvider();
            this.Key = key;
            this.IV = "#$^%&&*Yisifhsfjsljfslhgosdshf54642921sdfjskhf97(*&(*";//常量不可改动
        }
    }
}
