// Stand-in for the maker's helper library HZQR.Common (no registry serves it): the encoding of ids
// and secrets handed to callers (ToEncrypt/ToDecrypt), and MD5 and SHA-1 digests for signatures.
// ToEncrypt is AES-256-CBC with a synthetic IV (the first 16 bytes of HMAC-SHA256 of the text), so
// equal texts give equal tokens and ToDecrypt checks the token; the output is URL-safe Base64.
// The keys are derived from the setting "EncryptKey".
using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace HZQR.Common
{
    public static class EncryptExtensions
    {
        private static byte[] Key(string purpose)
        {
            string secret = ConfigurationManager.AppSettings["EncryptKey"];
            if (string.IsNullOrEmpty(secret))
                throw new ConfigurationErrorsException("The setting 'EncryptKey' (the key of ToEncrypt/ToDecrypt) is not set.");
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(purpose + "|" + secret));
        }

        private static byte[] Mac(byte[] plain)
        {
            using (var hmac = new HMACSHA256(Key("mac")))
                return hmac.ComputeHash(plain).Take(16).ToArray();
        }

        private static Aes Cipher(byte[] iv)
        {
            var aes = Aes.Create();
            aes.Key = Key("enc");
            aes.IV = iv;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        /// <summary>The value's text as a token; null gives "".</summary>
        public static string ToEncrypt(this object value)
        {
            if (value == null || value is DBNull) return "";
            byte[] plain = Encoding.UTF8.GetBytes(value.ToString());
            byte[] iv = Mac(plain);
            using (var aes = Cipher(iv))
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] sealedText = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(iv.Concat(sealedText).ToArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        /// <summary>The text that ToEncrypt made the token of; "" when the token is empty or not one of its tokens.</summary>
        public static string ToDecrypt(this string token)
        {
            if (string.IsNullOrWhiteSpace(token)) return "";
            try
            {
                string text = token.Trim().Replace('-', '+').Replace('_', '/');
                byte[] data = Convert.FromBase64String(text.PadRight(text.Length + (4 - text.Length % 4) % 4, '='));
                if (data.Length < 32 || data.Length % 16 != 0) return "";
                byte[] iv = data.Take(16).ToArray();
                using (var aes = Cipher(iv))
                using (var decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, 16, data.Length - 16);
                    return Mac(plain).SequenceEqual(iv) ? Encoding.UTF8.GetString(plain) : "";
                }
            }
            catch (FormatException) { return ""; }
            catch (CryptographicException) { return ""; }
        }

        /// <summary>The whole number that the token stands for; null when it stands for none.</summary>
        public static int? ToDecryptInt32(this string token)
        {
            int value;
            return int.TryParse(token.ToDecrypt(), out value) ? value : (int?)null;
        }
    }

    public static class MD5Util
    {
        /// <summary>The MD5 digest of the text's UTF-8 bytes as 32 lower-case hex digits.</summary>
        public static string GetMD5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")).Select(b => b.ToString("x2")));
        }
    }

    public static class SHA1Util
    {
        /// <summary>The SHA-1 digest of the text's UTF-8 bytes as 40 lower-case hex digits (e.g. a JS-SDK signature).</summary>
        public static string SHA1Signature(string text)
        {
            using (var sha1 = SHA1.Create())
                return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")).Select(b => b.ToString("x2")));
        }
    }
}
