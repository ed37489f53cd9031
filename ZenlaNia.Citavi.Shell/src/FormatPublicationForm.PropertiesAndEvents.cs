/*
 * Provides the form's command-bar lookup, right-click menu routing and background refresh
 * handling. Right-clicks on the tree and on the preview editor each pick a popup menu from what
 * lies under the pointer. The background worker refreshes the publication's citation manager,
 * reports progress into the status bar and stores its completion result in _lastResult. A start
 * timer that stops itself on its first tick notifies add-ons, opens a recent file or the add-file
 * command, then refreshes the citation style list.
 */
using Aspose.Words;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.WordProcessing;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell
{
	public partial class FormatPublicationForm : ProjectShellForm
	{
		#region Properties

		protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.FormatPublicationForm;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public ZenlaNia.Controls.ToolbarsManager MainToolbarsManager => toolbarsManager;

		#endregion
		#region Methods

		/// <summary>
		/// Menu looks up the toolbar keyed by the enum's name, and Toolbar looks up "Standard". Any
		/// other id returns null, so callers must check.
		/// </summary>
		public FormatPublicationFormCommandbar GetCommandbar(FormatPublicationFormCommandbarId id)
		{
			switch (id)
			{
				case FormatPublicationFormCommandbarId.Menu:
					return new FormatPublicationFormCommandbar(toolbarsManager.Toolbars[id.ToString()]);
				case FormatPublicationFormCommandbarId.Toolbar:
					return new FormatPublicationFormCommandbar(toolbarsManager.Toolbars["Standard"]);
				default:
					return null;
			}
		}

		#endregion
		#region Events

		#region mainTree_MouseUp

		void mainTree_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				UltraTreeNode eNode = mainTree.GetNodeFromPoint(e.X, e.Y);
				// A right-click on empty space shows the standard menu and leaves the selection
				// unchanged.
				if (eNode == null) { toolbarsManager.ShowPopup("StandardContextMenu"); return; }
				mainTree.ActiveNode = eNode;
				// A multi-selection that already contains the clicked node is kept. Otherwise the
				// selection shrinks to the clicked node alone.
				if (!mainTree.SelectedNodes.Contains(eNode))
				{
					mainTree.SelectedNodes.Clear();
					eNode.Selected = true;
				}

				if (eNode.Tag is RawFileFormatCitationDocument)
				{
					toolbarsManager.ShowPopup("DocumentNodeContextMenu");
					return;
				}
				if (eNode.Tag is RawFileFormatPlaceholder)
				{
					RawFileFormatPlaceholder rawFileFormatPlaceholder = (RawFileFormatPlaceholder)eNode.Tag;
					// Only a placeholder with exactly one entry gets the placeholder menu. Zero or
					// several entries fall back to the standard menu.
					if (rawFileFormatPlaceholder.RawFileFormatEntries.Count == 1)
					{
						toolbarsManager.ShowPopup("PlaceholderNodeContextMenu");
					}
					else
					{
						toolbarsManager.ShowPopup("StandardContextMenu");
					}
					return;
				}
				if (eNode.Tag is RawFileFormatPlaceholderEntry)
				{
					toolbarsManager.ShowPopup("PlaceholderNodeContextMenu");
					return;
				}

				toolbarsManager.ShowPopup("StandardContextMenu");
				return;


			}
		}

		#endregion

		#region previewEditor_MouseUp

		void previewEditor_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// An empty preview shows the editor menu without looking up a character index.
				if (string.IsNullOrEmpty(previewEditor.Text))
				{
					toolbarsManager.ShowPopup("PreviewEditorContextMenu");
					return;
				}

				int clickCharIndex = previewEditor.GetCharIndexFromPosition(new Point(e.X, e.Y));

				// A click inside the current selection, with both ends inclusive, keeps it. A
				// click outside collapses the caret to the clicked character.
				if (
					clickCharIndex < previewEditor.SelectionStart ||
					clickCharIndex > previewEditor.SelectionStart + previewEditor.SelectionLength
				)
				{
					previewEditor.Select(clickCharIndex, 0);
				}

				// The selection's back color decides the menu: white gives the editor menu, and
				// any other color gives the placeholder menu.
				if (previewEditor.SelectionBackColor == Color.White)
				{
					toolbarsManager.ShowPopup("PreviewEditorContextMenu");
				}
				else
				{
					toolbarsManager.ShowPopup("PlaceholderNodeContextMenu");
				}
			}
		}




		#endregion



		#region ProjectReferences_CollectionChanged

		void ProjectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{
			// Only records that a change happened; no work is done here.
			_projectReferencesChangePending = true;
		}

		#endregion

		#region referenceGrid_CellChange

		void referenceGrid_CellChange(object sender, CellEventArgs e)
		{
			referenceGrid.UpdateData();

		}

		#endregion

		#region refreshCitationManagerBackgroundWorker_RunWorkerCompleted

		void refreshCitationManagerBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// The update bracket batches the panel changes: the progress panels are hidden and the
			// info panel is shown.
			mainStatusBar.BeginUpdate();
			mainStatusBar.Panels["Progress"].Visible = false;
			mainStatusBar.Panels["ProgressInfo"].Visible = false;
			mainStatusBar.Panels["Info"].Visible = true;
			mainStatusBar.EndUpdate();

			_lastResult = e;
		}

		#endregion
		#region refreshCitationManagerBackgroundWorker_ProgressChanged

		void refreshCitationManagerBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Percentages above 100 are capped, so 130 shows as 100.
			mainStatusBar.Panels["Progress"].ProgressBarInfo.Value = Math.Min(e.ProgressPercentage, 100);
			// A null user state leaves the previous progress text in place.
			if (e.UserState != null) mainStatusBar.Panels["ProgressInfo"].Text = e.UserState.ToString();
			mainStatusBar.Refresh();

		}

		#endregion
		#region refreshCitationManagerBackgroundWorker_DoWork

		void refreshCitationManagerBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;
			_publication.RefreshCitationManager(worker);
			// Cancellation is checked only after the refresh returns, and it marks the result as
			// cancelled.
			if (worker.CancellationPending) e.Cancel = true;
		}

		#endregion

		#region startTimer_Tick

		void startTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes this handler run once.
			startTimer.Stop();
			foreach (var addon in AddOns)
				addon.OnHostingFormLoaded(this);

			// A recent file takes precedence over showing the add-file selector.
			if (_mruFile != null)
			{
				AddFiles(_mruFile);
			}
			else if (_showFileAddSelector)
			{
				PerformCommand("FileAdd", null);
			}

			// Runs in every case, after any files have been added.
			RefreshCitationStyleList(Project.ProjectUserSettings.CitationStyle);
		}

		#endregion

		#endregion
	}
}
