/*
 * Edits one link between two entities in a dialog by working on a clone instead of the passed
 * link. OnLoad clones the link, fills the editors through Reset and subscribes to the clone's
 * property changes and to the project's link and reference collections. Editor Validating and
 * AutoCompleted handlers write into the clone, and workingEntityLink_PropertyChanged marks the
 * form dirty and mirrors the values back into the editors. Save moves the clone's state into the
 * project, and OnClosing offers to save pending edits. Without read-write permission the editors
 * are locked and Save writes nothing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using SelectionMode = ZenlaNia.Controls.SelectionMode;

#endregion

namespace ZenlaNia.Citavi.Shell
{
	public partial class EntityLinkForm : ProjectShellForm, ICitaviEntityDataForm
	{
		#region Private Fields

		/// <summary>
		/// Set by every working-copy property change; cleared by a successful Save, by Cancel and
		/// when the original link is removed from the project, so OnClosing then closes without
		/// asking.
		/// </summary>
		bool _dirty;
		/// <summary>
		/// True when the passed link was not in the project's link collection at load; Save then
		/// adds a new clone instead of updating the original.
		/// </summary>
		bool _isNew;
		/// <summary>
		/// The link passed in; for a new link Save replaces it with the clone it adds to the
		/// project.
		/// </summary>
		EntityLink _originalEntityLink;
		/// <summary>
		/// Every edit goes here; null until OnLoad creates it.
		/// </summary>
		EntityLink _workingEntityLink;

		/// <summary>
		/// Both start true so the first drop-down loads every reference, since Reset puts only the
		/// current entity in each list; reference changes set them again.
		/// </summary>
		bool _sourceEditorNeedsRefresh = true;
		bool _targetEditorNeedsRefresh = true;

		#endregion

		#region Constructors

		/// <summary>
		/// Only stores the link; cloning waits for OnLoad, so WorkingEntityLink is null before the
		/// form loads.
		/// </summary>
		public EntityLinkForm(EntityLink entityLink, ProjectShell projectShell) : base(projectShell)
		{
			InitializeComponent();
			_originalEntityLink = entityLink;
		}

		#endregion

		#region Public Properties

		public EntityLink OriginalEntityLink => _originalEntityLink;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool RequiredFieldsEmpty
		{
			// A read-only project reports false, so OK stays enabled and closing never waits on
			// missing fields.
			get
			{
				if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return false;
				return sourceEditor.SelectedItem == null || targetEditor.SelectedItem == null;
			}
		}

		public EntityLink WorkingEntityLink => _workingEntityLink;

		#endregion

		#region Protected Methods

		/// <summary>
		/// Removes the three handlers OnLoad attached; each Observe method returns early when its
		/// object is null.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ObserveWorkingEntityLink(false);
				ObserveProjectEntityLinks(false);
				ObserveProjectReferences(false);
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The save prompt appears only when the project is writable, something changed and both
		/// ends are chosen, so a dirty link with a missing end closes unsaved.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			var canWriteProject = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (canWriteProject && _dirty && !RequiredFieldsEmpty)
			{
				DialogResult dialogResult;
				// On system shutdown the save happens without a prompt. On Yes with a failed save,
				// or on Cancel, the form stays open and a shell-wide close is flagged as cancelled
				// too.
				if (FormBase.SystemShutdown) Save();
				else switch (dialogResult = MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
					{
						case DialogResult.Yes:
							if (!Save())
							{
								e.Cancel = true;
								if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
							}
							break;
						case DialogResult.No:
							break;
						case DialogResult.Cancel:
							e.Cancel = true;
							if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
							break;
					}
			}
			base.OnClosing(e);
		}

		protected override void OnLoad(EventArgs e)
		{

			// ClonePool.Reset is called before each Clone here and in Save.
			ClonePool.Reset();
			_workingEntityLink = _originalEntityLink.Clone(Project, CitaviEntityCloneOptions.CreateWorkingCopy);
			// Checked against the original, not the clone, which is never part of the collection.
			_isNew = !Project.EntityLinks.Contains(_originalEntityLink);

			Reset();

			ObserveWorkingEntityLink(true);
			ObserveProjectEntityLinks(true);
			ObserveProjectReferences(true);
			// With a source already set but no target, focus goes to the target editor; in every
			// other case it goes to the source editor.
			if (_workingEntityLink.Source != null && _workingEntityLink.Target == null)
			{
				targetEditor.Select();
			}
			else
			{
				sourceEditor.Select();
			}

			// Show help
			helpBox.ShowHelp(HelpContext.EntityLinkForm);
			base.OnLoad(e);

			// Add-ons are told after base.OnLoad, so they see the filled form.
			foreach (CitaviAddOn addOn in AddOns) addOn.OnHostingFormLoaded(this);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns null for a null descriptor or a property id without an editor.
		/// </summary>
		public Control GetControlForProperty(EntityLinkPropertyDescriptor property)
		{
			if (property == null) return null;
			switch (property.PropertyId)
			{
				case EntityLinkPropertyId.Source: return sourceEditor;
				case EntityLinkPropertyId.SourceData: return sourceDataEditor;
				case EntityLinkPropertyId.Notes: return notesEditor;
				case EntityLinkPropertyId.Target: return targetEditor;
				case EntityLinkPropertyId.TargetData: return targetDataEditor;
				case EntityLinkPropertyId.RelationType: return relationTypeEditor;
			}
			return null;
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, titleLabel, sourceLabel, sourceDataLabel, targetLabel, targetDataLabel, relationTypeLabel, notesLabel, positiveLabel, negativeLabel,
				okButton, cancelledButton);


			// Translated label texts change widths, so the editor sits 10 scaled pixels right of
			// the positive label and the negative label 15 right of the editor. If ScaleX leaves
			// its value unchanged: 130 + 42 = 172, editor Left 182, editor Right 269, negative
			// label Left 284.
			relationTypeEditor.Left = positiveLabel.Right + 10.ScaleX();

			negativeLabel.Left = relationTypeEditor.Right +15.ScaleX();

			var canWriteProject = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			// Nothing can be saved, so the cancel button reads as Close.
			if (!canWriteProject) cancelledButton.Text = ControlTexts.CloseButton;

			base.Localize();
		}

		#endregion

		#region Private Methods

		private void ObserveProjectEntityLinks(bool start)
		{
			if (Project == null || Project.EntityLinks == null) return;
			if (start) Project.EntityLinks.CollectionChanged += projectEntityLinks_CollectionChanged;
			else Project.EntityLinks.CollectionChanged -= projectEntityLinks_CollectionChanged;
		}

		void ObserveProjectReferences(bool start)
		{
			if (Project == null || Project.References == null) return;
			if (start)
				Project.References.CollectionChanged += projectReferences_CollectionChanged;
			else
				Project.References.CollectionChanged -= projectReferences_CollectionChanged;
		}

		private void ObserveWorkingEntityLink(bool start)
		{
			if (_workingEntityLink == null) return;
			if (start) _workingEntityLink.PropertyChanged += workingEntityLink_PropertyChanged;
			else _workingEntityLink.PropertyChanged -= workingEntityLink_PropertyChanged;
		}

		/// <summary>
		/// Called from OnLoad and when the working copy reports a reset. With write access each
		/// entity editor lists just the current entity so it can be selected without loading all
		/// references. Read-only shows the entity as plain text with selection turned off.
		/// </summary>
		void Reset()
		{
			var writeAccess = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!writeAccess)
			{
				sourceEditor.DropDownStyle = DropDownStyle.None;
				sourceEditor.ReadOnly = true;
				sourceDataEditor.ReadOnly = true;
				targetEditor.DropDownStyle = DropDownStyle.None;
				targetEditor.ReadOnly = true;
				targetDataEditor.ReadOnly = true;
				relationTypeEditor.Enabled = false;
				notesEditor.ReadOnly = true;
				okButton.Visible = false;
			}

			if (_workingEntityLink.Source != null)
			{
				if (writeAccess)
				{
					sourceEditor.ListItems = new List<ICitaviEntity>() { _workingEntityLink.Source };
					sourceEditor.SelectedItem = _workingEntityLink.Source;
				}
				else
				{
					sourceEditor.Text = _workingEntityLink.Source.ToString();
					sourceEditor.SelectionMode = SelectionMode.None;
				}
			}
			goToSourceButton.Enabled = _workingEntityLink.Source != null;

			sourceDataEditor.Text = _workingEntityLink.SourceData;

			if (_workingEntityLink.Target != null)
			{
				if (writeAccess)
				{
					targetEditor.ListItems = new List<ICitaviEntity>() { _workingEntityLink.Target };
					targetEditor.SelectedItem = _workingEntityLink.Target;
				}
				else
				{
					targetEditor.Text = _workingEntityLink.Target.ToString();
					targetEditor.SelectionMode = SelectionMode.None;
				}
			}
			goToTargetButton.Enabled = _workingEntityLink.Target != null;
			targetDataEditor.Text = _workingEntityLink.TargetData;
			relationTypeEditor.Value = _workingEntityLink.RelationType;
			notesEditor.Text = _workingEntityLink.Notes;
		}

		/// <summary>
		/// Returns true without writing for a read-only project. Ends whose ids are no longer in
		/// the project lose their editor selection, which makes RequiredFieldsEmpty true and the
		/// save fail.
		/// </summary>
		public bool Save()
		{
			// A clean form of an existing link counts as saved, so okButton_Click closes it at once.
			if (!_dirty && !_isNew) return true;
			var writeAccess = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!writeAccess) return true;

			if (Project.FindId(_workingEntityLink.Source.Id) == null) sourceEditor.SelectedItem = null;
			if (Project.FindId(_workingEntityLink.Target.Id) == null) targetEditor.SelectedItem = null;

			if (RequiredFieldsEmpty) return false;

			if (_isNew)
			{
				_isNew = false;
				ClonePool.Reset();
				// The added clone becomes the original, while the working copy stays detached and
				// keeps taking further edits.
				_originalEntityLink = _workingEntityLink.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
				Project.EntityLinks.Add(_originalEntityLink);
			}
			else
			{
				// Existing links take their content from the working copy through
				// ReplaceContentByEditItem.
				_originalEntityLink.ReplaceContentByEditItem(_workingEntityLink, out _);
			}
			_dirty = false;
			return true;
		}
		
		/// <summary>
		/// OK needs both ends chosen. The created/modified button needs a bound original.
		/// AcceptButton is dropped while the multiline notes editor has focus, so Enter there is
		/// not taken as OK.
		/// </summary>
		protected override void UpdateGui()
		{
			okButton.Enabled = !RequiredFieldsEmpty;
			createdModifedInfoMenuButton.Enabled = OriginalEntityLink.IsBound;
			if (ActiveControl == notesEditor) AcceptButton = null;
			else AcceptButton = okButton;
			base.UpdateGui();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Rebuilds the list from all project references, sorted by their default comparison, only
		/// when the refresh flag is set.
		/// </summary>
		private void sourceEditor_BeforeDropDown(object sender, EventArgs e)
		{
			if (_sourceEditorNeedsRefresh)
			{
				_sourceEditorNeedsRefresh = false;
				var list = Project.References.ToList();
				list.Sort();
				sourceEditor.ListItems = list;
			}
		}

		private void cancelledButton_Click(object sender, EventArgs e)
		{
			// Cleared first so OnClosing skips the save prompt and the working copy's edits are
			// dropped.
			_dirty = false;
			Close();
		}

		private void createdModifedInfoMenuButton_Click(object sender, EventArgs e)
		{
			ProjectShell.ShowCreatedByModifedByForm(this, OriginalEntityLink);
		}

		private void goToSourceButton_Click(object sender, EventArgs e)
		{
			// Does nothing when the selection is not an entity.
			if (!(sourceEditor.SelectedItem is ICitaviEntity link)) return;
			ProjectShell.ShowCitaviEntity(link, null);
		}

		private void goToTargetButton_Click(object sender, EventArgs e)
		{
			if(!(targetEditor.SelectedItem is ICitaviEntity link)) return;
			ProjectShell.ShowCitaviEntity(link, null);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (Save()) Close();
		}

		/// <summary>
		/// Closes without a prompt when the original link itself is removed. The match is by
		/// reference, so an unsaved new link, not yet in the collection, never triggers it.
		/// </summary>
		private void projectEntityLinks_CollectionChanged(object sender, CollectionChangedEventArgs<EntityLink> e)
		{
			var @delete = false;
			switch (e.ChangeType)
			{
				case CollectionChangeType.Remove:
					if (e.HasRecords && e.Records.Any(@record => ReferenceEquals(@record.Item, _originalEntityLink)))
					{
						@delete = true;
					}
					break;
			};
			if (@delete)
			{
				_dirty = false;
				Close();
			}
		}

		/// <summary>
		/// Any listed reference change marks both drop-down lists stale.
		/// </summary>
		private void projectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{
			switch (e.ChangeType)
			{
				case CollectionChangeType.Reset:
				case CollectionChangeType.Add:
				case CollectionChangeType.Edit:
				case CollectionChangeType.Remove:
					_sourceEditorNeedsRefresh = true;
					_targetEditorNeedsRefresh = true;
					break;
			}

			// For an unsaved link, removing the entity used as source or target clears that end;
			// the PropertyChanged handler then clears the editor and disables its go-to button.
			if (_isNew)
			{
				if (e.ChangeType == CollectionChangeType.Remove && e.HasRecords && e.Records.Any(@record => ReferenceEquals(@record.Item, _workingEntityLink.Source))) _workingEntityLink.Source = null;
				if (e.ChangeType == CollectionChangeType.Remove && e.HasRecords && e.Records.Any(@record => ReferenceEquals(@record.Item, _workingEntityLink.Target))) _workingEntityLink.Target = null;
			}
		}

		private void targetEditor_BeforeDropDown(object sender, EventArgs e)
		{
			if (_targetEditorNeedsRefresh)
			{
				_targetEditorNeedsRefresh = false;
				var list = Project.References.ToList();
				list.Sort();
				targetEditor.ListItems = list;
			}
		}

		/// <summary>
		/// Copied when focus leaves the editor.
		/// </summary>
		private void relationTypeEditor_Validating(object sender, CancelEventArgs e)
		{
			_workingEntityLink.RelationType = relationTypeEditor.Value;
		}

		private void sourceEditor_AutoCompleted(object sender, EventArgs e)
		{
			// The reference check keeps reselecting the same entity from raising a change and
			// marking the form dirty; a selection that is not an entity becomes null.
			if (!ReferenceEquals(_workingEntityLink.Source, sourceEditor.SelectedItem))
			{
				_workingEntityLink.Source = sourceEditor.SelectedItem as ICitaviEntity;
			}
		}

		private void sourceDataEditor_Validating(object sender, CancelEventArgs e)
		{
			// Ordinal comparison means tabbing through an untouched field leaves the form clean;
			// only a real text change is written.
			if (!sourceDataEditor.Text.Equals(_workingEntityLink.SourceData, StringComparison.Ordinal))
			{
				_workingEntityLink.SourceData = sourceDataEditor.Text;
			}
		}

		private void notesEditor_Validating(object sender, CancelEventArgs e)
		{
			if (!notesEditor.Text.Equals(_workingEntityLink.Notes, StringComparison.Ordinal))
			{
				_workingEntityLink.Notes = notesEditor.Text;
			}
		}

		private void targetEditor_AutoCompleted(object sender, EventArgs e)
		{
			if (!ReferenceEquals(_workingEntityLink.Target, targetEditor.SelectedItem))
			{
				_workingEntityLink.Target = targetEditor.SelectedItem as ICitaviEntity;
			}
		}

		private void targetDataEditor_Validating(object sender, CancelEventArgs e)
		{
			if (!targetDataEditor.Text.Equals(_workingEntityLink.TargetData, StringComparison.Ordinal))
			{
				_workingEntityLink.TargetData = targetDataEditor.Text;
			}
		}
		
		/// <summary>
		/// Marks the form dirty for any change, including ones that came from the editors. Each
		/// editor is written only when it differs, so a value that came from an editor is not
		/// written back onto it; a reset refills every editor.
		/// </summary>
		private void workingEntityLink_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var link = sender as EntityLink;
			if (link == null) return;

			var args = e as CitaviPropertyChangedEventArgs;
			var property = args?.PropertyDescriptor as EntityLinkPropertyDescriptor;
			_dirty = true;
			if (args?.IsReset == true)
			{
				Reset();
			}
			else if (property == EntityLinkPropertyDescriptor.Source)
			{
				if (!ReferenceEquals(sourceEditor.SelectedItem, _workingEntityLink.Source))
				{
					sourceEditor.SelectedItem = _workingEntityLink.Source;
				}
				goToSourceButton.Enabled = _workingEntityLink.Source != null;
			}
			else if (property == EntityLinkPropertyDescriptor.SourceData)
			{
				if (!_workingEntityLink.SourceData.Equals(sourceDataEditor.Text, StringComparison.Ordinal))
				{
					sourceDataEditor.Text = _workingEntityLink.SourceData;
				}
			}
			else if (property == EntityLinkPropertyDescriptor.Target)
			{
				if (!ReferenceEquals(targetEditor.SelectedItem, _workingEntityLink.Target))
				{
					targetEditor.SelectedItem = _workingEntityLink.Target;
				}
				goToTargetButton.Enabled = _workingEntityLink.Target != null;
			}
			else if (property == EntityLinkPropertyDescriptor.TargetData)
			{
				if (!_workingEntityLink.TargetData.Equals(targetDataEditor.Text, StringComparison.Ordinal))
				{
					targetDataEditor.Text = _workingEntityLink.TargetData;
				}
			}
			else if (property == EntityLinkPropertyDescriptor.Notes)
			{
				if (!_workingEntityLink.Notes.Equals(notesEditor.Text, StringComparison.Ordinal))
				{
					notesEditor.Text = _workingEntityLink.Notes;
				}
			}
			else if (property == EntityLinkPropertyDescriptor.RelationType)
			{
				relationTypeEditor.Value = _workingEntityLink.RelationType;
			}
		}
		protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.EntityLinkForm;
		#endregion

		/// <summary>
		/// The interface exposes the original and working links; Property returns null.
		/// </summary>
		ICitaviEntity ICitaviEntityDataForm.OriginalEntity => _originalEntityLink;
		ICitaviEntity ICitaviEntityDataForm.WorkingEntity => _workingEntityLink;
		ICitaviPropertyDescriptor ICitaviEntityDataForm.Property => null;
	}
}
