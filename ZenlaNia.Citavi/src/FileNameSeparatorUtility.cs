/*
 * Maps a FileNameSeparator to its one-character string, giving an empty string for any value
 * without a case.
 */
namespace ZenlaNia.Citavi;

public static class FileNameSeparatorUtility
{
	#region Methods

	public static string ToStringSeparatorOld(this FileNameSeparator separator)
	{
		switch (separator)
		{
			case FileNameSeparator.Period:
				return ".";
			case FileNameSeparator.Dash:
				return "-";
			case FileNameSeparator.Underline:
				return "_";
			case FileNameSeparator.Comma:
				return ",";
			default:
				return string.Empty;
		}
	}

	#endregion Methods
}
