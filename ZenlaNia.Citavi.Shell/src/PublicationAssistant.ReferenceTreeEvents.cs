/*
 * Handles keyboard, mouse and toolbar input for the publication assistant's reference tree and
 * filter boxes, and removes the project observers when the form is disposed. The Return key and a
 * double-click share one mapping: the ReferenceDoubleClickAction setting picks which placeholder
 * command PerformCommand runs. A right-click first fixes the active node and selection, then picks
 * a context menu by whether the node's Tag is a Reference. Both filter boxes restart the same
 * filterTimer, so keystrokes in either one reset a single shared countdown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ResourcesMainForm = ZenlaNia.Citavi.Shell.Properties.Resources;
using Newtonsoft.Json;
using Infragistics;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;

namespace ZenlaNia.Citavi.Shell
{
	public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter
	{
		#region Properties

		protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.PublicationAssistant;

		/// <summary>
		/// Each call wraps the toolbar keyed "MainMenu" or "Standard" in a new
		/// PublicationAssistantCommandbar; any other id returns null.
		/// </summary>
		public PublicationAssistantCommandbar GetCommandbar(PublicationAssistantCommandbarId id)
		{
			switch (id)
			{
				case PublicationAssistantCommandbarId.Menu:
					return new PublicationAssistantCommandbar(this.toolbarsManager.Toolbars["MainMenu"]);
				case PublicationAssistantCommandbarId.Toolbar:
					return new PublicationAssistantCommandbar(this.toolbarsManager.Toolbars["Standard"]);
				default:
					return null;
			}
		}

		#endregion
		#region Methods

		#region Events

		private void referenceTree_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys already consumed by an earlier handler are ignored.
			if (e.Handled) return;

			switch (e.KeyCode)
			{
				case Keys.Return:
					e.Handled = true;
					// Return is marked handled even with no selection, and then no command runs; a
					// setting value outside the four cases also runs nothing.
					if (this.referenceTree.SelectedNodes.Count != 0)
					{
						switch (Program.Settings.PublicationAssistant.ReferenceDoubleClickAction)
						{
							case ZenlaNia.Citavi.Settings.PublicationAssistantDoubleClickAction.Copy: PerformCommand("PlaceholderCopy", null); break;
							case ZenlaNia.Citavi.Settings.PublicationAssistantDoubleClickAction.Insert: PerformCommand("PlaceholderInsert", null); break;
							case ZenlaNia.Citavi.Settings.PublicationAssistantDoubleClickAction.InsertAsFootnote: PerformCommand("PlaceholderInsertAsFootnote", null); break;
							case ZenlaNia.Citavi.Settings.PublicationAssistantDoubleClickAction.Show: PerformCommand("PlaceholderShowReference", null); break;
						}
					}
					break;
			}
		}

		private void referenceTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			var node = this.referenceTree.GetNodeFromPoint(e.X, e.Y);

			if (node != null)
			{
				// Only nodes tagged with a Reference react; a double-click on other nodes or on
				// empty space does nothing.
				if (node.Tag is Reference)
				{
					switch (Program.Settings.PublicationAssistant.ReferenceDoubleClickAction)
					{
						case ZenlaNia.Citavi.Settings.PublicationAssistantDoubleClickAction.Copy: PerformCommand("PlaceholderCopy", null); break;
						case ZenlaNia.Citavi.Settings.PublicationAssistantDoubleClickAction.Insert: PerformCommand("PlaceholderInsert", null); break;
						case ZenlaNia.Citavi.Settings.PublicationAssistantDoubleClickAction.InsertAsFootnote: PerformCommand("PlaceholderInsertAsFootnote", null); break;
						case ZenlaNia.Citavi.Settings.PublicationAssistantDoubleClickAction.Show: PerformCommand("PlaceholderShowReference", null); break;
					}
				}
			}
		}

		private void referenceTree_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				var node = this.referenceTree.GetNodeFromPoint(e.X, e.Y);

				if (node == null)
				{
					this.toolbarsManager.ShowPopup("StandardContextMenu");
				}
				else
				{
					// A right-click inside an existing multi-selection keeps it; a right-click on
					// an unselected node replaces the selection with just that node.
					this.referenceTree.ActiveNode = node;
					if (!this.referenceTree.SelectedNodes.Contains(node))
					{
						this.referenceTree.SelectedNodes.Clear();
						node.Selected = true;
					}

					if (node.Tag is Reference)
					{
						this.toolbarsManager.ShowPopup("ReferenceNodeContextMenu");
					}
					else
					{
						this.toolbarsManager.ShowPopup("StandardContextMenu");
					}
				}
			}
		}

		private void toolbarsManager_ToolKeyUp(object sender, Infragistics.Win.UltraWinToolbars.ToolKeyEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "PlaceholderFilterText":
					// Return moves focus to the reference tree instead of waiting for the timer.
					if (e.KeyCode == Keys.Return)
					{
						e.Handled = true;
						this.referenceTree.Select();
					}
					else
					{
						// Stop followed by Start restarts the countdown on every key other than
						// Return, so the timer elapses only after typing pauses for a full
						// interval.
						this.filterTimer.Stop();
						this.filterTimer.Start();
					}
					break;
				case "KnowledgeItemFilterText":
					if (e.KeyCode == Keys.Return)
					{
						e.Handled = true;
						this.knowledgeTree.Select();
					}
					else
					{
						this.filterTimer.Stop();
						this.filterTimer.Start();
					}
					break;
				default:
					break;
			}
		}
		#endregion

		[EditorBrowsable(EditorBrowsableState.Never)]
		public ToolbarsManager MainToolbarsManager => this.toolbarsManager;

		#region IUIElementDrawFilter

		public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			// Returning true for BeforeDrawFocus tells the control that this phase is already
			// handled, so no focus rectangle is drawn. Every other phase returns false and keeps
			// its default drawing.
			if (drawPhase == DrawPhase.BeforeDrawFocus) return true;
			return false;
		}

		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			// Limits the filter to the focus phase, so DrawElement is called only for that phase.
			return DrawPhase.BeforeDrawFocus;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				// The four observers are turned off only when a ProjectShell exists, and always
				// before components are disposed.
				if (this.ProjectShell != null)
				{
					this.ObserveAllKnowledgeItems(false);
					this.ObserveProjectCategoryHierarchy(false);
					this.ObserveProjectKeywords(false);
					this.ObserveProjectReferences(false);
				}
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
