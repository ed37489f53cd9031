using System;
using System.Globalization;
using Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// Facts about the running Word application.
	/// </summary>
	public static class ApplicationUtility
	{
		#region Methods

		/// <summary>
		/// Word 2010 is version 14; co-authoring locks exist from there on. An unreadable version counts as older.
		/// </summary>
		public static bool IsWord2010OrHigher(this Application application)
		{
			try
			{
				var version = application?.Version;
				if (string.IsNullOrEmpty(version))
					return false;

				var majorText = version.Split('.')[0];
				return int.TryParse(majorText, NumberStyles.Integer, CultureInfo.InvariantCulture, out var major) && major >= 14;
			}
			catch (Exception)
			{
				return false;
			}
		}

		#endregion
	}
}
