/*
 * Encrypts and decrypts strings with AES under one 256-bit key, which PBKDF2 derives from a fixed
 * passphrase and salt, so every process derives the same key. Each Encrypt picks a fresh IV and
 * writes it as the first 16 bytes, and Decrypt reads it back.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DRALAVO.Mims.Common
{
    /// <summary>
    /// AES encryption of the strings kept in settings and configuration files. The output is Base64
    /// (a random IV, then the cipher text); null and empty strings pass through unchanged.
    /// </summary>
    public static class Encryption
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("DRALAVO.Mims.Common.Encryption");

        /// <summary>
        /// Lazy runs the costly derivation once, on first use, and shares it across threads.
        /// Changing the passphrase, salt, iteration count or length makes existing encrypted text
        /// unreadable.
        /// </summary>
        private static readonly Lazy<byte[]> Key = new Lazy<byte[]>(() =>
        {
            using (var derive = new Rfc2898DeriveBytes("MIMS configuration settings", Salt, 10000))
            {
                return derive.GetBytes(32);
            }
        });

        public static string Encrypt(string plain)
        {
            if (string.IsNullOrEmpty(plain))
            {
                return plain;
            }

            using (var aes = Aes.Create())
            using (var output = new MemoryStream())
            {
                aes.Key = Key.Value;
                aes.GenerateIV();
                output.Write(aes.IV, 0, aes.IV.Length);
                // Disposing the CryptoStream writes the final padded block before ToArray, which
                // still works on the closed MemoryStream. "hello" (5 bytes) pads to 16, so 16 + 16
                // bytes give 44 Base64 characters.
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes(plain);
                    crypto.Write(bytes, 0, bytes.Length);
                }

                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string Decrypt(string cipher)
        {
            if (string.IsNullOrEmpty(cipher))
            {
                return cipher;
            }

            var data = Convert.FromBase64String(cipher);
            using (var aes = Aes.Create())
            {
                aes.Key = Key.Value;
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
