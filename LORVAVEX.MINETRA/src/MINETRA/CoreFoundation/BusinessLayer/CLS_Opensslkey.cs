using System;
using System.IO;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;

namespace LORVAVEX.MINETRA.CoreFoundation.BusinessLayer
{
    /// <summary>
    /// Signatures with the private key of an e.firma (.key: PKCS#8 encrypted with its password).
    /// </summary>
    public class CLS_Opensslkey
    {
        /// <summary>
        /// The SHA-256 RSA signature of Text (UTF-8), in Base64.
        /// </summary>
        public string SignString(string KeyPath, string Password, string Text)
        {
            try
            {
                ISigner Signer = SignerUtilities.GetSigner("SHA256withRSA");
                Signer.Init(true, PrivateKeyFactory.DecryptKey(Password.ToCharArray(), File.ReadAllBytes(KeyPath)));
                byte[] Data = Encoding.UTF8.GetBytes(Text);
                Signer.BlockUpdate(Data, 0, Data.Length);
                return Convert.ToBase64String(Signer.GenerateSignature());
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SignString: {0}", ex.Message));
            }
        }
    }
}
