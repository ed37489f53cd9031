/*
 * Encrypts and decrypts strings with Rijndael using a 128-bit block, a key and IV taken from
 * PasswordDeriveBytes over a password and salt, Encoding.Default for text and Base64 for
 * ciphertext. The three-argument pair takes the password and salt as arguments; the one-argument
 * methods share the two static fields. Each encrypt method only round-trips with the decrypt
 * method that uses the same padding.
 */
using System.Text;
using System.Security.Cryptography;
using System;

namespace ZenlaNia.Citavi
{
    public static class CryptographyHelper
    {
        /// <summary>
        /// Password and salt shared by every one-argument overload, so changing either makes text
        /// encrypted earlier undecryptable.
        /// </summary>
        private static string _pass = "PLACEHOLDER_PASS";
        private static string _salt = "PLACEHOLDER_SALT";


        /// <summary>
        /// Null or empty text comes back unchanged; any other text must be valid Base64 or
        /// Convert.FromBase64String throws.
        /// </summary>
        public static string Decrypt(string text, string pass, string salt)
        {
            if (string.IsNullOrEmpty(text)) return text;
            byte[] cipherBytes = Convert.FromBase64String(text);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(pass, Encoding.Default.GetBytes(salt));
            using (RijndaelManaged AES = new RijndaelManaged())
            {
                AES.KeySize = 256;
                // Key and IV come from one derived byte stream: the first 32 bytes are the key and
                // the next 16 the IV. Reordering these calls changes both.
                AES.Key = pdb.GetBytes(32);
                AES.BlockSize = 128;
                AES.IV = pdb.GetBytes(16);
                byte[] decryptedData;
                using (var cryptICryptoTransformo = AES.CreateDecryptor())
                {
                    decryptedData = cryptICryptoTransformo.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
                }
                return Encoding.Default.GetString(decryptedData);
            }
        }


        /// <summary>
        /// No null check, so null text makes Convert.FromBase64String throw ArgumentNullException.
        /// </summary>
        public static string Decrypt(string text)
        {
            byte[] cipherBytes = Convert.FromBase64String(text);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(_pass, Encoding.Default.GetBytes(_salt));
            using (RijndaelManaged AES = new RijndaelManaged())
            {
                AES.KeySize = 256;
                AES.Key = pdb.GetBytes(32);
                AES.BlockSize = 128;
                AES.IV = pdb.GetBytes(16);
                // Padding None keeps the zero bytes added by Encrypt(text). For a 20-byte
                // plaintext the result is 32 characters, the last 12 of them '\0'. The input must
                // be a multiple of 16 bytes.
                AES.Padding = PaddingMode.None;
                byte[] decryptedData;
                using (var cryptICryptoTransformo = AES.CreateDecryptor())
                {
                    decryptedData = cryptICryptoTransformo.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
                }
                return Encoding.Default.GetString(decryptedData);
            }
        }


        public static string DecryptWithoutPadding(string text)
        {
            // Whitespace-only text yields an empty string, and null throws at Trim.
            if (string.IsNullOrEmpty(text.Trim()))
                return string.Empty;

            byte[] cipherBytes = Convert.FromBase64String(text);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(_pass, Encoding.Default.GetBytes(_salt));
            using (RijndaelManaged AES = new RijndaelManaged())
            {
                AES.KeySize = 256;
                AES.Key = pdb.GetBytes(32);
                AES.BlockSize = 128;
                AES.IV = pdb.GetBytes(16);
                byte[] decryptedData;
                using (var cryptICryptoTransformo = AES.CreateDecryptor())
                {
                    decryptedData = cryptICryptoTransformo.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
                }
                return Encoding.Default.GetString(decryptedData);
            }
        }


        /// <summary>
        /// Padding stays at the RijndaelManaged default, PKCS7, so 20 bytes become 32 bytes and 44
        /// Base64 characters.
        /// </summary>
        public static string Encrypt(string text, string pass, string salt)
        {
            if (string.IsNullOrEmpty(text)) return text;
            byte[] clearTextBytes = Encoding.Default.GetBytes(text);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(pass, Encoding.Default.GetBytes(salt));
            using (RijndaelManaged AES = new RijndaelManaged())
            {
                AES.KeySize = 256;
                AES.Key = pdb.GetBytes(32);
                AES.BlockSize = 128;
                AES.IV = pdb.GetBytes(16);
                byte[] encryptedData;
                using (var cryptICryptoTransformo = AES.CreateEncryptor())
                {
                    encryptedData = cryptICryptoTransformo.TransformFinalBlock(clearTextBytes, 0, clearTextBytes.Length);
                }
                return Convert.ToBase64String(encryptedData);
            }
        }


        /// <summary>
        /// Null text throws in Encoding.GetBytes, unlike the other encrypt overloads.
        /// </summary>
        public static string Encrypt(string text)
        {
            byte[] clearTextBytes = Encoding.Default.GetBytes(text);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(_pass, Encoding.Default.GetBytes(_salt));
            using (RijndaelManaged AES = new RijndaelManaged())
            {
                AES.KeySize = 256;
                AES.Key = pdb.GetBytes(32);
                AES.BlockSize = 128;
                AES.IV = pdb.GetBytes(16);
                // Zero padding fills the last block to 16 bytes, so the output only matches
                // Decrypt(text).
                AES.Padding = PaddingMode.Zeros;
                byte[] encryptedData;
                using (var cryptICryptoTransformo = AES.CreateEncryptor())
                {
                    encryptedData = cryptICryptoTransformo.TransformFinalBlock(clearTextBytes, 0, clearTextBytes.Length);
                }
                return Convert.ToBase64String(encryptedData);
            }
        }


        /// <summary>
        /// Padding stays at its default, PKCS7, so the output pairs with DecryptWithoutPadding.
        /// </summary>
        public static string EncryptWithoutPadding(string text)
        {
            // Null is treated as empty, which encrypts to one full padding block of 16 bytes.
            if (text == null)
                text = string.Empty;
            byte[] clearTextBytes = Encoding.Default.GetBytes(text);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(_pass, Encoding.Default.GetBytes(_salt));
            using (RijndaelManaged AES = new RijndaelManaged())
            {
                AES.KeySize = 256;
                AES.Key = pdb.GetBytes(32);
                AES.BlockSize = 128;
                AES.IV = pdb.GetBytes(16);
                byte[] encryptedData;
                using (var cryptICryptoTransformo = AES.CreateEncryptor())
                {
                    encryptedData = cryptICryptoTransformo.TransformFinalBlock(clearTextBytes, 0, clearTextBytes.Length);
                }
                return Convert.ToBase64String(encryptedData);
            }
        }
    }
}
