using System.IO;

namespace ZenlaNia.Citavi.Shell.Controls.Help
{
	/// <summary>
	/// Where the help text for a context lives at one precision. The file name follows the pattern
	/// context[-referenceTypeId][.language].rtf, for example "Main-5.de.rtf"; custom files lie in the
	/// user's Custom Help folder, online files are looked up by their file name.
	/// </summary>
	internal class HelpPath
	{
		#region Constants

		internal const string InvariantLanguage = "en";

		#endregion

		#region Constructors

		public HelpPath(HelpContext helpContext, HelpSource source, HelpPrecision precision, ReferenceType referenceType)
		{
			HelpContext = helpContext;
			Source = source;
			Precision = precision;
			ReferenceType = referenceType;
		}

		#endregion

		#region Properties

		public HelpContext HelpContext { get; }

		public HelpPrecision Precision { get; }

		public ReferenceType ReferenceType { get; }

		public HelpSource Source { get; }

		bool NeedsReferenceType => Precision == HelpPrecision.HelpContextReferenceType ||
			Precision == HelpPrecision.HelpContextReferenceTypeCurrentUICulture ||
			Precision == HelpPrecision.HelpContextReferenceTypeInvariantCulture;

		/// <summary>
		/// A path needs a context, and a reference type where its precision names one.
		/// </summary>
		public bool IsValid => HelpContext != HelpContext.None && (!NeedsReferenceType || ReferenceType != null);

		public string FileName
		{
			get
			{
				if (!IsValid) return string.Empty;

				var name = HelpContext.ToString();
				if (NeedsReferenceType) name += "-" + ReferenceType.ReferenceTypeId.ToString();

				switch (Precision)
				{
					case HelpPrecision.HelpContextReferenceTypeCurrentUICulture:
					case HelpPrecision.HelpContextCurrentUICulture:
						name += "." + Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName;
						break;

					case HelpPrecision.HelpContextReferenceTypeInvariantCulture:
					case HelpPrecision.HelpContextInvariantCulture:
						name += "." + InvariantLanguage;
						break;
				}

				return name + ".rtf";
			}
		}

		/// <summary>
		/// The full path of a custom file; for online help the file name alone.
		/// </summary>
		public string FilePath => !IsValid ? string.Empty
			: Source == HelpSource.Custom ? Path.Combine(HelpPathHelper.CustomHelpFolderPath, FileName)
			: FileName;

		public bool FileExists => IsValid && Source == HelpSource.Custom && File.Exists(FilePath);

		#endregion
	}
}
