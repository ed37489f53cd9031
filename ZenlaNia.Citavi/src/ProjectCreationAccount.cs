using System;
using System.Security.Cryptography;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// An account for a team project: e-mail address, role and the password, which is kept only as a
	/// salted hash (PBKDF2), never in plain text.
	/// </summary>
	public class ProjectCreationAccount
	{
		#region Fields

		const int SaltSize = 16;
		const int HashSize = 32;
		const int Iterations = 10000;

		#endregion

		#region Constructors

		public ProjectCreationAccount(string email, string password, TeamRole role)
			: this(email, role, HashPassword(password))
		{
		}

		internal ProjectCreationAccount(string email, TeamRole role, string passwordHash)
		{
			EMail = email ?? string.Empty;
			Role = role ?? TeamRole.Reader;
			PasswordHash = passwordHash;
		}

		#endregion

		#region Properties

		public string EMail { get; }

		/// <summary>
		/// Salt and hash of the password, Base64, separated by a colon.
		/// </summary>
		public string PasswordHash { get; }

		public TeamRole Role { get; }

		#endregion

		#region Methods

		static string HashPassword(string password)
		{
			var salt = new byte[SaltSize];
			using (var random = RandomNumberGenerator.Create())
			{
				random.GetBytes(salt);
			}

			return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(DeriveHash(password, salt));
		}

		static byte[] DeriveHash(string password, byte[] salt)
		{
			using (var pbkdf2 = new Rfc2898DeriveBytes(password ?? string.Empty, salt, Iterations))
			{
				return pbkdf2.GetBytes(HashSize);
			}
		}

		/// <summary>
		/// Whether <paramref name="password"/> is this account's password.
		/// </summary>
		public bool VerifyPassword(string password)
		{
			var parts = PasswordHash?.Split(':');
			if (parts == null || parts.Length != 2)
				return false;

			byte[] salt, expected;
			try
			{
				salt = Convert.FromBase64String(parts[0]);
				expected = Convert.FromBase64String(parts[1]);
			}
			catch (FormatException)
			{
				return false;
			}

			var actual = DeriveHash(password, salt);
			var difference = actual.Length ^ expected.Length;
			for (var i = 0; i < actual.Length && i < expected.Length; i++)
				difference |= actual[i] ^ expected[i];

			return difference == 0;
		}

		#endregion
	}
}
