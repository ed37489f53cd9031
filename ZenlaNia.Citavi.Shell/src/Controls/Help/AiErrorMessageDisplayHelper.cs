using ZenlaNia.Resources;
using System;
using System.Net.Http;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    /// <summary>
    /// Maps AI-service exceptions to localized text and shows it in a modal error box.
    /// </summary>
    class AiErrorMessageDisplayHelper
    {
        /// <summary>
        /// Displays a localized error message for AI operations.
        /// Handles common HTTP and authentication errors with appropriate messages.
        /// </summary>
        /// <param name="ex">The exception to display</param>
        /// <param name="control">The parent control for the message box</param>
        internal static void ShowErrorMessage(Exception ex, Control control)
        {
            // Ensure the message box is shown on the UI thread.
            if (control.InvokeRequired)
            {
                // Invoke is synchronous, so a background caller waits until the dialog is closed.
                control.Invoke(new Action(() => ShowErrorMessage(ex, control)));
                return;
            }

            var message = (string)null;
            if (ex is HttpRequestException)
            {
                // A network failure means re-login only if auth wording is found, and otherwise
                // "service unavailable".
                message = HasAuthSignature(ex)
                    ? Strings.AiAuthenticationRefreshRequiredMessage
                    : Strings.AiGenerateSummaryFromSelectionNoService;
            }
            else if (ex is UnauthorizedAccessException)
            {
                message = Strings.AiPaperSearchUnauthorizedMessage;
            }
            else
            {
                // Any other exception's message is shown verbatim unless it exactly matches a
                // service code. Codes match case-sensitively.
                message = ex.Message;
                switch (message)
                {
                    case @"NoEntitlement":
                        message = Strings.AiErrorMessage__NoEntitlement;
                        break;
                    case @"ExceedIncludedTier":
                    case @"ExceedPaidTier":
                        message = Strings.AiErrorMessage_ExceedQuota;
                        break;
                }
            }

            // No dialog is shown when the resolved text is null.
            if (message != null)
            {
                using (var messageBox = new CitaviMessageBox(control.FindForm()))
                {
                    messageBox.Description = message;
                    messageBox.Icon = MessageBoxIcon.Hand;
                    // The box then has a single acknowledging button.
                    messageBox.CancelledButton.Visible = false;
                    messageBox.ShowDialog(control);
                }
            }
        }

        // Show "log in again" only when the failure is a genuine 401/403 from auth —
        // that's the case that would actually be fixed by re-authenticating.
        private static bool HasAuthSignature(Exception ex)
        {
            // The whole inner-exception chain is checked, outermost first, and the first match
            // wins.
            for (var e = ex; e != null; e = e.InnerException)
            {
                var message = e.Message;
                if (string.IsNullOrEmpty(message))
                    continue;

                if (message.IndexOf("Unauthorized", StringComparison.OrdinalIgnoreCase) >= 0
                    || message.IndexOf("Forbidden", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;

                // A bare 401 or 403 only counts next to "status code", so these digits elsewhere
                // in a message don't trigger re-login.
                if (message.IndexOf("status code", StringComparison.OrdinalIgnoreCase) >= 0
                    && (message.IndexOf("401", StringComparison.Ordinal) >= 0
                        || message.IndexOf("403", StringComparison.Ordinal) >= 0))
                    return true;
            }

            return false;
        }
    }
}
