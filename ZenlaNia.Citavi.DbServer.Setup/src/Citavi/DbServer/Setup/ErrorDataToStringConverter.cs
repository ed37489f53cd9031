/*
 * WPF value converter that turns a SetupParameters object into a plain-text error report for
 * display. Each setup step that was allowed but did not succeed adds a section with its
 * upper-cased localized heading, followed by that step's stored error text. Steps that were not
 * allowed, or that succeeded, add nothing. Conversion is one-way.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    public class ErrorDataToStringConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other value, including null, yields null rather than an empty string.
            if (!(value is SetupParameters setupParameters))
            {
                return null;
            }

            StringBuilder stringBuilder = new StringBuilder();

            if (setupParameters.IsSetupInstallationAllowed && !setupParameters.IsSetupInstallationSuccesed)
            {
                // Blank lines before and after the heading keep the sections apart when both steps
                // failed.
                stringBuilder.AppendLine();
                stringBuilder.AppendLine(DbServerManager.DbServerManager_Setup_MsSQLInstallation.ToUpper());
                stringBuilder.AppendLine();
                stringBuilder.AppendLine(setupParameters.ErrorDataSetupInstallation);
            }

            if (setupParameters.IsFirewallConfigServiceAllowed && !setupParameters.IsFirewallConfigServiceSuccessed)
            {
                stringBuilder.AppendLine();
                stringBuilder.AppendLine(DbServerManager.DbServerManager_Setup_MsWindowsFirewallConfig.ToUpper());
                stringBuilder.AppendLine();
                stringBuilder.AppendLine(setupParameters.ErrorDataFirewallConfiguration);
            }

            return stringBuilder.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        #endregion Methods
    }
}
