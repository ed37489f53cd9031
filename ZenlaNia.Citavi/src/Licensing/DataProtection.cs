/*
 * Saves data to a file encrypted with Windows DPAPI for the current user, and reads it back.
 * Encrypt protects the bytes and writes them to the file, while Decrypt reads the whole file and
 * unprotects it. Strings are converted through UTF-16 in both directions. The same entropy must be
 * passed on both sides.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZenlaNia.Citavi.Licensing
{
	internal static class DataProtection
	{
		#region Methods

		/// <summary>
		/// Makes 16 random bytes to use as entropy. The caller must keep them, because decrypting
		/// later needs the same bytes.
		/// </summary>
		internal static byte[] CreateRandomEntropy()
		{
			// Create a byte array to hold the random value.
			byte[] entropy = new byte[16];

			// Create a new instance of the RNGCryptoServiceProvider.
			// Fill the array with a random value.
			new RNGCryptoServiceProvider().GetBytes(entropy);

			// Return the array.
			return entropy;
		}

		internal static string DecryptToString(string filePath, byte[] entropy)
		{
			byte[] data = Decrypt(filePath, entropy);
			// Decodes as UTF-16 to match Encrypt(string), which encodes with Encoding.Unicode.
			return Encoding.Unicode.GetString(data);
		}

		internal static byte[] Decrypt(string filePath, byte[] entropy)
		{
			using (var fs = new FileStream(filePath, FileMode.Open))
			{
				return DecryptDataFromStream(entropy, fs);
			}
		}

		private static byte[] DecryptDataFromStream(byte[] entropy, Stream stream)
		{
			byte[] inBuffer = new byte[stream.Length];
			byte[] outBuffer;

			if (stream.CanRead)
			{
				stream.Read(inBuffer, 0, (int)stream.Length);
				// Unprotect only succeeds for the same Windows user and the same entropy that
				// Protect used. Otherwise it throws a CryptographicException.
				outBuffer = ProtectedData.Unprotect(inBuffer, entropy, DataProtectionScope.CurrentUser);
			}
			else
			{
				throw new IOException("Could not read the stream.");
			}

			return outBuffer;
		}

		internal static void Encrypt(string value, byte[] entropy, string filePath)
		{
			Encrypt(Encoding.Unicode.GetBytes(value), entropy, filePath);
		}

		internal static void Encrypt(byte[] data, byte[] entropy, string filePath)
		{
			// FileMode.Create overwrites any existing file, so each call replaces the earlier
			// content.
			using (var fs = new FileStream(filePath, FileMode.Create))
			{
				EncryptDataToStream(data, entropy, fs);
			}
		}

		private static void EncryptDataToStream(byte[] buffer, byte[] entropy, Stream stream)
		{
			byte[] encryptedData = ProtectedData.Protect(buffer, entropy, DataProtectionScope.CurrentUser);

			if (stream.CanWrite && encryptedData != null)
			{
				stream.Write(encryptedData, 0, encryptedData.Length);
			}
		}

		#endregion Methods
	}
}
