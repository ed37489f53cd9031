/*
 * Holds the preview control's file-type lookup tables, the automatic PDF export, an AI
 * terms-of-use consent check and small private data holders. AutoExportPdfAsync runs only for a
 * main-form preview that has a PDF viewer and a local or attachment file. It exports the
 * location's annotations into the PDF, and any failure inside the export block becomes a tracked
 * exception plus a desktop alert. The consent check looks at account, batch and database-server
 * licenses in that order, and the first match decides the result.
 */
using Infragistics.Win.Misc;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.Preview;

public partial class PreviewControl:CitaviUserControl, IObserveChildControls
{
	#region Static Fields
	/// <summary>
	/// Static, so every instance shares one client, created once when the type is initialized.
	/// </summary>
	private static readonly HttpClient _textFileHttpClient = CreateTextFileHttpClient();
	private static Guid IID_IWebBrowserApp = new("0002DF05-0000-0000-C000-000000000046");
	/// <summary>
	/// The default HashSet&lt;string&gt; comparer is case-sensitive, so an extension must be
	/// lowercased before lookup: ".PDF"-style uppercase ".HTML" would not match ".html".
	/// </summary>
	private static readonly HashSet<string> BrowserExtensions = new HashSet<string> { ".htm", ".html", ".mht", ".mhtml", ".xml", ".xps" };
	private static readonly HashSet<string> ImageExtensions = new HashSet<string> { ".bmp", ".gif", ".ico", ".jpg", ".jpeg", ".pcx", ".png", ".tif", ".tiff" };
	/// <summary>
	/// Same rule as the other sets: entries are lowercase and matching is case-sensitive.
	/// </summary>
	private static readonly HashSet<string> MediaExtensions = new HashSet<string>
		{
			".3gp", ".3gpp",        // Multimedia container format
			".aac",                 // Advanced Audio Coding
			".adt", ".adts",        // Audio Data Transport Stream
			".asf",                 // Advanced Systems Format
			".au", ".snd",          // The Sun Microsystems Audio format
			".avi",                 // AVI Container
			".m1v",                 // MPEG-1 Video Stream
			".m2t", ".m2v", ".mp2v",// MPEG-2 Video Stream
			".ts", ".m2ts", ".mts", // MPEG-2 Transport Stream
			".mpeg", ".mpg",        // MPEG-1 and MPEG-2 movie formats
			".mpa", ".mpe", ".mpv2",// MPEG audio file format
			".mp4", ".mp4v",        // MPEG-4 movie
			".mid", ".midi", ".rmi",// MIDI 1.0 file
			".mkv",                 // Open Multimedia Container
			".mod",                 // Module; used for digital audio on Amiga computers
			".mov",                 // QuickTime movie file
			".3g2", ".3gp2",        // 3GPP2 movie file
			".tts",                 // Timestamped audio transport stream
			".wma", ".wax",         // Microsoft Windows Media Audio files
			".wm",                  // Microsoft Windows streamable media file
			".wmv"                  // Microsoft Windows streamable video file
		};
	#endregion

	#region Methods

	/// <summary>
	/// Returns without doing anything when a precondition fails. Exceptions raised inside the
	/// export block are caught and reported, not rethrown to the caller.
	/// </summary>
	public async Task AutoExportPdfAsync(Location location)
	{
		// All conditions must hold. A null location, a missing or disposed project, or a system
		// shutdown end the call silently.
		if (_pdfViewControl != null &&
		    location != null &&
		    Project != null &&
		    !Project.IsDisposed &&
		    !FormBase.SystemShutdown &&
		    _style == PreviewControlStyle.MainFormPreview)
		{
			// Is not a MainForm when the control is hosted elsewhere, and then the whole export is
			// skipped.
			var topControlHost = TopLevelControl;

			// Skips the export when another main form's preview already shows this same location
			// as a PDF. If ProjectShell is null, the Any result is null, and null != true is true,
			// so the export proceeds.
			if (topControlHost is MainForm mainForm &&
			    mainForm is { IsDisposed: false } &&
			    mainForm.ProjectShell?.MainForms.Any(mainForm => mainForm._previewControl != this && mainForm._previewControl?._pdfViewControl != null && mainForm._previewControl?._style == PreviewControlStyle.MainFormPreview && mainForm._previewControl?.ActivePreviewType == PreviewType.Pdf && mainForm._previewControl?.ActiveLocation == location) != true)
			{
				var linkedResourceType = location.Address.LinkedResourceType;

				// Only attachment files and absolute or relative file URIs can be written back;
				// any other linked resource type returns here.
				if (linkedResourceType is not LinkedResourceType.AttachmentFile and not LinkedResourceType.AbsoluteFileUri and not LinkedResourceType.RelativeFileUri)
				{
					return;
				}

				// Existing highlight annotations are deleted before Citavi and document
				// annotations are exported, and metadata is updated. The password is taken from
				// the viewer's D1284302788628769 for the resolved local path.
				var pdfExportOptions = new PdfExportOptions
				{
					DeleteExistingAnnotations = true,
					DeleteExistingAnnotationTypes = new[] { AnnotType.Annot_Highlight },
					ExportCitaviAnnotations = true,
					Password = _pdfViewControl.D1284302788628769(System.UriUtility.GetLocalPathSafe(location.Address.Resolve())),
					ExportDocumentAnnotations = true,
					UpdateMetadata = true
				};
				
				// Stays null when the export succeeds; only a catch block assigns it, and only a
				// non-null value leads to an alert.
				UltraDesktopAlertShowWindowInfo messageInfo = null;

				try
				{
					// Invisible annotations are removed only when the user has write permissions;
					// the export runs either way.
					if (HasWritePermissions) location.RemoveInvisibleAnnotations();
					await location.ExportPdfAsync(pdfExportOptions);
				}

				catch (InvalidOperationException ioException)
				{
					messageInfo = new UltraDesktopAlertShowWindowInfo
					{
						Caption = Strings.AutomatikPdfExportErrorCaption,
						Text = Strings.PdfExport_InvalidOperationException,
						Image = Properties.Resources.Error
					};
					ioException.TrackException(SeverityLevel.Error, ExceptionFlow.Handled);
				}

				catch (InvalidDataException dataEx)
				{
					messageInfo = new UltraDesktopAlertShowWindowInfo
					{
						Caption = Strings.AutomatikPdfExportErrorCaption,
						Text = Strings.PdfExport_InvalidDataException,
						Image = Properties.Resources.Error
					};
					dataEx.TrackException(SeverityLevel.Error, ExceptionFlow.Handled);
				}

				catch (DocumentPermissionViolationException pvEx)
				{
					// The violated permissions are turned into a description that is inserted into
					// the formatted alert text.
					string violationDescription = pvEx.ViolationPermissions.FindDescription();
					messageInfo = new UltraDesktopAlertShowWindowInfo
					{
						Caption = Strings.AutomatikPdfExportErrorCaption,
						Text = StringUtility.FormatString(Strings.PdfExport_DocumentPermissionViolationException, violationDescription),
						Image = Properties.Resources.Error
					};
					pvEx.TrackException(SeverityLevel.Error, ExceptionFlow.Handled);
				}

				catch (DocumentSecurityException dSecEx)
				{
					messageInfo = new UltraDesktopAlertShowWindowInfo
					{
						Caption = Strings.AutomatikPdfExportErrorCaption,
						Text = Strings.PdfExport_DocumentSecurityException,
						Image = Properties.Resources.Error
					};
					dSecEx.TrackException(SeverityLevel.Error, ExceptionFlow.Handled);
				}

				catch (IOException ioException)
				{
					// For I/O failures the exception's own message is shown rather than a fixed
					// resource string.
					messageInfo = new UltraDesktopAlertShowWindowInfo
					{
						Caption = Strings.AutomatikPdfExportErrorCaption,
						Text = ioException.Message,
						Image = Properties.Resources.Error
					};
					ioException.TrackException(SeverityLevel.Error, ExceptionFlow.Handled);
				}
				catch (Exception ex)
				{
					// Catch-all for anything not matched above. C# requires it to stay last,
					// because a general catch before a specific one does not compile.
					messageInfo = new UltraDesktopAlertShowWindowInfo
					{
						Caption = Strings.AutomatikPdfExportErrorCaption,
						Text = ex.Message,
						Image = Properties.Resources.Error
					};
					ex.TrackException(SeverityLevel.Error, ExceptionFlow.Handled);
				}

				// The alert goes to the active project shell's primary main form, which need not
				// be the form hosting this control. No alert is shown if that form is missing.
				if (messageInfo is not null && Program.ActiveProjectShell?.PrimaryMainForm is not null)
				{
					Program.ActiveProjectShell.PrimaryMainForm.ShowDesktopAlert(messageInfo, 3000);
				}
			}
		}
	}

	/// <summary>
	/// Ensures AI Terms of Use (ToU) consent is valid before any AI interactions.
	/// Checks all license types: account, batch, and dbserver.
	/// Opens the ToU dialog if consent is required.
	/// Returns true if AI interactions may proceed.
	/// </summary>
	private async Task<bool> EnsureAiTermsAcceptedForCurrentLicenseAsync()
	{
		// 1. Account license
		var accountLicense = CitaviEngine.LicenseManager?.Licenses.OfType<AccountLicense>().FirstOrDefault(lic => lic.IsValid);
		// A valid account license with a key takes precedence over every other license type.
		if (accountLicense is not null && !string.IsNullOrEmpty(accountLicense.Key))
		{
			var userId = CitaviAccount.ContactKey;
			// With an empty contact key this returns false without opening the dialog, because of
			// the short-circuit.
			return !string.IsNullOrEmpty(userId) && await AiTermsOfUseDialog.EnsureAcceptedAsync(accountLicense.Key, userId);
		}

		// 2. Batch license
		var batchLicense = CitaviEngine.LicenseManager?.Licenses.OfType<BatchLicense>().FirstOrDefault(lic => !lic.ExpiryDate.HasValue || lic.ExpiryDate.Value > DateTime.UtcNow);
		// A batch license counts when it has no expiry date or its expiry is still ahead of the
		// current UTC time.
		if (batchLicense is not null && !string.IsNullOrEmpty(batchLicense.AccountKey))
		{
			var userId = $"batch_{batchLicense.AccountKey}_{WindowsIdentity.GetCurrent().Name}";
			return await AiTermsOfUseDialog.EnsureAcceptedAsync(batchLicense.AccountKey, userId);
		}

		// 3. DBServer license (server ID as key)
		var dbServerLicense = CitaviEngine.LicenseManager?.Licenses.OfType<DbServerLicense>().FirstOrDefault(lic => !lic.ExpiryDate.HasValue || lic.ExpiryDate.Value > DateTime.UtcNow);
		if (dbServerLicense is not null)
		{
			// Database-server licenses have no account key, so the license Id string serves as the
			// key.
			var key = dbServerLicense.Id.ToString();
			var userId = $"dbserver_{dbServerLicense.Id}_{WindowsIdentity.GetCurrent().Name}";
			return await AiTermsOfUseDialog.EnsureAcceptedAsync(key, userId);
		}

		// No valid license found — AI is not available
		return false;
	}

	/// <summary>
	/// Pairs a control with a distance. Both values are fixed after construction because the
	/// setters are private.
	/// </summary>
	private class WrapInfo
	{
		#region Constructors

		public WrapInfo(Control pushedControl, int bottomToTopDistance)
		{
			PushedControl = pushedControl;
			BottomToTopDistance = bottomToTopDistance;
		}
		#endregion

		#region Properties

		public Control PushedControl { get; private set; }

		public int BottomToTopDistance { get; private set; }

		#endregion
	}

	private class BrowserSaveHtmlAsPdfBackgroundWorkerArgument
	{
		#region Properties

		public string Html { get; set; }

		public Uri Url { get; set; }

		public PreviewType PreviewType { get; set; }

		public string SourceName { get; set; }

		#endregion
	}

	/// <summary>
	/// One search hit with its position and surrounding text.
	/// </summary>
	private class SearchResultItem
	{
		public int Index { get; set; }

		public string Context { get; set; }

		/// <summary>
		/// Returns Context, so anything that renders the item as text shows the context instead of
		/// the type name.
		/// </summary>
		public override string ToString()
		{
			return Context;
		}
	}

	/// <summary>
	/// Being a reference type, every holder of the same instance sees the same isFinished value.
	/// </summary>
	private class PdfGenerationStatus
	{
		public bool isFinished { get; set; }
	}

	private class DownloadProgressInfo
	{
		/// <summary>
		/// Nullable, so it has three states: unset, true or false.
		/// </summary>
		public bool? HasUnknownContentLength { get; set; }

		public string Status { get; set; }
	}

	/// <summary>
	/// Mutable holder for the state of a single download; none of the properties are validated.
	/// </summary>
	private class DownloadInfo
	{
		#region Properties

		public Uri ActiveUri { get; set; }

		public bool AuthenticationRequired { get; set; }

		public ICredentials Credentials { get; set; }

		public Uri CacheUri { get; set; }

		public bool IsRandomFileName { get; set; }

		public PreviewType PreviewType { get; set; }

		public bool ProxyAuthenticationRequired { get; set; }

		public Uri RelayedUri { get; set; }

		#endregion
	}
	#endregion
}
