using System.Security.Cryptography;
using System.Text;

namespace ZenlaNia.Security
{
	/// <summary>
	/// Makes random keys and passwords from a set of characters, with a cryptographic random source.
	/// </summary>
	public class PasswordGenerator
	{
		#region Fields

		readonly string _characters;
		readonly int _length;

		#endregion

		#region Constructors

		public PasswordGenerator(string characters, int length)
		{
			_characters = characters;
			_length = length;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Keys for projects and web addresses: 32 lower-case letters and digits.
		/// </summary>
		public static PasswordGenerator WebKey { get; } = new PasswordGenerator("abcdefghijklmnopqrstuvwxyz0123456789", 32);

		#endregion

		#region Methods

		public string Generate()
		{
			var bytes = new byte[_length * 4];
			using (var random = RandomNumberGenerator.Create())
			{
				random.GetBytes(bytes);
			}
			var sb = new StringBuilder(_length);
			for (var i = 0; i < _length; i++)
			{
				var value = System.BitConverter.ToUInt32(bytes, i * 4);
				sb.Append(_characters[(int)(value % (uint)_characters.Length)]);
			}
			return sb.ToString();
		}

		#endregion
	}

	/// <summary>
	/// Initial passwords for new accounts: 12 characters from letters (without look-alikes), digits and a few signs.
	/// </summary>
	public static class RandomPassword
	{
		static readonly PasswordGenerator Generator = new PasswordGenerator("abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789!$%&#+-", 12);

		public static string Generate() => Generator.Generate();
	}
}
