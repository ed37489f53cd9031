using System.Text;

namespace System.Security.Cryptography
{
	/// <summary>
	/// Bytes for the <see cref="Hash"/> and <see cref="Symmetric"/> helpers, made from text (UTF-8) or bytes,
	/// and read back as text, hexadecimal digits or bytes.
	/// </summary>
	public class Data
	{
		#region Constructors

		public Data(string text) => Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);

		public Data(byte[] bytes) => Bytes = bytes ?? new byte[0];

		#endregion

		#region Properties

		public byte[] Bytes { get; }

		public string Text => Encoding.UTF8.GetString(Bytes);

		/// <summary>
		/// The bytes as upper-case hexadecimal digits, two per byte.
		/// </summary>
		public string Hex => BitConverter.ToString(Bytes).Replace("-", string.Empty);

		public bool IsEmpty => Bytes.Length == 0;

		#endregion

		public override string ToString() => Hex;
	}

	/// <summary>
	/// Hashes data, with an optional salt appended to it.
	/// </summary>
	public class Hash
	{
		public enum Provider
		{
			MD5,
			SHA1,
			SHA256,
			SHA512
		}

		readonly Provider _provider;

		public Hash(Provider provider) => _provider = provider;

		public Data Calculate(Data data) => Calculate(data, null);

		public Data Calculate(Data data, Data salt)
		{
			var input = data?.Bytes ?? new byte[0];
			if (salt != null && !salt.IsEmpty)
			{
				var salted = new byte[input.Length + salt.Bytes.Length];
				Buffer.BlockCopy(input, 0, salted, 0, input.Length);
				Buffer.BlockCopy(salt.Bytes, 0, salted, input.Length, salt.Bytes.Length);
				input = salted;
			}
			using (var algorithm = Create())
			{
				return new Data(algorithm.ComputeHash(input));
			}
		}

		HashAlgorithm Create()
		{
			switch (_provider)
			{
				case Provider.SHA1: return SHA1.Create();
				case Provider.SHA256: return SHA256.Create();
				case Provider.SHA512: return SHA512.Create();
				default: return MD5.Create();
			}
		}
	}

	/// <summary>
	/// Encrypts and decrypts data with a symmetric algorithm in CBC mode with PKCS7 padding. The key is cut or padded
	/// (with zero bytes) to <see cref="KeySizeBits"/>; with the default initialization vector the vector is made from the key,
	/// so that the same key always gives the same result.
	/// </summary>
	public class Symmetric
	{
		#region Types

		public enum Provider
		{
			DES,
			TripleDES,
			RC2,
			Rijndael
		}

		#endregion

		#region Fields

		readonly Provider _provider;
		readonly bool _useDefaultInitializationVector;
		Data _key;
		int _keySizeBits;

		#endregion

		#region Constructors

		public Symmetric(Provider provider, bool useDefaultInitializationVector)
		{
			_provider = provider;
			_useDefaultInitializationVector = useDefaultInitializationVector;
			using (var algorithm = CreateAlgorithm())
			{
				_keySizeBits = algorithm.LegalKeySizes[0].MaxSize;
			}
		}

		#endregion

		#region Properties

		public int KeySizeBits
		{
			get => _keySizeBits;
			set
			{
				using (var algorithm = CreateAlgorithm())
				{
					if (!algorithm.ValidKeySize(value)) throw new CryptographicException("Key size " + value + " is not valid for " + _provider + ".");
				}
				_keySizeBits = value;
			}
		}

		public Data Key
		{
			get => _key;
			set => _key = value;
		}

		/// <summary>
		/// The initialization vector when the default one is not used; random when not set.
		/// </summary>
		public Data InitializationVector { get; set; }

		#endregion

		#region Methods

		public Data Encrypt(Data data)
		{
			using (var algorithm = Prepare())
			using (var encryptor = algorithm.CreateEncryptor())
			{
				var bytes = data?.Bytes ?? new byte[0];
				return new Data(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
			}
		}

		public Data Decrypt(Data data)
		{
			using (var algorithm = Prepare())
			using (var decryptor = algorithm.CreateDecryptor())
			{
				var bytes = data?.Bytes ?? new byte[0];
				return new Data(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
			}
		}

		SymmetricAlgorithm CreateAlgorithm()
		{
			switch (_provider)
			{
				case Provider.DES: return DES.Create();
				case Provider.TripleDES: return TripleDES.Create();
				case Provider.RC2: return RC2.Create();
				default: return Rijndael.Create();
			}
		}

		SymmetricAlgorithm Prepare()
		{
			if (_key == null || _key.IsEmpty) throw new CryptographicException("No key is set.");
			var algorithm = CreateAlgorithm();
			algorithm.Mode = CipherMode.CBC;
			algorithm.Padding = PaddingMode.PKCS7;
			algorithm.KeySize = _keySizeBits;
			algorithm.Key = Fit(_key.Bytes, _keySizeBits / 8);

			var blockBytes = algorithm.BlockSize / 8;
			if (_useDefaultInitializationVector) algorithm.IV = Fit(_key.Bytes, blockBytes);
			else if (InitializationVector != null) algorithm.IV = Fit(InitializationVector.Bytes, blockBytes);
			else
			{
				algorithm.GenerateIV();
				InitializationVector = new Data(algorithm.IV);
			}
			return algorithm;
		}

		static byte[] Fit(byte[] bytes, int length)
		{
			var result = new byte[length];
			Buffer.BlockCopy(bytes, 0, result, 0, Math.Min(length, bytes.Length));
			return result;
		}

		#endregion
	}
}
