/*
 * Hosts a two-tab assistant window, one tab for references and one for knowledge items, each with
 * a tree and a preview editor beneath it. The trees are arranged by modes held in the program
 * settings. Keyboard input is routed to whichever tree belongs to the active workspace, while
 * toolbar check states follow those same settings when a menu opens. On load it picks its starting
 * workspace from the primary main form's active view, tries to select that form's active
 * reference, and then starts the focus timer.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter
	{
		#region fields

		private bool _isMinimized;
		private bool _observingProjectShellAllKnowledgeItems;
		private bool _observingProjectCategories;
		private bool _observingProjectKeywords;
		private bool _observingProjectReferences;

		private System.ComponentModel.IContainer components;
		private ZenlaNia.Controls.TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage sharedControlsPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl referenceTabPageControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl knowledgeTabPageControl;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.Tree referenceTree;
		private System.Windows.Forms.Panel redrawPanel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _redrawPanel_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.SplitContainer referenceSplitContainer;
		private ZenlaNia.Controls.TextEditor referencePreviewEditor;
		private System.Windows.Forms.SplitContainer knowledgeSplitContainer;
		private ZenlaNia.Controls.Tree knowledgeTree;
		private ZenlaNia.Controls.TextEditor knowledgePreviewEditor;
		private System.Windows.Forms.Timer filterTimer;
		private System.Windows.Forms.Timer focusTimer;

		/// <summary>
		/// Starts as -1 cast to the enum rather than the enum's zero default.
		/// </summary>
		private PublicationAssistantWorkspace _workspace = (PublicationAssistantWorkspace)(-1);
		string _lastKnowledgeFilter = string.Empty;
		string _lastReferenceFilter = string.Empty;
		/// <summary>
		/// Both pending flags start true; F5 sets them true again before calling RefreshInternal.
		/// </summary>
		bool _refreshKnowledgeWorkspacePending = true;
		bool _refreshReferencesWorkspacePending = true;
		/// <summary>
		/// Together with the two sizes below, this holds window state used elsewhere in the class;
		/// an empty Size means no value has been stored yet.
		/// </summary>
		private bool _previewVisibleBeforeMiniaturized = true;
		private Size _sizeMiniaturized = Size.Empty;
		private Size _sizeBeforeMinimized = Size.Empty;

		#endregion fields

		#region Constructors

		public PublicationAssistant()
		{
			InitializeComponent();
		}

		public PublicationAssistant(ProjectShell projectShell)
			:base(projectShell)
		{
			InitializeComponent();
		}
		#endregion Constructors

		#region Methods

		/// <summary>
		/// Sets each tool's state just before its menu drops down, so the menu reflects current
		/// settings rather than stale state.
		/// </summary>
		protected override void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
		{
			// Remembers the current event switch so the finally block restores it exactly,
			// including when it was already off.
			var allEventsEnabled = toolbarsManager.EventManager.AllEventsEnabled;
			try
			{
				// Toolbar events are off while Checked states are written below, so these
				// programmatic changes are not handled as user clicks.
				toolbarsManager.EventManager.AllEventsEnabled = false;
				switch (e.Tool.Key)
				{
					case "Citation":
					case "PlaceholderInsertMenu":
					case "KnowledgeItemInsertMenu":
					case "KnowledgeItemNodeContextMenu":
					case "ReferenceNodeContextMenu":
						UpdateTextProcessorCommands(e.Tool);
						// This return skips base.OnBeforeToolDropDown, but the finally block still
						// restores the event switch.
						return;

					case "ViewMenu":
						// Both workspaces map an arrange mode to the same five tool keys; only the
						// setting that is read differs. A mode with no case leaves every tool as
						// it was.
						switch (Workspace)
						{
							case PublicationAssistantWorkspace.Knowledge:
								switch (ArrangeKnowledgeItemsBy)
								{
									case PublicationAssistantArrangeItemsBy.Category:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByCategories"]).Checked = true;
										break;
									case PublicationAssistantArrangeItemsBy.CoreStatement:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByCoreStatement"]).Checked = true;
										break;
									case PublicationAssistantArrangeItemsBy.Keyword:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByKeywords"]).Checked = true;
										break;
									case PublicationAssistantArrangeItemsBy.ShortTitle:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByShortTitles"]).Checked = true;
										break;
									case PublicationAssistantArrangeItemsBy.Title:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByTitles"]).Checked = true;
										break;
								}
								break;
							case PublicationAssistantWorkspace.References:
								switch (ArrangeReferencesBy)
								{
									case PublicationAssistantArrangeItemsBy.Category:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByCategories"]).Checked = true;
										break;
									case PublicationAssistantArrangeItemsBy.CoreStatement:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByCoreStatement"]).Checked = true;
										break;
									case PublicationAssistantArrangeItemsBy.Keyword:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByKeywords"]).Checked = true;
										break;
									case PublicationAssistantArrangeItemsBy.ShortTitle:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByShortTitles"]).Checked = true;
										break;
									case PublicationAssistantArrangeItemsBy.Title:
										((StateButtonTool)toolbarsManager.Tools["ArrangeByTitles"]).Checked = true;
										break;
								}
								break;
						}
						break;
				}
			}
			finally
			{
				toolbarsManager.EventManager.AllEventsEnabled = allEventsEnabled;
			}
			base.OnBeforeToolDropDown(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// TopMost and the minimized state are cleared before the base class handles closing.
			TopMost = false;
			IsMinimized = false;
			base.OnClosing(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F5:
					try
					{
						Cursor = Cursors.WaitCursor;
						// Marks both workspaces for rebuild so RefreshInternal redoes both, not
						// just the visible one; the wait cursor is reset in finally even if the
						// refresh throws.
						_refreshReferencesWorkspacePending = _refreshKnowledgeWorkspacePending = true;
						RefreshInternal();
					}
					finally
					{
						Cursor = Cursors.Default;
					}

					break;

				case Keys.C:
					if (e.Alt)
					{
						e.Handled = true;
						// Toolbars are updated first so EnabledResolved reflects the current
						// selection before the copy command is chosen.
						UpdateToolbars();
						switch (Workspace)
						{
							case PublicationAssistantWorkspace.Knowledge:
								if (toolbarsManager.Tools["KnowledgeItemCopy"].EnabledResolved)
									base.PerformCommand("KnowledgeItemCopy", null);
								break;

							case PublicationAssistantWorkspace.References:
								if (toolbarsManager.Tools["PlaceholderCopy"].EnabledResolved)
									base.PerformCommand("PlaceholderCopy", null);
								break;
						}
					}
					break;
			}
			// The base handler runs for every key, including an Alt+C already marked handled.
			base.OnKeyDown(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// In the designer the method returns before base.OnLoad, so none of the runtime setup
			// runs.
			if (DesignMode)
				return;
			// Only the splitter bar shows the split cursor; the panels are reset to the default
			// cursor because child controls otherwise take their parent's cursor.
			referenceSplitContainer.Cursor = KnownCursors.HSplit;
			referenceSplitContainer.Panel1.Cursor = Cursors.Default;
			referenceSplitContainer.Panel2.Cursor = Cursors.Default;
			knowledgeSplitContainer.Cursor = KnownCursors.HSplit;
			knowledgeSplitContainer.Panel1.Cursor = Cursors.Default;
			knowledgeSplitContainer.Panel2.Cursor = Cursors.Default;
			base.OnLoad(e);

			filterTimer.Interval = Program.Settings.General.KeyboardSearchTimerInterval;
			// The form draws parts of the tab control itself through its own IUIElementDrawFilter
			// implementation.
			mainTabControl.DrawFilter = this;
			referenceTree.Override.Sort = SortType.Ascending;

			if (ProjectShell.PrimaryMainForm != null)
			{
				// Knowledge is chosen when the main form shows the quotations tab of the reference
				// editor or the knowledge organizer; every other case, including other reference
				// editor tabs, falls to References.
				if ((ProjectShell.PrimaryMainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ProjectShell.PrimaryMainForm.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations) || ProjectShell.PrimaryMainForm.ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
				{
					Workspace = PublicationAssistantWorkspace.Knowledge;
					// Tabs are looked up by the enum name, so the tab keys must match the member
					// names of PublicationAssistantWorkspace.
					mainTabControl.SelectedTab = mainTabControl.Tabs[Workspace.ToString()];
				}
				else
				{
					Workspace = PublicationAssistantWorkspace.References;
					mainTabControl.SelectedTab = mainTabControl.Tabs[Workspace.ToString()];
					var sucess = false;
					// Only top-level nodes are searched, and Tag is compared by reference against
					// the main form's active reference.
					foreach (UltraTreeNode node in referenceTree.Nodes)
					{
						if (node.Tag == ProjectShell.PrimaryMainForm.ActiveReference)
						{
							sucess = true;
							referenceTree.ActiveNode = node;
							node.Selected = true;
							break;
						}
					}
					// When no node matches, the first visible node is selected instead; an empty
					// tree keeps no selection.
					if (sucess == false && referenceTree.Nodes.Count > 0)
					{
						referenceTree.PerformAction(UltraTreeAction.FirstVisibleNode, false, false);
					}
				}
			}

			knowledgeTree.Override.NodeAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
			referenceTree.Override.NodeAppearance.TextTrimming = TextTrimming.EllipsisCharacter;

			// The flag is set only after all setup above has finished, just before the focus timer
			// is started.
			_isInitialized = true;
			focusTimer.Start();
		}

		bool _isInitialized = false;

		public PublicationAssistantArrangeItemsBy ArrangeReferencesBy
		{
			// The value lives in the shared program settings rather than in a field, so it
			// persists beyond this form.
			get => Program.Settings.PublicationAssistant.ArrangeReferencesBy;
			set
			{
				// Assigning the current value does nothing, which avoids a full tree rebuild.
				if (value == ArrangeReferencesBy)
					return;

				// The setting is written before the rebuild, because the switch below reads the
				// property back.
				Program.Settings.PublicationAssistant.ArrangeReferencesBy = value;

				try
				{
					Cursor = Cursors.WaitCursor;
					this.BeginUpdate();
					switch (ArrangeReferencesBy)
					{
						case PublicationAssistantArrangeItemsBy.Category:
							RefreshArrangeByReferenceCategories();
							break;

						case PublicationAssistantArrangeItemsBy.Keyword:
							RefreshArrangeByKeywords();
							break;

						case PublicationAssistantArrangeItemsBy.ShortTitle:
						case PublicationAssistantArrangeItemsBy.Title:
							// Title and ShortTitle both use the short-title rebuild; a mode with
							// no case here keeps the existing tree.
							RefreshArrangeByShortTitles();
							break;
					}
				}
				finally
				{
					// Selection and preview errors are logged and swallowed so that the cursor
					// reset and EndUpdate always run and BeginUpdate stays paired.
					try
					{
						if (referenceTree.Nodes.Count != 0)
							referenceTree.PerformAction(UltraTreeAction.FirstVisibleNode, false, false);
						UpdateReferencePreview();
					}
					catch (Exception e)
					{
						Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Eat);
					}
					Cursor = Cursors.Default;
					this.EndUpdate();
				}
			}
		}

		public PublicationAssistantArrangeItemsBy ArrangeKnowledgeItemsBy
		{
			get => Program.Settings.PublicationAssistant.ArrangeKnowledgeItemsBy;
			set
			{
				// Follows the same pattern as ArrangeReferencesBy, but the rebuilds work on the
				// knowledge tree.
				if (value == ArrangeKnowledgeItemsBy)
					return;

				Program.Settings.PublicationAssistant.ArrangeKnowledgeItemsBy = value;
				try
				{
					Cursor = Cursors.WaitCursor;
					this.BeginUpdate();
					switch (ArrangeKnowledgeItemsBy)
					{
						case PublicationAssistantArrangeItemsBy.CoreStatement:
							RefreshArrangeByCoreStatements();
							break;

						case PublicationAssistantArrangeItemsBy.Category:
							RefreshArrangeByKnowledgeItemCategories();
							break;

						case PublicationAssistantArrangeItemsBy.ShortTitle:
						case PublicationAssistantArrangeItemsBy.Title:
							// Title and ShortTitle both group knowledge items under their
							// references.
							RefreshArrangeByReferences();
							break;

						case PublicationAssistantArrangeItemsBy.Keyword:
							RefreshArrangeByKnowledgeItemKeywords();
							break;
					}
				}
				finally
				{
					try
					{
						if (knowledgeTree.Nodes.Count != 0)
							knowledgeTree.PerformAction(UltraTreeAction.FirstVisibleNode, false, false);
						UpdateKnowledgePreview();
					}
					catch (Exception e)
					{
						Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Eat);
					}
					Cursor = Cursors.Default;
					this.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Returns the list tool that holds the most recently used entries for the format
		/// publication command.
		/// </summary>
		internal override ListTool FormatPublicationMruList => (ListTool)toolbarsManager.Tools["ShowFormatPublicationFormWithItemFromMruList"];

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			var activeControl = this.GetActiveControlResolved();
			// When a preview editor has focus, keys go through normal processing, so arrows and
			// paging move within the text and not the tree.
			if (activeControl == referencePreviewEditor ||
				activeControl == knowledgePreviewEditor)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}

			// Each navigation key below returns true, so the key is consumed even when Workspace
			// matches neither case and no tree acts on it.
			switch (keyData)
			{
				case Keys.Down:
					switch (Workspace)
					{
						case PublicationAssistantWorkspace.References:
							try
							{
								referenceTree.PerformAction(UltraTreeAction.NextVisibleNode, false, false);
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
							}
							break;
						case PublicationAssistantWorkspace.Knowledge:
							try
							{
								knowledgeTree.PerformAction(UltraTreeAction.NextVisibleNode, false, false);
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
							}
							break;
					}
					return true;

				case Keys.Left:
					switch (Workspace)
					{
						case PublicationAssistantWorkspace.References:
							try
							{
								referenceTree.PerformAction(UltraTreeAction.CollapseActiveNode, false, false);
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
							}
							break;
						case PublicationAssistantWorkspace.Knowledge:
							try
							{
								knowledgeTree.PerformAction(UltraTreeAction.CollapseActiveNode, false, false);
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
							}
							break;
					}
					return true;

				// Keys.Next is Page Down and Keys.Prior is Page Up; they page the active tree.
				case Keys.Next:
					switch (Workspace)
					{
						case PublicationAssistantWorkspace.References:
							try
							{
								referenceTree.PerformAction(UltraTreeAction.NextPage, false, false);
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
							}
							break;
						case PublicationAssistantWorkspace.Knowledge:
							try
							{
								knowledgeTree.PerformAction(UltraTreeAction.NextPage, false, false);
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
							}
							break;
					}
					return true;

				case Keys.Prior:
					switch (Workspace)
					{
						case PublicationAssistantWorkspace.References:
							try
							{
								referenceTree.PerformAction(UltraTreeAction.PrevPage, false, false);
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
							}
							break;
						case PublicationAssistantWorkspace.Knowledge:
							try
							{
								knowledgeTree.PerformAction(UltraTreeAction.PrevPage, false, false);
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
							}
							break;
					}
					return true;

				// Right and Up wrap the whole switch in one try block, while Down, Left and paging
				// wrap each tree call separately; errors are only logged either way.
				case Keys.Right:
					try
					{
						switch (Workspace)
						{
							case PublicationAssistantWorkspace.References:
								referenceTree.PerformAction(UltraTreeAction.ExpandActiveNode, false, false);
								break;

							case PublicationAssistantWorkspace.Knowledge:
								knowledgeTree.PerformAction(UltraTreeAction.ExpandActiveNode, false, false);
								break;
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
					}
					return true;

				case Keys.Up:
					try
					{
						switch (Workspace)
						{
							case PublicationAssistantWorkspace.References:
								referenceTree.PerformAction(UltraTreeAction.PrevVisibleNode, false, false);
								break;

							case PublicationAssistantWorkspace.Knowledge:
								knowledgeTree.PerformAction(UltraTreeAction.PrevVisibleNode, false, false);
								break;
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
					}
					return true;

				// Ctrl+Tab toggles between the two tabs. Both ActiveTab and SelectedTab are set so
				// focus and the displayed page move together.
				case Keys.Control | Keys.Tab:
					try
					{
						if (Workspace == PublicationAssistantWorkspace.Knowledge)
						{
							mainTabControl.ActiveTab = mainTabControl.Tabs[PublicationAssistantWorkspace.References.ToString()];
							mainTabControl.SelectedTab = mainTabControl.Tabs[PublicationAssistantWorkspace.References.ToString()];
						}
						else if (Workspace == PublicationAssistantWorkspace.References)
						{
							mainTabControl.ActiveTab = mainTabControl.Tabs[PublicationAssistantWorkspace.Knowledge.ToString()];
							mainTabControl.SelectedTab = mainTabControl.Tabs[PublicationAssistantWorkspace.Knowledge.ToString()];
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
					}
					return true;
				// Home and End are not handled here and go to the base processing.
				case Keys.Home:
				case Keys.End:
				default:
					return base.ProcessCmdKey(ref msg, keyData);
			}
		}

		protected override void OnUserSettingsChanged(SettingsEventArgs e)
		{
			// The setting is matched by property name alone, so a change to any setting with one
			// of these two names rebuilds the toolbar.
			switch (e.Name)
			{
				case nameof(BibTeXCitationKeySettings.IsTeXEnabled):
				case nameof(PublicationAssistantSettings.PreferredTextEditor):
					ConfigureToolbar();
					break;
			}

			base.OnUserSettingsChanged(e);
		}

		#endregion Methods
	}
}
