/*
 * Ensures an account session before account-dependent work. An existing Connected or Offline state
 * is accepted at once; otherwise one sign-in is attempted. On failure, a message is picked from
 * the passed connectivity state and the showLoginMessage flag. Both paths return the same
 * Connected-or-Offline test, so callers only need the bool.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using System;
using System.Management;
using System.Net.Http;
using System.Runtime;
using System.Web;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        internal static bool CheckCitaviAccountLogin(bool showLoginMessage = false, CloudConnectivityState state = CloudConnectivityState.Disconnected)
        {
            // Already connected or offline counts as signed in, so no sign-in is attempted and no
            // message appears.
            if (CitaviAccount.SignInState is CitaviAccountSignInState.Connected or CitaviAccountSignInState.Offline)
                return true;

            // SignIn runs once, and its returned state, not CitaviAccount.SignInState, decides
            // both the message and the return value.
            var result = CitaviAccount.SignIn();
            if (result is not CitaviAccountSignInState.Connected)
            {
                // Stays empty for states that have no text, and then no message box is shown.
                var message = string.Empty;
                // An Unauthenticated state always shows the cannot-connect text, adding a retry hint for
                // connection or authentication errors, whether or not showLoginMessage is set.
                if (state is CloudConnectivityState.Unauthenticated)
                {
                    message = $"{Strings.Ably_Notification_CannotConnect}{Environment.NewLine}" +
                        $"{Strings.PermissionDialog_UnableToConnectToCitaviAccountMessage}";
                    if (result is CitaviAccountSignInState.ConnectionProblems or CitaviAccountSignInState.AuthenticationError)
                    {
                        message += $"{Environment.NewLine}{Environment.NewLine}{Strings.ProjectPermisissionsOverview_TryAgain}";
                    }
                }
                else if (showLoginMessage)
                {
                    // Any result not listed in these cases leaves the message empty.
                    switch (result)
                    {
                        case CitaviAccountSignInState.ConnectionProblems:
                            message = Strings.CitaviAccount_SignInFaild_Text;
                            break;
                        case CitaviAccountSignInState.AuthenticationError:
                            message = Strings.CitaviAccount_SignInFaild_AuthenticationError_Text;
                            break;
                        // Both states are handled in the web application, which is opened instead
                        // of showing a message box.
                        case CitaviAccountSignInState.TwoFactorCodeRequired:
                        case CitaviAccountSignInState.AccountConfigurationRequired:
                            CitaviAccount.OpenWebApplicationAsync(true);
                            break;
                        case CitaviAccountSignInState.VerificationError:
                            // The verification text takes the UI culture's two-letter code as its
                            // format argument, for example "de" for a German UI culture.
                            message = Strings.CitaviAccount_SignInFaild_VerificationError_Text.FormatString(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName);
                            break;
                    }
                }
                if (!string.IsNullOrEmpty(message))
                    MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Offline also counts as success here, so a sign-in that returns Offline lets the
            // caller proceed, even if a message was already shown.
            return result is CitaviAccountSignInState.Connected or CitaviAccountSignInState.Offline;
        }
    }
}
