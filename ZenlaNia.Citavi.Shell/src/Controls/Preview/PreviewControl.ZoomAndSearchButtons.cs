/*
 * Toggles the preview sidebar and steps or fits the zoom from toolbar buttons. The search button
 * shows or hides the search sidebar for web, EPUB and text previews, or the PDF viewer's own
 * sidebar, and saves the new visibility in the preview settings. The zoom buttons pass a fit mode
 * or a level 10 above or below the current one to Zoom. Other toolbar tools are run through
 * PerformCommand by their key.
 */
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Epub;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Windows.Forms;
using ZenlaNia.Azure.Shared;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl : CitaviUserControl, IObserveChildControls
	{
		#region Event Handlers
		private void searchButton_Click(object sender, EventArgs e)
		{
			PreviewType previewType = ActivePreviewType;

			// Zusätzliche Sicherheitsprüfung für Epub und TextFile
			if (_activeUri != null && (previewType == PreviewType.Browser || previewType == PreviewType.Epub || previewType == PreviewType.TextFile))
			{
				var evaluatedType = EvaluatePreviewType(_activeUri);
				if (evaluatedType == PreviewType.Epub || evaluatedType == PreviewType.TextFile)
				{
					previewType = evaluatedType;
				}
			}

			switch (previewType)
			{
				case PreviewType.Browser:
				case PreviewType.Epub:
				case PreviewType.TextFile:
					// Panel1 is the sidebar and collapsed means hidden, so the saved setting is
					// the inverse of Panel1Collapsed.
					browserSplitContainer.Panel1Collapsed = !browserSplitContainer.Panel1Collapsed;					// Toggle visibility
					Program.Settings.Preview.IsSidebarVisible = !browserSplitContainer.Panel1Collapsed;				// Save setting
					if (!browserSplitContainer.Panel1Collapsed && browserNavigationTabControl != null)				// Only set focus to search text box if sidebar is visible
					{
						// The tab is looked up by the key "Search" and can be null, so the tab is
						// selected and focus moved only when it exists.
						var searchTab = browserNavigationTabControl.Tabs["Search"];
						if (searchTab != null)
						{
							browserNavigationTabControl.SelectedTab = searchTab;
							if (browserSearchTextBox != null)
							{
								browserSearchTextBox.Focus();
							}
						}
					}
					else if (browserSplitContainer.Panel1Collapsed)													// Clear webview2 search only if sidebar gets hidden, not on every model change
					{
						ClearWebView2Search();
					}

					break;

				case PreviewType.Pdf:
					// Without a PDF viewer the click does nothing, and the saved setting stays
					// unchanged.
					if (_pdfViewControl == null) return;
					_pdfViewControl.IsSidebarVisible = !_pdfViewControl.IsSidebarVisible;
					Program.Settings.Preview.IsSidebarVisible = _pdfViewControl.IsSidebarVisible;
					break;
				default:
					return;
			}
		}

		private void fitHeightButton_Click(object sender, EventArgs e)
		{
			Zoom(PageZoom.FitHeight);
		}

		private void fitWidthButton_Click(object sender, EventArgs e)
		{
			Zoom(PageZoom.FitWidth);
		}

		private void zoomInButton_Click(object sender, EventArgs e)
		{
            // A zoom of 0 is first raised to 1, so zooming in from 0 requests 11, while 100
            // requests 110.
            if (_currentZoom == 0) _currentZoom = 1; 

			Zoom(Convert.ToInt32(_currentZoom + 10));
		}

		private void zoomOutButton_Click(object sender, EventArgs e)
		{
			// This handler sets no lower bound: at a zoom of 5 it passes 5 - 10 = -5 to Zoom.
			Zoom(Convert.ToInt32(_currentZoom - 10));
		}
		private async void zoomToolbar_ToolClick(object sender, ToolClickEventArgs e)
		{
			// The tool's Key string selects the command to run.
			await PerformCommand(e.Tool.Key);
		}
		#endregion

		bool IObserveChildControls.ObserveChildControls => true;
	}
}
