using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Value type that caches both ISBN forms and validity; the caches reset whenever InputString
	/// is set.
	/// </summary>
	[Serializable]
	public struct Isbn : IComparer<Isbn>, IEquatable<Isbn>, IEquatable<string>
	{
		#region Variables
		private string _inputString;
		private string _isbn10;
		private string _isbn13;
		private bool? _isValid;
		private string _value;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes an instance of the <see cref="Isbn"/> struct using the specified <paramref name="inputString"/>.
		/// </summary>
		/// <param name="inputString"></param>
		public Isbn(string inputString) : this(inputString, false)
		{
		}

		/// <summary>
		/// Initializes an instance of the <see cref="Isbn"/> struct using the specified <paramref name="inputString"/>.
		/// </summary>
		/// <param name="inputString"></param>
		/// <param name="normalize"></param>
		public Isbn(string inputString, bool normalize)
		{
			this._inputString = inputString;
			this._isbn10 = null;
			this._isbn13 = null;
			this._value = null;
			this._isValid = null;

			// Normalize drops every non-digit, so a hyphenated input no longer keeps its hyphens
			// for the conversions.
			if (normalize)
			{
				this._inputString = Normalize(this._inputString);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the input string.
		/// </summary>
		public string InputString
		{
			get { return this._inputString ?? string.Empty; }
			set
			{
				this._inputString = value;
				this._isbn10 = null;
				this._isbn13 = null;
				this._value = null;
				this._isValid = null;
			}
		}

		/// <summary>
		/// Gets the ISBN 10 string.
		/// </summary>
		public string Isbn10
		{
			get
			{
				if (this._isbn10 == null)
				{
					// Empty or whitespace input is returned as is and never cached, so later calls
					// check it again.
					if (string.IsNullOrWhiteSpace(this.InputString))
						return this.InputString;

					// Input that is not 13 digits after hyphen removal comes back unchanged, so an
					// ISBN-10 input yields itself.
					this._isbn10 = ConvertISBN13ToISBN10(this.InputString);
				}
				return this._isbn10;
			}
		}

		/// <summary>
		/// Gets the ISBN 13 string.
		/// </summary>
		public string Isbn13
		{
			get
			{
				if (this._isbn13 == null)
				{
					if (string.IsNullOrWhiteSpace(this.InputString))
						return this.InputString;

					// An input that is not 10 digits comes back unchanged, so a 13-digit input
					// yields itself.
					this._isbn13 = ConvertISBN10ToISBN13(this.InputString);
				}
				return this._isbn13;
			}
		}

		/// <summary>
		/// Gets whether the given input string is valid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (this._isValid.HasValue)
					return this._isValid.Value;

				if (string.IsNullOrEmpty(this._inputString))
				{
					this._isValid = false;
					return false;
				}

				// Reading this property trims and normalizes the stored input, so InputString may
				// differ after IsValid is read.
				this._inputString = this._inputString.Trim();
				this._inputString = Normalize(this._inputString);
				int c;
				int i;

				if (this._inputString.Length == 10)
				{
					for(int a = 0; a < 9; ++a)
					{
						char ch = this._inputString[a];
						if (int.TryParse(ch.ToString(), out c) == false)
						{
							this._isValid = false;
							return false;
						}
					}

					int sum = 0;
					// ISBN-10 weights run 1 to 9 and the check digit is the sum mod 11, with 10
					// written as 'X'. Example: 0-306-40615-? gives 0+6+0+24+30+0+42+8+45=155, 155
					// mod 11 = 1.
					for (int a = 0; a < 9; ++a)
					{
						char ch = this._inputString[a];
						sum = sum + ((a + 1) * int.Parse(ch.ToString()));
					}

					int remainder = sum % 11;

					if (remainder == 10)
					{
						this._isValid = (this._inputString[9] == 'X');
						return (bool)this._isValid;
					}
					else
					{
						// 48 is the code of '0', so this compares the check character with the
						// digit of the remainder.
						this._isValid = (this._inputString[9] == (48 + remainder));
						return (bool)this._isValid;
					}
				}
				else if(this._inputString.Length == 13)
				{
					foreach (char ch in this._inputString)
					{
						if (int.TryParse(ch.ToString(), out c) == false)
						{
							this._isValid = false;
							return false;
						}
					}

					// ISBN-13 weights alternate 1,3 from the left; the check digit is (10 - sum
					// mod 10) mod 10. Example: 978030640615 sums to 93, so the check digit is 7.
					int n = 0;

					for (int a = 0; a < 12; ++a)
					{
						char ch = this._inputString[a];
						if (int.TryParse(ch.ToString(), out i) == false)
						{
							this._isValid = false;
							return false;
						}

						n += a % 2 == 0 ? i : i * 3;
					}

					int subtract = 10 - (n % 10);
					this._isValid = ((this._inputString[12] - '0') == (subtract % 10));
				}
				else
				{
					this._isValid = false;
				}

				return (bool)this._isValid;
			}
		}

		/// <summary>
		/// Gets the ISBN 10 string without hyphens.
		/// </summary>
		public string Value
		{
			get
			{
				if (this._value == null)
				{
					if (string.IsNullOrWhiteSpace(this.InputString))
						return this.InputString;
					// Value is read from Isbn10, so two ISBNs for the same book in 10 and 13 form
					// compare and equal on the same key.
					this._value = Isbn10.Replace("-", string.Empty).Trim();
				}
				return this._value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Compares both <see cref="Isbn"/>.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int Compare(Isbn x, Isbn y)
		{
			return StringComparer.Ordinal.Compare(x.Value, y.Value);
		}

		/// <summary>
		/// Compares two serialized <see cref="Isbn"/>.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int Compare(string x, string y)
		{
			return StringComparer.Ordinal.Compare(new Isbn(x).Value, new Isbn(y).Value);
		}

		/// <summary>
		/// Compares the <see cref="Isbn"/> with the given <paramref name="other"/> <see cref="Isbn"/>.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(Isbn other)
		{
			return Compare(this, other);
		}

		/// <summary>
		/// Compares the <see cref="Isbn"/> with a <see cref="string"/>.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(string other)
		{
			return Compare(this, new Isbn(other));
		}

		/// <summary>
		/// Converts the given <see cref="string"/> <paramref name="isbn10"/> into a ISBN 13 representation.
		/// </summary>
		/// <param name="isbn10"></param>
		/// <returns></returns>
		public static string ConvertISBN10ToISBN13(string isbn10)
		{
			try
			{
				if (isbn10.Replace("-", string.Empty).Trim().Length != 10)
					return isbn10;

				var sourceHyphens = Regex.Matches(isbn10, "-");

				// The 978 prefix is added to the first nine digits; the old check digit is dropped
				// and recomputed.
				string isbn = "978" + isbn10.Replace("-", string.Empty).Substring(0, 9);

				int sum = 0;
				int mod = 0;

				int count = 1;
				foreach (char c in (isbn).Substring(0, 12).ToCharArray())
				{
					if ((count % 2) == 0)
						sum += 3 * Convert.ToInt16(c.ToString());
					else
						sum += Convert.ToInt16(c.ToString());
					count += 1;
				}

				mod = (10 - (sum % 10)) % 10;

				isbn += mod.ToString();

				count = 0;
				foreach (Match match in sourceHyphens)
				{
					// Each hyphen shifts by 3 for the prefix; indexes come from the hyphenated
					// source, so earlier inserts already line up later ones.
					isbn = isbn.Insert(match.Index + 3, "-");
				}
				if (isbn.IndexOf('-') != -1)
				{
					isbn = isbn.Insert(3, "-");
				}

				return isbn;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			return isbn10;
		}

		/// <summary>
		/// Converts the given <see cref="string"/> <paramref name="isbn13"/> into a ISBN 10 representation.
		/// </summary>
		/// <param name="isbn13"></param>
		/// <returns></returns>
		public static string ConvertISBN13ToISBN10(string isbn13)
		{
			try
			{
				// Only an ISBN-13 with the 978 prefix has an ISBN-10 form; any other comes back unchanged.
				if (isbn13.Replace("-", string.Empty).Trim().Length != 13 || !isbn13.StartsWith("978"))
					return isbn13;

				// Drops the first three characters, which must be the prefix with no hyphen inside
				// it for the positions below to hold, and the hyphen that follows the prefix.
				isbn13 = isbn13.Substring(3).TrimStart('-');

				var sourceHyphens = Regex.Matches(isbn13, "-");

				string isbn = isbn13.Replace("-", string.Empty);

				int sum = 0;
				int mod = 0;

				int count = 1;
				foreach (char c in isbn.Substring(0, 9).ToCharArray())
				{
					if (char.IsDigit(c))
					{
						sum += Convert.ToInt16(c.ToString()) * count;
						count += 1;
					}
				}

				mod = sum % 11;
				// Removes the old ISBN-13 check digit before the ISBN-10 one is appended.
				isbn = isbn.Remove(isbn.Length - 1);

				if (mod != 10)
					isbn += mod.ToString();
				else
					isbn += "X";

				foreach (Match match in sourceHyphens)
				{
					// Hyphens at position 0 or beyond the new length are skipped rather than
					// inserted.
					if (match.Index >= isbn.Length)
						break;
					if (match.Index != 0)
						isbn = isbn.Insert(match.Index, "-");
				}

				return isbn;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			return isbn13;
		}

		/// <summary>
		/// Determines whether the given <see cref="Isbn"/> is equal to the specified <see cref="Isbn"/>. Comparsion is performed in an ordinal matter.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(Isbn other)
		{
			return this.Value.Equals(other.Value, StringComparison.Ordinal);
		}
		/// <summary>
		/// Determines whether the given <see cref="Isbn"/> is equal to the specified <see cref="string"/>. Comparsion is performed in an ordinal matter.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(string other)
		{
			return this.Value.Equals(new Isbn(other).Value, StringComparison.Ordinal);
		}
		/// <summary>
		/// Normalizes the given <see cref="string"/> isbn removing all hyphen, dots, tabs and so on.
		/// </summary>
		/// <param name="isbn"></param>
		/// <returns>Returns the given <see cref="string"/> isbn. Removing all hyphen, dots, tabs and so on.</returns>
		private string Normalize(string isbn)
		{
			if (string.IsNullOrEmpty(isbn))
				return isbn;
			// A trailing x or X is kept because the digit filter below would remove it.
			var hasX = isbn[isbn.Length - 1].ToString().ToLower() == "x";
			isbn = Regex.Replace(isbn, @"\D", string.Empty);
			if (hasX) isbn += "X";
			// A 12-digit result is taken as a 13-digit number whose leading zero was lost and gets
			// it back.
			if (isbn.Length == 12)
				isbn = "0" + isbn;
			return isbn;
		}
		/// <summary>
		/// Returns a <see cref="string"/> that represents this instance.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.InputString;
		}
		#endregion

		#region Operators
		/// <summary>
		/// Implicitly converts an <see cref="Isbn"/> to a <see cref="string"/>.
		/// </summary>
		/// <param name="isbn"></param>
		/// <returns></returns>
		public static implicit operator string (Isbn isbn)
		{
			return isbn.InputString;
		}
		/// <summary>
		/// Implicitly converts a <see cref="string"/> to an <see cref="Isbn"/>.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static implicit operator Isbn(string input)
		{
			return new Isbn(input);
		}

		/// <summary>
		/// Checks if the specified string <paramref name="isbn"/> is valid.
		/// </summary>
		/// <param name="isbn"></param>
		/// <returns></returns>
		public static bool IsValidIsbn(string isbn)
		{
			if (string.IsNullOrEmpty(isbn))
				return false;
			isbn = isbn.Trim();
			isbn = NormalizeIsbn(isbn);
			int c;
			int i;

			if (isbn.Length == 10)
			{
				for (int a = 0; a < 9; ++a)
				{
					char ch = isbn[a];
					if (int.TryParse(ch.ToString(), out c) == false)
						return false;
				}

				int sum = 0;
				for (int a = 0; a < 9; ++a)
				{
					char ch = isbn[a];
					sum = sum + ((a + 1) * int.Parse(ch.ToString()));
				}

				int remainder = sum % 11;

				if (remainder == 10)
					return (isbn[9] == 'X');
				else
					return (isbn[9] == (48 + remainder));
			}
			else if (isbn.Length == 13)
			{
				foreach (char ch in isbn)
				{
					if (int.TryParse(ch.ToString(), out c) == false)
						return false;
				}

				int n = 0;

				for (int a = 0; a < 12; ++a)
				{
					char ch = isbn[a];
					if (int.TryParse(ch.ToString(), out i) == false)
						return false;

					n += a % 2 == 0 ? i : i * 3;
				}

				int subtract = 10 - (n % 10);
				return ((isbn[12] - '0') == (subtract % 10));
			}
			return false;
		}

		/// <summary>
		/// Normalize the ISBN string.
		/// </summary>
		/// <param name="isbn"></param>
		/// <returns></returns>
		internal static string NormalizeIsbn(string isbn)
		{
			if (string.IsNullOrEmpty(isbn))
				return isbn;
			// Only the dash and space characters listed below are removed, unlike the private
			// Normalize which drops every non-digit.
			isbn = Regex.Replace(isbn, _replaceInIsbn.Value, string.Empty);
			if (isbn.Length == 12)
				isbn = "0" + isbn;
			return isbn;
		}

		/// <summary>
		/// Built once on first use; the characters form a single regex character class.
		/// </summary>
		private static Lazy<string> _replaceInIsbn = new Lazy<string>(() =>
		{
			var sb = new StringBuilder();
			sb.Append("[");
			sb.Append('-'); // hyphen
			sb.Append('—'); // &#8212; // em dash
			sb.Append('–'); // &#8211; // en dash
			sb.Append('‐'); // hyphen
			sb.Append('-');
			sb.Append('−'); // minus
			sb.Append('‑'); // non breaking hyphen
			sb.Append(' '); // space
			sb.Append('\u00A0'); // space
			sb.Append('ߓ');
			sb.Append('ߒ');
			sb.Append('\u2008'); // punctuation space
			sb.Append('\u2004'); // three-per-em space
			sb.Append('\u2005'); // four-per-em space
			sb.Append('\u2006'); // six-per-em space
			sb.Append("]");
			return sb.ToString();
		});
		#endregion
	}
}
