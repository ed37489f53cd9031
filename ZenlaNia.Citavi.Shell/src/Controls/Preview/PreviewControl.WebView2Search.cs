/*
 * Runs in-page search in the WebView2 browser. Typing stores the term and either starts a search
 * through InitializeWebView2Search or clears the page. Position is kept on two sides: in C# as a
 * 1-based _currentSearchResultIndex out of _totalSearchResults, and in the page as
 * window.citaviSearchMatches with a zero-based current index. Keys, buttons and the result list
 * all route to PerformWebView2Search or NavigateToSearchResult, then refresh the label. Each
 * method checks that CoreWebView2 is ready and logs exceptions as warnings instead of throwing,
 * which matters because the event handlers are async void.
 */
using System;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using ZenlaNia;
using AxWMPLib;
using Infragistics.Win.Misc;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Net;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl : CitaviUserControl, IObserveChildControls
	{
		/// <summary>
		/// Takes a zero-based index. The script returns false and changes nothing when there are no
		/// matches or the index is out of range; otherwise it resets every match to the base color,
		/// marks the chosen one and scrolls it to the center.
		/// </summary>
		private async Task NavigateToSearchResult(int index)
		{
			if (_webView2Browser is null || _webView2Browser.CoreWebView2 is null)
			{
				Telemetry.TrackTrace("NavigateToSearchResult called but WebView2 not ready", SeverityLevel.Warning);
				return;
			}

			try
			{
				// Search results are stored in the JavaScript search indices
				// For now, we track the current result index internally
				if (_totalSearchResults == 0)
					return;

				// Use JavaScript to navigate to specific search result
				var script = $@"
					(function() {{
						try {{
							var matches = window.citaviSearchMatches || [];
							if (matches.length === 0) return false;

							var index = {index};
							if (index < 0 || index >= matches.length) return false;

							// Remove previous active highlight
							matches.forEach(function(el) {{
								el.style.backgroundColor = '#ffff00';
							}});

							// Highlight current match
							var current = matches[index];
							current.style.backgroundColor = '#ff9900';
							current.scrollIntoView({{ behavior: 'smooth', block: 'center' }});

							window.citaviSearchCurrentIndex = index;
							return true;
						}} catch (e) {{
							return false;
						}}
					}})();
				";

				// The script's true or false result is not read, so a failed jump leaves the C#
				// index unchanged.
				await _webView2Browser.CoreWebView2.ExecuteScriptAsync(script);
			}
			catch (Exception error)
			{
				Telemetry.TrackException(error, SeverityLevel.Warning);
			}
		}

		private async Task PerformWebView2Search(bool forward = true)
		{
			if (_webView2Browser is null || _webView2Browser.CoreWebView2 is null)
			{
				Telemetry.TrackTrace("PerformWebView2Search called but WebView2 not ready", SeverityLevel.Warning);
				return;
			}

			if (_totalSearchResults == 0)
				return;

			try
			{
				// Update current result index
				if (forward)
				{
					// Steps wrap around; with 5 results, going forward from 5 gives 6, which
					// resets to 1, and the first forward step after a fresh search moves from 0 to
					// 1.
					_currentSearchResultIndex++;
					if (_currentSearchResultIndex > _totalSearchResults)
					{
						_currentSearchResultIndex = 1;
					}
				}
				else
				{
					// Going backward from 1 gives 0, which wraps to _totalSearchResults, for
					// example 5.
					_currentSearchResultIndex--;
					if (_currentSearchResultIndex < 1)
					{
						_currentSearchResultIndex = _totalSearchResults;
					}
				}

				// Navigate to the result
				await NavigateToSearchResult(_currentSearchResultIndex - 1);

				// Update selected item in result list
				if (browserSearchResultsListBox != null && _currentSearchResultIndex > 0)
				{
					// The list selection mirrors the 1-based counter as a zero-based index.
					browserSearchResultsListBox.SelectedIndex = _currentSearchResultIndex - 1;
				}

				// Update UI
				UpdateSearchResultsLabel();
			}
			catch (Exception error)
			{
				Telemetry.TrackException(error, SeverityLevel.Warning);
			}
		}

		private async Task ClearWebView2Search()
		{
			if (_webView2Browser is null || _webView2Browser.CoreWebView2 is null)
			{
				Telemetry.TrackTrace("ClearWebView2Search called but WebView2 not ready", SeverityLevel.Warning);
				return;
			}

			// The script unwraps each highlight element into a plain text node, uses normalize to
			// merge neighbouring text nodes, clears the selection and resets the page's match
			// state.
			try
			{
				// Clear highlights by resetting the page
				var script = @"
					(function() {
						try {
							// Remove all highlights
							var highlights = document.querySelectorAll('.citavi-search-highlight');
							highlights.forEach(function(el) {
								var parent = el.parentNode;
								parent.replaceChild(document.createTextNode(el.textContent), el);
								parent.normalize();
							});

							// Clear selection
							if (window.getSelection) {
								window.getSelection().removeAllRanges();
							} else if (document.selection) {
								document.selection.empty();
							}

							// Clear stored matches
							window.citaviSearchMatches = null;
							window.citaviSearchCurrentIndex = 0;
						} catch (e) {}
					})();
				";

				await _webView2Browser.CoreWebView2.ExecuteScriptAsync(script);

				// Clear local state
				_currentSearchTerm = string.Empty;
				// The local state is reset only after the script call returns; if the call throws,
				// the previous counts remain.
				_currentSearchResultIndex = 0;
				_totalSearchResults = 0;

				// Clear UI
				if (browserSearchResultsListBox != null)
				{
					browserSearchResultsListBox.Items.Clear();
				}

				UpdateSearchResultsLabel();
			}
			catch (Exception error)
			{
				Telemetry.TrackException(error, SeverityLevel.Warning);
			}
		}

		private void UpdateSearchResultsLabel()
		{
			if (browserSearchResultsLabel == null)
				return;

			// There are three states: with no term, the label is blank and both buttons are off;
			// with a term but no matches, the label shows the no-matches text; otherwise it reads,
			// for example, "3 of 12".
			if (string.IsNullOrEmpty(_currentSearchTerm))
			{
				browserSearchResultsLabel.Text = string.Empty;
				if (browserSearchPreviousButton != null)
					browserSearchPreviousButton.Enabled = false;
				if (browserSearchNextButton != null)
					browserSearchNextButton.Enabled = false;
			}
			else if (_totalSearchResults == 0)
			{
				browserSearchResultsLabel.Text = ZenlaNia.Resources.Strings.PreviewControl_Search_NoMatches;
				if (browserSearchPreviousButton != null)
					browserSearchPreviousButton.Enabled = false;
				if (browserSearchNextButton != null)
					browserSearchNextButton.Enabled = false;
			}
			else
			{
				browserSearchResultsLabel.Text = $"{_currentSearchResultIndex} of {_totalSearchResults}";
				if (browserSearchPreviousButton != null)
					browserSearchPreviousButton.Enabled = true;
				if (browserSearchNextButton != null)
					browserSearchNextButton.Enabled = true;
			}
		}

		private async void browserSearchTextBox_TextChanged(object sender, EventArgs e)
		{
			if (browserSearchTextBox == null)
				return;

			// Runs on every text change, so each keystroke restarts or clears the search.
			_currentSearchTerm = browserSearchTextBox.Text;

			// Only initialize search if we have search term
			if (!string.IsNullOrEmpty(_currentSearchTerm))
			{
				await InitializeWebView2Search();
			}
			else
			{
				await ClearWebView2Search();
			}
		}

		private async void browserSearchTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Enter and F3 step through results only when results exist, and Shift reverses
				// the direction. The key is still marked handled when there are no results, so it
				// goes no further.
				case Keys.Return:
					// Enter key: search forward or go to next result
					if (_totalSearchResults > 0)
					{
						if (e.Shift)
						{
							await PerformWebView2Search(forward: false); // Shift+Enter: previous
						}
						else
						{
							await PerformWebView2Search(forward: true); // Enter: next
						}
					}
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;

				case Keys.Escape:
					// Escape key: clear search and close sidebar
					browserSearchTextBox.Text = string.Empty;
					// Clearing the text can already raise TextChanged, which clears the search;
					// this call clears it directly as well before the sidebar collapses.
					await ClearWebView2Search();
					if (browserSplitContainer != null)
					{
						// Collapsing the panel also stores the hidden sidebar in the settings, so
						// it stays hidden later.
						browserSplitContainer.Panel1Collapsed = true;
						Program.Settings.Preview.IsSidebarVisible = false;
					}
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;

				case Keys.F3:
					// Standard search navigation: F3 = next, Shift+F3 = previous
					if (_totalSearchResults > 0)
					{
						if (e.Shift)
						{
							await PerformWebView2Search(forward: false); // Shift+F3: previous
						}
						else
						{
							await PerformWebView2Search(forward: true); // F3: next
						}
					}
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;
			}
		}

		private async void browserSearchPreviousButton_Click(object sender, EventArgs e)
		{
			await PerformWebView2Search(forward: false);
		}

		private async void browserSearchNextButton_Click(object sender, EventArgs e)
		{
			await PerformWebView2Search(forward: true);
		}

		private async void browserSearchResultsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (browserSearchResultsListBox == null || browserSearchResultsListBox.SelectedIndex < 0)
				return;

			if (_webView2Browser is null || _webView2Browser.CoreWebView2 is null)
			{
				Telemetry.TrackTrace("browserSearchResultsListBox_SelectedIndexChanged called but WebView2 not ready", SeverityLevel.Warning);
				return;
			}

			try
			{
				// Navigate to selected search result
				var selectedItem = browserSearchResultsListBox.SelectedItem as SearchResultItem;
				if (selectedItem != null)
				{
					// The item's Index is zero-based, while the counter is 1-based, so one is
					// added to keep the label and the next step consistent.
					_currentSearchResultIndex = selectedItem.Index + 1;
					await NavigateToSearchResult(selectedItem.Index);
					UpdateSearchResultsLabel();
				}
			}
			catch (Exception error)
			{
				Telemetry.TrackException(error, SeverityLevel.Warning);
			}
		}
	}
}
