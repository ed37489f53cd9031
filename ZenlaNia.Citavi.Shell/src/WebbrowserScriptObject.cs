using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The start window's bridge to the script of its news page (window.citaviDesktop): the page asks for a
	/// reload, an import of a file or the organization settings of a feed; the start window hands the page the
	/// feeds to show and which entries were read.
	/// </summary>
	[ComVisible(true)]
	public class WebbrowserScriptObject
	{
		#region Events
		public event EventHandler ReloadRequested;
		public event EventHandler<string> RunImport;
		public event EventHandler<Tuple<string, string>> ShowOrganizationSettingsDialog;
		#endregion

		#region Called by the page
		public void Reload() => ReloadRequested?.Invoke(this, EventArgs.Empty);

		public void Import(string fileNameOrUrl) => RunImport?.Invoke(this, fileNameOrUrl);

		public void OpenOrganizationSettings(string encodedFeedUrl, string projectGuid) => ShowOrganizationSettingsDialog?.Invoke(this, Tuple.Create(encodedFeedUrl, projectGuid));

		/// <summary>Remembers that the entry was read, so it shows as read on the next start too.</summary>
		public void MarkAsRead(string entryId)
		{
			var readEntries = Program.Engine.Settings.SyndicationFeed.ReadEntries;
			if (!string.IsNullOrEmpty(entryId) && !readEntries.Contains(entryId)) readEntries.Add(entryId);
		}
		#endregion

		#region Called by the start window
		/// <summary>Marks every entry of the page unread again (the read entries were cleared in the options).</summary>
		public void MarkAllAsUnread(WebBrowser browser) => browser?.Document?.InvokeScript("markAllAsUnread");

		/// <summary>Gives the page the feeds to show and the entries already read, one per line.</summary>
		public void RefreshFeeds(WebBrowser browser)
		{
			var settings = Program.Engine.Settings.SyndicationFeed;
			browser?.Document?.InvokeScript("refreshFeeds", new object[] { string.Join("\n", settings.Feeds.ToList()), string.Join("\n", settings.ReadEntries) });
		}
		#endregion
	}
}
