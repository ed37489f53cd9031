/*
 * Stores a user's login for an online data source as encrypted username, password and group
 * strings. How they are encrypted depends on AccountKey. With no key, a padding-free helper is
 * used. With a key, the reversed key serves as the AES key together with the shared _salt.
 * SetCredentials encrypts, ApplyCredentials decrypts, and GetEncryptedCredentials re-encrypts
 * under another account key so SetEncryptedCredentials can store the result elsewhere unchanged.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using System;
using System.Linq;
using System.Xml;
namespace ZenlaNia.Citavi.Settings
{
    public class OnlineRequestCredential
    {
        /// <summary>
        /// Becomes true only through the keyed path of SetCredentials; LoadC4Settings can only set
        /// it back to false.
        /// </summary>
        private bool _isValid = false;

        public OnlineRequestCredential() { }

        /// <summary>
        /// Private and internal properties carry JsonProperty so Json.NET persists the encrypted
        /// values and the key that selects the scheme.
        /// </summary>
        [JsonProperty]
        internal string AccountKey { get; set; }
        [JsonProperty]
        private string Group { get; set; }
        public string DisplayName { get; set; }
        public Guid Id { get; set; }
        [JsonIgnore]
        internal bool IsValid => _isValid;

        [JsonProperty]
        private string Password { get; set; }
        [JsonProperty]
        private string Username { get; set; }

        /// <summary>
        /// Decrypts with the scheme chosen by AccountKey. If any decryption fails, all three
        /// outputs are returned empty, never partly filled.
        /// </summary>
        public void ApplyCredentials(out string username, out string password, out string group)
        {
            try
            {
                if (string.IsNullOrEmpty(AccountKey))
                {
                    username = CryptographyHelper.DecryptWithoutPadding(Username);
                    password = CryptographyHelper.DecryptWithoutPadding(Password);
                    group = CryptographyHelper.DecryptWithoutPadding(Group);
                }
                else
                {
                    // The key is the account key reversed, so "abc" yields "cba" as the AES key.
                    string aesKey = new string(StringUtility.Reverse(AccountKey, false).ToArray());
                    username = CryptographyHelper.Decrypt(Username, aesKey, _salt);
                    password = CryptographyHelper.Decrypt(Password, aesKey, _salt);
                    group = CryptographyHelper.Decrypt(Group, aesKey, _salt);
                }
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e, severityLevel: SeverityLevel.Warning);
                username = string.Empty;
                password = string.Empty;
                group = string.Empty;
            }
        }

        /// <summary>
        /// Produces the stored credentials encrypted for a different account key. It first decrypts
        /// with this instance's own scheme and then encrypts under the supplied key. With an empty
        /// accountKey, the stored ciphertext is returned as is. It returns false on any failure,
        /// and the outputs then keep whatever was assigned before the failure.
        /// </summary>
        internal bool GetEncryptedCredentials(out string username, out string password, out string group, string accountKey)
        {
            username = string.Empty;
            password = string.Empty;
            group = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(accountKey))
                {
                    string aesKey = new string(StringUtility.Reverse(accountKey, false).ToArray());
                    if (string.IsNullOrEmpty(AccountKey))
                    {
                        username = CryptographyHelper.DecryptWithoutPadding(Username);
                        password = CryptographyHelper.DecryptWithoutPadding(Password);
                        group = CryptographyHelper.DecryptWithoutPadding(Group);
                    }
                    else
                    {
                        username = CryptographyHelper.Decrypt(Username, new string(StringUtility.Reverse(AccountKey, false).ToArray()), _salt);
                        password = CryptographyHelper.Decrypt(Password, new string(StringUtility.Reverse(AccountKey, false).ToArray()), _salt);
                        group = CryptographyHelper.Decrypt(Group, new string(StringUtility.Reverse(AccountKey, false).ToArray()), _salt);
                    }
                    username = CryptographyHelper.Encrypt(username, aesKey, _salt);
                    password = CryptographyHelper.Encrypt(password, aesKey, _salt);
                    group = CryptographyHelper.Encrypt(group, aesKey, _salt);

                }
                else
                {
                    username = Username;
                    password = Password;
                    group = Group;
                }
                return true;
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e, severityLevel: SeverityLevel.Warning);
                return false;
            }
        }

        /// <summary>
        /// Reads the legacy XML credential elements in any order; both "Username" and "UserName"
        /// spellings are accepted.
        /// </summary>
        internal void LoadC4Settings(XmlReader reader)
        {
            DateTime expiryDate = DateTime.MinValue;
            while (XmlReaderUtility.ReadToElement(reader))
            {
                switch (reader.Name)
                {
                    case "DisplayName":
                        DisplayName = reader.ReadString();
                        break;
                    case "Id":
                        // The Guid constructor throws on malformed text, and that exception is not
                        // caught here.
                        Id = new Guid(reader.ReadString());
                        break;
                    case "Username":
                    case "UserName":
                        Username = reader.ReadString();
                        break;
                    case "Password":
                        Password = reader.ReadString();
                        break;
                    case "Group":
                        Group = reader.ReadString();
                        break;
                    case "ExpiryDate":
                        // The expiry date is stored encrypted. Any failure to decrypt or parse
                        // counts as already expired.
                        try
                        {
                            expiryDate = DateTime.Parse(CryptographyHelper.DecryptWithoutPadding(reader.ReadString()));
                        }
                        catch
                        {
                            expiryDate = DateTime.MinValue;
                        }
                        break;
                }
            }
            // A missing ExpiryDate leaves MinValue, which is always earlier than now, so such a
            // credential is marked invalid.
            if (expiryDate < DateTime.Now)
            {
                _isValid = false;
            }
        }

        /// <summary>
        /// The scheme follows AccountKey, so AccountKey must be set before calling this if keyed
        /// encryption is wanted. The early return skips setting _isValid.
        /// </summary>
        public void SetCredentials(string username, string password, string group)
        {
            if (string.IsNullOrEmpty(AccountKey))
            {
                Username = CryptographyHelper.EncryptWithoutPadding(username);
                Password = CryptographyHelper.EncryptWithoutPadding(password);
                Group = CryptographyHelper.EncryptWithoutPadding(@group);
                return;
            }
            string aesKey = new string(StringUtility.Reverse(AccountKey, false).ToArray());
            Username = CryptographyHelper.Encrypt(username, aesKey, _salt);
            Password = CryptographyHelper.Encrypt(password, aesKey, _salt);
            Group = CryptographyHelper.Encrypt(@group, aesKey, _salt);
            _isValid = true;
        }

        /// <summary>
        /// Expects values already encrypted for this instance's AccountKey, such as the outputs of
        /// GetEncryptedCredentials; they are stored without any conversion.
        /// </summary>
        internal void SetEncryptedCredentials(string username, string password, string group)
        {
            Username = username;
            Password = password;
            Group = group;
        }

        /// <summary>
        /// Used in every keyed Encrypt and Decrypt call in this class, so data written with it must
        /// be read back with the same value.
        /// </summary>
        private static string _salt = "<SALT>";
    }
}
