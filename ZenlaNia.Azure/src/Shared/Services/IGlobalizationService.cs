/*
 * Declares how a default CultureInfo is read and replaced.
 */
using System.Globalization;

namespace ZenlaNia.Azure.Shared.Services
{
    public interface IGlobalizationService
    {
        CultureInfo GetDefaultCulture();
        void SetDefaultCulture(CultureInfo culture);
    }
}
