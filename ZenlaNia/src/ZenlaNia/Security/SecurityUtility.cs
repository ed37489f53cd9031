using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace ZenlaNia.Security
{
	/// <summary>
	/// Signatures, certificate encryption and password strength.
	/// </summary>
	public static class SecurityUtility
	{
		#region Fields

		/// <summary>
		/// The subject names the known certificates carry.
		/// </summary>
		static string GetSubjectName(KnownCertificate certificate)
		{
			switch (certificate)
			{
				case KnownCertificate.BackOffice:
					return "Citavi BackOffice";
				default:
					throw new ArgumentOutOfRangeException(nameof(certificate));
			}
		}

		/// <summary>
		/// The publisher whose signature program files (add-ons) must carry.
		/// </summary>
		const string FilePublisherName = "ZenlaNia";

		#endregion

		#region Signatures

		/// <summary>
		/// Whether the XML signature in <paramref name="document"/> is valid for <paramref name="key"/>. A document without signature is not valid.
		/// </summary>
		public static bool CheckSignature(XmlDocument document, RSA key)
		{
			if (document == null || key == null) return false;
			var signatureNodes = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
			if (signatureNodes.Count != 1) return false;

			var signedXml = new SignedXml(document);
			signedXml.LoadXml((XmlElement)signatureNodes[0]);
			return signedXml.CheckSignature(key);
		}

		/// <summary>
		/// Whether <paramref name="signature"/> (Base64) is the signature of <paramref name="data"/> (UTF-8) by the key of <paramref name="certificate"/>.
		/// </summary>
		public static bool VerifyWithCertificate(string data, string signature, X509Certificate2 certificate)
		{
			if (data == null || string.IsNullOrEmpty(signature) || certificate == null) return false;
			byte[] signatureBytes;
			try
			{
				signatureBytes = Convert.FromBase64String(signature);
			}
			catch (FormatException)
			{
				return false;
			}

			var rsa = certificate.GetRSAPublicKey();
			if (rsa == null) return false;
			var bytes = Encoding.UTF8.GetBytes(data);
			return rsa.VerifyData(bytes, signatureBytes, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
				|| rsa.VerifyData(bytes, signatureBytes, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
		}

		/// <summary>
		/// Whether the file carries a valid Authenticode signature of the program's publisher.
		/// </summary>
		public static bool ValidateGARRETRAFileCertifcate(string filePath)
		{
			X509Certificate2 certificate;
			try
			{
				certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
			}
			catch (CryptographicException)
			{
				return false;
			}
			catch (PlatformNotSupportedException)
			{
				return false;
			}

			if (certificate.GetNameInfo(X509NameType.SimpleName, false)?.IndexOf(FilePublisherName, StringComparison.OrdinalIgnoreCase) < 0) return false;
			using (var chain = new X509Chain())
			{
				chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				return chain.Build(certificate);
			}
		}

		#endregion

		#region Encryption

		/// <summary>
		/// <paramref name="text"/> encrypted with the public key of <paramref name="certificate"/>, as Base64.
		/// </summary>
		public static string EncryptWithCertificate(string text, X509Certificate2 certificate, bool useOaepPadding)
		{
			var rsa = certificate.GetRSAPublicKey() ?? throw new ApplicationException("The certificate has no RSA key.");
			var padding = useOaepPadding ? RSAEncryptionPadding.OaepSHA1 : RSAEncryptionPadding.Pkcs1;
			return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text ?? string.Empty), padding));
		}

		/// <summary>
		/// Decrypts Base64 text encrypted for a known certificate, with that certificate's private key from the certificate stores.
		/// Throws <see cref="ApplicationException"/> when the text or the key is missing or does not fit.
		/// </summary>
		public static string DecryptWithCertificate(string text, KnownCertificate knownCertificate)
		{
			var certificate = FindCertificate(GetSubjectName(knownCertificate))
				?? throw new ApplicationException("The certificate " + knownCertificate + " with a private key is not installed.");
			try
			{
				var rsa = certificate.GetRSAPrivateKey();
				var bytes = Convert.FromBase64String(text);
				try
				{
					return Encoding.UTF8.GetString(rsa.Decrypt(bytes, RSAEncryptionPadding.OaepSHA1));
				}
				catch (CryptographicException)
				{
					return Encoding.UTF8.GetString(rsa.Decrypt(bytes, RSAEncryptionPadding.Pkcs1));
				}
			}
			catch (Exception exception) when (exception is CryptographicException || exception is FormatException || exception is ArgumentNullException)
			{
				throw new ApplicationException("The text could not be decrypted with the certificate " + knownCertificate + ".", exception);
			}
		}

		static X509Certificate2 FindCertificate(string subjectName)
		{
			foreach (var location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
			{
				try
				{
					using (var store = new X509Store(StoreName.My, location))
					{
						store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
						var found = store.Certificates.Find(X509FindType.FindBySubjectName, subjectName, false).Cast<X509Certificate2>().FirstOrDefault(c => c.HasPrivateKey);
						if (found != null) return found;
					}
				}
				catch (CryptographicException)
				{
					// The store does not exist here.
				}
			}
			return null;
		}

		#endregion

		#region Hashes

		/// <summary>
		/// The SHA-1 hash of the text's UTF-8 bytes as upper-case hexadecimal digits; null for null.
		/// </summary>
		public static string GetSha1Hash(string text)
		{
			if (text == null) return null;
			using (var sha1 = SHA1.Create())
			{
				return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty);
			}
		}

		#endregion

		#region Passwords

		/// <summary>
		/// Rates a password by its length and the kinds of characters in it (lower and upper case, digits, others).
		/// </summary>
		public static PasswordStrength EvaluatePasswordStrength(string password)
		{
			if (string.IsNullOrEmpty(password) || password.Length < 6) return PasswordStrength.None;

			var kinds = 0;
			if (password.Any(char.IsLower)) kinds++;
			if (password.Any(char.IsUpper)) kinds++;
			if (password.Any(char.IsDigit)) kinds++;
			if (password.Any(c => !char.IsLetterOrDigit(c))) kinds++;

			var score = kinds + (password.Length >= 8 ? 1 : 0) + (password.Length >= 12 ? 1 : 0);
			if (score >= 5) return PasswordStrength.Good;
			if (score >= 4) return PasswordStrength.Average;
			return PasswordStrength.Poor;
		}

		#endregion
	}
}
