using ZenlaNia.Azure.Shared.Services;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace ZenlaNia;

/// <summary>
/// Provides globalization-related services, including language detection.
/// Desktop library version (depends on Windows Forms).
/// </summary>
/// <seealso cref="IGlobalizationService"/>
public class GlobalizationService : IGlobalizationService
{
    private static CultureInfo _defaultCulture;
    public CultureInfo GetDefaultCulture()
    {
        // The input language is read on first use only; after that the cached culture, or one set
        // explicitly, is returned.
        return LazyInitializer.EnsureInitialized(ref _defaultCulture, () => InputLanguage.DefaultInputLanguage.Culture);
    }
    public void SetDefaultCulture(CultureInfo culture)
    {
        // Replaces the cached culture, so later GetDefaultCulture calls no longer read the input
        // language.
        _defaultCulture = culture;
    }
}
