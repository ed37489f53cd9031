/*
 * Maps a numeric background-task error code to a localized label, message, help link and severity,
 * and formats them for display. The two constructors converge on the int overload, which stores
 * the code and a required exception. Label, Message and SeverityLevel each switch on the stored
 * code independently, so a code can be grouped differently in each; for example,
 * CloudSaveFaultedConnectionLost shares a label with the save faults but is only a Warning.
 * ToString and the implicit string conversion both combine the code with Message.
 */
using System;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
	public class BackgroundTaskErrorInfo
	{
		#region Nested Types
		/// <summary>
		/// The numeric values surface in HelpUrl and ToString, so renumbering a member changes the
		/// text users see. UnknownError sits at 999, apart from the 417–430 block.
		/// </summary>
		public enum BackgroundTaskErrorCode
		{
			None = 0,
			FreeLicenseLimitationExceeded = 400,
			AttachmentNotFound = 404,
			AttachmentSizeExceeded = 405,
			ProjectSaveFaulted = 406,
			CloudSaveFaulted = 407,
			WebApiCallFaulted = 408,
			WebJobFaulted = 409,
			SQLiteFileCorrupt = 410,
			SQLiteFileMissing = 411,
			SQLiteError = 412,
			SQLServerError = 413,
			NotConnectedToCloud = 414,
			CloudSaveFaultedConnectionLost = 415,
			WebApiRequestTooLarge = 416,

			UnknownError = 999,
			CopyOrMoveAttachmentFailed = 417,
			DownloadAttachmentFailed = 418,
			DeleteAttachmentFailed = 419,
			AttachDownloadInfoFailed = 420,
			RemoveDownloadInfoFailed = 421,
			DownloadPreConditionFailed = 422,
			DownloadPreConditionFailedNoLicense = 423,
			DownloadPreConditionFailedNoCloudStorage = 424,
			DownloadPreConditionFailedNoClientUpdate = 425,
			DownloadPreConditionFailedNoCloudStorageAccount = 426,
			FileBeyondProjectLimitationException = 427,
			UnsupportedMediaType = 428,
			ProxyAuthenticationRequired = 429,
			NotAcceptable = 430
		}

		public enum BackgroundTaskErrorSeverityLevel
		{
			Warning,
			Error,
			Critical,
			ApplicationPopup
		}
		#endregion
		private Exception _exception;


		/// <summary>
		/// Converting to string gives the same "C&lt;code&gt; - &lt;message&gt;" text as ToString.
		/// </summary>
		public static implicit operator string(BackgroundTaskErrorInfo errorInfo)
		{
			return errorInfo.ToString();
		}

		public BackgroundTaskErrorInfo.BackgroundTaskErrorCode ErrorCode { get; private set; }

		public string HelpUrl
		{
			get
			{
				// The numeric code is appended to the path, so AttachmentNotFound yields a link
				// ending in "error-404".
				return $"http://www.product.example/error-{(int)ErrorCode}";
			}
		}

		public string Label
		{
			get
			{
				// Every save, SQLite, SQL Server and request-size fault shares the project-save
				// label, while Message splits them further.
				switch (ErrorCode)
				{
					case BackgroundTaskErrorCode.AttachmentNotFound:
						return Strings.BackgroundTask_ErrorLabelFileNotFound;

					case BackgroundTaskErrorCode.AttachmentSizeExceeded:
						return Strings.UploadFileAttachmentTask_ErrorLabelAttachmentSizeExceeded;

					case BackgroundTaskErrorCode.WebApiCallFaulted:
						return Strings.BackgroundTask_ErrorLabelWebApiException;

					case BackgroundTaskErrorCode.WebJobFaulted:
						return Strings.BackgroundTask_ErrorLabelWebJobException;

					case BackgroundTaskErrorCode.FreeLicenseLimitationExceeded:
					case BackgroundTaskErrorCode.ProjectSaveFaulted:
					case BackgroundTaskErrorCode.CloudSaveFaulted:
					case BackgroundTaskErrorCode.SQLiteFileCorrupt:
					case BackgroundTaskErrorCode.SQLiteFileMissing:
					case BackgroundTaskErrorCode.SQLiteError:
					case BackgroundTaskErrorCode.SQLServerError:
					case BackgroundTaskErrorCode.CloudSaveFaultedConnectionLost:
					case BackgroundTaskErrorCode.WebApiRequestTooLarge:
						return Strings.BackgroundTaskError_ProjectSaveFaulted;

					case BackgroundTaskErrorCode.NotConnectedToCloud:
						return Strings.DesktopAlert_LostCloudConnection_Caption;

					case BackgroundTaskErrorCode.None:
					case BackgroundTaskErrorCode.UnknownError:
					default:
						return Strings.BackgroundTask_DefaultErrorLabel;
				}
			}
		}

		public string Message
		{
			get
			{
				// WebApiCallFaulted and WebJobFaulted reuse their label strings as the message.
				switch (ErrorCode)
				{
					case BackgroundTaskErrorCode.AttachmentNotFound:
						return Strings.BackgroundTask_ErrorMessageFileNotFound;

					case BackgroundTaskErrorCode.AttachmentSizeExceeded:
						return Strings.BackgroundTask_ErrorMessageFileSizeExceeded;

					case BackgroundTaskErrorCode.WebApiCallFaulted:
						return Strings.BackgroundTask_ErrorLabelWebApiException;

					case BackgroundTaskErrorCode.WebJobFaulted:
						return Strings.BackgroundTask_ErrorLabelWebJobException;

					case BackgroundTaskErrorCode.SQLiteFileMissing:
						return Strings.BackgroundTaskError_SQLiteFileMissing;

					case BackgroundTaskErrorCode.SQLiteFileCorrupt:
					case BackgroundTaskErrorCode.SQLiteError:
						return Strings.BackgroundTaskError_SQLiteError;

					case BackgroundTaskErrorCode.SQLServerError:
						// This branch and the default one put the stored exception's message into
						// the resource text. The constructor rejects a null exception, so
						// _exception is set here.
						return Strings.BackgroundTaskError_SQLServerError.FormatString(_exception.Message);

					case BackgroundTaskErrorCode.ProjectSaveFaulted:
					case BackgroundTaskErrorCode.CloudSaveFaulted:
						return Strings.BackgroundTaskError_ProjectSaveFaulted;

					case BackgroundTaskErrorCode.NotConnectedToCloud:
					case BackgroundTaskErrorCode.CloudSaveFaultedConnectionLost:
						return Strings.DesktopAlert_LostCloudConnection_Caption;

					case BackgroundTaskErrorCode.WebApiRequestTooLarge:
						return Strings.BackgroundTaskError_WebApiRequestTooLarge;

					case BackgroundTaskErrorCode.FreeLicenseLimitationExceeded:
						return Strings.BackgroundTaskError_LicenseLimationExceededMessage;

					case BackgroundTaskErrorCode.None:
					case BackgroundTaskErrorCode.UnknownError:
					default:
						return Strings.BackgroundTask_DefaultErrorMessage.FormatString(_exception.Message);
				
				}
			}
		}

		public BackgroundTaskErrorSeverityLevel SeverityLevel
		{
			get
			{
				// Save and database faults are Critical, a lost connection during a cloud save is
				// only a Warning, and every other code, NotConnectedToCloud included, falls to
				// Error.
				switch (ErrorCode)
				{

					case BackgroundTaskErrorCode.FreeLicenseLimitationExceeded:
					case BackgroundTaskErrorCode.ProjectSaveFaulted:
					case BackgroundTaskErrorCode.CloudSaveFaulted:
					case BackgroundTaskErrorCode.SQLiteFileCorrupt:
					case BackgroundTaskErrorCode.SQLiteFileMissing:
					case BackgroundTaskErrorCode.SQLiteError:
					case BackgroundTaskErrorCode.SQLServerError:
					case BackgroundTaskErrorCode.WebApiRequestTooLarge:

						return BackgroundTaskErrorSeverityLevel.Critical;

					case BackgroundTaskErrorCode.CloudSaveFaultedConnectionLost:
						return BackgroundTaskErrorSeverityLevel.Warning;

					default:
						return BackgroundTaskErrorSeverityLevel.Error;
				}
			}
		}

		public BackgroundTaskErrorInfo(BackgroundTaskErrorCode errorCode, Exception exception) : this((int)errorCode, exception)
		{
		}

		/// <summary>
		/// The exception is required, and a null one throws before any code is stored.
		/// </summary>
		public BackgroundTaskErrorInfo(int errorCode, Exception exception)
		{
			_exception = exception ?? throw new ArgumentNullException(nameof(exception));
			try
			{
				// An int with no named member is stored as that raw value. Label and Message then
				// take their default branches and SeverityLevel gives Error.
				ErrorCode = (BackgroundTaskErrorCode)errorCode;
			}
			catch
			{
				ErrorCode = BackgroundTaskErrorCode.UnknownError;
			}
		}

		public override string ToString()
		{
			// For example, SQLiteFileMissing gives "C411 - " followed by the SQLite-missing
			// message.
			return $"C{(int)ErrorCode} - {Message}";
		}
	}
}
