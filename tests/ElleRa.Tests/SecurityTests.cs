/*
 * Checks the hashing, symmetric and RSA helpers through round trips, known digests and a decrypt
 * with the framework's own Rijndael. Bad keys, corrupt padding and malformed input are expected to
 * come back as null or an empty string rather than as exceptions. TempFile writes fixed content to
 * the temp folder so that file encryption can be checked byte for byte after decrypting.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ElleRa.Common;
using ElleRa.Security;
using Xunit;

namespace ElleRa.Tests
{
    /// <summary>
    /// MD5、对称加密与 RSA
    /// </summary>
    public class SecurityTests
    {
        /// <summary>
        /// Overwrites any earlier file of the same name, so each run starts from the given bytes.
        /// </summary>
        static string TempFile(string name, byte[] content)
        {
            string path = Path.Combine(Path.GetTempPath(), "ellera-" + name);
            File.WriteAllBytes(path, content);
            return path;
        }

        [Fact]
        public void Md5HashVerifyAndDesWithKey()
        {
            // GetHash emits lowercase hex, while VerifyMD5Hash accepts the uppercase digest, so
            // its comparison ignores case.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.GetHash("abc"));
            Assert.True(MD5Helper.VerifyMD5Hash("abc", "900150983CD24FB0D6963F7D28E17F72"));
            Assert.False(MD5Helper.VerifyMD5Hash("abd", "900150983cd24fb0d6963f7d28e17f72"));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.Hash("abc", false));
            // With true, Hash returns the 16 middle hex digits, characters 8 to 23 of the full
            // 32-digit digest.
            Assert.Equal("3cd24fb0d6963f7d", MD5Helper.Hash("abc", true));

            // Encrypt takes an 8-character key and produces uppercase hex, which Decrypt reverses
            // with the same key.
            string secret = MD5Helper.Encrypt("明文 text", "12345678");
            Assert.Matches("^[0-9A-F]+$", secret);
            Assert.Equal("明文 text", MD5Helper.Decrypt(secret, "12345678"));
            // 密钥不是 8 个字符：记日志，返回 null
            Assert.Null(MD5Helper.Encrypt("text", "short"));
            // 密钥不对，末块填充无效：返回 null，不抛出
            Assert.Null(MD5Helper.Decrypt(secret, "87654321"));
        }

        [Fact]
        public void ComFunctionCheckAndMd5()
        {
            // chekString returns 1 when any one of these punctuation characters appears and 0
            // otherwise; spaces, letters, digits and underscores pass.
            Assert.Equal(0, ComFunction.chekString("plain text_1"));
            foreach (char c in "'*=()&%$#!;")
            {
                Assert.Equal(1, ComFunction.chekString("a" + c + "b"));
            }
            // MD5Encrypt gives the same digest as GetHash, but in uppercase.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", ComFunction.MD5Encrypt("abc"));
        }

        [Fact]
        public void SymmetricHelpersRoundTripTextBytesAndFiles()
        {
            // Each algorithm is tried with a key alone and with a key plus a vector. TripleDES is
            // given a 24-character key.
            SymmetricAlgorithmHelper[] helpers =
            {
                new DESHelper("secret"), new DESHelper("secret", "vector"),
                new RC2Helper("secret"), new RC2Helper("secret", "vector"),
                new TripleDESHelper("a-key-of-24-characters!!"), new TripleDESHelper("a-key-of-24-characters!!", "vector"),
                new RijndaelHelper("secret"), new RijndaelHelper("secret", "vector"),
            };
            // Each byte is i * 7 wrapped modulo 256.
            byte[] data = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();
            string plain = TempFile("plain", data), cipher = Path.Combine(Path.GetTempPath(), "ellera-cipher");
            string back = Path.Combine(Path.GetTempPath(), "ellera-back");
            foreach (SymmetricAlgorithmHelper helper in helpers)
            {
                string text = helper.Encrypt("加密 text");
                Assert.NotEqual("加密 text", text);
                Assert.Equal("加密 text", helper.Decrypt(text));
                Assert.Equal(data, helper.Decrypt(helper.Encrypt(data)));

                helper.Encrypt(plain, cipher);
                // Only the first 1000 bytes of the cipher file are compared, because padding can
                // make it longer than the plain file.
                Assert.NotEqual(data, File.ReadAllBytes(cipher).Take(data.Length).ToArray());
                helper.Decrypt(cipher, back);
                Assert.Equal(data, File.ReadAllBytes(back));
            }
            // Text that is not valid Base64 makes the string Decrypt return an empty string.
            Assert.Equal(string.Empty, new DESHelper("secret").Decrypt("not base64!"));
            // 密钥不对，末块填充无效：返回空串或 null，不抛出
            string wrongKey = new DESHelper("secret").Encrypt("加密 text");
            Assert.Equal(string.Empty, new DESHelper("other").Decrypt(wrongKey));
            // The byte-array Decrypt reports the same wrong-key failure as null, while the string
            // form returns an empty string.
            Assert.Null(new DESHelper("other").Decrypt(Convert.FromBase64String(wrongKey)));
        }

        [Fact]
        public void RijndaelHelperWritesRijndael()
        {
            RijndaelHelper helper = new RijndaelHelper("secret", "vector");
            byte[] cipher = Convert.FromBase64String(helper.Encrypt("Rijndael"));
            using (Rijndael rijndael = Rijndael.Create())
            {
                // The helper's key is the ASCII secret left-padded with spaces to 32 bytes, its
                // vector is right-padded to 16, and the plaintext is UTF-8; changing any of these
                // breaks this match.
                rijndael.Key = Encoding.ASCII.GetBytes("secret".PadLeft(32));
                rijndael.IV = Encoding.ASCII.GetBytes("vector".PadRight(16));
                byte[] plain = rijndael.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length);
                Assert.Equal("Rijndael", Encoding.UTF8.GetString(plain));
            }
        }

        [Fact]
        public void RsaKeysTextBytesAndFiles()
        {
            // Each RSAHelper gets its own key pair. Keys are exported as XML, and only the private
            // export contains the D element.
            RSAHelper rsa = new RSAHelper();
            string publicKey = rsa.GetPublicKey(), privateKey = rsa.GetPrivateKey();
            Assert.Contains("<Modulus>", publicKey);
            Assert.DoesNotContain("<D>", publicKey);
            Assert.Contains("<D>", privateKey);

            RSAHelper other = new RSAHelper();
            string text = Convert.ToBase64String(Encoding.UTF8.GetBytes("公钥加密"));
            // Encryption uses only the supplied public key, so another instance can encrypt for
            // rsa and only rsa's private key decrypts. The input is Base64 of UTF-8 bytes and
            // comes back in that same form.
            string cipher = other.Encrypt(text, publicKey);
            Assert.NotEqual(text, cipher);
            Assert.Equal(text, rsa.Decrypt(cipher, privateKey));
            byte[] data = { 1, 2, 3, 4 };
            Assert.Equal(data, rsa.Decrypt(other.Encrypt(data, publicKey), privateKey));

            // 多个块的文件：1024 位密钥每块 86 字节明文、128 字节密文
            byte[] content = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            string plain = TempFile("rsa-plain", content), encrypted = plain + ".rsa", decrypted = plain + ".back";
            other.Encrypt(plain, encrypted, publicKey);
            // 300 bytes need ceil(300 / 86) = 4 blocks, so the encrypted file is 4 × 128 = 512
            // bytes.
            Assert.Equal(4 * 128, new FileInfo(encrypted).Length);
            rsa.Decrypt(encrypted, decrypted, privateKey);
            Assert.Equal(content, File.ReadAllBytes(decrypted));

            // Malformed key XML, a string that is not a key, and decrypting with the public key
            // all give null.
            Assert.Null(rsa.Encrypt(text, "<RSAKeyValue>bad</RSAKeyValue>"));
            Assert.Null(rsa.Decrypt(data, "not a key"));
            Assert.Null(new RSAHelper().Decrypt(cipher, publicKey));
        }
    }
}
