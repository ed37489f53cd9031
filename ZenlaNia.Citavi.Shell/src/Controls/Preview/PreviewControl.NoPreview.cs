using System;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl
	{
		/// <summary>
		/// Records the exception of a preview part as a warning, unless the program is shutting down, when parts
		/// being disposed throw as a matter of course.
		/// </summary>
		void LogIfNotShuttingDown(string message, Exception exception)
		{
			if (AppIsShuttingDown) return;
			Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Handled, ("Description", message), ("Control.Name", Name));
		}

		/// <summary>
		/// Shows nothing: an open document (PDF or e-book) is closed, so no file stays in use, and the empty page
		/// of the preview is shown.
		/// </summary>
		public void ShowNoPreview()
		{
			CloseEpub();
			_pdfViewControl?.CloseDocument();
			ActiveUri = null;
			ActivePreviewType = PreviewType.NoPreview;
		}
	}
}
