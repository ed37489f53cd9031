/*
 * Lets the user edit the project's bibliography grouping sets on working copies, which are written
 * back to the project settings only when OK is clicked. OnLoad clones the sets into _groupingSets
 * and builds one radio button per set, tagged with the set's Id. Choosing a button sets
 * ActiveGroupingSet, which rebuilds the lower panel with one indented editor per grouping in tree
 * order, plus editors for ungrouped references. Each toolbar command runs through PerformCommand:
 * it changes the active set's grouping collections, rebuilds the editor panel, and then reselects
 * the affected editor by object reference. The _resetting flag mutes radio-button events and
 * toolbar updates while either panel is being rebuilt.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using ZenlaNia.Drawing;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.StyleEditor;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.ApplicationInsights;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using RadioButton = ZenlaNia.Controls.RadioButton;
using OptionSet = Infragistics.Win.UltraWinToolbars.OptionSet;

namespace ZenlaNia.Citavi.Shell
{
	public class BibliographyGroupingSetsForm : ProjectShellForm
	{
		/// <summary>
		/// Created once when the first empty set is shown, then added to and removed from
		/// groupingSetPanel as the active set gains or loses groupings.
		/// </summary>
		Label _placeholderLabel;
		/// <summary>
		/// Cloned copies of the project's sets; every command edits these, and only okButton_Click
		/// copies them back to the project settings.
		/// </summary>
		List<BibliographyGroupingSet> _groupingSets;
		/// <summary>
		/// Non-null only while a rename popup is open; renamingForm_FormClosing reads its value and
		/// clears it.
		/// </summary>
		RenamingForm _renamingForm;

		BibliographyGroupingSet _activeGroupingSet;
		BibliographyGroupingSet ActiveGroupingSet
		{
			get { return _activeGroupingSet; }
			set
			{
				// Skips work when the set is unchanged, except when both old and new are null
				// while the menu panel is still visible. On a project with no sets, the first
				// assignment of null must still run so that the heading and the groupings panel
				// get hidden.
				if (value == _activeGroupingSet && (value != null || (value == null && !groupingSetMenuPanel.Visible))) return;

				_activeGroupingSet = value;

				if (value == null)
				{
					// No set is active, so every radio button is unchecked.
					foreach (RadioButton radioButton in groupingSetsPanel.Controls.OfType<RadioButton>()) radioButton.Checked = false;
					groupingsLabel.Visible = false;
					groupingSetMenuPanel.Visible = false;
				}
				else
				{
					// First throws when no button carries this Id, so a set's radio button must
					// exist before the set is made active. NewGroupingSet, import and OnLoad all
					// add the buttons first.
					groupingSetsPanel.Controls.OfType<RadioButton>().First(rb => (Guid)rb.Tag == value.Id).Checked = true;
					groupingsLabel.Visible = true;
					groupingsLabel.Text = StringUtility.FormatString(ControlTexts.BibliographyGroupingSetsForm_groupingsLabel, value.Name);
					groupingSetMenuPanel.Visible = true;
				}

				// Runs for both null and non-null so the editors always match the new set; with
				// null only the old editors are removed.
				ResetGroupingsPanel();
			}
		}

		BibliographyGroupingEditor _selectedGroupingEditor;
		internal BibliographyGroupingEditor SelectedGroupingEditor
		{
			get { return _selectedGroupingEditor; }
			set
			{
				// The padding panel is repainted even when the selection does not change.
				paddingPanel.Invalidate();
				if (value == _selectedGroupingEditor) return;

				if (_selectedGroupingEditor != null) _selectedGroupingEditor.Selected = false;
				_selectedGroupingEditor = value;

				if (_selectedGroupingEditor != null)
				{
					// The field is assigned before Select() moves focus. The Enter event this
					// raises then finds the editor already selected, so GroupingEditor_Enter does
					// not set the property again.
					_selectedGroupingEditor.Select();
					_selectedGroupingEditor.Selected = true;
				}
			}
		}


		/// <summary>
		/// True while ResetGroupingsPanel or ResetGroupingSetsPanel rebuild controls;
		/// UpdateToolbars and GroupingSetRadioButton_CheckedChanged return early while it is set.
		/// </summary>
		bool _resetting;

		IContainer components;
		System.Windows.Forms.Panel paddingPanel;
		System.Windows.Forms.Panel contentPanel;
		System.Windows.Forms.SplitContainer mainSplitContainer;
		System.Windows.Forms.Panel groupingSetsMenuPanel;
		System.Windows.Forms.Panel groupingSetsPanel;
		UltraToolbarsDockArea _groupingSetsMenuPanel_Toolbars_Dock_Area_Left;
		UltraToolbarsDockArea _groupingSetsMenuPanel_Toolbars_Dock_Area_Right;
		UltraToolbarsDockArea _groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom;
		UltraToolbarsDockArea _groupingSetsMenuPanel_Toolbars_Dock_Area_Top;
		ToolbarsManager groupingSetsToolbarsManager;
		Label groupingSetsLabel;
		Label groupingsLabel;
		System.Windows.Forms.Panel groupingSetMenuPanel;
		System.Windows.Forms.Panel groupingSetPanel;
		UltraToolbarsDockArea _groupingSetMenuPanel_Toolbars_Dock_Area_Left;
		UltraToolbarsDockArea _groupingSetMenuPanel_Toolbars_Dock_Area_Right;
		UltraToolbarsDockArea _groupingSetMenuPanel_Toolbars_Dock_Area_Bottom;
		UltraToolbarsDockArea _groupingSetMenuPanel_Toolbars_Dock_Area_Top;
		ToolbarsManager groupingSetToolbarsManager;
		Button cancelledButton;
		Button previewButton;
		Button okButton;
		CitaviHelpBox helpBox;
		System.Windows.Forms.Panel redrawPanel;
		System.Windows.Forms.Panel redrawPanel_Fill_Panel;
		UltraToolbarsDockArea _BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom;

		protected override void OnLoad(EventArgs e)
		{
			// In the designer there is no project to load from.
			if (DesignMode) return;

			// The split container shows the splitter cursor over its splitter bar, while both
			// panels keep the normal arrow.
			mainSplitContainer.Cursor = ZenlaNia.Drawing.KnownCursors.HSplit;
			mainSplitContainer.Panel1.Cursor = Cursors.Default;
			mainSplitContainer.Panel2.Cursor = Cursors.Default;

			ApplyScaling();

			// ensure that all saved searches are in place.
			Project.ProjectSettings.SavedSearches.AddRange(Project.ProjectSettings.BibliographyGroupingSets
				.Where(groupingSet => groupingSet.HasGroupings)
				.SelectMany(
					groupingSet => groupingSet.Groupings,
					(groupingSet, grouping) => new { groupingSet, grouping })
				.Where(a => a.grouping.GroupingType == BibliographyGroupingType.SavedSearches &&
					 a.grouping.SavedSearch != null &&
					 !Project.ProjectSettings.SavedSearches.Any(savedSearch => savedSearch.Name.Equals(a.grouping.FilterValue, StringComparison.OrdinalIgnoreCase)))
				.Select(a => a.grouping.SavedSearch.JsonClone()));

			// Enter becomes the edit shortcut, but OnBeforeShortcutKeyProcessed cancels it unless
			// focus is inside the groupings panel. Enter pressed anywhere else therefore keeps its
			// normal effect.
			groupingSetToolbarsManager.Tools["EditGrouping"].SharedProps.Shortcut = (Shortcut)Keys.Enter;

			// The sets are sorted by name and cloned so that edits leave the project's own sets
			// untouched until OK.
			_groupingSets = new List<BibliographyGroupingSet>();
			_groupingSets.AddRange(from groupingSet in Project.ProjectSettings.BibliographyGroupingSets
									   orderby groupingSet.Name
									   select groupingSet.JsonClone());

			// The radio buttons must exist before ActiveGroupingSet is assigned, because the
			// setter looks up the button by Id.
			ResetGroupingSetsPanel();

			// With no stored active set the first set is used; otherwise the clone with the stored
			// Id is used. Both paths give null when nothing matches or the list is empty.
			ActiveGroupingSet = Project.ProjectSettings.ActiveBibliographyGroupingSet == null
									? _groupingSets.FirstOrDefault()
									: _groupingSets.FirstOrDefault(gs => gs.Id == Project.ProjectSettings.ActiveBibliographyGroupingSet.Id);

			base.OnLoad(e);
		}

		protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			switch (e.Tool.Key)
			{
				// The shortcut runs only when focus is inside groupingSetPanel.
				case "EditGrouping": e.Cancel = !groupingSetPanel.ContainsFocus; break;
			}

			base.OnBeforeShortcutKeyProcessed(e);
		}

		public BibliographyGroupingSetsForm()
		{
			InitializeComponent();
		}
		internal BibliographyGroupingSetsForm(ProjectShell projectShell)
			: base(projectShell)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Adds one editor at the current y and advances y past it. The indent is 22 scaled pixels
		/// per level, so level 2 starts at 44. The base height is 27; it grows by 17 for
		/// ungrouped-reference editors, single-mode groupings, and groupings that can have empty
		/// references. y then grows by height plus 5, so 27 + 5 = 32 or 44 + 5 = 49 unscaled.
		/// </summary>
		void AddGroupingEditor(IBibliographyGroupingsParent groupingsParent, int level, ref int y, bool isUngroupedReferencesEditor)
		{
			BibliographyGroupingEditor editor = new BibliographyGroupingEditor(Project, groupingsParent, isUngroupedReferencesEditor);
			editor.Location = new Point(level * Control2.ScaleX(22), y);
			int height = Control2.ScaleY(27);
			BibliographyGrouping parent = groupingsParent as BibliographyGrouping;
			// The condition reduces to isUngroupedReferencesEditor, or Single mode, or
			// CanHaveEmptyReferences. For an ungrouped editor the left side is already true, so
			// parent, which is null when the parent is a set, is never read. Grouping editors
			// always get a BibliographyGrouping as parent.
			if (!(!isUngroupedReferencesEditor && parent.GroupingMode != BibliographyGroupingMode.Single) || parent.CanHaveEmptyReferences)
			{
				height += Control2.ScaleY(17);
			}
			// The editor fills the rest of the panel width and is anchored right so it stretches
			// as the panel resizes.
			editor.Size = new Size(groupingSetPanel.Width - editor.Left, height);
			editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			editor.Enter += GroupingEditor_Enter;
			editor.DoubleClick += GroupingEditor_DoubleClick;

			groupingSetPanel.Controls.Add(editor);

			y += editor.Height + Control2.ScaleY(5);
		}

		/// <summary>
		/// Adds a radio button for a set at y and moves y one row down, returning the new button.
		/// Passing y = -1 places the button 3 scaled pixels under the panel's last control, or at 8
		/// when the panel is empty.
		/// </summary>
		RadioButton AddGroupingSetRadioButton(BibliographyGroupingSet groupingSet, ref int y)
		{
			if (y == -1) // user calls for automatic mode.
			{
				y = groupingSetsPanel.Controls.Count == 0 ? Control2.ScaleY(8) : groupingSetsPanel.Controls[groupingSetsPanel.Controls.Count - 1].Bottom + Control2.ScaleY(3);
			}
			RadioButton groupingSetRadioButton = new RadioButton();
			groupingSetRadioButton.Text = groupingSet.Name;
			groupingSetRadioButton.Tag = groupingSet.Id;
			groupingSetRadioButton.AutoSize = true;
			groupingSetRadioButton.Location = new Point(Control2.ScaleX(7), y);
			// The tab order follows the order in which the buttons are added.
			groupingSetRadioButton.TabIndex = groupingSetsPanel.Controls.Count;

			// The button is checked before its handler is attached, so this initial check does not
			// activate the set a second time.
			if (groupingSet == ActiveGroupingSet) groupingSetRadioButton.Checked = true;

			groupingSetRadioButton.CheckedChanged += GroupingSetRadioButton_CheckedChanged;

			groupingSetsPanel.Controls.Add(groupingSetRadioButton);
			y += groupingSetRadioButton.Height + Control2.ScaleY(3);
			return groupingSetRadioButton;
		}

		/// <summary>
		/// Walks the tree depth-first, placing each grouping before its children one level deeper.
		/// A grouping with children gets its ungrouped-references editor, at child level, just
		/// above or just below those children according to UngroupedReferencesSettings.Position.
		/// For example, A with children B and C and Position Bottom gives rows A, B, C, then A's
		/// ungrouped row.
		/// </summary>
		void AddGroupings(IEnumerable<BibliographyGrouping> groupings, int level, ref int y)
		{
			foreach (BibliographyGrouping grouping in groupings)
			{
				AddGroupingEditor(grouping, level, ref y, false);

				if (grouping.HasGroupings)
				{
					if (grouping.CanHaveUngroupedReferences && grouping.UngroupedReferencesSettings.Position == UngroupedReferencesPosition.Top)
					{
						AddGroupingEditor(grouping, level + 1, ref y, true);
					}

					AddGroupings(grouping.Groupings, level + 1, ref y);

					if (grouping.CanHaveUngroupedReferences && grouping.UngroupedReferencesSettings.Position == UngroupedReferencesPosition.Bottom)
					{
						AddGroupingEditor(grouping, level + 1, ref y, true);
					}
				}
			}
		}

		public override void Localize()
		{
			// Replaces the designer texts of these controls with localized ones.
			LocalizationSupport.LocalizeControls(this, groupingSetsLabel, previewButton, cancelledButton, okButton);
			base.Localize();
		}

		protected override void LocalizeToolbars()
		{
			// This tool takes its caption from the style editor's resource string for the same
			// action.
			groupingSetsToolbarsManager.Tools["BibliographyGroupingSetFromBackOffice"].SharedProps.Caption = Tools.StyleEditorForm_ComponentPartFromBackOffice;
			base.LocalizeToolbars();
		}

		/// <summary>
		/// Removes the set's radio button and shifts every later control up by one row (its own
		/// height plus the 3-pixel gap), so the list stays gap-free without rebuilding. The cast
		/// assumes the panel holds only radio buttons.
		/// </summary>
		void RemoveGroupingSetRadioButton(BibliographyGroupingSet groupingSet)
		{
			RadioButton radioButton = groupingSetsPanel.Controls.OfType<RadioButton>().First(rb => (Guid)rb.Tag == groupingSet.Id);
			// The handler is detached before removal so the removed button raises no further
			// events.
			radioButton.CheckedChanged -= GroupingSetRadioButton_CheckedChanged;
			int index = groupingSetsPanel.Controls.IndexOf(radioButton);
			groupingSetsPanel.Controls.Remove(radioButton);
			for (int i = index; i < groupingSetsPanel.Controls.Count; i++)
			{
				radioButton = (RadioButton)groupingSetsPanel.Controls[i];
				radioButton.Top -= radioButton.Height + groupingSetsPanel.AutoScrollOffset.Y + Control2.ScaleY(3);
			}
		}

		void ResetGroupingsPanel()
		{
			try
			{
				_resetting = true;

				// The selection is cleared first so it never points to an editor that is about to
				// be removed.
				SelectedGroupingEditor = null;

				// The list is copied with ToList because the loop removes controls from the
				// collection it would otherwise be enumerating.
				foreach (BibliographyGroupingEditor groupingEditor in groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().ToList())
				{
					// Handlers are detached from removed editors because each rebuild creates new
					// editors and subscribes them again.
					groupingEditor.Enter -= GroupingEditor_Enter;
					groupingEditor.DoubleClick -= GroupingEditor_DoubleClick;
					groupingSetPanel.Controls.Remove(groupingEditor);
				}

				if (ActiveGroupingSet != null)
				{
					if (ActiveGroupingSet.Groupings.Any())
					{
						if (groupingSetPanel.Controls.Contains(_placeholderLabel))
						{
							groupingSetPanel.Controls.Remove(_placeholderLabel);
						}
						// y starts at 0 and each AddGroupingEditor call pushes it down, so the
						// rows stack in tree order.
						int y = 0;

						if (ActiveGroupingSet.CanHaveUngroupedReferences && ActiveGroupingSet.UngroupedReferencesSettings.Position == UngroupedReferencesPosition.Top)
						{
							// The set's own ungrouped-references row sits at level 0, with the set
							// itself as its parent.
							AddGroupingEditor(ActiveGroupingSet, 0, ref y, true);
						}

						AddGroupings(ActiveGroupingSet.Groupings, 0, ref y);

						if (ActiveGroupingSet.CanHaveUngroupedReferences && ActiveGroupingSet.UngroupedReferencesSettings.Position == UngroupedReferencesPosition.Bottom)
						{
							AddGroupingEditor(ActiveGroupingSet, 0, ref y, true);
						}

					}
					else
					{
						// The placeholder is created lazily and reused on later rebuilds.
						if (_placeholderLabel == null)
						{
							_placeholderLabel = new Label();
							_placeholderLabel.Location = new Point(Control2.ScaleX(10), Control2.ScaleY(10));
							_placeholderLabel.AutoSize = true;
							_placeholderLabel.Text = ControlTexts.BibliographyGroupingSetsForm_AddSectionsPlaceholder;
							_placeholderLabel.ForeColor = KnownColors.FontGray;
						}
						groupingSetPanel.Controls.Add(_placeholderLabel);
					}
				}
			}
			finally
			{
				_resetting = false;
			}
		}

		/// <summary>
		/// Rebuilds all radio buttons in _groupingSets order, starting at 8 scaled pixels.
		/// _resetting keeps the CheckedChanged handler out of the rebuild.
		/// </summary>
		void ResetGroupingSetsPanel()
		{
			try
			{
				_resetting = true;

				foreach (RadioButton radioButton in groupingSetsPanel.Controls.OfType<RadioButton>().ToList())
				{
					radioButton.CheckedChanged -= GroupingSetRadioButton_CheckedChanged;
					groupingSetsPanel.Controls.Remove(radioButton);
				}

				int y = Control2.ScaleY(8);
				foreach (BibliographyGroupingSet groupingSet in _groupingSets)
				{
					AddGroupingSetRadioButton(groupingSet, ref y);
				}
			}
			finally
			{
				_resetting = false;
			}
		}

		protected override void UpdateGui()
		{
			// A preview needs at least one set; with an empty list there is nothing to compose.
			previewButton.Enabled = _groupingSets.Any();
			base.UpdateGui();
		}

		protected override void UpdateToolbars()
		{
			// Toolbar state is skipped mid-rebuild, when the selection and controls are in flux.
			if (_resetting) return;

			// GroupingSets
			groupingSetsToolbarsManager.Tools["DeleteGroupingSet"].SharedProps.Enabled = ActiveGroupingSet != null;
			groupingSetsToolbarsManager.Tools["ExportGroupingSet"].SharedProps.Enabled = ActiveGroupingSet != null;
			groupingSetsToolbarsManager.Tools["RenameGroupingSet"].SharedProps.Enabled = ActiveGroupingSet != null;

			// Groupings
			if (_groupingSets.Any())
			{
				groupingSetToolbarsManager.Enabled = true;
				if (SelectedGroupingEditor == null)
				{
					groupingSetToolbarsManager.Tools["EditGrouping"].SharedProps.Enabled = false;
					groupingSetToolbarsManager.Tools["DeleteGrouping"].SharedProps.Enabled = false;
					groupingSetToolbarsManager.Tools["DemoteGrouping"].SharedProps.Enabled = false;
					groupingSetToolbarsManager.Tools["MoveGroupingDown"].SharedProps.Enabled = false;
					groupingSetToolbarsManager.Tools["MoveGroupingUp"].SharedProps.Enabled = false;
					groupingSetToolbarsManager.Tools["PromoteGrouping"].SharedProps.Enabled = false;
				}
				else
				{
					// An ungrouped-references row cannot be deleted or re-indented; moving it just
					// toggles its Position, so only the opposite direction is enabled.
					if (SelectedGroupingEditor.IsUngroupedReferencesEditor)
					{
						groupingSetToolbarsManager.Tools["EditGrouping"].SharedProps.Enabled = true;
						groupingSetToolbarsManager.Tools["DeleteGrouping"].SharedProps.Enabled = false;
						groupingSetToolbarsManager.Tools["DemoteGrouping"].SharedProps.Enabled = false;
						groupingSetToolbarsManager.Tools["MoveGroupingDown"].SharedProps.Enabled = SelectedGroupingEditor.GroupingsParent.UngroupedReferencesSettings.Position == UngroupedReferencesPosition.Top;
						groupingSetToolbarsManager.Tools["MoveGroupingUp"].SharedProps.Enabled = SelectedGroupingEditor.GroupingsParent.UngroupedReferencesSettings.Position == UngroupedReferencesPosition.Bottom;
						groupingSetToolbarsManager.Tools["PromoteGrouping"].SharedProps.Enabled = false;
					}
					else
					{
						groupingSetToolbarsManager.Tools["EditGrouping"].SharedProps.Enabled = true;
						groupingSetToolbarsManager.Tools["DeleteGrouping"].SharedProps.Enabled = true;

						// The tools are enabled from the grouping's place among its siblings. For
						// siblings [A, B, C] with A selected: up and demote are off because demote
						// needs a preceding sibling to become the new parent, down is on, and
						// promote is on only when A is not in the root collection.
						BibliographyGrouping grouping = (BibliographyGrouping)SelectedGroupingEditor.GroupingsParent;
						IEnumerable<BibliographyGrouping> groupings = _activeGroupingSet.Groupings
											   .FindParentCollectionInHierarchy(grouping, g => g.HasGroupings, g => g.Groupings);
						groupingSetToolbarsManager.Tools["DemoteGrouping"].SharedProps.Enabled = grouping != groupings.First();
						groupingSetToolbarsManager.Tools["MoveGroupingDown"].SharedProps.Enabled = grouping != groupings.Last();
						groupingSetToolbarsManager.Tools["MoveGroupingUp"].SharedProps.Enabled = grouping != groupings.First();
						// The comparison is by reference, so promote is disabled only for
						// groupings in the set's own root collection.
						groupingSetToolbarsManager.Tools["PromoteGrouping"].SharedProps.Enabled = groupings != _activeGroupingSet.Groupings;
					}
				}
			}
			else
			{
				groupingSetToolbarsManager.Enabled = false;
			}

			base.UpdateToolbars();
		}

		/// <summary>
		/// Returns false when the user declines to edit a set that carries a Version and the
		/// GarretraInternal flag is off. On OK the set gets a new Id and loses its Version. The
		/// radio button is found before the Id changes and is then retagged, so later Id lookups
		/// still find it.
		/// </summary>
		bool ValidateGroupingSetFromServer()
		{
			if (ActiveGroupingSet == null) return true;
			if (ActiveGroupingSet.Version != null && !CommandLineArgs.GarretraInternal)
			{
				if (MessageBox.Show(Strings.EditBibliographyGroupingSetFromServerWarning, ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				{
					return false;
				}

				RadioButton radioButton = groupingSetsPanel.Controls.OfType<RadioButton>().Where(rb => (Guid)rb.Tag == ActiveGroupingSet.Id).First();
				ActiveGroupingSet.AssignNewIdAndRemoveVersion();
				radioButton.Tag = ActiveGroupingSet.Id;
			}
			return true;
		}

		protected override void PerformCommand(string key, ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "AddGrouping":
						{
							// Each grouping command first passes the versioned-set check;
							// declining returns before base.PerformCommand runs.
							if (!ValidateGroupingSetFromServer()) return;
							BibliographyGrouping addedGrouping = ProjectShell.ShowBibliographyGroupingForm(this, null);
							if (addedGrouping == null) return;

							// The new grouping goes into the root collection when nothing is
							// selected or the set's own ungrouped row is selected. Otherwise it
							// goes into the collection that holds the selected row's grouping.
							BibliographyGroupingCollection groupings = SelectedGroupingEditor == null || SelectedGroupingEditor.GroupingsParent is BibliographyGroupingSet
								? ActiveGroupingSet.Groupings
								: (BibliographyGroupingCollection)ActiveGroupingSet.Groupings.FindParentCollectionInHierarchy((BibliographyGrouping)SelectedGroupingEditor.GroupingsParent, g => g.HasGroupings, g => g.Groupings);

							// The grouping is inserted right after the selected one, or at the
							// end. Root [A, B, C] with B selected gives index 1 and [A, B, new,
							// C]; with nothing selected the index is 2 and the grouping is
							// appended. For an empty root the index is -1, so it lands at 0.
							int index = (SelectedGroupingEditor == null || SelectedGroupingEditor.GroupingsParent is BibliographyGroupingSet) ? groupings.Count - 1 : groupings.IndexOf((BibliographyGrouping)SelectedGroupingEditor.GroupingsParent);

							groupings.Insert(index + 1, addedGrouping);

							ResetGroupingsPanel();
							// The new editor is found by object reference, because the rebuild
							// created fresh editors.
							SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(e => e.GroupingsParent == addedGrouping).FirstOrDefault();
						}
						break;
					case "BibliographyGroupingSetFromBackOffice":

						// The dialog receives the current sets as its comparison list; the sets
						// the user picks there are appended to the working list.
						using (BackOfficeCitationStyleElementsDialog dialog = new BackOfficeCitationStyleElementsDialog(_groupingSets.Cast<IUpdatableCitationStyleElement>(), CitationStyleElementType.BibliographyGroupingSet))
						{
							if (dialog.ShowDialog(this) == DialogResult.OK)
							{
								_groupingSets.AddRange(dialog.Selected.Cast<BibliographyGroupingSet>());
								ResetGroupingSetsPanel();
								// Only a form with no active set switches to the first set;
								// otherwise the current choice is kept.
								if (ActiveGroupingSet == null && _groupingSets.Any())
								{
									ActiveGroupingSet = _groupingSets.First();
								}
							}
						}

						break;
					case "DeleteGrouping":
						{
							if (!ValidateGroupingSetFromServer()) return;
							BibliographyGrouping grouping = (BibliographyGrouping)SelectedGroupingEditor.GroupingsParent;
							if (grouping.HasGroupings)
							{
								// Deleting a grouping also removes its children, so that case gets
								// its own warning text.
								if (MessageBox.Show(this, StringUtility.FormatString(Strings.DeleteGroupingSectionWithChildren, grouping.GetCaption(Project)), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) return;
							}
							else
							{
								if (MessageBox.Show(this, StringUtility.FormatString(Strings.DeleteGroupingSection, grouping.GetCaption(Project)), ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK) return;
							}

							// The selection is cleared before the tree changes so the old editor
							// is not touched after removal.
							SelectedGroupingEditor = null;

							// The following sibling is preferred, then the preceding one. A
							// grouping alone in its collection passes the selection to its parent
							// grouping, or to nothing at root level. For siblings [A, B, C],
							// deleting C selects B and deleting A selects B.
							BibliographyGrouping nextSelectedGrouping = null;
							BibliographyGroupingCollection groupingsToRemoveItemFrom = (BibliographyGroupingCollection)_activeGroupingSet.Groupings.FindParentCollectionInHierarchy(grouping, g => g.HasGroupings, g => g.Groupings);
							if (grouping == groupingsToRemoveItemFrom.Last())
							{
								if (grouping == groupingsToRemoveItemFrom.First())
								{
									if (groupingsToRemoveItemFrom.Count > 1)
									{
										nextSelectedGrouping = groupingsToRemoveItemFrom[1];
									}
									else
									{
										if (groupingsToRemoveItemFrom == _activeGroupingSet.Groupings)
										{
											nextSelectedGrouping = null;
										}
										else
										{
											BibliographyGrouping parentGrouping = _activeGroupingSet.Groupings
													 .FindParentInHierarchy(grouping, g => g.HasGroupings, g => g.Groupings);
											nextSelectedGrouping = parentGrouping;
										}
									}
								}
								else
								{
									nextSelectedGrouping = groupingsToRemoveItemFrom.ElementAt(groupingsToRemoveItemFrom.IndexOf(grouping) - 1);
								}
							}
							else
							{
								nextSelectedGrouping = groupingsToRemoveItemFrom.ElementAt(groupingsToRemoveItemFrom.IndexOf(grouping) + 1);
							}
							groupingsToRemoveItemFrom.Remove(grouping);
							ResetGroupingsPanel();

							// FirstOrDefault yields null when nextSelectedGrouping is null, which
							// leaves nothing selected.
							SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(e => e.GroupingsParent == nextSelectedGrouping).FirstOrDefault();
						}
						break;
					case "DeleteGroupingSet":
						string text = StringUtility.FormatString(Strings.DeleteGroupingSet, ActiveGroupingSet.Name);
						if (MessageBox.Show(this, text, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK) return;

						// The neighbour is made active before the set is removed, because
						// activation looks up the neighbour's button by Id. For [X, Y, Z],
						// deleting Z (index 2) activates Y, and deleting X activates Y. With one
						// set left, the form goes to the empty state.
						BibliographyGroupingSet groupingSetToRemove = ActiveGroupingSet;
						if (_groupingSets.Count > 1)
						{
							int i = _groupingSets.IndexOf(ActiveGroupingSet);
							ActiveGroupingSet = i == _groupingSets.Count - 1 ? _groupingSets[i - 1] : _groupingSets[i + 1];
						}
						else
						{
							ActiveGroupingSet = null;
						}
						_groupingSets.Remove(groupingSetToRemove);
						RemoveGroupingSetRadioButton(groupingSetToRemove);
						break;
					// The grouping becomes the last child of its preceding sibling; for [A, B],
					// demoting B appends it to A's children. The toolbar keeps this off for a
					// first sibling, where index - 1 would be -1.
					case "DemoteGrouping":
						if (!ValidateGroupingSetFromServer()) return;
						BibliographyGrouping gr = (BibliographyGrouping)SelectedGroupingEditor.GroupingsParent;
						BibliographyGroupingCollection gc = (BibliographyGroupingCollection)_activeGroupingSet.Groupings
												.FindParentCollectionInHierarchy(gr, g => g.HasGroupings, g => g.Groupings);
						BibliographyGrouping parentGr = gc[gc.IndexOf(gr) - 1];
						gc.Remove(gr);
						parentGr.Groupings.Add(gr);
						ResetGroupingsPanel();

						SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(e => e.GroupingsParent == gr).FirstOrDefault();
						break;
					case "EditGrouping":
						if (!ValidateGroupingSetFromServer()) return;
						IBibliographyGroupingsParent groupingsParent = SelectedGroupingEditor.GroupingsParent;
						if (SelectedGroupingEditor.IsUngroupedReferencesEditor)
						{
							// A clone goes to the settings form; null means cancelled and leaves
							// the original untouched.
							UngroupedReferencesSettings oldSettings = groupingsParent.UngroupedReferencesSettings;
							UngroupedReferencesSettings newSettings = ProjectShell.ShowUngroupedReferencesSettingsForm(this, oldSettings.JsonClone());
							if (newSettings == null) return;
							groupingsParent.UngroupedReferencesSettings = newSettings;
							ResetGroupingsPanel();
							SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(editor => editor.GroupingsParent == groupingsParent && editor.IsUngroupedReferencesEditor).First();
						}
						else
						{
							// The edited clone replaces the original at the same index, so its
							// position among its siblings is kept. Its editor is then found by the
							// new object reference.
							BibliographyGrouping grouping2 = (BibliographyGrouping)groupingsParent;
							BibliographyGrouping editedGrouping = ProjectShell.ShowBibliographyGroupingForm(this, grouping2.JsonClone());
							if (editedGrouping == null) return;

							BibliographyGroupingCollection groupings2 = (BibliographyGroupingCollection)_activeGroupingSet.Groupings
													.FindParentCollectionInHierarchy(grouping2, g => g.HasGroupings, g => g.Groupings);
							int index2 = groupings2.IndexOf(grouping2);
							groupings2.Remove(grouping2);
							groupings2.Insert(index2, editedGrouping);
							ResetGroupingsPanel();
							SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(editor => editor.GroupingsParent == editedGrouping && !editor.IsUngroupedReferencesEditor).First();
						}
						break;
					case "ExportGroupingSet":
						// With the GarretraInternal flag set, the set is saved through the style
						// editor's element storage instead of a file dialog.
						if (CommandLineArgs.GarretraInternal)
						{
							// Saved searches used by the set are refreshed into it first so that
							// the stored or exported set carries them.
							ActiveGroupingSet.RefreshSavedSearches(Project);
							StyleEditorForm.SaveUpdateableCitationStyleElement(ActiveGroupingSet);
						}
						else
						{
							string initialFileName = string.Empty;
							if (!string.IsNullOrEmpty(ActiveGroupingSet.Name))
							{
								// The suggested file name is the set name with invalid file-name
								// characters removed. ChangeExtension replaces any text after the
								// last dot, so a set named "My.Set" is suggested as "My.ctvbgd".
								char[] invalid = Path.GetInvalidFileNameChars();
								initialFileName = new string(ActiveGroupingSet.Name.Where(c => !invalid.Contains(c)).ToArray());
								initialFileName = Path.ChangeExtension(initialFileName, "ctvbgd");
							}

							using (SaveFileDialog sfd = new SaveFileDialog())
							{
								sfd.FileName = initialFileName;
								sfd.DefaultExt = "ctvbgd";
								sfd.Filter = FileDialogFilters.BibliographyGroupingSets_Export;

								if (sfd.ShowDialog(this) != DialogResult.OK) return;
								initialFileName = sfd.FileName;
							}

							// A failed refresh or write shows the exception message; the dialog
							// stays open.
							try
							{
								ActiveGroupingSet.RefreshSavedSearches(Project);
								string json = JsonConvert.SerializeObject(ActiveGroupingSet);
								File.WriteAllText(initialFileName, json);
							}
							catch (Exception ex)
							{
								MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						break;
					case "ImportGroupingSet":
						string fileName = string.Empty;
						using (OpenFileDialog ofd = new OpenFileDialog())
						{
							ofd.Filter = FileDialogFilters.BibliographyGroupingSets_Import;

							if (ofd.ShowDialog(this) != DialogResult.OK) return;
							fileName = ofd.FileName;
						}

						try
						{
							string json = File.ReadAllText(fileName);
							JsonSerializerSettings settings = new JsonSerializerSettings();
							// Lets Json.NET use a non-public parameterless constructor when
							// building the set.
							settings.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
							BibliographyGroupingSet importedGroupingSet = JsonConvert.DeserializeObject<BibliographyGroupingSet>(json, settings);

							// An imported set whose Id matches a listed set makes the user choose
							// between replacing that set and adding the import as a separate set.
							BibliographyGroupingSet existingGroupingSet = _groupingSets.Where(s => s.Id == importedGroupingSet.Id).FirstOrDefault();

							bool idWasAlreadyPresent = false;
							if (existingGroupingSet != null)
							{
								using (CitaviMessageBox cmb = new CitaviMessageBox(this))
								{
									cmb.Description = StringUtility.FormatString(Strings.BibliographyGroupingSet_Import_IDConflict, existingGroupingSet.Name) + Environment.NewLine;

									cmb.AddRadioButton(StringUtility.FormatString(Strings.BibliographyGroupingSet_Import_Replace, StringUtility.Truncate(existingGroupingSet.Name, 40, true)), true);
									cmb.AddRadioButton(StringUtility.FormatString(Strings.BibliographyGroupingSet_Import_Add, StringUtility.Truncate(Path.GetFileName(fileName), 40, true)));

									if (cmb.ShowDialog(this) != DialogResult.OK) return;
									// Result 0 is the first radio button, which is replace; the
									// old set leaves the list and its button is reused below. The
									// other choice gives the import a fresh Id so both sets can
									// coexist.
									if (cmb.Result == 0)
									{
										idWasAlreadyPresent = true;
										_groupingSets.Remove(existingGroupingSet);
									}
									else
									{
										importedGroupingSet.Id = Guid.NewGuid();
									}

								}
							}

							// The imported set is always renamed after the file, made unique among
							// the remaining names. In the replace case the old set is already
							// gone, so its name does not force a variation.
							importedGroupingSet.Name = StringUtility.GetUniqueName(Path.GetFileNameWithoutExtension(fileName), () => _groupingSets.Select(gs => gs.Name));

							if (idWasAlreadyPresent)
							{
								// When replacing, the old button is retagged and relabeled in
								// place instead of being added again.
								RadioButton groupingSetRadioButton = groupingSetsPanel.Controls.OfType<RadioButton>().Where(rb => (Guid)rb.Tag == existingGroupingSet.Id).First();
								groupingSetRadioButton.Tag = importedGroupingSet.Id;
								groupingSetRadioButton.Text = importedGroupingSet.Name;
								groupingSetsPanel.ScrollControlIntoView(groupingSetRadioButton);
							}
							else
							{
								// -1 asks AddGroupingSetRadioButton to place the button below the
								// current last one.
								int y = -1;
								RadioButton groupingSetRadioButton = AddGroupingSetRadioButton(importedGroupingSet, ref y);
								groupingSetsPanel.ScrollControlIntoView(groupingSetRadioButton);
							}

							_groupingSets.Add(importedGroupingSet);
							// The set is added and its button exists before activation, as the
							// setter's lookup requires.
							ActiveGroupingSet = importedGroupingSet;

							if (importedGroupingSet.HasGroupings)
							{
								// Like OnLoad, this adds clones of saved searches used by
								// top-level groupings whose names the project does not yet have.
								// It ignores case.
								Project.ProjectSettings.SavedSearches.AddRange(
									importedGroupingSet.Groupings
									.Where(
										grouping => grouping.GroupingType == BibliographyGroupingType.SavedSearches
										&& grouping.SavedSearch != null
										&& !Project.ProjectSettings.SavedSearches.Any(
											savedSearch => savedSearch.Name.Equals(grouping.FilterValue, StringComparison.OrdinalIgnoreCase)))
									.Select(grouping => grouping.SavedSearch.JsonClone()));
							}
						}
						catch (Exception ex)
						{
							// Any failure while reading, parsing or merging is logged and the user
							// sees one generic import error.
							Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
							MessageBox.Show(this, Strings.BibliographyGroupingSet_ImportError, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						break;
					case "MoveGroupingDown":
						if (!ValidateGroupingSetFromServer()) return;
						// Moving an ungrouped row down just switches its Position to Bottom; the
						// rebuild then draws it below the children.
						if (SelectedGroupingEditor.IsUngroupedReferencesEditor)
						{
							IBibliographyGroupingsParent parent = SelectedGroupingEditor.GroupingsParent;
							parent.UngroupedReferencesSettings.Position = UngroupedReferencesPosition.Bottom;
							ResetGroupingsPanel();
							SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(editor => editor.GroupingsParent == parent && editor.IsUngroupedReferencesEditor).FirstOrDefault();
						}
						else
						{
							BibliographyGrouping grouping = (BibliographyGrouping)SelectedGroupingEditor.GroupingsParent;
							BibliographyGroupingCollection groupings = (BibliographyGroupingCollection)_activeGroupingSet.Groupings
													.FindParentCollectionInHierarchy(grouping, g => g.HasGroupings, g => g.Groupings);
							// Remove then insert at i + 1 swaps the grouping with its next
							// sibling. For [A, B, C] with B, i is 1; after removal the list is [A,
							// C], and inserting at 2 gives [A, C, B]. The toolbar keeps this off
							// for the last sibling.
							int i = groupings.IndexOf(grouping);

							groupings.Remove(grouping);
							groupings.Insert(i + 1, grouping);

							ResetGroupingsPanel();

							SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(editor => editor.GroupingsParent == grouping && !editor.IsUngroupedReferencesEditor).FirstOrDefault();
						}
						break;
					case "MoveGroupingUp":
						if (!ValidateGroupingSetFromServer()) return;
						if (SelectedGroupingEditor.IsUngroupedReferencesEditor)
						{
							IBibliographyGroupingsParent parent = SelectedGroupingEditor.GroupingsParent;
							parent.UngroupedReferencesSettings.Position = UngroupedReferencesPosition.Top;
							ResetGroupingsPanel();
							SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(editor => editor.GroupingsParent == parent && editor.IsUngroupedReferencesEditor).FirstOrDefault();
						}
						else
						{
							BibliographyGrouping grouping = (BibliographyGrouping)SelectedGroupingEditor.GroupingsParent;
							BibliographyGroupingCollection groupings = (BibliographyGroupingCollection)_activeGroupingSet.Groupings
													.FindParentCollectionInHierarchy(grouping, g => g.HasGroupings, g => g.Groupings);
							// This mirrors the move down: for [A, B, C] with B, i is 1 and
							// inserting at 0 gives [B, A, C]. The toolbar keeps this off for the
							// first sibling.
							int i = groupings.IndexOf(grouping);

							groupings.Remove(grouping);
							groupings.Insert(i - 1, grouping);

							ResetGroupingsPanel();

							SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(editor => editor.GroupingsParent == grouping && !editor.IsUngroupedReferencesEditor).FirstOrDefault();
						}
						break;
					case "NewGroupingSet":
						{
							BibliographyGroupingSet newGroupingSet = new BibliographyGroupingSet();
							// The new set gets a default name made unique among the existing
							// names. Its button is added before it is made active, and the rename
							// popup opens at once.
							string name = StringUtility.GetUniqueName(Strings.NewGroupingSet, () => _groupingSets.Select(bs => bs.Name));
							newGroupingSet.Name = name;
							_groupingSets.Add(newGroupingSet);
							int y = -1;
							AddGroupingSetRadioButton(newGroupingSet, ref y);
							ActiveGroupingSet = newGroupingSet;
							PerformCommand("RenameGroupingSet", null);
						}
						break;
					case "PromoteGrouping":
						{
							if (!ValidateGroupingSetFromServer()) return;
							// The grouping leaves its parent and is placed right after that
							// parent, one level up. For root [A with children B, C], promoting B
							// gives [A with C, B]. The toolbar keeps this off at root level, where
							// there is no parent.
							BibliographyGrouping grouping2 = (BibliographyGrouping)SelectedGroupingEditor.GroupingsParent;
							BibliographyGrouping parentGrouping2 = ActiveGroupingSet.Groupings
												 .FindParentInHierarchy(grouping2, g => g.HasGroupings, g => g.Groupings);
							BibliographyGroupingCollection oldGroupingCollection = (BibliographyGroupingCollection)ActiveGroupingSet.Groupings
																	.FindParentCollectionInHierarchy(parentGrouping2, g => g.HasGroupings, g => g.Groupings);
							parentGrouping2.Groupings.Remove(grouping2);
							int parentIndex = oldGroupingCollection.IndexOf(parentGrouping2);
							oldGroupingCollection.Insert(parentIndex + 1, grouping2);
							ResetGroupingsPanel();

							SelectedGroupingEditor = groupingSetPanel.Controls.OfType<BibliographyGroupingEditor>().Where(e => e.GroupingsParent == grouping2).FirstOrDefault();
						}
						break;
					case "RenameGroupingSet":
						if (!ValidateGroupingSetFromServer()) return;
						// The button is scrolled into view first, so the popup opened over it
						// lands on a visible row.
						RadioButton radioButton = groupingSetsPanel.Controls.OfType<RadioButton>().Where(rb => (Guid)rb.Tag == ActiveGroupingSet.Id).First();
						groupingSetsPanel.ScrollControlIntoView(radioButton);
						_renamingForm = new RenamingForm(radioButton.Text);
						Point location = groupingSetsPanel.PointToScreen(radioButton.Location);
						// The popup is placed in screen coordinates at the button, shifted 17
						// scaled pixels right.
						_renamingForm.Location = new Point(location.X + Control2.ScaleX(17), location.Y);
						// The popup is modeless; the new name is applied in
						// renamingForm_FormClosing when it closes.
						_renamingForm.FormClosing += renamingForm_FormClosing;
						_renamingForm.Show(this);
						_renamingForm.Width = groupingSetsPanel.Width - radioButton.Left - Control2.ScaleX(37);
						break;
					default:
						// Keys not handled here go to the same handler with no exception, and then
						// on to base.PerformCommand.
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				// Runs after every case that does not return early, including the default case.
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		void GroupingEditor_Enter(object sender, EventArgs e)
		{
			BibliographyGroupingEditor editor = sender as BibliographyGroupingEditor;
			// Focus moving to the editor that is already selected is ignored, which also covers
			// the Enter raised by the SelectedGroupingEditor setter itself.
			if (editor == null || editor == SelectedGroupingEditor) return;

			SelectedGroupingEditor = editor;
		}

		void GroupingEditor_DoubleClick(object sender, EventArgs e)
		{
			BibliographyGroupingEditor editor = sender as BibliographyGroupingEditor;
			if (editor == null) return;

			// A double-click selects the editor and opens its edit form, the same as the edit
			// tool.
			SelectedGroupingEditor = editor;
			PerformCommand("EditGrouping", null);
		}

		void GroupingSetRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// A change of the checked button raises the event for the button being unchecked as
			// well as the one being checked. Only the newly checked one, outside rebuilds, changes
			// the active set.
			if (_resetting) return;

			RadioButton radioButton = (RadioButton)sender;
			if (!radioButton.Checked) return;

			ActiveGroupingSet = _groupingSets.First(gs => gs.Id == (Guid)radioButton.Tag);
		}

		void okButton_Click(object sender, EventArgs e)
		{
			// This is the only place where the working copies replace the project's sets; the
			// active set is stored as well.
			Project.ProjectSettings.BibliographyGroupingSets.ReplaceBy(_groupingSets);
			Project.ProjectSettings.ActiveBibliographyGroupingSet = ActiveGroupingSet;

			DialogResult = DialogResult.OK;
		}

		void previewButton_Click(object sender, EventArgs e)
		{
			// The preview composes the main window's currently filtered references with the active
			// set as it stands in this form, even if it is not saved yet.
			List<Reference> references = ProjectShell.PrimaryMainForm.GetFilteredReferences();

			BibliographyComposer composer = new BibliographyComposer(Program.Engine, references);
			composer.GroupingSet = ActiveGroupingSet;

			using (OutputHelper helper = new OutputHelper(this, composer))
			{
				// The output options form stays open after printing finishes.
				helper.CloseOutputOptionsFormOnFinish = false;
				helper.Output(OutputOption.Printer);
			}
		}

		void renamingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The handler is detached below, and this guard also returns when the popup field is
			// already cleared.
			if (_renamingForm == null) return;

			string text = _renamingForm.Value;
			_renamingForm.FormClosing -= renamingForm_FormClosing;
			_renamingForm = null;

			// A null Value means the popup was cancelled, and the old name stays.
			if (text == null) return;

			// A blank entry falls back to the default new-set name.
			text = string.IsNullOrEmpty(text.Trim()) ? Strings.NewGroupingSet : text;

			// The active set is excluded from the comparison, so keeping its own name needs no
			// variation.
			text = StringUtility.GetUniqueName(text, () => _groupingSets
													.Except(new[] { ActiveGroupingSet })
													.Select(bs => bs.Name));
			ActiveGroupingSet.Name = text;
			groupingSetsPanel.Controls.OfType<RadioButton>().First(rb => (Guid)rb.Tag == ActiveGroupingSet.Id).Text = text;
			groupingsLabel.Text = StringUtility.FormatString(ControlTexts.BibliographyGroupingSetsForm_groupingsLabel, text);
			groupingSetsPanel.Controls.OfType<RadioButton>().First(rb => (Guid)rb.Tag == ActiveGroupingSet.Id).Text = ActiveGroupingSet.Name;
		}

		/// <summary>
		/// Builds both toolbars, each docked in its own panel. The tool keys set here must match
		/// the case labels in PerformCommand and the lookups in UpdateToolbars, and the shortcuts
		/// (F2, Del, Alt+arrows) come from here. The Cancel button's DialogResult closes the form
		/// without copying the working sets back.
		/// </summary>
		void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			OptionSet groupingSetsOptionSet = new OptionSet("Language");
			UltraToolbar groupingSetsToolbar = new UltraToolbar("Standard");
			ButtonTool newGroupingSetToolbarTool = new ButtonTool("NewGroupingSet");
			ButtonTool renameGroupingSetToolbarTool = new ButtonTool("RenameGroupingSet");
			ButtonTool fromBackOfficeToolbarTool = new ButtonTool("BibliographyGroupingSetFromBackOffice");
			ButtonTool deleteGroupingSetToolbarTool = new ButtonTool("DeleteGroupingSet");
			ButtonTool importGroupingSetToolbarTool = new ButtonTool("ImportGroupingSet");
			ButtonTool exportGroupingSetToolbarTool = new ButtonTool("ExportGroupingSet");
			ButtonTool newGroupingSetTool = new ButtonTool("NewGroupingSet");
			Infragistics.Win.Appearance newGroupingSetAppearance = new Infragistics.Win.Appearance();
			ButtonTool deleteGroupingSetTool = new ButtonTool("DeleteGroupingSet");
			Infragistics.Win.Appearance deleteGroupingSetAppearance = new Infragistics.Win.Appearance();
			ButtonTool importGroupingSetTool = new ButtonTool("ImportGroupingSet");
			Infragistics.Win.Appearance importGroupingSetAppearance = new Infragistics.Win.Appearance();
			ButtonTool exportGroupingSetTool = new ButtonTool("ExportGroupingSet");
			Infragistics.Win.Appearance exportGroupingSetAppearance = new Infragistics.Win.Appearance();
			ButtonTool renameGroupingSetTool = new ButtonTool("RenameGroupingSet");
			Infragistics.Win.Appearance renameGroupingSetAppearance = new Infragistics.Win.Appearance();
			ButtonTool fromBackOfficeTool = new ButtonTool("BibliographyGroupingSetFromBackOffice");
			Infragistics.Win.Appearance fromBackOfficeAppearance = new Infragistics.Win.Appearance();
			OptionSet groupingSetOptionSet = new OptionSet("Language");
			UltraToolbar groupingSetToolbar = new UltraToolbar("Standard");
			ButtonTool addGroupingToolbarTool = new ButtonTool("AddGrouping");
			ButtonTool editGroupingToolbarTool = new ButtonTool("EditGrouping");
			ButtonTool deleteGroupingToolbarTool = new ButtonTool("DeleteGrouping");
			ButtonTool moveGroupingUpToolbarTool = new ButtonTool("MoveGroupingUp");
			ButtonTool moveGroupingDownToolbarTool = new ButtonTool("MoveGroupingDown");
			ButtonTool promoteGroupingToolbarTool = new ButtonTool("PromoteGrouping");
			ButtonTool demoteGroupingToolbarTool = new ButtonTool("DemoteGrouping");
			ButtonTool addGroupingTool = new ButtonTool("AddGrouping");
			Infragistics.Win.Appearance addGroupingAppearance = new Infragistics.Win.Appearance();
			ButtonTool editGroupingTool = new ButtonTool("EditGrouping");
			Infragistics.Win.Appearance editGroupingAppearance = new Infragistics.Win.Appearance();
			ButtonTool deleteGroupingTool = new ButtonTool("DeleteGrouping");
			Infragistics.Win.Appearance deleteGroupingAppearance = new Infragistics.Win.Appearance();
			ButtonTool moveGroupingUpTool = new ButtonTool("MoveGroupingUp");
			Infragistics.Win.Appearance moveGroupingUpAppearance = new Infragistics.Win.Appearance();
			ButtonTool moveGroupingDownTool = new ButtonTool("MoveGroupingDown");
			Infragistics.Win.Appearance moveGroupingDownAppearance = new Infragistics.Win.Appearance();
			ButtonTool promoteGroupingTool = new ButtonTool("PromoteGrouping");
			Infragistics.Win.Appearance promoteGroupingAppearance = new Infragistics.Win.Appearance();
			ButtonTool demoteGroupingTool = new ButtonTool("DemoteGrouping");
			Infragistics.Win.Appearance demoteGroupingAppearance = new Infragistics.Win.Appearance();
			paddingPanel = new System.Windows.Forms.Panel();
			contentPanel = new System.Windows.Forms.Panel();
			mainSplitContainer = new System.Windows.Forms.SplitContainer();
			groupingSetsMenuPanel = new System.Windows.Forms.Panel();
			groupingSetsPanel = new System.Windows.Forms.Panel();
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			groupingSetsToolbarsManager = new ToolbarsManager(components);
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			groupingSetsLabel = new Label();
			groupingsLabel = new Label();
			groupingSetMenuPanel = new System.Windows.Forms.Panel();
			groupingSetPanel = new System.Windows.Forms.Panel();
			_groupingSetMenuPanel_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			groupingSetToolbarsManager = new ToolbarsManager(components);
			_groupingSetMenuPanel_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			_groupingSetMenuPanel_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			cancelledButton = new Button();
			previewButton = new Button();
			okButton = new Button();
			helpBox = new CitaviHelpBox();
			redrawPanel = new System.Windows.Forms.Panel();
			redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
			_BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			paddingPanel.SuspendLayout();
			contentPanel.SuspendLayout();
			((ISupportInitialize)mainSplitContainer).BeginInit();
			mainSplitContainer.Panel1.SuspendLayout();
			mainSplitContainer.Panel2.SuspendLayout();
			mainSplitContainer.SuspendLayout();
			groupingSetsMenuPanel.SuspendLayout();
			((ISupportInitialize)groupingSetsToolbarsManager).BeginInit();
			groupingSetMenuPanel.SuspendLayout();
			((ISupportInitialize)groupingSetToolbarsManager).BeginInit();
			redrawPanel.SuspendLayout();
			redrawPanel_Fill_Panel.SuspendLayout();
			SuspendLayout();

			// paddingPanel
			paddingPanel.Controls.Add(contentPanel);
			paddingPanel.Dock = DockStyle.Fill;
			paddingPanel.Location = new Point(0, 0);
			paddingPanel.Margin = new Padding(0);
			paddingPanel.Name = "paddingPanel";
			paddingPanel.Padding = new Padding(20, 20, 20, 10);
			paddingPanel.Size = new Size(484, 561);
			paddingPanel.TabIndex = 0;

			// contentPanel
			contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			contentPanel.Controls.Add(mainSplitContainer);
			contentPanel.Controls.Add(cancelledButton);
			contentPanel.Controls.Add(previewButton);
			contentPanel.Controls.Add(okButton);
			contentPanel.Location = new Point(20, 20);
			contentPanel.Margin = new Padding(0);
			contentPanel.Name = "contentPanel";
			contentPanel.Padding = new Padding(0, 0, 0, 50);
			contentPanel.Size = new Size(444, 531);
			contentPanel.TabIndex = 0;

			// mainSplitContainer
			mainSplitContainer.Dock = DockStyle.Fill;
			mainSplitContainer.Location = new Point(0, 0);
			mainSplitContainer.Margin = new Padding(0);
			mainSplitContainer.Name = "mainSplitContainer";
			mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			mainSplitContainer.Panel1.Controls.Add(groupingSetsMenuPanel);
			mainSplitContainer.Panel1.Controls.Add(groupingSetsLabel);
			mainSplitContainer.Panel1.Padding = new Padding(0, 35, 0, 0);
			mainSplitContainer.Panel2.Controls.Add(groupingsLabel);
			mainSplitContainer.Panel2.Controls.Add(groupingSetMenuPanel);
			mainSplitContainer.Panel2.Padding = new Padding(0, 35, 0, 0);
			mainSplitContainer.Size = new Size(444, 481);
			mainSplitContainer.SplitterDistance = 180;
			mainSplitContainer.SplitterWidth = 10;
			mainSplitContainer.TabIndex = 0;
			mainSplitContainer.TabStop = false;

			// groupingSetsMenuPanel
			groupingSetsMenuPanel.Controls.Add(groupingSetsPanel);
			groupingSetsMenuPanel.Controls.Add(_groupingSetsMenuPanel_Toolbars_Dock_Area_Left);
			groupingSetsMenuPanel.Controls.Add(_groupingSetsMenuPanel_Toolbars_Dock_Area_Right);
			groupingSetsMenuPanel.Controls.Add(_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom);
			groupingSetsMenuPanel.Controls.Add(_groupingSetsMenuPanel_Toolbars_Dock_Area_Top);
			groupingSetsMenuPanel.Dock = DockStyle.Fill;
			groupingSetsMenuPanel.Location = new Point(0, 35);
			groupingSetsMenuPanel.Name = "groupingSetsMenuPanel";
			groupingSetsMenuPanel.Size = new Size(444, 145);
			groupingSetsMenuPanel.TabIndex = 1;

			// groupingSetsPanel
			groupingSetsPanel.AutoScroll = true;
			groupingSetsPanel.AutoScrollMargin = new Size(0, 5);
			groupingSetsPanel.Dock = DockStyle.Fill;
			groupingSetsPanel.Location = new Point(0, 27);
			groupingSetsPanel.Name = "groupingSetsPanel";
			groupingSetsPanel.Size = new Size(444, 118);
			groupingSetsPanel.TabIndex = 0;

			// _groupingSetsMenuPanel_Toolbars_Dock_Area_Left
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Left.BackColor = SystemColors.Control;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Left.Location = new Point(0, 27);
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Left.Name = "_groupingSetsMenuPanel_Toolbars_Dock_Area_Left";
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Left.Size = new Size(0, 118);
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Left.ToolbarsManager = groupingSetsToolbarsManager;

			// groupingSetsToolbarsManager
			groupingSetsToolbarsManager.DesignerFlags = 1;
			groupingSetsToolbarsManager.DockWithinContainer = groupingSetsMenuPanel;
			groupingSetsOptionSet.AllowAllUp = false;
			groupingSetsToolbarsManager.OptionSets.Add(groupingSetsOptionSet);
			groupingSetsToolbarsManager.ShowFullMenusDelay = 500;
			groupingSetsToolbarsManager.Style = ToolbarStyle.VisualStudio2005;
			groupingSetsToolbar.DockedColumn = 0;
			groupingSetsToolbar.DockedRow = 0;
			fromBackOfficeToolbarTool.InstanceProps.IsFirstInGroup = true;
			deleteGroupingSetToolbarTool.InstanceProps.IsFirstInGroup = true;
			importGroupingSetToolbarTool.InstanceProps.IsFirstInGroup = true;
			groupingSetsToolbar.NonInheritedTools.AddRange(new ToolBase[] {
				newGroupingSetToolbarTool,
				renameGroupingSetToolbarTool,
				fromBackOfficeToolbarTool,
				deleteGroupingSetToolbarTool,
				importGroupingSetToolbarTool,
				exportGroupingSetToolbarTool });
			groupingSetsToolbar.Text = "Standard";
			groupingSetsToolbarsManager.Toolbars.AddRange(new UltraToolbar[] { groupingSetsToolbar });
			newGroupingSetAppearance.Image = Properties.Resources.Add;
			newGroupingSetTool.SharedPropsInternal.AppearancesSmall.Appearance = newGroupingSetAppearance;
			newGroupingSetTool.SharedPropsInternal.Caption = "NewGroupingSet";
			deleteGroupingSetAppearance.Image = Properties.Resources.Delete;
			deleteGroupingSetTool.SharedPropsInternal.AppearancesSmall.Appearance = deleteGroupingSetAppearance;
			deleteGroupingSetTool.SharedPropsInternal.Caption = "DeleteGroupingSet";
			importGroupingSetAppearance.Image = Properties.Resources.Import2;
			importGroupingSetTool.SharedPropsInternal.AppearancesSmall.Appearance = importGroupingSetAppearance;
			importGroupingSetTool.SharedPropsInternal.Caption = "ImportGroupingSet";
			exportGroupingSetAppearance.Image = Properties.Resources.Export2;
			exportGroupingSetTool.SharedPropsInternal.AppearancesSmall.Appearance = exportGroupingSetAppearance;
			exportGroupingSetTool.SharedPropsInternal.Caption = "ExportGroupingSet";
			renameGroupingSetAppearance.Image = Properties.Resources.Edit;
			renameGroupingSetTool.SharedPropsInternal.AppearancesSmall.Appearance = renameGroupingSetAppearance;
			renameGroupingSetTool.SharedPropsInternal.Caption = "RenameGroupingSet";
			renameGroupingSetTool.SharedPropsInternal.Shortcut = Shortcut.F2;
			fromBackOfficeAppearance.Image = Properties.Resources.CloudDownload_Black;
			fromBackOfficeTool.SharedPropsInternal.AppearancesSmall.Appearance = fromBackOfficeAppearance;
			fromBackOfficeTool.SharedPropsInternal.Caption = "BibliographyGroupingSetFromBackOffice";
			fromBackOfficeTool.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			groupingSetsToolbarsManager.Tools.AddRange(new ToolBase[] {
				newGroupingSetTool,
				deleteGroupingSetTool,
				importGroupingSetTool,
				exportGroupingSetTool,
				renameGroupingSetTool,
				fromBackOfficeTool });

			// _groupingSetsMenuPanel_Toolbars_Dock_Area_Right
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Right.Location = new Point(444, 27);
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Right.Name = "_groupingSetsMenuPanel_Toolbars_Dock_Area_Right";
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Right.Size = new Size(0, 118);
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Right.ToolbarsManager = groupingSetsToolbarsManager;

			// _groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom.Location = new Point(0, 145);
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom.Name = "_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom";
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom.Size = new Size(444, 0);
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = groupingSetsToolbarsManager;

			// _groupingSetsMenuPanel_Toolbars_Dock_Area_Top
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Top.Name = "_groupingSetsMenuPanel_Toolbars_Dock_Area_Top";
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Top.Size = new Size(444, 27);
			_groupingSetsMenuPanel_Toolbars_Dock_Area_Top.ToolbarsManager = groupingSetsToolbarsManager;

			// groupingSetsLabel
			groupingSetsLabel.Location = new Point(0, 0);
			groupingSetsLabel.Name = "groupingSetsLabel";
			groupingSetsLabel.Size = new Size(102, 19);
			groupingSetsLabel.Style = LabelStyle.Heading;
			groupingSetsLabel.TabIndex = 0;
			groupingSetsLabel.Text = "Gruppierungen";

			// groupingsLabel
			groupingsLabel.Location = new Point(0, 0);
			groupingsLabel.Name = "groupingsLabel";
			groupingsLabel.Size = new Size(278, 19);
			groupingsLabel.Style = LabelStyle.Heading;
			groupingsLabel.TabIndex = 0;
			groupingsLabel.Text = "Abschnitte für die Gruppierung \"Aufsatz XY\"";

			// groupingSetMenuPanel
			groupingSetMenuPanel.Controls.Add(groupingSetPanel);
			groupingSetMenuPanel.Controls.Add(_groupingSetMenuPanel_Toolbars_Dock_Area_Left);
			groupingSetMenuPanel.Controls.Add(_groupingSetMenuPanel_Toolbars_Dock_Area_Right);
			groupingSetMenuPanel.Controls.Add(_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom);
			groupingSetMenuPanel.Controls.Add(_groupingSetMenuPanel_Toolbars_Dock_Area_Top);
			groupingSetMenuPanel.Dock = DockStyle.Fill;
			groupingSetMenuPanel.Location = new Point(0, 35);
			groupingSetMenuPanel.Name = "groupingSetMenuPanel";
			groupingSetMenuPanel.Size = new Size(444, 256);
			groupingSetMenuPanel.TabIndex = 1;
			groupingSetMenuPanel.TabStop = true;

			// groupingSetPanel
			groupingSetPanel.AutoScroll = true;
			groupingSetPanel.AutoScrollMargin = new Size(0, 5);
			groupingSetPanel.Dock = DockStyle.Fill;
			groupingSetPanel.Location = new Point(0, 27);
			groupingSetPanel.Margin = new Padding(0);
			groupingSetPanel.Name = "groupingSetPanel";
			groupingSetPanel.Size = new Size(444, 229);
			groupingSetPanel.TabIndex = 0;
			groupingSetPanel.TabStop = true;

			// _groupingSetMenuPanel_Toolbars_Dock_Area_Left
			_groupingSetMenuPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Left.BackColor = SystemColors.Control;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Left.Location = new Point(0, 27);
			_groupingSetMenuPanel_Toolbars_Dock_Area_Left.Name = "_groupingSetMenuPanel_Toolbars_Dock_Area_Left";
			_groupingSetMenuPanel_Toolbars_Dock_Area_Left.Size = new Size(0, 229);
			_groupingSetMenuPanel_Toolbars_Dock_Area_Left.ToolbarsManager = groupingSetToolbarsManager;

			// groupingSetToolbarsManager
			groupingSetToolbarsManager.DesignerFlags = 1;
			groupingSetToolbarsManager.DockWithinContainer = groupingSetMenuPanel;
			groupingSetOptionSet.AllowAllUp = false;
			groupingSetToolbarsManager.OptionSets.Add(groupingSetOptionSet);
			groupingSetToolbarsManager.ShowFullMenusDelay = 500;
			groupingSetToolbarsManager.Style = ToolbarStyle.VisualStudio2005;
			groupingSetToolbar.DockedColumn = 0;
			groupingSetToolbar.DockedRow = 0;
			moveGroupingUpToolbarTool.InstanceProps.IsFirstInGroup = true;
			groupingSetToolbar.NonInheritedTools.AddRange(new ToolBase[] {
				addGroupingToolbarTool,
				editGroupingToolbarTool,
				deleteGroupingToolbarTool,
				moveGroupingUpToolbarTool,
				moveGroupingDownToolbarTool,
				promoteGroupingToolbarTool,
				demoteGroupingToolbarTool });
			groupingSetToolbar.Text = "Standard";
			groupingSetToolbarsManager.Toolbars.AddRange(new UltraToolbar[] { groupingSetToolbar });
			addGroupingAppearance.Image = Properties.Resources.Add;
			addGroupingTool.SharedPropsInternal.AppearancesSmall.Appearance = addGroupingAppearance;
			addGroupingTool.SharedPropsInternal.Caption = "AddGrouping";
			addGroupingTool.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			editGroupingAppearance.Image = Properties.Resources.Edit;
			editGroupingTool.SharedPropsInternal.AppearancesSmall.Appearance = editGroupingAppearance;
			editGroupingTool.SharedPropsInternal.Caption = "EditGrouping";
			deleteGroupingAppearance.Image = Properties.Resources.Delete;
			deleteGroupingTool.SharedPropsInternal.AppearancesSmall.Appearance = deleteGroupingAppearance;
			deleteGroupingTool.SharedPropsInternal.Caption = "DeleteGrouping";
			deleteGroupingTool.SharedPropsInternal.Shortcut = Shortcut.Del;
			moveGroupingUpAppearance.Image = Properties.Resources.ArrowBlueUp;
			moveGroupingUpTool.SharedPropsInternal.AppearancesSmall.Appearance = moveGroupingUpAppearance;
			moveGroupingUpTool.SharedPropsInternal.Caption = "MoveGroupingUp";
			moveGroupingUpTool.SharedPropsInternal.Shortcut = Shortcut.AltUpArrow;
			moveGroupingDownAppearance.Image = Properties.Resources.ArrowBlueDown;
			moveGroupingDownTool.SharedPropsInternal.AppearancesSmall.Appearance = moveGroupingDownAppearance;
			moveGroupingDownTool.SharedPropsInternal.Caption = "MoveGroupingDown";
			moveGroupingDownTool.SharedPropsInternal.Shortcut = Shortcut.AltDownArrow;
			promoteGroupingAppearance.Image = Properties.Resources.ArrowBlueLeft;
			promoteGroupingTool.SharedPropsInternal.AppearancesSmall.Appearance = promoteGroupingAppearance;
			promoteGroupingTool.SharedPropsInternal.Caption = "PromoteGrouping";
			promoteGroupingTool.SharedPropsInternal.Shortcut = Shortcut.AltLeftArrow;
			demoteGroupingAppearance.Image = Properties.Resources.ArrowBlueRight;
			demoteGroupingTool.SharedPropsInternal.AppearancesSmall.Appearance = demoteGroupingAppearance;
			demoteGroupingTool.SharedPropsInternal.Caption = "DemoteGrouping";
			demoteGroupingTool.SharedPropsInternal.Shortcut = Shortcut.AltRightArrow;
			groupingSetToolbarsManager.Tools.AddRange(new ToolBase[] {
				addGroupingTool,
				editGroupingTool,
				deleteGroupingTool,
				moveGroupingUpTool,
				moveGroupingDownTool,
				promoteGroupingTool,
				demoteGroupingTool });

			// _groupingSetMenuPanel_Toolbars_Dock_Area_Right
			_groupingSetMenuPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Right.Location = new Point(444, 27);
			_groupingSetMenuPanel_Toolbars_Dock_Area_Right.Name = "_groupingSetMenuPanel_Toolbars_Dock_Area_Right";
			_groupingSetMenuPanel_Toolbars_Dock_Area_Right.Size = new Size(0, 229);
			_groupingSetMenuPanel_Toolbars_Dock_Area_Right.ToolbarsManager = groupingSetToolbarsManager;

			// _groupingSetMenuPanel_Toolbars_Dock_Area_Bottom
			_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom.Location = new Point(0, 256);
			_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom.Name = "_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom";
			_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom.Size = new Size(444, 0);
			_groupingSetMenuPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = groupingSetToolbarsManager;

			// _groupingSetMenuPanel_Toolbars_Dock_Area_Top
			_groupingSetMenuPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
			_groupingSetMenuPanel_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
			_groupingSetMenuPanel_Toolbars_Dock_Area_Top.Name = "_groupingSetMenuPanel_Toolbars_Dock_Area_Top";
			_groupingSetMenuPanel_Toolbars_Dock_Area_Top.Size = new Size(444, 27);
			_groupingSetMenuPanel_Toolbars_Dock_Area_Top.ToolbarsManager = groupingSetToolbarsManager;

			// cancelledButton
			cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new Point(359, 508);
			cancelledButton.Margin = new Padding(10, 0, 20, 10);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new Size(85, 23);
			cancelledButton.TabIndex = 3;
			cancelledButton.Text = "Cancel";

			// previewButton
			previewButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			previewButton.Location = new Point(0, 508);
			previewButton.Margin = new Padding(0, 10, 6, 10);
			previewButton.Name = "previewButton";
			previewButton.Size = new Size(85, 23);
			previewButton.TabIndex = 1;
			previewButton.Text = "Vorschau";
			previewButton.Click += previewButton_Click;

			// okButton
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.Location = new Point(258, 508);
			okButton.Margin = new Padding(0, 10, 6, 10);
			okButton.Name = "okButton";
			okButton.Size = new Size(85, 23);
			okButton.TabIndex = 2;
			okButton.Text = "OK";
			okButton.Click += okButton_Click;

			// helpBox
			helpBox.Dock = DockStyle.Right;
			helpBox.Location = new Point(484, 0);
			helpBox.Margin = new Padding(0);
			helpBox.Name = "helpBox";
			helpBox.Size = new Size(200, 561);
			helpBox.TabIndex = 1;
			helpBox.Text = "citaviHelpBox1";

			// redrawPanel
			redrawPanel.Controls.Add(redrawPanel_Fill_Panel);
			redrawPanel.Cursor = Cursors.Default;
			redrawPanel.Dock = DockStyle.Fill;
			redrawPanel.Location = new Point(0, 0);
			redrawPanel.Name = "redrawPanel";
			redrawPanel.Size = new Size(684, 561);
			redrawPanel.TabIndex = 0;

			// redrawPanel_Fill_Panel
			redrawPanel_Fill_Panel.Controls.Add(paddingPanel);
			redrawPanel_Fill_Panel.Controls.Add(helpBox);
			redrawPanel_Fill_Panel.Cursor = Cursors.Default;
			redrawPanel_Fill_Panel.Dock = DockStyle.Fill;
			redrawPanel_Fill_Panel.Location = new Point(0, 0);
			redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
			redrawPanel_Fill_Panel.Size = new Size(684, 561);
			redrawPanel_Fill_Panel.TabIndex = 0;

			// _BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom
			_BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			_BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
			_BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			_BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
			_BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom.Location = new Point(0, 0);
			_BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom.Name = "_BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom";
			_BibliographyGroupingSetForm_Toolbars_Dock_Area_Bottom.Size = new Size(0, 0);

			// BibliographyGroupingSetsForm
			CancelButton = cancelledButton;
			ClientSize = new Size(684, 561);
			Controls.Add(redrawPanel);
			HasDynamicHelpContext = true;
			MaximizeBox = false;
			MaximumSize = new Size(800, 2000);
			MinimizeBox = false;
			MinimumSize = new Size(700, 600);
			Name = "BibliographyGroupingSetsForm";
			StaticHelpContext = HelpContext.BibliographyGroupingSetsForm;
			Text = "Gruppiertes Literaturverzeichnis";
			paddingPanel.ResumeLayout(false);
			contentPanel.ResumeLayout(false);
			mainSplitContainer.Panel1.ResumeLayout(false);
			mainSplitContainer.Panel1.PerformLayout();
			mainSplitContainer.Panel2.ResumeLayout(false);
			mainSplitContainer.Panel2.PerformLayout();
			((ISupportInitialize)mainSplitContainer).EndInit();
			mainSplitContainer.ResumeLayout(false);
			groupingSetsMenuPanel.ResumeLayout(false);
			((ISupportInitialize)groupingSetsToolbarsManager).EndInit();
			groupingSetMenuPanel.ResumeLayout(false);
			((ISupportInitialize)groupingSetToolbarsManager).EndInit();
			redrawPanel.ResumeLayout(false);
			redrawPanel_Fill_Panel.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
