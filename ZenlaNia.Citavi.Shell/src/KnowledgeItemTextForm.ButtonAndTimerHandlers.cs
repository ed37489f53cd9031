/*
 * Event handlers for a form that edits one knowledge item, either as its own window or as an
 * in-place editor hosted inside another control (InplaceEditorParent is non-null in that case).
 * User edits go into _workingKnowledgeItem, while project events concern _originalKnowledgeItem.
 * Closing paths set _inPlaceEditorClosing before Close() and restore it in a finally block, so
 * handlers fired during closing return early and the same close cannot run twice. Removal of the
 * item or its reference closes the form after stopping autosave and clearing _dirty. Validating
 * handlers copy editor text into the working item, so Validate() must run before Save wherever the
 * form closes itself.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Pdf;
using ZenlaNia.WordProcessing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
	{
		#region Methods

		/// <summary>
		/// Autosaves on each tick, but only when the item is dirty or new. The time since the last
		/// autosave and since the last text edit must also be large enough.
		/// </summary>
		private void autoSaveTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				// Skips when focus sits in another field of this form rather than the word
				// processor, so a half-typed field value is not saved.
				if (!(_dirty || _isNew) || base.ContainsFocus && !(wordProcessor.ContainsFocus)
					|| DateTime.Now.Subtract(_lastAutoSave).Minutes < 1
					|| DateTime.Now.Subtract(_lastTextEditorModified).Seconds < 2)
				{
					return;
				}

				Save(true);
				// The timestamp is updated only after Save returns, so an exception from Save
				// leaves it unchanged.
				_lastAutoSave = DateTime.Now;

				Telemetry.TrackTrace("Autosave done", SeverityLevel.Verbose, ("Description", "KnowledgeItemTextForm - Saved item"), ("Id", Id));
			}
			catch (System.Exception exception)
			{
				// Exceptions are only logged, so a failed autosave never breaks the timer loop.
				Telemetry.TrackException(exception);
			}
		}

		private void cancelledButton_Click(object sender, EventArgs e)
		{
			// A close already in progress wins; a second click does nothing.
			if (_inPlaceEditorClosing)
				return;

			var old = _inPlaceEditorClosing;
			try
			{
				_inPlaceEditorClosing = true;
				// Clears the preview selection only when this form had selected something in the
				// main form's preview.
				if (_isAnySelected && ProjectShell.PrimaryMainForm is MainForm mainForm)
					mainForm.PreviewControl.ClearSelection();

				Close();
			}
			finally
			{
				// Restoring the previous value, not false, keeps an outer closing path's flag
				// intact when calls nest.
				_inPlaceEditorClosing = old;
			}	

		}

		private void categoriesButton_Click(object sender, EventArgs e)
		{
			ShowAssignCategoriesForm();
		}

		private void categoriesLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowAssignCategoriesForm();
		}

		private async void chainButton_Click(object sender, EventArgs e)
		{
			// The cursor is saved before the first await and restored in finally, so it is reset
			// even if the link call throws.
			var cursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				var mainForm = ProjectShell.PrimaryMainForm;
				// In window mode the PDF link opens straight away and the form stays open.
				if (InplaceEditorParent == null)
				{
					await mainForm.CreateOrShowPdfLinkAsync(_originalKnowledgeItem, false, MainFormReferencesTabPage.Quotations);
				}
				else
				{
					var inReferenceEditor = false;
					// Walks up the Parent chain from the host control. If any ancestor is the main
					// form's reference editor tab control, the form is not closed before the link
					// opens.
					Control parent = InplaceEditorParent as Control;

					//Getting all parents of InplaceEditorParent as Control to check if one of them is the reference editor tab control
					while (parent != null)
					{
						if (parent == mainForm.referenceEditorTabControl)
						{
							inReferenceEditor = true;
							break;
						}
						//Getting the next parent
						parent = parent.Parent;
					}

					if (inReferenceEditor)
					{
						//InplaceEditorParent as Control is in the Reference Editor
						await mainForm.CreateOrShowPdfLinkAsync(_originalKnowledgeItem, false, MainFormReferencesTabPage.Quotations);
					}
					else
					{
						if (_inPlaceEditorClosing)
							return;

						// Keeps the item in a local, so the link call after Close still uses the
						// item this form was editing.
						var knowledgeItem = _originalKnowledgeItem;
						var old = _inPlaceEditorClosing;
						try
						{
							_inPlaceEditorClosing = true;

							Validate();
							// A failed save aborts, so the form stays open and nothing is
							// navigated to.
							if (!Save(true))
								return;

							Close();
							// The second argument is true only on this path, where the in-place
							// editor has been saved and closed first.
							await mainForm.CreateOrShowPdfLinkAsync(knowledgeItem, true, MainFormReferencesTabPage.Quotations);
						}
						finally
						{
							_inPlaceEditorClosing = old;
						}
						
					}
				}
			}
			finally
			{
				Cursor = cursor;
			}
		}

		private void contentPanel_MouseDown(object sender, MouseEventArgs e)
		{
			// Only a left click on the panel around an in-place editor commits it; window mode and
			// other buttons are ignored.
			if (InplaceEditorParent == null || e.Button != MouseButtons.Left)
				return;

			if (_inPlaceEditorClosing)
				return;

			var old = _inPlaceEditorClosing;
			try
			{
				_inPlaceEditorClosing = true;
				// Validate runs the Validating handlers below, which push editor text into the
				// working item before Save.
				Validate();
				if (!Save(true))
					return;

				Close();
			}
			finally
			{
				_inPlaceEditorClosing = old;
			}	

			
		}
		private void createdModifedInfoMenuButton_Click(object sender, EventArgs e)
		{
			ProjectShell.ShowCreatedByModifedByForm(this, OriginalKnowledgeItem);
		}

		private void focusTimer_Tick(object sender, EventArgs e)
		{
			// Stopped first so the timer acts as a one-shot delay after loading.
			focusTimer.Stop();
			// Nothing happens if the form began closing or lost its item before the delay ran out.
			if (_inPlaceEditorClosing || _originalKnowledgeItem == null)
				return;

			SetInitialFocus();
			// Add-ons are told the form is loaded only after initial focus has been set.
			foreach (var addOn in AddOns)
				addOn.OnHostingFormLoaded(this);

			// Read-only projects keep the default cursor and skip the editor flag.
			if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.Read)
			{
				wordProcessor.Cursor = Cursors.IBeam;
				wordProcessor.Editor.TerSetFlags2(true, 256);
			}
		}

		private void groupsButton_Click(object sender, System.EventArgs e)
		{
			ShowApplyGroupsForm();
		}

		private void groupsEditor_BeforeDropDown(object sender, System.EventArgs e)
		{
			RefreshGroupsEditor();
		}

		private void groupsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowApplyGroupsForm();
		}

		private void keywordsButton_Click(object sender, EventArgs e)
		{
			ShowApplyKeywordsForm();
		}

		private void keywordsEditor_BeforeDropDown(object sender, EventArgs e)
		{
			RefreshKeywordsEditor();
		}

		private void keywordsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowApplyKeywordsForm();
		}

		private void nonWordProcessorTextEditor_Enter(object sender, System.EventArgs e)
		{
			// Fires when focus enters any editor other than the word processor.
			if (_workingKnowledgeItem == null)
				return;
			Telemetry.TrackTrace("KnowledgeItemTextForm > nonWordprocessorTextEditor_Enter", SeverityLevel.Verbose, ("_wordProcessorEntered", _wordProcessorEntered), ("wordProcessor.Dirty", wordProcessor.Editor.Dirty));

			// Copies the RTF only once per visit to the word processor, and only if it changed.
			// The working item then holds the text before other fields are edited.
			if (_wordProcessorEntered && wordProcessor.Editor.Dirty)
			{
				_wordProcessorEntered = false;
				_workingKnowledgeItem.TextRtf = wordProcessor.Editor.Rtf;
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (_inPlaceEditorClosing)
				return;

			var old = _inPlaceEditorClosing;
			try
			{
				// Only the in-place editor sets the closing flag here; window mode closes without
				// it.
				if (InplaceEditorParent != null)
					_inPlaceEditorClosing = true;

				if (!Save(true))
					return;

				Close();
			}
			finally
			{
				_inPlaceEditorClosing = old;
			}
			
		}

		private void openInWindowButton_Click(object sender, EventArgs e)
		{
			// Clearing the parent before rebuilding switches the editor from in-place to window
			// mode.
			InplaceEditorParent = null;
			BuildWindowEditor();
		}

		private void originalKnowledgeItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Events whose sender is not a KnowledgeItem are ignored.
			if (!(sender is KnowledgeItem knowledgeItem))
				return;

			var garvetroPropertyChangeEvent = (e as CitaviPropertyChangedEventArgs);
			var descriptor = garvetroPropertyChangeEvent?.PropertyDescriptor as KnowledgeItemPropertyDescriptor;

			//If _inPlaceEditorClosing and if we are in the Reference Editor trying to Reset this form
			//will lose cursor Table navigation (previous selected cell == reset => Go Back one cell)
			if (_inPlaceEditorClosing)
				return;

			if (_originalKnowledgeItem == null)
				return;

			// Remembers _dirty, because the syncing below must not count as a user edit; it is
			// restored at the end.
			var wasDirty = _dirty;

			if (garvetroPropertyChangeEvent?.IsReset ?? false)
			{

				// A reset event reloads the whole form from the data.
				Reset(ResetType.OnDataChange);

			}
			else if (descriptor == KnowledgeItemPropertyDescriptor.EntityLinks)
			{
				var isReadOnlyProject = (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.Read);
				// This block only runs for an editable project with a saved item that has a
				// reference; in every other case the chain button is hidden.
				if (!isReadOnlyProject && !(_isNew) && _originalKnowledgeItem.Reference != null)
				{
					// The item counts as chained when the project has an entity link with this
					// item as source and the indication "PdfKnowledgeItem".
					var pdfChained = (Project.EntityLinks.Where(item => item.Source == _originalKnowledgeItem && item.Indication.Equals("PdfKnowledgeItem", StringComparison.Ordinal)).Any());
					var showQuickReference = pdfChained || _originalKnowledgeItem.QuotationType == QuotationType.QuickReference;
					// The quotation type list and toolbar are rebuilt only when the
					// quick-reference visibility actually changes.
					if (showQuickReference != _showQuickReference)
					{
						_showQuickReference = showQuickReference;

						if (_showQuickReference)
						{
							// QuickReference is passed with None and Highlight only in the hidden
							// branch. This keeps the list in step with the visibility of the
							// toolbar's QuickReference tool.
							quotationTypeEditor.SetListItemsFromEnum(typeof(QuotationType),
																	 false,
																	 QuotationType.None, QuotationType.Highlight);
							toolbarsManager.Tools["QuotationTypeQuickReference"]
								.SharedProps.Visible = true;
						}
						else
						{
							quotationTypeEditor.SetListItemsFromEnum(typeof(QuotationType),
																	 false,
																	 QuotationType.None,
																	 QuotationType.Highlight,
																	 QuotationType.QuickReference);
							toolbarsManager.Tools["QuotationTypeQuickReference"]
								.SharedProps.Visible = false;
						}
					}

					// In a window the button shows only for a chained item. In-place it is always
					// visible, with a chain or broken-chain icon and a matching tooltip.
					if (InplaceEditorParent == null)
					{
						chainButton.Image = Control2.ScaleBitmap(Properties.Resources.Chain);
						if (pdfChained)
						{
							chainButton.Visible = true;
							toolTip1.SetToolTip(chainButton, ZenlaNia.Resources.ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText);
						}
						else
						{
							chainButton.Visible = false;
						}
					}
					else
					{
						chainButton.Image = (pdfChained ? Control2.ScaleBitmap(Properties.Resources.Chain) : Control2.ScaleBitmap(Properties.Resources.ChainBroken));
						toolTip1.SetToolTip(chainButton, pdfChained ? ZenlaNia.Resources.ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText : ZenlaNia.Resources.ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButtonBroken_ToolTipText);
						chainButton.Visible = true;
					}
				}
				else
				{
					chainButton.Visible = false;
				}
			}
			else if (descriptor != null && descriptor.CanSetValue)
			{
				// Any other settable property is copied from the original into the working copy,
				// keeping the two in step.
				descriptor.SetValue(_workingKnowledgeItem, descriptor.GetValue(_originalKnowledgeItem));
			}

			_dirty = wasDirty;
		}

		private void pageRangeLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowNumberingTypeDialog();
		}

		private void ProjectGroups_CollectionChanged(object sender, CollectionChangedEventArgs<Group> e)
		{
			// The pending flag marks the dropdown for a rebuild. The text is redrawn at once from
			// the working item's groups.
			_refreshGroupsEditorPending = true;
			groupsEditor.Text = _workingKnowledgeItem.Groups.ToString();
		}

		private void ProjectKeywords_CollectionChanged(object sender, CollectionChangedEventArgs<Keyword> e)
		{
			_refreshKeywordsEditorPending = true;
			keywordsEditor.Text = _workingKnowledgeItem.Keywords.ToString();
		}

		private void ProjectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{
			try
			{
				// Events are ignored while suspended or once the form has no item.
				if (_eventsSuspended || _originalKnowledgeItem == null)
					return;

				switch (e.ChangeType)
				{
					case CollectionChangeType.Remove:
						// Closes when the project no longer holds the reference, or the reference
						// no longer lists this item among its quotations.
						if (!Project.References.Contains(_originalKnowledgeItem.Reference) || !_originalKnowledgeItem.Reference.Quotations.Contains(_originalKnowledgeItem))
						{
							//Either reference or quotation is not longer present. Close the inplace editor.
							if (_inPlaceEditorClosing)
								return;
							var old = _inPlaceEditorClosing;
							try
							{
								_inPlaceEditorClosing = true;
								// Autosave is stopped and _dirty cleared before Close, so the form
								// does not save an item that was removed.
								autoSaveTimer.Stop();
								_dirty = false;
								Close();
							}
							finally
							{
								_inPlaceEditorClosing = old;
							}
						}
						else
						{
							//Reference is still present.
							//Update the reference label text since the index of the knowledge item within its reference may have changed.
							referenceLabel.Text = _originalKnowledgeItem.Reference.ToString();
						}
						break;

					case CollectionChangeType.ItemsUpdated:
						if (!e.HasRecords)
							return;

						// Only the update record for this item's own reference matters; updates to
						// other references are ignored.
						var trigger = e.Records.FirstOrDefault(item => item.Item == _originalKnowledgeItem.Reference);
						if (trigger == null || trigger.Trigger == null)
							return;

						if (trigger.Trigger.IsReset)
						{
							Reset(ResetType.OnDataChange);
						}
						else if (trigger.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
						{
							referenceLabel.Text = _originalKnowledgeItem.Reference.ToString();
							// A changed short title renames both the reference label and the form
							// caption.
							LocalizeFormText();
						}
						else if (trigger.Trigger.Property == ReferencePropertyDescriptor.Quotations)
						{
							// A new item is not yet among the reference's quotations, so missing
							// from that list closes the form only for a saved item.
							if (!_isNew && !_originalKnowledgeItem.Reference.Quotations.Contains(_originalKnowledgeItem))
							{
								if (_inPlaceEditorClosing)
									return;

								var old = _inPlaceEditorClosing;
								try
								{
									_inPlaceEditorClosing = true;
									autoSaveTimer.Stop();
									_dirty = false;
									Close();
								}
								finally
								{
									_inPlaceEditorClosing = old;
								}
							}
						}
						break;

					case CollectionChangeType.ItemsRemoved:

						if (!e.HasRecords)
							return;
						// Returns unless the removed records include this item's reference.
						if (!e.Records.Any(record => record.Item == _originalKnowledgeItem.Reference))
							return;

						if (_inPlaceEditorClosing)
							return;

						var old2 = _inPlaceEditorClosing;
						try
						{
							_inPlaceEditorClosing = true;
							autoSaveTimer.Stop();
							_dirty = false;
							Close();
						}
						finally
						{
							_inPlaceEditorClosing = old2;
						}
						break;
				}

			}
			catch (System.Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
			}
		}

		private void ProjectThoughts_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
		{
			try
			{
				if (_eventsSuspended)
					return;
				switch (e.ChangeType)
				{
					case CollectionChangeType.ItemsRemoved:

						if (!e.HasRecords)
							return;
						// Closes only when the removed thoughts include the item being edited.
						if (!e.Records.Any(record => record.Item == _originalKnowledgeItem))
							return;

						if (_inPlaceEditorClosing)
							return;

						var old = _inPlaceEditorClosing;
						try
						{
							_inPlaceEditorClosing = true;
							autoSaveTimer.Stop();
							_dirty = false;
							Close();
						}
						finally
						{
							_inPlaceEditorClosing = old;
						}
						break;
				}

			}
			catch (System.Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
			}
		}

		private void quotationTypeButton_Click(object sender, EventArgs e)
		{
			if (_originalKnowledgeItem == null || _originalKnowledgeItem.Reference == null)
				return;

			// Opens the quotation type menu just below the button's bottom-left corner, converted
			// to screen coordinates.
			var location = quotationTypeButton.Parent.PointToScreen(new(quotationTypeButton.Left, quotationTypeButton.Bottom));
			toolbarsManager.ShowPopup("QuotationTypeMenu", location);
		}

		private void quotationTypeEditor_DrawItem(object sender, TextEditorDrawItemEventArgs e)
		{
			// Index -1 is a draw request with no item, so nothing is drawn.
			if (e.Index == -1)
				return;

			Brush foreColor;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				// The highlight starts 20 scaled pixels from the left, leaving the icon column
				// unhighlighted.
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds.Left + Control2.ScaleX(20), e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
				foreColor = SystemBrushes.HighlightText;
			}
			else
			{
				e.DrawBackground();
				foreColor = SystemBrushes.WindowText;
			}
			var comboBox = (ListBox)sender;

			Bitmap image = null;
			// Types without a case here, such as None, are drawn as text only.
			switch ((QuotationType)((ComboBoxHelper)comboBox.Items[e.Index]).Value)
			{
				case QuotationType.Comment:
					image = Properties.Resources.QuotationComment;
					break;
				case QuotationType.DirectQuotation:
					image = Properties.Resources.QuotationText;
					break;
				case QuotationType.IndirectQuotation:
					image = Properties.Resources.QuotationIndirect;
					break;
				case QuotationType.QuickReference:
					image = Properties.Resources.QuotationQuickReference;
					break;
				case QuotationType.Summary:
					image = Properties.Resources.QuotationSummary;
					break;
			}
			if (image != null)
			{
				// The icon is 16 pixels scaled by the smaller autoscale axis; at scale 1.5 it is
				// drawn 24 by 24.
				var scale = (float)Math.Min(Control2.AutoScaleSize.Width, Control2.AutoScaleSize.Height);
				e.Graphics.DrawImage(image, e.Bounds.Left, e.Bounds.Top, 16 * scale, 16 * scale);
			}
			e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), e.Font, foreColor, e.Bounds.Left + Control2.ScaleX(20), e.Bounds.Top);
			// Marking the event handled stops the default drawing over this custom one.
			e.Handled = true;
		}

		private void quotationTypeEditor_AutoCompleted(object sender, System.EventArgs e)
		{
			if (quotationTypeEditor.SelectedItem == null)
				return;
			_workingKnowledgeItem.QuotationType = (QuotationType)quotationTypeEditor.SelectedItem;
		}

		private void referenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Without a reference there is nothing to navigate to.
			if (_originalKnowledgeItem.Reference == null)
				return;

			try
			{
				Cursor = Cursors.WaitCursor;
				// Shows the item's reference in the main form's reference editor and brings that
				// form to the front.
				ProjectShell.PrimaryMainForm.ActiveReference = _originalKnowledgeItem.Reference;
				ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
				Program.ActivateForm(ProjectShell.PrimaryMainForm);
			}
			catch (System.Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
			}
			finally
			{
				// Resets to the default cursor, not to the one in use before the click.
				Cursor = Cursors.Default;
			}
		}

		private void toolbarsManager_AfterToolEnterEditMode(object sender, AfterToolEnterEditModeEventArgs e)
		{
			if (e.Tool.Key.Equals("FormatFontName", StringComparison.OrdinalIgnoreCase))
			{
				// Selects the whole font name or size on entering edit mode, so typing replaces
				// the value.
				FontNameTool.SelectionStart = 0;
				FontNameTool.SelectionLength = FontNameTool.Text.Length;
			}
			else if (e.Tool.Key.Equals("FormatFontSize", StringComparison.OrdinalIgnoreCase))
			{
				FontSizeTool.SelectionStart = 0;
				FontSizeTool.SelectionLength = FontSizeTool.Text.Length;
			}
		}

		private void toolbarsManager_ToolKeyDown(object sender, ToolKeyEventArgs e)
		{
			if (e.Handled)
				return;
			// make sure the FontSize and FontFamily boxes act like normal when the enter key is pressed.
			if (e.Tool.Key.Equals("FormatFontName", StringComparison.OrdinalIgnoreCase) || e.Tool.Key.Equals("FormatFontSize", StringComparison.OrdinalIgnoreCase))
			{
				switch (e.KeyCode)
				{
					case Keys.Return:
						// Enter is consumed and treated like a click on the font tool, applying
						// the typed name or size.
						e.Handled = true;
						//if the active tool is the FormatFontSize tool or the FormatFontName tool and the enter key was pressed treat it like a click on the site
						PerformCommand(e.Tool.Key, null, null, null);
						break;
				}
			}
		}

		private void coreStatementEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_workingKnowledgeItem == null)
				return;

			// The update type becomes manual only when the text really differs, using an ordinal
			// compare.
			if (!coreStatementEditor.Text.Equals(_workingKnowledgeItem.CoreStatement, StringComparison.Ordinal))
			{
				_workingKnowledgeItem.CoreStatementUpdateType = UpdateType.Manual;
				_workingKnowledgeItem.CoreStatement = coreStatementEditor.Text;
			}
		}

		private void groupsEditor_Validating(object sender, CancelEventArgs e)
		{
			if (_workingKnowledgeItem == null)
				return;

			// Trailing spaces and semicolons are dropped first, so "A; B; " becomes "A; B".
			groupsEditor.Text = groupsEditor.Text.TrimEnd(' ', ';');

			// Text that already matches the current groups leaves them untouched.
			if (groupsEditor.Text.Equals(_workingKnowledgeItem.Groups.ToString(), StringComparison.Ordinal))
				return;

			// An empty box removes all groups from the item.
			if (string.IsNullOrEmpty(groupsEditor.Text))
			{
				_workingKnowledgeItem.Groups.Clear();
			}
			else
			{
				var groups = GroupTextParser.Parse(groupsEditor.Text, _workingKnowledgeItem.Project);

				if (!groups.ToString().Equals(_workingKnowledgeItem.Groups.ToString(), StringComparison.Ordinal))
				{
					// Groups are replaced only if the parsed set prints differently from the
					// current one.
					_workingKnowledgeItem.Groups.ReplaceBy(groups);

					// Unbound groups are given the KnowledgeOrganizer display type. The list is
					// copied with ToList before being enumerated.
					foreach (var group in _workingKnowledgeItem.Groups.ToList().Where(g => !g.IsBound))
					{
						group.DisplayType = GroupDisplayType.KnowledgeOrganizer;
					}
				}

				// The box is refreshed even when nothing changed, so it shows the normalized group
				// text.
				RefreshGroupsEditor();
			}
		}

		private void keywordsEditor_Validating(object sender, CancelEventArgs e)
		{
			if (_workingKnowledgeItem == null)
				return;

			// Follows the same steps as the groups editor, but without setting a display type.
			keywordsEditor.Text = keywordsEditor.Text.TrimEnd(' ', ';');

			if (keywordsEditor.Text.Equals(_workingKnowledgeItem.Keywords.ToString(), StringComparison.Ordinal))
				return;

			if (string.IsNullOrEmpty(keywordsEditor.Text))
			{
				_workingKnowledgeItem.Keywords.Clear();
			}
			else
			{
				var keywords = KeywordTextParser.Parse(keywordsEditor.Text, _workingKnowledgeItem.Project);

				if (!keywords.ToString().Equals(_workingKnowledgeItem.Keywords.ToString(), StringComparison.Ordinal))
				{
					_workingKnowledgeItem.Keywords.ReplaceBy(keywords);
				}
				RefreshKeywordsEditor();
			}
		}

		private void pageRangeEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Without a reference, the page range text is not written to the working item.
			if (_workingKnowledgeItem.Reference == null)
				return;
			// Set through the property descriptor rather than a plain property assignment.
			KnowledgeItemPropertyDescriptor.PageRange.SetValue(_workingKnowledgeItem, pageRangeEditor.Text);
		}
		
		#endregion Methods
	}
}
