/*
 * Shows the preview's error page and attaches or detaches the media player's error handlers. Both
 * ShowError overloads localize the title once, set the message, wrap the editor and switch
 * ActivePreviewType to Error.
 */
using System;
using System.Web;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl
	{
		/// <summary>
		/// Uses the exception's message when one is given; otherwise it picks the file or remote
		/// text from _activeUri, which must then be non-null.
		/// </summary>
		private void ShowError(Exception error = null)
		{
			if (!_errorLocalized)
			{
				_errorLocalized = true;
				errorTitleLabel.Text = ControlTexts.PreviewControl_errorTitleLabel;
			}

			if (error != null)
			{
				errorInfoEditor.Text = error.Message;
			}
			else if (_activeUri.IsFile)
			{
				errorInfoEditor.Text = ControlTexts.PreviewControl_errorTextEditor_File;
			}
			else
			{
				errorInfoEditor.Text = ControlTexts.PreviewControl_errorTextEditor_Remote;
			}

			Wrap(errorInfoEditor);
			ActivePreviewType = PreviewType.Error;
		}

		private void ShowError(string message)
		{
			if (!_errorLocalized)
			{
				_errorLocalized = true;
				errorTitleLabel.Text = ControlTexts.PreviewControl_errorTitleLabel;
			}
			errorInfoEditor.Text = message;
			Wrap(errorInfoEditor);
			ActivePreviewType = PreviewType.Error;
		}

		/// <summary>
		/// Passing true adds both error handlers and passing false removes them; each call changes
		/// the subscription once.
		/// </summary>
		private void ObserveMediaPlayer(bool start)
		{
			if (start)
			{
				_mediaPlayer.MediaError += mediaPlayer_MediaError;
				_mediaPlayer.ErrorEvent += mediaPlayer_ErrorEvent;
			}
			else
			{
				_mediaPlayer.MediaError -= mediaPlayer_MediaError;
				_mediaPlayer.ErrorEvent -= mediaPlayer_ErrorEvent;
			}
		}
	}
}
