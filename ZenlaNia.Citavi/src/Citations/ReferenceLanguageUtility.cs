using System;
using System.Globalization;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Decides whether a reference is written in a given language, for the ReferenceLanguageIs…
    /// template conditions.
    /// </summary>
    internal static class ReferenceLanguageUtility
    {
        /// <summary>
        /// The language code decides when the reference has one. Otherwise the language field is
        /// read: a culture name or two-letter code ("de", "de-DE"), or the language's English or
        /// native name ("German", "Deutsch"); several languages may be listed, separated by
        /// commas or semicolons, and the first one counts.
        /// </summary>
        internal static bool IsLanguage(Reference reference, string twoLetterIsoLanguageName)
        {
            if (!string.IsNullOrEmpty(reference.LanguageCode))
                return string.Equals(reference.LanguageCode, twoLetterIsoLanguageName, StringComparison.OrdinalIgnoreCase);

            var language = reference.Language;
            if (string.IsNullOrWhiteSpace(language))
                return false;

            language = language.Split(new[] { ',', ';', '/' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()?.Trim();
            if (string.IsNullOrEmpty(language))
                return false;

            CultureInfo culture;
            try
            {
                culture = CultureInfo.GetCultureInfo(twoLetterIsoLanguageName);
            }
            catch (CultureNotFoundException)
            {
                return false;
            }

            if (string.Equals(language, culture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(language, culture.ThreeLetterISOLanguageName, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(language, culture.EnglishName, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(language, culture.NativeName, StringComparison.OrdinalIgnoreCase))
                return true;

            return language.StartsWith(twoLetterIsoLanguageName + "-", StringComparison.OrdinalIgnoreCase);
        }
    }
}
