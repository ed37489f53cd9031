using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// Checks names the user types for SQL Server objects: instance, database and project (schema) names.
	/// </summary>
	public static class SqlNameParser
	{
		#region Constants

		/// <summary>
		/// Database and schema names also name folders and are quoted in SQL, so path and quoting
		/// characters are refused.
		/// </summary>
		static readonly char[] InvalidNameCharacters = { '\\', '/', ':', '*', '?', '"', '<', '>', '|', '[', ']', '\'', ';' };

		const int MaximumInstanceNameLength = 16;
		static readonly string[] ReservedInstanceNames = { "DEFAULT", "MSSQLSERVER" };

		#endregion

		#region Methods

		/// <summary>
		/// The characters of <paramref name="name"/> that a database or project name may not hold, each once.
		/// </summary>
		public static IEnumerable<char> GetInvalidCharacters(string name)
		{
			if (string.IsNullOrEmpty(name))
				return Enumerable.Empty<char>();

			return name.Where(character => InvalidNameCharacters.Contains(character) || char.IsControl(character)).Distinct().ToList();
		}

		/// <summary>
		/// An instance name has at most 16 characters, starts with a letter or underscore, goes on with
		/// letters, digits, underscores or dollar signs, and is none of the reserved names.
		/// </summary>
		public static bool IsValidInstanceName(string name, out string errorMessage)
		{
			errorMessage = null;

			if (string.IsNullOrWhiteSpace(name))
				errorMessage = "The instance name is empty.";
			else if (name.Length > MaximumInstanceNameLength)
				errorMessage = string.Format("The instance name \"{0}\" is longer than {1} characters.", name, MaximumInstanceNameLength);
			else if (ReservedInstanceNames.Contains(name.ToUpperInvariant()))
				errorMessage = string.Format("\"{0}\" is a reserved name and cannot name an instance.", name);
			else if (!char.IsLetter(name[0]) && name[0] != '_')
				errorMessage = string.Format("The instance name \"{0}\" must start with a letter or an underscore.", name);
			else if (name.Any(character => !char.IsLetterOrDigit(character) && character != '_' && character != '$'))
				errorMessage = string.Format("The instance name \"{0}\" may only hold letters, digits, underscores and dollar signs.", name);

			return errorMessage == null;
		}

		#endregion
	}
}
