using System.Security.Cryptography;
using System.Text;

namespace Ipe300Common
{
    /// <summary>
    /// The AES transforms of the security file. Key and IV are the placeholders of the source; they
    /// are used as they stand (no key is made here), so until the real values are filled in,
    /// creating a transform throws CryptographicException.
    /// </summary>
    public static class CryptoServiceProvider
    {
        private static readonly string _aesKey = "<AES_KEY>";
        private static readonly string _aesIV = "<AES_IV>";

        private static Aes createAes()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(_aesKey);
            aes.IV = Encoding.UTF8.GetBytes(_aesIV);
            return aes;
        }

        public static ICryptoTransform createEncryptor()
        {
            using (Aes aes = createAes())
                return aes.CreateEncryptor();
        }

        public static ICryptoTransform createDecryptor()
        {
            using (Aes aes = createAes())
                return aes.CreateDecryptor();
        }
    }
}
