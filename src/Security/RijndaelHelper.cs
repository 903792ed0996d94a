/*
 * Configures the inherited symmetric helper with RijndaelManaged. Both constructors set sa and
 * then Key, and the one-argument form uses a fixed IV literal instead of a caller value.
 */
using System.Security.Cryptography;

namespace ElleRa.Security
{
    public sealed class RijndaelHelper : SymmetricAlgorithmHelper
    {
        public RijndaelHelper(string key, string iv)
            : base(key, iv)
        {
            sa = new RijndaelManaged();
            Key = key;
            IV = iv;
        }

        public RijndaelHelper(string key)
            : base(key)
        {
            sa = new RijndaelManaged();
            Key = key;
            IV = "#$^%&&*Yisifhsfjsljfslhgosdshf54642921sdfjskhf97(*&(*";
        }
    }
}
