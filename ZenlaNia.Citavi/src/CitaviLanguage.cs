/*
 * Declares the key of one localized text and registers its translations. The constant in
 * CitaviLanguage is passed to LanguageUtility.GetLocalizedText by LinkableReferenceList, and the
 * partial CitaviLanguageProvider adds the same key with a translated text to each of v_de, v_en,
 * v_fr, v_it, v_ja and v_es.
 */
namespace ZenlaNia.Citavi
{
	public static class CitaviLanguage
	{
		#region Constants

		/// <summary>
		/// The value equals the name and is the key given to the Add calls below; the two must stay
		/// identical for the lookup to match.
		/// </summary>
		public static readonly string ThisListContainsAllReferencesWhichAreLinked = "ThisListContainsAllReferencesWhichAreLinked";

		#endregion
	}

	partial class CitaviLanguageProvider
	{
		#region CitaviLanguage Languages

		static partial void InitializeLanguages_CitaviLanguage()
		{
			v_de.Add ( "ThisListContainsAllReferencesWhichAreLinked" , "Diese Liste enthält alle referenzierten Literaturangaben."           );
			v_en.Add ( "ThisListContainsAllReferencesWhichAreLinked" , "This list contains all references that have been referenced." );
			v_fr.Add ( "ThisListContainsAllReferencesWhichAreLinked" , "Cette liste contient toutes les références où elle est citée." );
			v_it.Add ( "ThisListContainsAllReferencesWhichAreLinked" , "Questa lista contiene tutti i riferimenti citati." );
			v_ja.Add ( "ThisListContainsAllReferencesWhichAreLinked" , "挙げた出典のすべてが含まれています。"           );
			v_es.Add ( "ThisListContainsAllReferencesWhichAreLinked" , "Esta lista contiene las referencias en las que se cita."          );
		}

		#endregion CitaviLanguage Languages
	}
}
