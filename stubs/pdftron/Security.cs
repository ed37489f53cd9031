// Stands in for the standard security handler of the PDFNet SDK (PDFDoc.InitStdSecurityHandler): checks the user or
// owner password of a document encrypted by the PDF standard security handler (revisions 2 to 6: RC4 of 40 to 128 bits,
// AES-128, AES-256) and then decrypts its strings and streams with the file key; changes saved later are encrypted
// with the same key. Other security handlers (certificates, plug-ins) are not known here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using pdftron.SDF;

namespace pdftron.PDF
{
	partial class PdfFile
	{
		StandardSecurity _security;
		readonly HashSet<int> _inObjectStream = new HashSet<int>();
		int _encryptNumber;

		/// <summary>True when the file is not encrypted or the password opens it; then its strings and streams read decrypted.</summary>
		internal bool Unlock(string password)
		{
			if (!IsEncrypted) return true;
			var encrypt = TrailerObj.FindObj("Encrypt");
			var id = TrailerObj.FindObj("ID");
			var security = StandardSecurity.Open(encrypt, id != null && id.IsArray() && id.Size() > 0 ? ToBytes(id.GetAt(0).Text) : new byte[0], password ?? string.Empty);
			if (security == null) return false;
			if (_security != null) return true;
			_security = security;
			_encryptNumber = encrypt.ObjNum;
			foreach (var number in _objects.Keys.Where(n => n != _encryptNumber && !_changed.Contains(n)).ToList())
				_objects.Remove(number);
			ReadStructure();
			return true;
		}

		static byte[] ToBytes(string latin1) => latin1.Select(c => (byte)c).ToArray();
		static string Chars(byte[] bytes) => new string(bytes.Select(b => (char)b).ToArray());

		/// <summary>Whether the strings of the indirect object are encrypted in the file (those of the Encrypt dictionary
		/// and of objects inside object streams are not).</summary>
		internal bool HasEncryptedStrings(int number) => _security != null && number > 0 && number != _encryptNumber && !_inObjectStream.Contains(number);

		internal string DecryptString(int number, string bytes) => HasEncryptedStrings(number) ? Chars(_security.Decrypt(ToBytes(bytes), number, Generation(number), true)) : bytes;

		internal byte[] DecryptStream(int number, byte[] data)
		{
			var dict = Dict(number);
			if (_security == null || System.Text.RegularExpressions.Regex.IsMatch(dict, @"/Type\s*/XRef")
				|| !_security.EncryptMetadata && System.Text.RegularExpressions.Regex.IsMatch(dict, @"/Type\s*/Metadata"))
				return data;
			return _security.Decrypt(data, number, Generation(number), false);
		}

		internal int Generation(int number) => _generations.TryGetValue(number, out var generation) ? generation : 0;

		/// <summary>How a changed object's strings and new streams are written: encrypted when the file is.</summary>
		internal Func<string, string> StringEncryption(int number) => _security == null ? (Func<string, string>)null : text => Chars(_security.Encrypt(ToBytes(text), number, Generation(number), true));
		internal byte[] EncryptStream(int number, byte[] data) => _security == null ? data : _security.Encrypt(data, number, Generation(number), false);
	}

	class StandardSecurity
	{
		static readonly byte[] Padding = { 0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08, 0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A };
		enum Method { None, RC4, AES }

		byte[] _key;
		Method _strings = Method.RC4, _streams = Method.RC4;
		int _revision;
		internal bool EncryptMetadata = true;

		/// <summary>The handler for the Encrypt dictionary when the password is its user or owner password, else null.</summary>
		internal static StandardSecurity Open(Obj encrypt, byte[] id, string password)
		{
			if (encrypt == null || encrypt.FindObj("Filter")?.GetName() != "Standard") return null;
			int version = (int)(encrypt.FindObj("V")?.GetNumber() ?? 0);
			var security = new StandardSecurity { _revision = (int)(encrypt.FindObj("R")?.GetNumber() ?? 2) };
			security.EncryptMetadata = encrypt.FindObj("EncryptMetadata")?.GetBool() ?? true;
			byte[] o = Bytes(encrypt, "O"), u = Bytes(encrypt, "U");
			if (version >= 4)
			{
				security._strings = FilterMethod(encrypt, "StrF");
				security._streams = FilterMethod(encrypt, "StmF");
			}
			if (security._revision >= 5)
			{
				var utf8 = Encoding.UTF8.GetBytes(password).Take(127).ToArray();
				if (o.Length < 48 || u.Length < 48) return null;
				if (security.Hash(utf8, u.Skip(32).Take(8), new byte[0]).SequenceEqual(u.Take(32)))
					security._key = Aes256(security.Hash(utf8, u.Skip(40).Take(8), new byte[0]), Bytes(encrypt, "UE"));
				else if (security.Hash(utf8, o.Skip(32).Take(8), u.Take(48)).SequenceEqual(o.Take(32)))
					security._key = Aes256(security.Hash(utf8, o.Skip(40).Take(8), u.Take(48)), Bytes(encrypt, "OE"));
				return security._key == null ? null : security;
			}

			int length = version == 1 ? 5 : (int)(encrypt.FindObj("Length")?.GetNumber() ?? 40) / 8;
			if (version >= 4) length = Math.Max(length, 16);
			int permissions = (int)(long)(encrypt.FindObj("P")?.GetNumber() ?? 0);
			var passwordBytes = password.Select(c => (byte)c).ToArray();
			security._key = security.FileKey(passwordBytes, o, permissions, id, length);
			if (security.IsUserKey(u, id)) return security;

			// An owner password decrypts O to the user password.
			var ownerKey = MD5(Pad(passwordBytes));
			if (security._revision >= 3)
				for (int i = 0; i < 50; i++) ownerKey = MD5(ownerKey.Take(length).ToArray());
			var userPassword = o;
			if (security._revision == 2) userPassword = RC4(ownerKey.Take(length).ToArray(), o);
			else
				for (int i = 19; i >= 0; i--) userPassword = RC4(ownerKey.Take(length).Select(b => (byte)(b ^ i)).ToArray(), userPassword);
			security._key = security.FileKey(userPassword, o, permissions, id, length);
			return security.IsUserKey(u, id) ? security : null;
		}

		static Method FilterMethod(Obj encrypt, string key)
		{
			var name = encrypt.FindObj(key)?.GetName() ?? "Identity";
			if (name == "Identity") return Method.None;
			var cfm = encrypt.FindObj("CF")?.FindObj(name)?.FindObj("CFM")?.GetName();
			return cfm == "AESV2" || cfm == "AESV3" ? Method.AES : cfm == "None" ? Method.None : Method.RC4;
		}

		static byte[] Bytes(Obj dict, string key) => (dict.FindObj(key)?.Text ?? string.Empty).Select(c => (byte)c).ToArray();
		static byte[] Pad(byte[] password) => password.Concat(Padding).Take(32).ToArray();

		/// <summary>The file key of revisions 2 to 4 (algorithm 2 of the PDF reference).</summary>
		byte[] FileKey(byte[] password, byte[] o, int permissions, byte[] id, int length)
		{
			var input = Pad(password).Concat(o.Take(32)).Concat(BitConverter.GetBytes(permissions)).Concat(id);
			if (_revision >= 4 && !EncryptMetadata) input = input.Concat(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF });
			var key = MD5(input.ToArray());
			if (_revision >= 3)
				for (int i = 0; i < 50; i++) key = MD5(key.Take(length).ToArray());
			return key.Take(length).ToArray();
		}

		/// <summary>Whether the file key reproduces U (algorithms 4 and 5).</summary>
		bool IsUserKey(byte[] u, byte[] id)
		{
			if (_revision == 2) return RC4(_key, Padding).SequenceEqual(u.Take(32));
			var value = MD5(Padding.Concat(id).ToArray());
			for (int i = 0; i < 20; i++) value = RC4(_key.Select(b => (byte)(b ^ i)).ToArray(), value);
			return value.SequenceEqual(u.Take(16));
		}

		/// <summary>The password hash of revisions 5 and 6 (algorithm 2.B for revision 6).</summary>
		byte[] Hash(byte[] password, IEnumerable<byte> salt, IEnumerable<byte> userKey)
		{
			var udata = userKey.ToArray();
			byte[] k;
			using (var sha = SHA256.Create()) k = sha.ComputeHash(password.Concat(salt).Concat(udata).ToArray());
			if (_revision < 6) return k;
			byte[] e = null;
			for (int round = 0; round < 64 || e[e.Length - 1] > round - 32; round++)
			{
				var block = password.Concat(k).Concat(udata).ToArray();
				var k1 = Enumerable.Repeat(block, 64).SelectMany(b => b).ToArray();
				using (var aes = Aes.Create())
				{
					aes.Mode = CipherMode.CBC;
					aes.Padding = PaddingMode.None;
					using (var encryptor = aes.CreateEncryptor(k.Take(16).ToArray(), k.Skip(16).Take(16).ToArray()))
						e = encryptor.TransformFinalBlock(k1, 0, k1.Length);
				}
				int mod = e.Take(16).Sum(b => b) % 3;
				using (HashAlgorithm hash = mod == 0 ? (HashAlgorithm)SHA256.Create() : mod == 1 ? SHA384.Create() : SHA512.Create())
					k = hash.ComputeHash(e);
			}
			return k.Take(32).ToArray();
		}

		static byte[] Aes256(byte[] key, byte[] data)
		{
			using (var aes = Aes.Create())
			{
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.None;
				using (var decryptor = aes.CreateDecryptor(key, new byte[16]))
					return decryptor.TransformFinalBlock(data, 0, data.Length - data.Length % 16);
			}
		}

		static byte[] MD5(byte[] data)
		{
			using (var md5 = System.Security.Cryptography.MD5.Create()) return md5.ComputeHash(data);
		}

		static byte[] RC4(byte[] key, byte[] data)
		{
			var s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
			for (int i = 0, j = 0; i < 256; i++)
			{
				j = (j + s[i] + key[i % key.Length]) & 0xFF;
				var t = s[i]; s[i] = s[j]; s[j] = t;
			}
			var result = new byte[data.Length];
			for (int n = 0, i = 0, j = 0; n < data.Length; n++)
			{
				i = (i + 1) & 0xFF;
				j = (j + s[i]) & 0xFF;
				var t = s[i]; s[i] = s[j]; s[j] = t;
				result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 0xFF]);
			}
			return result;
		}

		/// <summary>The key of one object (algorithm 1; revisions 5 and 6 use the file key).</summary>
		byte[] ObjectKey(int number, int generation, Method method)
		{
			if (_revision >= 5) return _key;
			var input = _key.Concat(new[] { (byte)number, (byte)(number >> 8), (byte)(number >> 16), (byte)generation, (byte)(generation >> 8) });
			if (method == Method.AES) input = input.Concat(Encoding.ASCII.GetBytes("sAlT"));
			return MD5(input.ToArray()).Take(Math.Min(_key.Length + 5, 16)).ToArray();
		}

		internal byte[] Decrypt(byte[] data, int number, int generation, bool isString)
		{
			var method = isString ? _strings : _streams;
			if (method == Method.None) return data;
			var key = ObjectKey(number, generation, method);
			if (method == Method.RC4) return RC4(key, data);
			if (data.Length < 32) return new byte[0];
			using (var aes = Aes.Create())
			{
				aes.Mode = CipherMode.CBC;
				aes.Padding = (data.Length - 16) % 16 == 0 ? PaddingMode.PKCS7 : PaddingMode.None;
				try
				{
					using (var decryptor = aes.CreateDecryptor(key, data.Take(16).ToArray()))
						return decryptor.TransformFinalBlock(data, 16, (data.Length - 16) / 16 * 16);
				}
				catch (CryptographicException) { return new byte[0]; }
			}
		}

		internal byte[] Encrypt(byte[] data, int number, int generation, bool isString)
		{
			var method = isString ? _strings : _streams;
			if (method == Method.None) return data;
			var key = ObjectKey(number, generation, method);
			if (method == Method.RC4) return RC4(key, data);
			using (var aes = Aes.Create())
			{
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = key;
				aes.GenerateIV();
				using (var encryptor = aes.CreateEncryptor())
					return aes.IV.Concat(encryptor.TransformFinalBlock(data, 0, data.Length)).ToArray();
			}
		}
	}
}
