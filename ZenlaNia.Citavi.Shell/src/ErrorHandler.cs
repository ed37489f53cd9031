/*
 * Maps an exception to a user response chosen from the innermost exception's type and, for some
 * types, its message or stack-trace text. HandleApplicationThreadException unwraps the chain, then
 * tests the cases in a fixed order, and the first one that matches wins. The outcomes are
 * telemetry plus a warning box, a desktop alert for ignorable errors, a CLR dialog followed by
 * Application.Exit, or the general exception dialog. Most branches show UI through
 * Program.ActiveProjectShell, so they need an active project shell and its forms.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Environment = ZenlaNia.Environment;

namespace ZenlaNia.Citavi.Shell
{
    internal static class ErrorHandler
    {
        /// <summary>
        /// Records the exception as critical and shows a warning box owned by the active form. The
        /// application keeps running, unlike the CLR dialog path.
        /// </summary>
        private static void HandleAccessViolationException(AccessViolationException exception)
        {
            Telemetry.TrackException(exception, SeverityLevel.Critical, ExceptionFlow.Handled, ("UserMessage", "CriticalExternalException"));
            MessageBox.Show(Program.ActiveProjectShell.ActiveForm, ZenlaNia.Resources.Strings.CriticalExternalException.FormatString(exception.Message), "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void HandleApplicationThreadException(Exception error)
        {
            // A null error is dropped without any telemetry or UI.
            if (error == null) { return; }
            Exception exception = error;
            // All later type tests use the innermost exception. Some branches still pass the outer
            // error to telemetry or the dialogs, so the full chain is reported there.
            while (exception.InnerException != null) { exception = exception.InnerException; }
            if (exception is AccessViolationException unmanagedAccessViolationException)
            {
                HandleAccessViolationException(unmanagedAccessViolationException);
                return;
            }
            // An ArgumentException is ignored only if its text names both GetHdc and
            // WordProcessorControl. Any other ArgumentException matches none of the later types
            // and ends in ShowExceptionDialog(error).
            if (exception is ArgumentException argumentException)
            {
                var exceptionText = argumentException.ToString();
                if (exceptionText.Contains("GetHdc") && exceptionText.Contains("WordProcessorControl"))
                {
                    HandleIgnorableException(argumentException);
                    return;
                }
            }
            // COMException derives from ExternalException, so it is tested here, before the
            // ExternalException branch. The HRESULT is matched as text inside the message.
            if (exception is System.Runtime.InteropServices.COMException comException)
            {
                if (comException.Message.Contains("0x8000FFFF"))
                {
                    // The outer error is passed here, and ShowClrExceptionDialog tests that outer
                    // type. A COMException wrapped in another exception therefore reaches its
                    // generic dialog branch; either way, the application exits afterwards.
                    ShowClrExceptionDialog(error);
                }
                else if (comException.Message.Contains("0x80010001"))
                {
                    Telemetry.TrackException(error, SeverityLevel.Warning, ExceptionFlow.Handled, ("UserMessage", Resources.Strings.WordCommunicationBlocked0x80010001));
                    // A modal box with only the confirm button. DetectHiddenLinks lets links in
                    // the resource text be clicked.
                    using (var alert = new CitaviMessageBox(Program.ActiveProjectShell.ActiveForm))
                    {
                        alert.Description = Resources.Strings.WordCommunicationBlocked0x80010001.FormatString(comException.Message);
                        alert.Icon = MessageBoxIcon.Warning;
                        alert.CancelledButton.Visible = false;
                        alert.DescriptionEditor.DetectHiddenLinks = true;
                        alert.ShowDialog(Program.ActiveProjectShell.ActiveForm);
                    }
                }
                else if (comException.Message.Contains("0x800A175D"))
                {
                    Telemetry.TrackException(error, SeverityLevel.Warning, ExceptionFlow.Handled, ("UserMessage", Resources.Strings.WordCommunicationBlocked0x800A175D));
                    using (var alert = new CitaviMessageBox(Program.ActiveProjectShell.ActiveForm))
                    {
                        alert.Description = Resources.Strings.WordCommunicationBlocked0x800A175D.FormatString(comException.Message);
                        alert.Icon = MessageBoxIcon.Warning;
                        alert.CancelledButton.Visible = false;
                        alert.DescriptionEditor.DetectHiddenLinks = true;
                        alert.ShowDialog(Program.ActiveProjectShell.ActiveForm);
                    }
                }
                else
                {
                    // A COMException with none of the listed codes is treated as ignorable rather
                    // than shown in a dialog.
                    HandleIgnorableException(exception);
                }
            }
            else if (exception is CitationStyleNewerThanCitaviVersionException citationStyleNewerThanCitaviVersionException)
            {
                HandleCitationStyleNewerThanCitaviVersionException(citationStyleNewerThanCitaviVersionException);
            }
            else if (exception is DirectoryNotFoundException)
            {
                HandleIgnorableException(exception);
            }
            else if (exception is ArithmeticException)
            {
                HandleIgnorableException(exception);
            }
            else if (exception is NullReferenceException nullrefException && nullrefException.StackTrace.Contains("ZenlaNia.Controls.WordProcessor"))
            {
                HandleIgnorableException(nullrefException);
            }
            else if (exception is System.Runtime.InteropServices.ExternalException externalException)
            {
                HandleExternalException(externalException);
            }
            else if (exception is IOException ioException)
            {
                HandleIOException(ioException);
            }
            else if (exception is IndexOutOfRangeException indexOutOfRangeException)
            {
                HandleIndexOutOfRangeException(indexOutOfRangeException);
            }
            else if (exception is ObjectDisposedException)
            {
                // Disposed-object errors are only recorded as warnings; the user sees nothing.
                Telemetry.TrackException(error, SeverityLevel.Warning, ExceptionFlow.Handled);
            }
            else if (exception is OutOfMemoryException outOfMemoryException)
            {
                HandleOutOfMemoryException(outOfMemoryException);
            }
            else if (exception is ProjectReadOnlyException projectReadOnlyException)
            {
                HandleProjectReadOnlyException(projectReadOnlyException);
            }
            else if (exception is System.Runtime.InteropServices.SEHException sehException)
            {
                HandleSEHException(sehException);
            }
            else
            {
                // Every unmatched case shows the general dialog with the outer error.
                ShowExceptionDialog(error);
            }
        }

        private static void HandleCitationStyleNewerThanCitaviVersionException(CitationStyleNewerThanCitaviVersionException exception)
        {
            // The message shows the style name, the style's schema major version and the
            // application's major version, in that order.
            Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Handled, ("UserMessage", Resources.Strings.CitationStyleNewerThanCitaviVersionExceptionMessage));
            string citationStyleTitle = exception.Name;
            string citationStyleMajorVersion = exception.SchemaVersion.Major.ToString();
            string citaviMajorVersion = Environment.InformationalVersion.Major.ToString();
            MessageBox.Show(Program.ActiveProjectShell.ActiveForm, Strings.CitationStyleNewerThanCitaviVersionExceptionMessage.FormatString(citationStyleTitle, citationStyleMajorVersion, citaviMajorVersion), "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Records the exception at Information severity and shows a desktop alert instead of a
        /// modal box. The exception rides along in alertInfo.Data. It is public, so other code can
        /// route errors here directly.
        /// </summary>
        public static void HandleIgnorableException(Exception exception)
        {
            Telemetry.TrackException(exception, SeverityLevel.Information, ExceptionFlow.Handled, ("UserMessage", ZenlaNia.Resources.Strings.AlertBoxIgnorableException));
            var alertInfo = new Infragistics.Win.Misc.UltraDesktopAlertShowWindowInfo(Resources.ControlTexts.DesktopAlert_Caption_Error, ZenlaNia.Resources.Strings.AlertBoxIgnorableException.FormatString(exception.Message));
            alertInfo.FooterText = Resources.ControlTexts.DesktopAlert_Footer_CreateEMail;
            alertInfo.Data = exception;
            Program.ActiveProjectShell.PrimaryMainForm.ShowDesktopAlert(alertInfo, 7000);
        }

        /// <summary>
        /// Collects optional context that the thrower placed in exception.Data under string keys.
        /// Entries with non-string keys are skipped, and a value of the wrong type becomes null
        /// through the as cast.
        /// </summary>
        private static void HandleIOException(IOException exception)
        {
            DriveInfo driveInfo = null;
            string sourceFile = null;
            string targetFile = null;
            if (exception.Data != null)
            {
                foreach (DictionaryEntry entry in exception.Data)
                {
                    if (!(entry.Key is string)) { continue; }
                    switch (entry.Key)
                    {
                        case "DriveInfo":
                            driveInfo = entry.Value as DriveInfo;
                            break;
                        case "SourceFile":
                            sourceFile = entry.Value as string;
                            break;
                        case "TargetFile":
                            targetFile = entry.Value as string;
                            break;
                    }
                }
            }
            // The specific quota message needs both this HResult and a DriveInfo entry. With the
            // HResult but no DriveInfo, execution falls through to the general dialog.
            if (exception.HResult == unchecked((int)0x80070718)) // ERROR_NOT_ENOUGH_QUOTA
            {
                if (driveInfo != null)
                {
                    MessageBox.Show(Program.ActiveProjectShell.ActiveForm, Resources.Strings.IOExceptionDiskQuotaExceeded.FormatString(driveInfo.VolumeLabel, driveInfo.Name), "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            ShowExceptionDialog(exception);
        }

        private static void HandleExternalException(System.Runtime.InteropServices.ExternalException exception)
        {
            // Both tests search the full ToString text, stack trace included. The clipboard alert
            // is shown without any telemetry call here.
            if (exception.ToString().Contains("Clipboard.ThrowIfFailed"))
            {
                var alertInfo = new Infragistics.Win.Misc.UltraDesktopAlertShowWindowInfo(Resources.ControlTexts.DesktopAlert_ClipboardError_Caption, Resources.Strings.ExternalClipboardError);
                alertInfo.Data = exception;
                Program.ActiveProjectShell.PrimaryMainForm.ShowDesktopAlert(alertInfo, 7000);
            }
            else if (exception.ToString().Contains("GDI+"))
            {
                // Ignore
                HandleIgnorableException(exception);
            }
            else ShowExceptionDialog(exception);
        }

        private static void HandleIndexOutOfRangeException(IndexOutOfRangeException exception)
        {
            var exceptionText = exception.ToString();
            // Only index errors raised in that key handler, detected by name in the stack text,
            // are ignorable.
            if (exceptionText.Contains("referenceEditorNavigationGoToEditor_KeyDown"))
            {
                // Ignore                
                HandleIgnorableException(exception);
            }
            else ShowExceptionDialog(exception);
        }

        /// <summary>
        /// Warns and lets the application continue. The OutOfMemory branch of
        /// ShowClrExceptionDialog exits instead.
        /// </summary>
        private static void HandleOutOfMemoryException(OutOfMemoryException exception)
        {
            Telemetry.TrackException(exception, SeverityLevel.Critical, ExceptionFlow.Handled, ("UserMessage", Resources.Strings.OutOfMemoryException));
            MessageBox.Show(Program.ActiveProjectShell.ActiveForm, Strings.OutOfMemoryException, "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Logged at Error severity. Unlike HandleIgnorableException, the alert beeps and is given
        /// 10000 rather than 7000.
        /// </summary>
        private static void HandleProjectReadOnlyException(ProjectReadOnlyException exception)
        {
            Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Handled,
                                     ("UserMessage", Strings.ProjectReadOnlyExceptionMessage));

            var alertInfo = new Infragistics.Win.Misc.UltraDesktopAlertShowWindowInfo(ZenlaNia.Resources.ControlTexts.DesktopAlert_Caption_Error, ZenlaNia.Resources.Strings.ProjectReadOnlyExceptionMessage);
            alertInfo.FooterText = ZenlaNia.Resources.ControlTexts.DesktopAlert_Footer_CreateEMail;
            alertInfo.Data = exception;
            alertInfo.Sound = Infragistics.Win.SoundEvents.Beep;
            Program.ActiveProjectShell.PrimaryMainForm.ShowDesktopAlert(alertInfo, 10000);
        }

        /// <summary>
        /// Same response as for access violations: a critical record and a warning box with the
        /// exception message.
        /// </summary>
        private static void HandleSEHException(System.Runtime.InteropServices.SEHException exception)
        {
            Telemetry.TrackException(exception, SeverityLevel.Critical, ExceptionFlow.Handled, ("UserMessage", Strings.CriticalExternalException));
            MessageBox.Show(Program.ActiveProjectShell.ActiveForm, ZenlaNia.Resources.Strings.CriticalExternalException.FormatString(exception.Message), "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Displays the exception dialog window.
        /// </summary>
        /// <param name="exception">The encountered exception</param>
        public static void ShowClrExceptionDialog(Exception exception)
        {
            // These message boxes have no owner form, so they still work when no shell form can be
            // used.
            if (exception is AccessViolationException || exception is System.Runtime.InteropServices.SEHException || exception is System.Runtime.InteropServices.COMException)
            {
                Telemetry.TrackException(exception, SeverityLevel.Critical, ExceptionFlow.Handled, ("UserMessage", Resources.Strings.CriticalExternalClrException));
                MessageBox.Show(Resources.Strings.CriticalExternalClrException.FormatString(exception.Message), "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else if (exception is OutOfMemoryException)
            {
                Telemetry.TrackException(exception, SeverityLevel.Critical, ExceptionFlow.Handled, ("UserMessage", Strings.OutOfMemoryClrException));
                MessageBox.Show(Strings.OutOfMemoryClrException, "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else
            {
                using (var dialog = new ClrExceptionDialog(exception))
                {
                    dialog.ShowDialog();
                }
            }
            // Reached after every branch, including after the ClrExceptionDialog closes, so this
            // path always ends the application.
            Application.Exit();
        }

        /// <summary>
        /// Displays the exception dialog window.
        /// </summary>
        /// <param name="exception">The encountered exception</param>
        internal static void ShowExceptionDialog(Exception exception, IDictionary<string, object> locals = null)
        {
            // With local logging active, no dialog appears: the exception is only recorded as
            // critical, with the locals attached as string properties.
            if (DesktopTelemetryClient.Instance.IsLocalLogActivated)
            {
                var localLogExceptionTelemetry = new GarretraExceptionTelemetry
                {
                    Exception = exception,
                    SeverityLevel = SeverityLevel.Critical
                };

                if (locals != null)
                {
                    foreach (var local in locals)
                    {
                        // A null local value is stored as a null string. A key that is already
                        // present in Properties is overwritten.
                        localLogExceptionTelemetry.Properties[local.Key] = local.Value?.ToString();
                    }
                }

                Telemetry.TrackException(localLogExceptionTelemetry, ExceptionFlow.Handled);
            }
            else
            {
                // Without local logging, the dialog receives the raw locals, which may be null.
                using (var dialog = new ExceptionDialog(exception, locals))
                {
                    dialog.ShowDialog();
                }
            }
        }
    }
}
