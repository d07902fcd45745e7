using System;
using System.Security.Cryptography;
using System.Text;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Encrypts the credentials sent to the licence service (AES, Base64 text).
    /// </summary>
    public static class CLS_Encryption
    {
        private const string Passphrase = "LORVAVEX.MINETRA";

        public static string Encrypt(string Text)
        {
            using (Aes Cipher = Aes.Create())
            using (SHA256 Hash = SHA256.Create())
            {
                Cipher.Key = Hash.ComputeHash(Encoding.UTF8.GetBytes(Passphrase));
                Cipher.IV = new byte[16];
                byte[] Plain = Encoding.UTF8.GetBytes(Text ?? string.Empty);
                using (ICryptoTransform Encryptor = Cipher.CreateEncryptor())
                    return Convert.ToBase64String(Encryptor.TransformFinalBlock(Plain, 0, Plain.Length));
            }
        }
    }
}
