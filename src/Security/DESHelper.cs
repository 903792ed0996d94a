using System.Security.Cryptography;

namespace ElleRa.Security
{
    /// <summary>
    ///DES对称加密算法
    /// </summary>
    public sealed class DESHelper:SymmetricAlgorithmHelper
    {
        /// <summary>
        /// 采用密钥，向量加密
        /// </summary>
        /// <param name="key">私钥</param>
        /// <param name="iv">向量</param>
        public DESHelper(string key, string iv)
            : base(key, iv)
        {
            sa = new DESCryptoServiceProvider();
            Key = key;
            IV = iv;
        }

        /// <summary>
        /// 采用密钥加密
        /// </summary>
        /// <param name="key">私钥</param>
        public DESHelper(string key)
            : base(key)
        {
            sa = new DESCryptoServiceProvider();
            Key = key;
            IV = "546#$$%^TyguyshdsufhsfwofnhKJHJKHIYhfiusf98*(^%$^&&(*&()$##@%%$RHGJJHHJ";
        }
    }
}
