namespace ZenlaNia
{
	/// <summary>
	/// How numbers (pages, index numbers) are written. Several names stand for the same system; no two systems share a value,
	/// and all valid systems lie between <see cref="Empty"/> and <see cref="NumeralArabic"/>.
	/// </summary>
	public enum NumeralSystem
	{
		/// <summary>No system given.</summary>
		None = 0,
		Empty = None,
		Undefined = None,
		Unknown = None,

		/// <summary>As the user typed it.</summary>
		AsEntered = 1,

		/// <summary>I, II, III …</summary>
		RomanUpper = 2,
		Roman = RomanUpper,
		RomanNumberCapital = RomanUpper,
		RomanNumberUpper = RomanUpper,
		RomanUpperCase = RomanUpper,
		UpperCaseRoman = RomanUpper,

		/// <summary>i, ii, iii …</summary>
		RomanLower = 3,
		LowerRoman = RomanLower,
		RomanNumber = RomanLower,
		RomanNumberLowercase = RomanLower,
		RomanLowerCase = RomanLower,
		LowerCaseRoman = RomanLower,
		SmallRomanNumerals = RomanLower,
		LetterLowerCaseRoman = RomanLower,

		/// <summary>A, B, C … Z, AA …</summary>
		LetterUpper = 4,
		LettersUpper = LetterUpper,

		/// <summary>a, b, c … z, aa …</summary>
		LetterLower = 5,
		Letters = LetterLower,
		Alphabetical = LetterLower,

		/// <summary>The program's own choice for sub-indexes: lower-case letters.</summary>
		Citavi = LetterLower,

		/// <summary>1, 2, 3 …</summary>
		Arabic = 6,
		ArabicNumeral = Arabic,
		ArabicWestern = Arabic,
		NumeralArabic = Arabic,
		Numeric = Arabic,
		ArabicNumbers = Arabic
	}
}
