/*
 * InitializeLanguages calls InitializeLanguages_CitaviLanguage, whose body sits in another part of
 * this partial class; a partial method left without a body is dropped together with its call.
 */
namespace ZenlaNia.Citavi
{
#pragma warning disable 162,1611
	partial class CitaviLanguageProvider
	{
		#region Constructors

		static partial void InitializeLanguages_CitaviLanguage();

		#endregion

		#region Methods

		/// <summary>
		/// Initializes all localization languages.
		/// </summary>
		static partial void InitializeLanguages()
		{
			InitializeLanguages_CitaviLanguage();
		}

		#endregion
	}
#pragma warning restore 162,1611
}
