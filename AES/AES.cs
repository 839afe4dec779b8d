using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace AES
{
    /// <summary>
    /// AES-256 in CBC mode with a key drawn from a password of any length. The output is salt, IV,
    /// cipher text and an HMAC over them, so a wrong password is told apart from a right one.
    /// </summary>
    public class AES
    {
        private const int SaltSize = 16;
        private const int MacSize = 32;

        public static byte[] AES_Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes)
        {
            byte[] salt = new byte[SaltSize];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            byte[] encKey, macKey;
            DeriveKeys(passwordBytes, salt, out encKey, out macKey);
            using (Aes aes = Aes.Create())
            {
                aes.Key = encKey;
                aes.GenerateIV();
                byte[] cipher;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    cipher = encryptor.TransformFinalBlock(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                byte[] body = salt.Concat(aes.IV).Concat(cipher).ToArray();
                using (HMACSHA256 hmac = new HMACSHA256(macKey))
                    return body.Concat(hmac.ComputeHash(body)).ToArray();
            }
        }

        /// <summary>
        /// Gives null when the data was not made by AES_Encrypt with this password.
        /// </summary>
        public static byte[] AES_Decrypt(byte[] bytesToBeDecrypted, byte[] passwordBytes)
        {
            if (bytesToBeDecrypted == null || bytesToBeDecrypted.Length < SaltSize * 2 + MacSize)
                return null;
            byte[] salt = bytesToBeDecrypted.Take(SaltSize).ToArray();
            byte[] body = bytesToBeDecrypted.Take(bytesToBeDecrypted.Length - MacSize).ToArray();
            byte[] mac = bytesToBeDecrypted.Skip(body.Length).ToArray();
            byte[] encKey, macKey;
            DeriveKeys(passwordBytes, salt, out encKey, out macKey);
            using (HMACSHA256 hmac = new HMACSHA256(macKey))
            {
                if (!hmac.ComputeHash(body).SequenceEqual(mac))
                    return null;
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = encKey;
                aes.IV = body.Skip(SaltSize).Take(SaltSize).ToArray();
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    return decryptor.TransformFinalBlock(body, SaltSize * 2, body.Length - SaltSize * 2);
            }
        }

        /// <summary>
        /// Lower-case hex of the SHA-256 of the UTF-8 text.
        /// </summary>
        public static string Sha256Hash(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                StringBuilder builder = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }

        private static void DeriveKeys(byte[] passwordBytes, byte[] salt, out byte[] encKey, out byte[] macKey)
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(passwordBytes, salt, 1000))
            {
                encKey = derive.GetBytes(32);
                macKey = derive.GetBytes(32);
            }
        }
    }
}
