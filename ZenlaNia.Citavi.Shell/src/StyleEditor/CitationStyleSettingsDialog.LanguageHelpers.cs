/*
 * Builds the language choices for the dialog's combo box, one entry per two-letter language code,
 * sorted by localized name.
 */
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	public partial class CitationStyleSettingsDialog : FormBase
	{
        private List<ComboBoxHelper> GetLanguageHelpers()
        {
          // Skips the invariant culture ("iv"), then groups neutral cultures by two-letter code
          // and keeps only the first of each group, so codes shared by several neutral cultures
          // give one entry.
          return (from x in (from culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures)

                             where culture.TwoLetterISOLanguageName != "iv"

                                 select new {
                                     // The localized name is both the sort key and the displayed
                                     // text.
                                     Culture = culture,
                                     ISOTwoLetterName = culture.TwoLetterISOLanguageName,
                                     NameLocalized = ResourceHelper.GetCultureNameLocalized(culture)
                                 })
                        group x by x.ISOTwoLetterName

                                 into ISOCodeGrouping

                                 select ISOCodeGrouping.First()
     into item
                   orderby item.NameLocalized
                   select new ComboBoxHelper(item.Culture, item.NameLocalized)).ToList();
        }

	}
}
