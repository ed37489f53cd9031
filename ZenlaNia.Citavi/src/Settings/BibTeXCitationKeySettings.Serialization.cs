/*
 * Makes the settings class derive from CitaviSettingsBase and hands its provider to the base
 * constructor.
 */
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi.Settings
{
    public partial class BibTeXCitationKeySettings
    : CitaviSettingsBase
    {
        public BibTeXCitationKeySettings(CitaviSettingsProvider provider) : base(provider) { }
    }
}
