using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Pdf;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Shell.Dialogs;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Represents a citavi project with its master data and the open user interface forms.
	/// </summary>
	public sealed partial class ProjectShell : IDisposable
	{
		/// <summary>
		/// Runs an automatic save while the project closes and sets e.Cancel when closing should
		/// stop. If the save fails and the user keeps the default first radio button, the close is
		/// cancelled.
		/// </summary>
		private async Task SaveOnClosingAsync(CancelEventArgs e)
		{
			#region Save
			// No save UI and no error messages from the save itself, because every failure is
			// reported below in one dialog. AwaitSaving makes the save finish before the close
			// goes ahead.
			var saveOptions = new ProjectShellSaveOptions
			{
				AllowUserInterface = false,
				ShowErrorMessages = false,
				AwaitSaving = true,
				GenerateMissingBibTeXCitationKeys = true
			};

			// Runs under a progress dialog owned by the primary main form. The save is awaited, so
			// result holds the final outcome.
			var result = await GenericProgressDialog.RunTask(_primaryMainForm, async () => await SaveAsync(_primaryMainForm, SaveType.AutoImmediate, saveOptions));

			if (!result.Success)
			{
				var showMessageBox = false;
				var description = string.Empty;

				// Feedback values not listed here change nothing and let the close go ahead.
				switch (result.Feedback)
				{
					// This case only shows a message and leaves e.Cancel alone, so the project
					// still closes.
					case ProjectSaveFeedback.ChangesetMismatch:
						MessageBox.Show(_primaryMainForm, Strings.ChangesetMismatchException_OnClosing, _primaryMainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					case ProjectSaveFeedback.FormValidationFailed:
						// A form that fails validation always stops the close, without a dialog,
						// so the user can correct the input.
						e.Cancel = true;
						break;
					// Both licence cases only record the text here. The shared warning dialog
					// below shows it, after the switch.
					case ProjectSaveFeedback.LicenseLimitationExceededFreeLocalProject:
						showMessageBox = true;
						description = Strings.LicenseLimitationExceededFreeLocalProject;
						break;
					case ProjectSaveFeedback.LicenseLimitationExceededFreeDBServerProject:
						showMessageBox = true;
						description = Strings.LicenseLimitationExceededFreeDBServerProject;
						break;
					case ProjectSaveFeedback.Error:
						// The message depends on the storage type. A SqlException or
						// SQLiteException gets its own message, other errors get the generic text
						// with details, and a null error gets the plain generic text.
						var message = Project.ProjectType switch
						{
							ProjectType.DesktopSqlServer => result.Error is not SqlException ? result.Error == null ? Strings.SaveFileUnknownError : Strings.SaveFileUnknownError_WithDetails.FormatString(result.Message) : result.Message,
							ProjectType.DesktopSQLite => !File.Exists(Project.DesktopProjectConfiguration.ConnectionIdentifier)
								? Strings.ProjectFileNotExist.FormatString(Project.DesktopProjectConfiguration.ConnectionIdentifier)
								: result.Error is not SQLiteException sqliteException ? result.Error == null ? Strings.SaveFileUnknownError : Strings.SaveFileUnknownError_WithDetails.FormatString(result.Message) : SQLiteExceptionUtility.GetExtendedMessage((SQLiteErrorCode)sqliteException.ErrorCode),

							// In CitaviCloud-Projekten existiert kein lokales Zielverzeichnis im DesktopProject.
							ProjectType.DesktopCloud => result.Error == null ? Strings.SaveFileUnknownError : result.Error.Message,
							_ => throw new ProjectTypeNotImplementedException(),
						};

						using (var messageBox = new CitaviMessageBox(_primaryMainForm))
						{
							messageBox.Icon = MessageBoxIcon.Error;
							messageBox.Description = string.Format(Strings.ProjectSaveErrorWhileClosing, message);
							// The first radio button, "don't close", is preselected. Result 0
							// therefore means the close is cancelled.
							messageBox.AddRadioButton(Strings.ProjectSaveError_DontClose, true);
							messageBox.AddRadioButton(Strings.ProjectSaveError_SaveAnyway);
							messageBox.HideCancelButton();
							messageBox.ShowDialog(_primaryMainForm);

							// Result is the index of the chosen radio button. 0 means "don't
							// close" and sets Cancel. Any other index lets the close proceed
							// without saving.
							e.Cancel = messageBox.Result == 0;
						}
						break;
				}

				// Only the two licence cases set this flag, so this second dialog never appears
				// after the error dialog above.
				if (showMessageBox)
				{
					using (var messageBox = new CitaviMessageBox(_primaryMainForm))
					{
						messageBox.DescriptionTagged = description;
						messageBox.Icon = MessageBoxIcon.Warning;
						messageBox.AddRadioButton(Strings.LicenseLimitationExceeded_DontClose, true);
						messageBox.AddRadioButton(Strings.LicenseLimitationExceeded_CloseAnyway);
						messageBox.HideCancelButton();
						messageBox.ShowDialog(_primaryMainForm);

						// Same rule as above: index 0, "don't close", cancels the close.
						e.Cancel = messageBox.Result == 0;
					}
				}
			}
			#endregion
		}

		#region Methods

		/// <summary>
		/// Marks the recycle bin dialog as needing a refresh, if it is open.
		/// </summary>
		public void SetRecycleBinNeedsRefresh()
		{
			// The recycle bin dialog may not be open. In that case there is nothing to flag.
			if (_recycleBinDialog == null)
				return;

			_recycleBinDialog.NeedsRefresh = true;
		}

		/// <summary>
		/// Shows all main forms and all other open forms.
		/// </summary>
		public void Show()
		{
			foreach (var form in MainForms)
			{
				form.Visible = true;
			}

			foreach (var form in OpenForms)
			{
				form.Visible = true;
			}
		}

		/// <summary>
		/// Shows a <see cref="Dialogs.CitaviEntityForm"/> for the specified <see cref="ICitaviEntity"/> and focuses the specified <see cref="ICitaviProperty"/>.
		/// </summary>
		/// <param name="citaviEntity"></param>
		/// <param name="property"></param>
		public void ShowCitaviEntity(ICitaviEntity citaviEntity, ICitaviPropertyDescriptor property = null, ProjectShellForm parent = null)
		{
			// Passes 0 and 0 so the editor gets an empty selection at the start.
			ShowCitaviEntity(citaviEntity, property, 0, 0, parent);
		}

		/// <summary>
		/// Shows a <see cref="Dialogs.CitaviEntityForm"/> for the specified <see cref="ICitaviEntity"/> and focuses the specified <see cref="ICitaviProperty"/>.
		/// </summary>
		/// <param name="citaviEntity"></param>
		/// <param name="property"></param>
		/// <param name="selectionStart"></param>
		/// <param name="selectionLength"></param>
		public void ShowCitaviEntity(ICitaviEntity citaviEntity, ICitaviPropertyDescriptor property, int selectionStart, int selectionLength)
		{
			ShowCitaviEntity(citaviEntity, property, selectionStart, selectionLength, null);
		}

		/// <summary>
		/// Shows a <see cref="Dialogs.CitaviEntityForm"/> for the specified <see cref="ICitaviEntity"/> and focuses the specified <see cref="ICitaviProperty"/>.
		/// </summary>
		/// <param name="citaviEntity"></param>
		/// <param name="property"></param>
		/// <param name="selectionStart"></param>
		/// <param name="selectionLength"></param>
		/// <param name="dialogOwner"></param>
		/// <param name="highlight"></param>
		public void ShowCitaviEntity(ICitaviEntity citaviEntity, ICitaviPropertyDescriptor property, int selectionStart, int selectionLength, ProjectShellForm dialogOwner, bool highlight = false)
		{
			// Stays null when the entity type has no form control to focus. The finally block then
			// does nothing.
			Control targetControl = null;
			try
			{
				switch (citaviEntity)
				{
					case Category category:
						// BeginUpdate and EndUpdate wrap the activation to suppress redrawing
						// while the primary main form is brought forward. Categories are shown
						// there, not in a form of their own.
						ControlUtility.BeginUpdate(PrimaryMainForm);
						Program.ActivateForm(PrimaryMainForm);
						ControlUtility.EndUpdate(PrimaryMainForm);
						break;
					case EntityLink entityLink:
						{
							var form = ShowEntityLinkForm(entityLink);
							targetControl = form.GetControlForProperty(property as EntityLinkPropertyDescriptor);
						}
						break;
					case Periodical periodical:
						{
							var form = ShowPeriodicalForm(periodical);
							targetControl = form.GetControlForProperty(property as PeriodicalPropertyDescriptor);
						}
						break;
					case Group group:
						{
							var form = ShowGroupForm(group);
							targetControl = form.GetControlForProperty(property as GroupPropertyDescriptor);
						}
						break;
					case Keyword keyword:
						{
							var form = ShowKeywordForm(keyword);
							targetControl = form.GetControlForProperty(property as KeywordPropertyDescriptor);
						}
						break;
					case KnowledgeItem knowledgeItem:
						{
							switch (knowledgeItem.KnowledgeItemType)
							{
								case KnowledgeItemType.File:
									{
										// The cast assumes that File items always get a
										// KnowledgeItemFileForm. If another form type comes back,
										// an InvalidCastException is thrown.
										var form = (KnowledgeItemFileForm)ShowKnowledgeItemFormForExistingItem(null, knowledgeItem);
										targetControl = form.GetControlForProperty(property as KnowledgeItemPropertyDescriptor);
									}
									break;
								case KnowledgeItemType.Text:
									{
										var form = (KnowledgeItemTextForm)ShowKnowledgeItemFormForExistingItem(null, knowledgeItem);
										targetControl = form.GetControlForProperty(property as KnowledgeItemPropertyDescriptor);
									}
									break;
								case KnowledgeItemType.Subheading:
									// Headlines get no control focus, and only this branch passes
									// dialogOwner through.
									ShowKnowledgeItemFormForExistingItem(dialogOwner, knowledgeItem);
									break;
							}
						}
						break;
					case Library library:
						{
							var form = ShowLibraryForm(library);
							targetControl = form.GetControlForProperty(property as LibraryPropertyDescriptor);
						}
						break;
					case Location location:
						{
							// Full text is shown in the preview, not in the location form, so no
							// control is focused for it.
							if (property == LocationPropertyDescriptor.FullText)
							{
								PrimaryMainForm.ShowLocationPreview(location, PreviewBehaviour.KeepTabs);
							}
							else
							{
								var form = ShowLocationForm(dialogOwner, location, true);
								targetControl = form.GetControlForProperty(property as LocationPropertyDescriptor);
							}
						}
						break;
					case Person person:
						{
							var form = ShowPersonForm(person);
							targetControl = form.GetControlForProperty(property as PersonPropertyDescriptor);
						}
						break;
					case Publisher publisher:
						{
							var form = ShowPublisherForm(publisher);
							targetControl = form.GetControlForProperty(property as PublisherPropertyDescriptor);
						}
						break;
					case Reference reference:
						// References are edited inside the primary main form. The workspace is
						// switched before the reference is assigned.
						PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
						PrimaryMainForm.ActiveReference = reference;
						Program.ActivateForm(PrimaryMainForm);

						// With no property, the reference is only shown and nothing is focused.
						if (property == null)
							break;

						targetControl = PrimaryMainForm.GetControlForProperty(property as ReferencePropertyDescriptor);
						// The property may not exist for this reference type. The user is told,
						// and focus stays unchanged.
						if (targetControl == null)
							MessageBox.Show(PrimaryMainForm, string.Format(Strings.ReferencePropertyNotAvailable, property.GetNameLocalized(reference, false), reference.ReferenceType.NameLocalizedAsChild), PrimaryMainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					case TaskItem taskItem:
						{
							var form = ShowTaskItemForm(null, taskItem);
							targetControl = form.GetControlForProperty(property as TaskItemPropertyDescriptor);
						}
						break;
					case SeriesTitle seriesTitle:
						{
							var form = ShowSeriesTitleForm(seriesTitle);
							targetControl = form.GetControlForProperty(property as SeriesTitlePropertyDescriptor);
						}
						break;
					default:
						// Nothing to do here
						break;
				}

			}
			finally
			{
				// This runs in finally, so focus and selection are still applied to any control
				// found before an exception was thrown.
				if (targetControl != null)
				{
					targetControl.Focus();

					if (targetControl is ITextEditor editor)
					{
						// selectionStart and selectionLength are passed to the editor unchecked.
						editor.Select(selectionStart, selectionLength);

						// The yellow background is only applied for TextEditor, not for other
						// ITextEditor types.
						if (highlight)
							if (editor is TextEditor richTextBox)
								richTextBox.SelectionBackColor = KnownColors.HighlightYellow;
					}
				}
			}
		}


		/// <summary>
		/// Opens the location in a preview, either full screen or as a tab, waits until it is
		/// active, then runs the PDF search.
		/// </summary>
		public async Task ShowPreviewSearch(Location location, ZenlaNia.Citavi.Search.Query query, bool fullScreen)
		{
			if (Project.ProjectType == ProjectType.DesktopCloud)
			{
				//If we open a cloud project via ProjectFilebased without local mode, we cannot be sure that the pdf is cached yet.
				#region locationAwaitCaching
				location.Address.RefreshCachingStatus();
				if (location.Address.CachingStatus != CachingStatus.Available)
				{
					//this starts already the caching, we don't need to await in this step
					location.Address.CacheAsync(null);
					//but we will await that process here with monitoring progress
					var task = location.Address.GetCachingTask(true);
					// GetCachingTask can return null. In that case the code does not wait and goes
					// on.
					if (task != null)
						await GenericProgressDialog.RunTask(ActiveForm, task);
				}
				#endregion locationAwaitCaching
			}

			//Search for the corresponding tab
			//Open a new PreviewFullScreenForm, if necessary

			MainForm targetForm;
			// Full screen always opens through ShowPreviewFullScreenForm, even if the location is
			// already open elsewhere.
			if (fullScreen)
			{
				targetForm = ShowPreviewFullScreenForm(location, null);
			}
			else
			{
				//find the MainForm which has already the location opened
				targetForm = _previewFullScreenForms.Where(item => item.Visible && item.PreviewControl.ActiveLocation == location).FirstOrDefault();

				//...else use the primary mainform and open a new tab
				if (targetForm == null)
				{
					targetForm = PrimaryMainForm;
					targetForm.ShowLocationPreview(location, PreviewBehaviour.KeepTabs);
				}
			}

			//It is possible that we need to wait to load the new target form location...
			while (targetForm.PreviewControl.ActiveLocation != location)
			{
				await Task.Delay(100);
			}

			// Processes pending messages so the newly loaded preview is painted before it is
			// activated and searched.
			Application.DoEvents();
			Program.ActivateForm(targetForm);

			await targetForm.PreviewControl.ExecutePdfSearch(query);
		}

		/// <summary>
		/// Shows the main window of the <see cref="PublicationAssistant"/> and hides all other open forms.
		/// </summary>
		public void ShowPublicationAssistantOnly()
		{
			// Hides every main form and every open form except the publication assistant. Nothing
			// is closed.
			foreach (var form in MainForms)
				form.Visible = false;

			foreach (var form in OpenForms)
			{
				if (form == _publicationAssistant)
					continue;

				form.Visible = false;
			}
		}

		/// <summary>
		/// Shows a <see cref="RtfForm"/> for the <see cref="Abstract"/> property of the specified <see cref="Reference"/>.
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		public RtfForm ShowAbstractForm(Reference reference)
		{
			return ShowAbstractForm(reference, null);
		}

		/// <summary>
		/// Shows a <see cref="RtfForm"/> for the <see cref="Abstract"/> property of the specified <see cref="Reference"/>.
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="draft"></param>
		/// <returns></returns>
		public RtfForm ShowAbstractForm(Reference reference, string draft)
		{
			return ShowAbstractForm(reference, draft, null, null);
		}
		internal RtfForm ShowAbstractForm(Reference reference, string draft, Annotation annotation, IEnumerable<Annotation> sources)
		{
			// Reuses an abstract form already open for this reference, so each reference has at
			// most one. A new form is registered through ObserveForm before it is shown.
			var form = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == reference && form.Property == ReferencePropertyDescriptor.Abstract) as RtfForm;
			if (form == null)
			{
				form = new RtfForm(reference, ReferencePropertyDescriptor.Abstract, this, draft, annotation, sources);
				ObserveForm(form);
				form.Show();
			}
			else
			{
				Program.ActivateForm(form);
			}
			return form;
		}

		/// <summary>
		/// Shows an <see cref="AboutDialog"/>.
		/// </summary>
		/// <param name="dialogOwner"></param>
		public static void ShowAboutDialog(Form dialogOwner)
		{
			using (var dialog = new AboutDialog())
				dialog.ShowDialog(dialogOwner);
		}

		/// <summary>
		/// Shows a <see cref="AdditionalFieldsForm"/> for the specified <see cref="Reference"/>.
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		public AdditionalFieldsForm ShowAdditionalFieldsForm(Reference reference)
		{
			// Filters by type first, because this form is matched by entity only, with no
			// property.
			var form = _openForms.FindAll(form => form is AdditionalFieldsForm).ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == reference) as AdditionalFieldsForm;
			if (form == null)
			{
				form = new AdditionalFieldsForm(this, reference);
				ObserveForm(form);
				form.Show();
			}
			else
			{
				Program.ActivateForm(form);
			}
			return form;
		}

		/// <summary>
		/// Shows an <see cref="AssignCategoriesForm"/> for the specified <see cref="Reference"/>.
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="initiallyActiveCategory"></param>
		/// <returns></returns>
		public AssignCategoriesForm ShowAssignCategoriesForm(Reference reference, Category initiallyActiveCategory = null)
		{
			// Matches on the Categories property, so this reference form never mixes with the
			// abstract or keyword forms of the same reference.
			var form = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == reference && form.Property == ReferencePropertyDescriptor.Categories) as AssignCategoriesForm;
			if (form == null)
			{
				form = new AssignCategoriesForm(reference, initiallyActiveCategory, this);
				ObserveForm(form);
				form.Show();
			}
			else
			{
				Program.ActivateForm(form);
			}
			return form;
		}

		/// <summary>
		/// Shows an isolated <see cref="AssignCategoriesForm"/> for the specified <see cref="KnowledgeItem"/>.
		/// </summary>
		/// <param name="knowledgeItem"></param>
		/// <param name="initiallyActiveCategory"></param>
		/// <param name="asDialog"></param>
		/// <param name="dialogOwner"></param>
		/// <returns></returns>
		public AssignCategoriesForm ShowAssignCategoriesForm(KnowledgeItem knowledgeItem, Category initiallyActiveCategory = null, bool asDialog = false, IWin32Window dialogOwner = null)
		{
			if (knowledgeItem == null)
				throw new ArgumentNullException(nameof(knowledgeItem));
			// Headlines cannot take categories. The message calls them "Subheading".
			if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading)
				throw new ArgumentException("Categories cannot be assigned to knowledge items of type Subheading.");

			// An existing form for this knowledge item is only activated, even if asDialog is
			// true. In that case it is not shown modally.
			var form = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == knowledgeItem && form.Property == KnowledgeItemPropertyDescriptor.Categories) as AssignCategoriesForm;

			if (form == null)
			{
				form = new AssignCategoriesForm(knowledgeItem, initiallyActiveCategory, this);
				ObserveForm(form);
				// When asDialog is true, ShowDialog blocks until the dialog closes, so the
				// returned form is already closed.
				if (asDialog)
					form.ShowDialog(dialogOwner);
				else
					form.Show();
			}
			else
			{
				Program.ActivateForm(form);
			}

			return form;
		}

		/// <summary>
		/// Shows a <see cref="ApplyGroupsForm"/> for the specified <see cref="KnowledgeItem"/>.
		/// </summary>
		/// <param name="knowledgeItem"></param>
		/// <returns></returns>
		public ApplyGroupsForm ShowApplyGroupsForm(KnowledgeItem knowledgeItem, bool asDialog = false, IWin32Window dialogOwner = null)
		{
			if (knowledgeItem == null)
				throw new ArgumentNullException(nameof(knowledgeItem));
			if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading)
				throw new ArgumentException("Groups cannot be applied to knowledge items of type Subheading.");

			// Assigning groups needs a writable project. Read-only projects throw
			// ProjectReadOnlyException before any form opens.
			var projectIsWriteable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!projectIsWriteable)
				throw new ProjectReadOnlyException();

			var form = _openForms
				.ConvertAll(form => form as ICitaviEntityDataForm)
				.Find(form => form != null && form.OriginalEntity == knowledgeItem && form.Property == KnowledgeItemPropertyDescriptor.Groups) as ApplyGroupsForm;

			if (form == null)
			{
				form = new ApplyGroupsForm(knowledgeItem, this);
				ObserveForm(form);
				if (asDialog)
					form.ShowDialog(dialogOwner);
				else
					form.Show();
			}
			else
			{
				Program.ActivateForm(form);
			}

			return form;
		}

		/// <summary>
		/// Shows a <see cref="ApplyGroupsForm"/> for the specified <see cref="Reference"/>.
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		public ApplyGroupsForm ShowApplyGroupsForm(Reference reference)
		{
			var projectIsWriteable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!projectIsWriteable)
				throw new ProjectReadOnlyException();

			var form = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == reference && form.Property == ReferencePropertyDescriptor.Groups) as ApplyGroupsForm;
			if (form == null)
			{
				form = new ApplyGroupsForm(reference, this);
				ObserveForm(form);
				form.Show();
			}
			else
			{
				Program.ActivateForm(form);
			}
			return form;
		}

		/// <summary>
		/// Shows a <see cref="ApplyKeywordsForm"/> for the specified <see cref="KnowledgeItem"/>.
		/// </summary>
		/// <param name="knowledgeItem"></param>
		/// <returns></returns>
		public ApplyKeywordsForm ShowApplyKeywordsForm(KnowledgeItem knowledgeItem, bool asDialog = false, IWin32Window dialogOwner = null)
		{
			if (knowledgeItem == null)
				throw new ArgumentNullException(nameof(knowledgeItem));
			if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading)
				throw new ArgumentException("Keywords cannot be applied to knowledge items of type Subheading.");

			// Same check as for groups: keyword changes need a writable project.
			var projectIsWriteable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!projectIsWriteable)
				throw new ProjectReadOnlyException();

			var form = _openForms
				.ConvertAll(form => form as ICitaviEntityDataForm)
				.Find(form => form != null &&
				form.OriginalEntity == knowledgeItem &&
				form.Property == KnowledgeItemPropertyDescriptor.Keywords) as ApplyKeywordsForm;
			if (form == null)
			{
				form = new ApplyKeywordsForm(knowledgeItem, this);
				ObserveForm(form);
				if (asDialog)
					form.ShowDialog(dialogOwner);
				else
					form.Show();
			}
			else
			{
				Program.ActivateForm(form);
			}

			return form;
		}

		/// <summary>
		/// Shows a <see cref="ApplyKeywordsForm"/> for the specified <see cref="Reference"/>.
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		public ApplyKeywordsForm ShowApplyKeywordsForm(Reference reference)
		{
			var projectIsWriteable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!projectIsWriteable)
				throw new ProjectReadOnlyException();

			var form = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == reference && form.Property == ReferencePropertyDescriptor.Keywords) as ApplyKeywordsForm;
			if (form == null)
			{
				form = new ApplyKeywordsForm(reference, this);
				ObserveForm(form);
				form.Show();
			}
			else
			{
				Program.ActivateForm(form);
			}
			return form;
		}

		/// <summary>
		/// Shows a dialog to let the user modify the specified <see cref="Citations.BibliographyGrouping"/>.
		/// </summary>
		/// <param name="dialogOwner"></param>
		/// <param name="bibliographyGrouping"></param>
		/// <returns></returns>
		public Citations.BibliographyGrouping ShowBibliographyGroupingForm(ProjectShellForm dialogOwner, Citations.BibliographyGrouping bibliographyGrouping)
		{
			using (var dialog = new BibliographyGroupingForm(dialogOwner, bibliographyGrouping))
			{
				// Returns null when the user cancels. Otherwise it returns the grouping held by
				// the dialog.
				if (dialog.ShowDialog(dialogOwner) != DialogResult.OK)
					return null;

				return dialog.BibliographyGrouping;
			}
		}

		/// <summary>
		/// Shows a dialog to manage <see cref="Citations.BibliographyGroupingSet"/>s.
		/// </summary>
		/// <param name="dialogOwner"></param>
		public void ShowBibliographyGroupingSetsForm(IWin32Window dialogOwner)
		{
			using (var dialog = new BibliographyGroupingSetsForm(this))
				dialog.ShowDialog(dialogOwner);
		}

		/// <summary>
		/// Shows a <see cref="BibTeXKeyDialog"/> for the specified <see cref="Reference"/>.
		/// </summary>
		/// <param name="dialogOwner"></param>
		/// <param name="reference"></param>
		public void ShowBibTeXKeyDialog(ProjectShellForm dialogOwner, Reference reference)
		{
			var projectIsWriteable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!projectIsWriteable)
				throw new ProjectReadOnlyException();

			var showCustomizeDialog = false;
			using (var dialog = new BibTeXKeyDialog(dialogOwner, reference, dialogOwner.Project))
			{
				dialog.ColorScheme = dialogOwner.ColorScheme;
				dialog.ShowDialog(dialogOwner);
				// The flag is read before the dialog is disposed. The configuration dialog opens
				// only after the first dialog has closed.
				showCustomizeDialog = dialog.ShowCustomizeDialog;
			}

			if (showCustomizeDialog)
			{
				// The BibTeX key dialog goes on to the TeX configuration dialog, not to the
				// citation key configuration dialog.
				ShowTeXConfigurationDialog(dialogOwner);
			}
		}

		/// <summary>
		/// Shows a <see cref="ZenlaNia.Citavi.Shell.CategoryList"/>.
		/// </summary>
		/// <returns></returns>
		public CategoryList ShowCategoryList()
		{
			return ShowCategoryList(null);
		}

		/// <summary>
		/// Shows a <see cref="ZenlaNia.Citavi.Shell.CategoryList"/>.
		/// </summary>
		/// <param name="activeListItem"></param>
		/// <returns></returns>
		public CategoryList ShowCategoryList(Category activeListItem)
		{
			// Only one category list exists at a time. While it is open, a later call only
			// activates it and selects the item.
			if (_categoryList == null)
			{
				_categoryList = new CategoryList(this, activeListItem);
				ObserveForm(_categoryList);
				_categoryList.Show();
			}
			else
			{
				Program.ActivateForm(_categoryList);

				if (activeListItem != null)
				{
					_categoryList.ActivateAndSelect(activeListItem);
				}
			}

			return _categoryList;
		}

		/// <summary>
		/// Shows a <see cref="CitationKeyDialog"/> for the specified <see cref="Reference"/>.
		/// </summary>
		/// <param name="dialogOwner"></param>
		/// <param name="reference"></param>
		public void ShowCitationKeyDialog(ProjectShellForm dialogOwner, Reference reference)
		{
			var projectIsWriteable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!projectIsWriteable)
				throw new ProjectReadOnlyException();

			var showCustomizeDialog = false;
			using (var dialog = new CitationKeyDialog(dialogOwner, reference, dialogOwner.Project))
			{
				dialog.ColorScheme = dialogOwner.ColorScheme;
				dialog.ShowDialog(dialogOwner);
				// Read inside the using block. The follow-up dialog opens after the first dialog
				// is disposed.
				showCustomizeDialog = dialog.ShowCustomizeDialog;
			}
			if (showCustomizeDialog)
			{
				ShowCitationKeyConfigurationDialog(dialogOwner);
			}
		}

		/// <summary>
		/// Shows a dialog to let the user configure the rules for citation keys.
		/// </summary>
		/// <param name="dialogOwner"></param>
		public void ShowCitationKeyConfigurationDialog(ProjectShellForm dialogOwner)
		{
			var projectIsWriteable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!projectIsWriteable)
				throw new ProjectReadOnlyException();

			try
			{
				// The wait cursor covers building the dialog. The finally block always puts the
				// default cursor back.
				dialogOwner.Cursor = Cursors.WaitCursor;
				using (var dialog = new KeyConfigurationDialog(dialogOwner, false))
				{
					dialog.ColorScheme = dialogOwner.ColorScheme;
					dialog.Project = Project;
					dialog.ShowDialog(dialogOwner);
				}
			}
			finally
			{
				dialogOwner.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Shows a dialog to let the user select a different <see cref="Citations.CitationStyle"/>.
		/// </summary>
		/// <param name="dialogOwner"></param>
		/// <param name="canEditCitationStyles"></param>
		/// <returns></returns>
		public Citations.CitationStyle ShowCitationStyleListDialog(Form dialogOwner, bool canEditCitationStyles)
		{
			var result = CitationStyleListDialogResult.None;
			Citations.CitationStyle selectedStyle = null;

			try
			{
				dialogOwner.Cursor = Cursors.WaitCursor;
				using (var dialog = new CitationStyleListDialogEx(this, canEditCitationStyles))
				{
					// The result is only used when the dialog ends with OK and a style is
					// selected. Otherwise selectedStyle stays null.
					if (dialog.ShowDialog(dialogOwner) == DialogResult.OK && dialog.SelectedCitationStyle != null)
					{
						selectedStyle = dialog.SelectedCitationStyle;
						result = dialog.Result;
					}
				}
			}
			finally
			{
				dialogOwner.Cursor = Cursors.Default;
			}
			if (selectedStyle == null)
				return null;

			// Only Change sets the project style. Edit and New both open the editor with the
			// selected style.
			if (result == CitationStyleListDialogResult.Change)
			{
				this.Project.ProjectUserSettings.CitationStyle = selectedStyle;
			}
			else if (result == CitationStyleListDialogResult.Edit)
			{
				Program.ShowCitationStyleEditor(dialogOwner, selectedStyle);
			}
			else if (result == CitationStyleListDialogResult.New)
			{
				Program.ShowCitationStyleEditor(dialogOwner, selectedStyle);
			}
			return selectedStyle;
		}

		/// <summary>
		/// Shows the chat window or activates it if it is already open.
		/// </summary>
		/// <param name="dialogOwner"></param>
		public void ShowChatWindow(IWin32Window dialogOwner)
		{
			// Only one chat window exists at a time. If it is already open, it is activated.
			if (_chatWindow == null)
			{
				// Ein offline geschalteter Client kann sich nicht am Ably-Server anmelden, somit kann man auch kein Chatfenster anzeigen.
				if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Unauthenticated)
				{
					MessageBox.Show(this.PrimaryMainForm, Strings.ChatWindow_NotConnected, this.PrimaryMainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					_chatWindow = new ChatWindow(this);
					ObserveForm(_chatWindow);
					_chatWindow.Show(dialogOwner);
				}
			}
			else
			{
				Program.ActivateForm(_chatWindow);
			}
		}

		/// <summary>
		/// Shows a <see cref="ChooseReferenceDialog"/>.
		/// </summary>
		/// <param name="dialogOwner"></param>
		/// <param name="context"></param>
		/// <param name="knowledgeItemType"></param>
		/// <param name="quotationType"></param>
		/// <returns></returns>
		public List<Reference> ShowChooseReferenceDialog(ProjectShellForm dialogOwner, ChooseReferenceContext context, KnowledgeItemType knowledgeItemType = KnowledgeItemType.Text, QuotationType quotationType = QuotationType.None)
		{
			var projectIsWriteable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!projectIsWriteable)
				throw new ProjectReadOnlyException();

			using (var dialog = new ChooseReferenceDialog(this, context, knowledgeItemType, quotationType))
			{
				dialog.ShowDialog(dialogOwner);
				// The owner is refreshed right after the modal dialog closes, to repaint the area
				// it covered.
				dialogOwner.Refresh();

				// Returns null on cancel. Otherwise it returns the dialog's list of selected
				// references.
				if (dialog.DialogResult == DialogResult.OK)
				{
					return dialog.SelectedReferences;
				}
				return null;
			}
		}
		#endregion
	}
}
