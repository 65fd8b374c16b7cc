using System;
using System.Security.Cryptography;
using System.Text;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Reversible cipher for the password remembered in the registry's connection string
    /// (AES with a fixed key, as base64).
    /// </summary>
    public static class SymmetricCipher
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("WT-Technology-ConnectionString!!");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("OleDBConnString!");

        public static string Cipher(string plainText)
        {
            using (var aes = Aes.Create())
            using (var enc = aes.CreateEncryptor(Key, IV))
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText ?? "");
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decipher(string cipherText)
        {
            using (var aes = Aes.Create())
            using (var dec = aes.CreateDecryptor(Key, IV))
            {
                byte[] data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }

    public static class Hashing
    {
        /// <summary>
        /// MD5 of the UTF-8 text, as lower-case hex.
        /// </summary>
        public static string ComputeMD5ForString(string text)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// The vendor's master code is not available here: a new random value on every call,
        /// which no typed password matches.
        /// </summary>
        public static string GetDATOSSecurityCode()
        {
            return Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
        }
    }
}
