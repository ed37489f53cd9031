/*
 * Keeps the form's toolbar in step with current state. One method enables and checks the
 * citation-format buttons from a placeholder entry, and the other rebuilds the recent-files list
 * from the saved settings. Both turn off the toolbar manager's events while they change tool
 * state, so these changes raise no toolbar events. The format update turns events back on at its
 * end whatever their state was on entry. The list update turns them back on only if they were on
 * when it started.
 */
using System.Windows.Forms;

using Infragistics.Win.UltraWinToolbars;

using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Shell
{
    public partial class FormatPublicationForm : ProjectShellForm
    {
		#region Private Methods
		/// <summary>
		/// With a null entry, or one with no Reference, every format tool is disabled and
		/// unchecked. Otherwise all are enabled and each check mirrors the entry. Only the citation
		/// button matching RuleSetOverride is checked, so those three act as one choice.
		/// FormatPageNumbers only has Enabled set here, with no check state.
		/// </summary>
		private void UpdateFormatMenuTools(RawFileFormatPlaceholderEntry entry)
		{
			this.toolbarsManager.EventManager.AllEventsEnabled = false;
			this.toolbarsManager.BeginUpdate();

			if (entry == null || entry.Reference == null)
			{
				// Bibliography and Text Citation
				this.toolbarsManager.Tools["FormatBibCit"].SharedProps.Enabled = false;
				((StateButtonTool)this.toolbarsManager.Tools["FormatBibCit"]).Checked = false;
				this.toolbarsManager.Tools["FormatTextCit"].SharedProps.Enabled = false;
				((StateButtonTool)this.toolbarsManager.Tools["FormatTextCit"]).Checked = false;
				this.toolbarsManager.Tools["FormatFootCit"].SharedProps.Enabled = false;
				((StateButtonTool)this.toolbarsManager.Tools["FormatFootCit"]).Checked = false;

				// Others
				this.toolbarsManager.Tools["FormatPersonOnly"].SharedProps.Enabled = false;
				((StateButtonTool)this.toolbarsManager.Tools["FormatPersonOnly"]).Checked = false;
				this.toolbarsManager.Tools["FormatYearOnly"].SharedProps.Enabled = false;
				((StateButtonTool)this.toolbarsManager.Tools["FormatYearOnly"]).Checked = false;
				this.toolbarsManager.Tools["FormatNoPar"].SharedProps.Enabled = false;
				((StateButtonTool)this.toolbarsManager.Tools["FormatNoPar"]).Checked = false;
				this.toolbarsManager.Tools["FormatNoBib"].SharedProps.Enabled = false;
				((StateButtonTool)this.toolbarsManager.Tools["FormatNoBib"]).Checked = false;
				this.toolbarsManager.Tools["FormatBibOnly"].SharedProps.Enabled = false;
				((StateButtonTool)this.toolbarsManager.Tools["FormatBibOnly"]).Checked = false;

				// Attachments
				this.toolbarsManager.Tools["FormatPageNumbers"].SharedProps.Enabled = false;
			}
			else
			{
				// Bibliography and Text Citation
				this.toolbarsManager.Tools["FormatBibCit"].SharedProps.Enabled = true;
				((StateButtonTool)this.toolbarsManager.Tools["FormatBibCit"]).Checked = entry.RuleSetOverride == RuleSetOverride.Bibcit;
				this.toolbarsManager.Tools["FormatTextCit"].SharedProps.Enabled = true;
				((StateButtonTool)this.toolbarsManager.Tools["FormatTextCit"]).Checked = entry.RuleSetOverride == RuleSetOverride.Textcit;
				this.toolbarsManager.Tools["FormatFootCit"].SharedProps.Enabled = true;
				((StateButtonTool)this.toolbarsManager.Tools["FormatFootCit"]).Checked = entry.RuleSetOverride == RuleSetOverride.Footcit;

				// Others
				this.toolbarsManager.Tools["FormatPersonOnly"].SharedProps.Enabled = true;
				((StateButtonTool)this.toolbarsManager.Tools["FormatPersonOnly"]).Checked = entry.PersonOnly;
				this.toolbarsManager.Tools["FormatYearOnly"].SharedProps.Enabled = true;
				((StateButtonTool)this.toolbarsManager.Tools["FormatYearOnly"]).Checked = entry.YearOnly;
				this.toolbarsManager.Tools["FormatNoPar"].SharedProps.Enabled = true;
				((StateButtonTool)this.toolbarsManager.Tools["FormatNoPar"]).Checked = entry.NoPar;
				this.toolbarsManager.Tools["FormatNoBib"].SharedProps.Enabled = true;
				((StateButtonTool)this.toolbarsManager.Tools["FormatNoBib"]).Checked = entry.NoBib;
				this.toolbarsManager.Tools["FormatBibOnly"].SharedProps.Enabled = true;
				((StateButtonTool)this.toolbarsManager.Tools["FormatBibOnly"]).Checked = entry.BibOnly;

				// Attachments
				this.toolbarsManager.Tools["FormatPageNumbers"].SharedProps.Enabled = true;
			}

			this.toolbarsManager.EndUpdate();
			this.toolbarsManager.EventManager.AllEventsEnabled = true;
		}

		private void UpdateMruList()
		{
			// Records whether this call is the one that turned events off, so the finally block
			// re-enables only what it disabled and leaves them off for a caller that had already
			// silenced them.
			bool eventsEnabled = false;
			var recentListTool = (ListTool)this.toolbarsManager.Tools["RecentList"];

			try
			{
				if (this.toolbarsManager.EventManager.AllEventsEnabled)
				{
					eventsEnabled = true;
					this.toolbarsManager.EventManager.AllEventsEnabled = false;
				}

				// Clearing first means each call rebuilds the list from the settings instead of
				// appending to the old items.
				recentListTool.ListToolItems.Clear();

				// With no saved files, a single placeholder item keyed "empty" shows the resource
				// text, and the whole tool is disabled.
				if (Program.Settings.General.FormatPublicationMruFiles.Count == 0)
				{
					recentListTool.ListToolItems.Add("empty", ZenlaNia.Resources.Tools.FormatPublicationForm_FileMruList_Empty);
					recentListTool.SharedProps.Enabled = false;
				}
				else
				{
					foreach (var file in Program.Settings.General.FormatPublicationMruFiles)
					{
						// Each item gets an empty key and the file's ToString text as its caption.
						// Tag holds the settings entry itself rather than just its display text.
						var listItem = recentListTool.ListToolItems.Add(string.Empty, file.ToString(), false);
						listItem.Tag = file;
					}

					recentListTool.SharedProps.Enabled = true;
				}
			}
			finally
			{
				// Runs even if rebuilding throws, so no item is left selected. For example, with
				// three saved files, none is highlighted after the call.
				recentListTool.SelectedItemIndex = -1;

				if (eventsEnabled)
				{
					this.toolbarsManager.EventManager.AllEventsEnabled = true;
				}
			}
		}
		#endregion
	}
}
