/*
 * Shows media files either on an entry page, with an icon, address text and start links, or
 * directly in an embedded Windows Media Player ActiveX control. ShowMediaPlayer chooses between
 * the two from the PreviewBehaviour. ShowMediaPlayer2 creates the player on first use and records
 * in _supportsMediaPlayer whether creation worked, so a later call goes straight to the
 * not-supported page. Both paths set ActivePreviewType. The player's error events lead to
 * ShowError, and the two link labels on the entry page start playback.
 */
using System;
using System.Drawing;
using ActiproSoftware.Win32.Input;
using AxWMPLib;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using Infragistics.Win.Misc;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using PreviewType = ZenlaNia.Citavi.Shell.Controls.Preview.PreviewType;
using ZenlaNia.Collections;
using ZenlaNia.Net;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenlaNia;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl
	{
		/// <summary>
		/// SkipEntryPage opens the player at once; any other behaviour shows only the entry page,
		/// and the user must click a link to play.
		/// </summary>
		private void ShowMediaPlayer(PreviewBehaviour previewBehaviour = PreviewBehaviour.SkipEntryPage)
		{
			// only show entry page or media player when charm is supported
			if (!(_supportsMediaPlayer ?? true))
			{
				// _supportsMediaPlayer is null until the first creation attempt and counts as
				// supported; only a recorded failure reaches this branch.
				ShowFileTypeNotSupported(false);
				return;
			}

			// show entry page
			if (previewBehaviour != PreviewBehaviour.SkipEntryPage)
			{
				// The labels are localized once, on the first entry page shown.
				if (!_mediaPlayerLocalized)
				{
					_mediaPlayerLocalized = true;
					mediaPlayerStartLabel.Text = ControlTexts.PreviewControl_mediaPlayerStartLabel;
					mediaPlayerSkipEntryPageLabel.Text = ControlTexts.PreviewControl_mediaPlayerSkipEntryPageLabel;
				}

				// show thumbnail, filename and file icon for file that can not be displayed
				mediaPlayerPictureBox.Image = _activeUri.GetIcon();
				mediaPlayerInfoEditor.ResetText();

				// always show address label if an address owner exists & the uri matches this address & the address type is File or URL
				if (_addressOwner != null && _addressOwner.Address.Resolve() is Uri addressUri && addressUri == _activeUri && (_addressOwner.Address.LinkedResourceType == LinkedResourceType.AttachmentFile || _addressOwner.Address.LinkedResourceType == LinkedResourceType.RemoteUri))
				{
					// The address label prefix is used only when the owner's address resolves to
					// the active URI and is an attachment file or a remote URI; the text then
					// names the owner itself.
					mediaPlayerInfoEditor.Text = string.Format(_addressOwner.Address.GetLabel() + " {0}", _addressOwner);
				}
				else
				{
					// Otherwise the URI is shown in SmartWeb form, with the address label prefix
					// only when an owner exists.
					mediaPlayerInfoEditor.Text = string.Format(_addressOwner == null ? "{0}" : _addressOwner.Address.GetLabel() + " {0}", UriUtility.ToString(_activeUri, UriFormatStyle.SmartWeb));
				}

				FormatBracketsFontGray(mediaPlayerInfoEditor);
				Wrap(mediaPlayerInfoEditor, new WrapInfo(mediaPlayerSkipEntryPageLabel, 10));

				// Stops and hides an existing player, so earlier media does not keep playing
				// behind the entry page.
				if (_mediaPlayer != null)
				{
					_mediaPlayer.Ctlcontrols.stop();
					_mediaPlayer.Visible = false;
				}

				// In the quotation smart repeater style, the start and skip links are hidden and
				// the info text moves up to the icon's top.
				if (_style == PreviewControlStyle.QuotationSmartRepeater)
				{
					mediaPlayerPictureBox.Visible = true;
					mediaPlayerStartLabel.Visible = false;
					mediaPlayerInfoEditor.Visible = true;
					mediaPlayerInfoEditor.Top = mediaPlayerPictureBox.Top;
					mediaPlayerSkipEntryPageLabel.Visible = false;
				}
				else
				{
					mediaPlayerPictureBox.Visible = true;
					mediaPlayerStartLabel.Visible = true;
					mediaPlayerInfoEditor.Visible = true;
					mediaPlayerSkipEntryPageLabel.Visible = true;
				}
				ActivePreviewType = PreviewType.MediaPlayerEntryPage;
			}

			// show media player
			if (previewBehaviour == PreviewBehaviour.SkipEntryPage)
				ShowMediaPlayer2();
		}

		private void ShowMediaPlayer2()
		{
			if (_mediaPlayer == null)
			{
				try
				{
					// The player is docked and added to its tab page before uiMode is set and the
					// error handlers are attached.
					_mediaPlayer = new AxWindowsMediaPlayer { Dock = DockStyle.Fill };
					mediaPlayerTabControlPage.Controls.Add(_mediaPlayer);
					_mediaPlayer.uiMode = "mini";
					ObserveMediaPlayer(true);
					_supportsMediaPlayer = true;
				}
				catch (Exception ex)
				{
					// A failed creation is logged as a warning, and any partly built control is
					// removed and disposed.
					Telemetry.TrackException(ex, SeverityLevel.Warning);
					if (_mediaPlayer != null)
					{
						mediaPlayerTabControlPage.Controls.Remove(_mediaPlayer);
						_mediaPlayer.Dispose();
						_mediaPlayer = null;
					}
					// Recording false keeps later calls from trying to create the player again.
					_supportsMediaPlayer = false;
					ShowFileTypeNotSupported(false);
					return;
				}
			}
			else
			{
				_mediaPlayer.Visible = true;
			}

			mediaPlayerPictureBox.Visible = false;
			mediaPlayerStartLabel.Visible = false;
			mediaPlayerInfoEditor.Visible = false;
			mediaPlayerSkipEntryPageLabel.Visible = false;

			// Local file URIs are passed with their local path kept, so the player opens the file
			// from disk.
			_mediaPlayer.URL = UriUtility.ToString(_activeUri, UriFormatStyle.PreserveFileSchemeLocalPath);

			ActivePreviewType = PreviewType.MediaPlayer;
		}

		/// <summary>
		/// Both player error events show the generic error page; with no exception, ShowError picks
		/// the file or remote text.
		/// </summary>
		private void mediaPlayer_ErrorEvent(object sender, EventArgs e)
		{
			ShowError((Exception)null);
		}

		private void mediaPlayer_MediaError(object sender, _WMPOCXEvents_MediaErrorEvent e)
		{
			ShowError((Exception)null);
		}

		/// <summary>
		/// Records SkipEntryPage on the active location, if there is one, before starting playback;
		/// the start link below only starts playback.
		/// </summary>
		private void mediaPlayerSkipEntryPageLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// change preview mode to ExecuteCharm
			if (_activeLocation != null)
				_activeLocation.PreviewBehaviour = PreviewBehaviour.SkipEntryPage;

			ShowMediaPlayer2();
		}

		private void mediaPlayerStartLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowMediaPlayer2();
		}
	}
}
