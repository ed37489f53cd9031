/*
 * Opens the project's secondary windows and dialogs, and reuses them where it can. Modeless
 * windows follow a single-instance pattern: a field or an _openForms lookup finds an existing
 * window, which is activated, and otherwise a new one is created, registered with ObserveForm and
 * shown. Dialogs that edit a reference's persons or its type first require the project's resolved
 * permission to be ReadWrite. Person edits merge the dialog's results into the project's persons
 * by full name, replace the target collection, and then hand the previous members to Cleanup.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	///<summary>
	///Defines the State of the current Citavi Project.
	///</summary>
	public sealed partial class ProjectShell : IDisposable
	{
		#region Methods

		/// <summary>
		/// Forwards with no initial person; a three-argument call resolves here rather than to the
		/// overload with the optional parameter.
		/// </summary>
		public void ShowPersonsDialog(Form dialogOwner, Reference reference, PersonRole personRole)
		{
			ShowPersonsDialog(dialogOwner, reference, personRole, null);

		}

		public void ShowPersonsDialog(Form dialogOwner, Reference reference, PersonRole personRole, Person initialPerson = null)
		{
			#region Authorisierung

			// The permission check runs outside the try, so ProjectReadOnlyException reaches the
			// caller instead of being shown in the error box below.
			bool toWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			if (!toWrite)
				throw new ProjectReadOnlyException();

			#endregion
			try
			{
				ReferencePersonCollection personCollection;
				// An unsupported role throws ArgumentException inside the try, so the catch shows
				// it as a message box and the finally still resets the owner's cursor.
				switch (personRole)
				{
					case PersonRole.Author:
						personCollection = reference.Authors;
						break;
					case PersonRole.Collaborator:
						personCollection = reference.Collaborators;
						break;
					case PersonRole.Editor:
						personCollection = reference.Editors;
						break;
					case PersonRole.OthersInvolved:
						personCollection = reference.OthersInvolved;
						break;
					case PersonRole.Translator:
						personCollection = reference.Translators;
						break;
					default: throw new ArgumentException(string.Format("\"{0}\" is not a valid role for ShowPersonsDialog().", personRole), "personRole");
				}

				// The wait cursor is set before the dialog is built; the finally restores Default
				// on every exit path, including errors.
				dialogOwner.Cursor = Cursors.WaitCursor;

				using (var personsDialog = new PersonsDialog(this, reference, personRole))
				{
					personsDialog.ShowDialog(dialogOwner);

					// Only OK commits anything; on Cancel the reference's collection is left
					// untouched.
					if (personsDialog.DialogResult == DialogResult.OK)
					{
						var newPersons = personsDialog.Persons;
						var personsProject = new List<Person>();
						// Each returned person is matched by FullName against the project's
						// persons. If "Smith, John" already exists, that project object is updated
						// with ReplaceContentByEditItem and reused. An unknown name keeps the
						// dialog's own object.
						foreach (var newPerson in newPersons)
						{
							Person personProject;
							if (reference.Project.Persons.ContainsKey(newPerson.FullName))
							{
								personProject = reference.Project.Persons[newPerson.FullName];
								personProject.ReplaceContentByEditItem(newPerson, out bool _);
							}
							else
							{
								personProject = newPerson;
							}
							personsProject.Add(personProject);
						}

						// The snapshot must be taken before ReplaceBy, so that Cleanup receives
						// the persons the collection held before the change.
						var oldPersons = personCollection.ToList();
						personCollection.ReplaceBy(personsProject);
						reference.Project.Persons.Cleanup(oldPersons);
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions are tracked and shown to the user, not rethrown, so callers cannot
				// tell a failure from a cancel.
				Telemetry.TrackException(e);
				MessageBox.Show(dialogOwner, e.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				dialogOwner.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Edits the Editors of a series title. Unlike the reference overload, it copies the name
		/// fields one by one instead of calling ReplaceContentByEditItem.
		/// </summary>
		public void ShowPersonsDialog(Form dialogOwner, SeriesTitle seriesTitle)
		{
			try
			{
				dialogOwner.Cursor = Cursors.WaitCursor;

				using (var personsDialog = new PersonsDialog(this, seriesTitle))
				{
					personsDialog.Text = Strings.Editors;
					personsDialog.ShowDialog(dialogOwner);
					// Repaints the owner after the modal dialog closes and before its result is
					// processed.
					dialogOwner.Refresh();

					if (personsDialog.DialogResult == DialogResult.OK)
					{
						// This is the live Editors collection, not a copy; it is snapshotted with
						// ToList before ReplaceBy changes it.
						var oldPersons = seriesTitle.Editors;
						var newPersons = personsDialog.Persons;
						var personsProject = new List<Person>();
						foreach (var newPerson in newPersons)
						{
							Person personProject;
							if (seriesTitle.Project.Persons.ContainsKey(newPerson.FullName))
							{
								personProject = seriesTitle.Project.Persons[newPerson.FullName];
								// Overwrites the existing project person's name parts, so every
								// other place that uses this person sees the edit.
								personProject.LastName = newPerson.LastName;
								personProject.FirstName = newPerson.FirstName;
								personProject.MiddleName = newPerson.MiddleName;
								personProject.Abbreviation = newPerson.Abbreviation;
								personProject.Prefix = newPerson.Prefix;
								personProject.Suffix = newPerson.Suffix;
								personProject.Title = newPerson.Title;
							}
							else
							{
								personProject = newPerson;

							}
							personsProject.Add(personProject);
						}

						var oldPerson = oldPersons.ToList();
						oldPersons.ReplaceBy(personsProject);
						seriesTitle.Project.Persons.Cleanup(oldPerson);
					}
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e);
				MessageBox.Show(dialogOwner, e.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				dialogOwner.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Returns the full-screen preview window for a location. A visible window already showing
		/// that location is only activated; otherwise a hidden or reusable window is refilled, or a
		/// new one is built.
		/// </summary>
		public MainForm ShowPreviewFullScreenForm(Location location, PreviewControl source = null, PreviewFullScreenOptions options = null)
		{
			if (location == null)
				throw new ArgumentNullException(nameof(location));

			var mainForm = _previewFullScreenForms.Where(mf => mf.PreviewControl.ActiveLocation == location && mf.Visible).FirstOrDefault();
			if (mainForm != null)
			{
				Program.ActivateForm(mainForm);
			}
			else
			{
				if (options == null) options = new PreviewFullScreenOptions();
				var primaryForm = PrimaryMainForm;

				// Choosing a window to reuse: when NewWindow is false, the condition matches every
				// form, visible or hidden. When NewWindow is true, a visible form gives true !=
				// true and !true, both false, so only hidden forms can be reused.
				mainForm = _previewFullScreenForms.Where(mf => mf.Visible != options.NewWindow || !mf.Visible).FirstOrDefault();

				try
				{
					primaryForm.Cursor = Cursors.WaitCursor;

					if (source != null && source.ActivePreviewType == PreviewType.Pdf)
					{
						// The PDF entry point of the source preview is saved before that preview
						// is closed on the next line.
						source.PdfViewControl.SaveEntryPoint();
					}

					// The resolved address is passed to Program.ClosePreview before the
					// full-screen window opens the same location with AlwaysNewProcess.
					Program.ClosePreview(location.Address.Resolve());

					// New window: it is added to _previewFullScreenForms and observed before Show,
					// and gets the project shell before a reference is assigned.
					if (mainForm == null)
					{
						mainForm = new MainForm();
						mainForm.IsPreviewFullScreenForm = true;
						mainForm.LastPdfSearch = PrimaryMainForm?.LastPdfSearch?.Clone();

						_previewFullScreenForms.Add(mainForm);
						ObserveForm(mainForm, true);

						mainForm.SetProjectShell(this);
						mainForm.Show();
						mainForm.ActiveReference = location.Reference;
						mainForm.ActiveRightPaneTab = RightPaneTab.Preview;

						mainForm.PreviewControl.ShowLocationPreview(location, PreviewBehaviour.AlwaysNewProcess, true);

						// The main panel, toolbar manager and status bar are hidden, so that only
						// the preview remains once it is moved onto the form.
						mainForm.mainFormPanel.Visible = false;
						mainForm.MainTBM.Visible = false;
						mainForm.statusBar.Visible = false;

						mainForm.WindowState = FormWindowState.Maximized;

						// Move Vorschau from original to new window. 
						mainForm.rightPanelInnerPanel.Controls.Remove(mainForm.PreviewControl);
						// The form's own PreviewControl is re-parented from the right panel to the
						// form itself, and the collapsed center pane keeps the layout consistent.
						mainForm.Controls.Add(mainForm.PreviewControl);
						mainForm.IsCenterPaneCollapsed = true;
						mainForm.ColorScheme = PrimaryMainForm.ColorScheme;
						mainForm.Fade();
						mainForm.LocalizeFormText();
					}
					else
					{
						mainForm.LastPdfSearch = PrimaryMainForm?.LastPdfSearch?.Clone();
						mainForm.Visible = true;
						mainForm.ActiveReference = location.Reference;
						mainForm.ActiveRightPaneTab = RightPaneTab.Preview;

						mainForm.PreviewControl.ShowLocationPreview(location, PreviewBehaviour.AlwaysNewProcess, true);

						// The requested page view mode is applied only on this reuse path; a newly
						// created window ignores options.PageViewMode.
						if (options.PageViewMode.HasValue)

							mainForm.PreviewControl.PdfViewControl.PageViewMode = options.PageViewMode.Value;

						mainForm.LocalizeFormText();
						Program.ActivateForm(mainForm);
					}
				}
				finally
				{
					// primaryForm was captured before the try, so this resets the same form that
					// got the wait cursor.
					primaryForm.Cursor = Cursors.Default;
				}
				// The quotations filter is copied on both the new and the reused paths, but not
				// when an already visible matching window was simply activated.
				mainForm.ReferenceEditorQuotationsFilterSet = PrimaryMainForm.ReferenceEditorQuotationsFilterSet;
			}
			return mainForm;
		}

		public static void ShowPrintForm(Form dialogOwner, string rtf)
		{
			using (var printForm = new PrintForm(dialogOwner, rtf))
			{
				// An owner that is not a FormBase gives the print form the default color scheme.
				printForm.ColorScheme = dialogOwner as FormBase == null ? ColorSchemes.Default : (dialogOwner as FormBase).ColorScheme;
				printForm.Icon = dialogOwner.Icon;
				printForm.ToolbarsManager.ShowFontNamesInFont = Program.Settings.General.ShowFontNamesInFont;

				printForm.ShowDialog(dialogOwner);
			}
		}

		public void ShowProjectProperties(Form dialogOwner, ProjectPropertiesDialogTabPage initialTabPage = ProjectPropertiesDialogTabPage.Project)
		{
			using (var projectProperties = new ProjectPropertiesDialog(this, initialTabPage))
			{
				projectProperties.ShowDialog(dialogOwner);
			}
		}

		/// <summary>
		/// Single instance held in _publicationAssistant. The wait cursor goes on _activeForm only
		/// when that field is not null.
		/// </summary>
		public PublicationAssistant ShowPublicationAssistant()
		{
			if (_publicationAssistant == null)
			{
				Form dialogOwner = _activeForm;

				try
				{

					if (dialogOwner != null)
						dialogOwner.Cursor = Cursors.WaitCursor;

					_publicationAssistant = new PublicationAssistant(this);
					ObserveForm(_publicationAssistant, true);
					_publicationAssistant.Show();
				}
				finally
				{
					if (dialogOwner != null)
						dialogOwner.Cursor = Cursors.Default;
				}
			}
			else
			{
				Program.ActivateForm(_publicationAssistant);
			}
			return _publicationAssistant;
		}

		internal PublisherForm ShowPublisherForm(Publisher publisher)
		{
			// A null publisher is replaced by a new Publisher of the project, so a blank form
			// opens.
			if (publisher == null)
				publisher = new Publisher(Project);

			// ConvertAll turns non-entity forms into null; Find takes the first form whose
			// OriginalEntity equals the publisher. If that form is not a PublisherForm, the final
			// as-cast yields null and a new form is opened.
			var publisherForm = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == publisher) as PublisherForm;

			if (publisherForm == null)
			{
				publisherForm = new PublisherForm(publisher, this);
				ObserveForm(publisherForm, true);
				publisherForm.Show();
			}
			else
			{
				Program.ActivateForm(publisherForm);
			}
			return publisherForm;
		}

		public PublisherList ShowPublisherList()
		{
			return ShowPublisherList(null);
		}

		/// <summary>
		/// activeListItem reaches a new list through its constructor. An existing list is activated
		/// first and then selects the item, but only if one is given.
		/// </summary>
		public PublisherList ShowPublisherList(Publisher activeListItem)
		{
			if (_publisherList == null)
			{
				_publisherList = new PublisherList(this, activeListItem);
				ObserveForm(_publisherList, true);
				_publisherList.Show();
			}
			else
			{
				Program.ActivateForm(_publisherList);

				if (activeListItem != null)
				{
					_publisherList.ActivateAndSelect(activeListItem);
				}
			}
			return _publisherList;
		}

		public RtfForm ShowEvaluationForm(Reference reference)
		{
			return ShowEvaluationForm(reference, null);
		}

		public RtfForm ShowEvaluationForm(Reference reference, string draft)
		{
			// Matches on both the reference and the Evaluation property. The draft is used only
			// when a new form is created; an existing form is just activated.
			var rtfForm = _openForms.ConvertAll(form => form as ICitaviEntityDataForm).Find(form => form != null && form.OriginalEntity == reference && form.Property == ReferencePropertyDescriptor.Evaluation) as RtfForm;
			if (rtfForm == null)
			{
				rtfForm = new RtfForm(reference, ReferencePropertyDescriptor.Evaluation, this, draft, null, null);
				ObserveForm(rtfForm, true);
				rtfForm.Show();
			}
			else
			{
				Program.ActivateForm(rtfForm);
			}
			return rtfForm;
		}

		public void ShowRecycleBinDialog()
		{
			// Single recycle bin dialog kept in _recycleBinDialog; later calls only activate it.
			if (_recycleBinDialog == null)
			{
				_recycleBinDialog = new RecycleBinDialog(this);
				ObserveForm(_recycleBinDialog, true);
				_recycleBinDialog.Show();
			}
			else
			{
				Program.ActivateForm(_recycleBinDialog);
			}
		}

		public ReferenceGridForm ShowReferenceGridForm()
		{
			if (_referenceGridForm == null)
			{
				// The grid form is always built for _primaryMainForm, whichever window triggered
				// the call.
				_referenceGridForm = new ReferenceGridForm(_primaryMainForm);
				ObserveForm(_referenceGridForm, true);
				_referenceGridForm.Show();
			}
			else
			{
				Program.ActivateForm(_referenceGridForm);
			}
			return _referenceGridForm;
		}

		/// <summary>
		/// Returns the chosen type, or null on cancel or on any error. InvalidOperationException is
		/// shown as information and other exceptions as a warning, while the permission check above
		/// the try throws to the caller.
		/// </summary>
		public ReferenceType ShowReferenceTypeSelectionDialog(Form dialogOwner, ReferenceType proposedReferenceType)
		{
			#region Authorisierung

			bool toWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			if (!toWrite)
				throw new ProjectReadOnlyException();

			#endregion

			using (var referenceTypeSelectionDialog = new ReferenceTypeSelectionDialog(this))
			{
				referenceTypeSelectionDialog.ReferenceType = proposedReferenceType;

				try
				{
					if (referenceTypeSelectionDialog.ShowDialog(dialogOwner) != DialogResult.OK)
						return null;

					return referenceTypeSelectionDialog.ReferenceType;
				}
				catch (InvalidOperationException e)
				{
					MessageBox.Show(dialogOwner, e.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return null;
				}
				catch (Exception e)
				{
					MessageBox.Show(dialogOwner, e.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return null;
				}
			}
		}

		public void ShowReferenceTypeSelectionDialog(Form dialogOwner, Reference reference)
		{
			#region Authorisierung

			bool toWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!toWrite) throw new ProjectReadOnlyException();

			#endregion


			IList<Reference> relevantReferences;
			// Without a reference, the owner must implement ISupportReferenceSelection and have a
			// non-empty selection; otherwise the method returns silently. The first selected
			// reference supplies the type preselected in the dialog.
			if (reference == null)
			{
				if (!(dialogOwner is ISupportReferenceSelection sourceProvider))
					return;

				IList<Reference> selectedReferences = sourceProvider.GetSelectedReferences();
				if (!selectedReferences.Any())
					return;

				relevantReferences = selectedReferences;
				reference = relevantReferences[0];
			}
			else
			{
				relevantReferences = new List<Reference> { reference };
			}

			// The notice about changing several references appears only while the setting is on;
			// ticking "don't show again" stores false.
			if (relevantReferences.Count > 1)
			{
				if (Program.Settings.Warnings.ShowReferenceTypeDialogWithMultipleReferences)
				{
					using (var dialog = new CitaviMessageBox(dialogOwner))
					{
						dialog.HideCancelButton();
						dialog.DontShowAgainCheckBox.Visible = true;
						dialog.Description = string.Format(Strings.ReferenceTypeDialogWithMultipleReferences, relevantReferences.Count.ToString());
						dialog.Icon = MessageBoxIcon.Asterisk;
						dialog.ShowDialog(dialogOwner);
						Program.Settings.Warnings.ShowReferenceTypeDialogWithMultipleReferences = !dialog.DontShowAgainCheckBox.Checked;
					}
				}
			}

			ReferenceType referenceType = null;
			try
			{
				using (var referenceTypeSelectionDialog = new ReferenceTypeSelectionDialog(this))
				{
					referenceTypeSelectionDialog.ReferenceType = reference.ReferenceType;
					referenceTypeSelectionDialog.ShowDialog(dialogOwner);

					if (referenceTypeSelectionDialog.DialogResult == DialogResult.OK)
					{
						referenceType = referenceTypeSelectionDialog.ReferenceType;
					}
				}
				// A null type means the dialog was cancelled, so nothing is changed.
				if (referenceType == null)
					return;

				// Collect list of references with incompatible children so we can prompt the user to fix them
				var referencesWithInvalidChildren = new List<Reference>();

				// Each reference whose child references include a type not in the new type's
				// AllowedChildren is collected for the message below and skipped, so it keeps its
				// old type.
				foreach (var currentReference in relevantReferences)
				{
					#region Check for invalid child references (because "Invalid allowed child type"-Exceptions occur if we proceed)

					var allChildrenValid = true;

					foreach (var childReference in currentReference.ChildReferences)
					{
						if (!referenceType.AllowedChildren.Contains(childReference.ReferenceType))
						{
							referencesWithInvalidChildren.Add(currentReference);
							allChildrenValid = false;
							break;
						}
					}
					if (!allChildrenValid)
						continue;

					#endregion

					#region Automatically moves authors to editors if needed
					// Example: the current type has an Authors field but no Editors field, Editors
					// is empty and Authors is not, and the new type has Editors but not Authors.
					// The authors are then moved to editors. The second flag covers the reverse
					// case.
					var referenceHasAuthorsButNotEditors = currentReference.HasCoreField(ReferenceTypeCoreFieldId.Authors) && !currentReference.HasCoreField(ReferenceTypeCoreFieldId.Editors) && !currentReference.Editors.Any() && currentReference.Authors.Any();
					var referenceHasEditorsButNotAuthors = !currentReference.HasCoreField(ReferenceTypeCoreFieldId.Authors) && currentReference.HasCoreField(ReferenceTypeCoreFieldId.Editors) && !currentReference.Authors.Any() && currentReference.Editors.Any();

					bool newReferenceTypeHasAuthorField = referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors);
					bool newReferenceTypeHasEditorField = referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors);

					if (referenceHasAuthorsButNotEditors && !newReferenceTypeHasAuthorField && newReferenceTypeHasEditorField)
					{
						// With several references the move happens without asking; with a single
						// reference the user confirms with Yes or No.
						if (relevantReferences.Count > 1 || MessageBox.Show(dialogOwner, Strings.AuthorsToEditors, dialogOwner.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							currentReference.Editors.AddRange(currentReference.Authors);
							currentReference.Authors.Clear();
						}
					}
					else if (referenceHasEditorsButNotAuthors && newReferenceTypeHasAuthorField && !newReferenceTypeHasEditorField)
					{
						if (relevantReferences.Count > 1 || MessageBox.Show(dialogOwner, Strings.EditorsToAuthors, dialogOwner.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							currentReference.Authors.AddRange(currentReference.Editors);
							currentReference.Editors.Clear();
						}
					}
					#endregion

					// Transfer year from newspaper to journal article when converting Newspaper Article to Journal Article
					if (currentReference.ReferenceType == ReferenceType.NewspaperArticle && referenceType == ReferenceType.JournalArticle && !string.IsNullOrEmpty(currentReference.Date) && string.IsNullOrEmpty(currentReference.Year))
					{
						// The year is filled only when converting a newspaper article to a journal
						// article, the Date text is set and Year is empty.
						// DateTimeInformation.TryParse must succeed, and the "yyyy" format then
						// gives the four-digit year.
						DateTime parsedDate;
						string year = "";
						if (ZenlaNia.DateTimeInformation.TryParse(currentReference.Date, out parsedDate))
						{
							try
							{
								// A formatting failure is tracked as a warning; year stays empty,
								// so Year is not written.
								year = parsedDate.ToString("yyyy");
							}
							catch (Exception e)
							{
								// Track unexpected malformed dates
								Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Gotcha);
							}
						}
						if (!string.IsNullOrEmpty(year))
						{
							currentReference.Year = year;
						}
					}

					// Apply new reference type
					currentReference.ReferenceType = referenceType;
				}

				// If every reference was changed, no message is needed.
				if (!referencesWithInvalidChildren.Any())
					return;

				if (relevantReferences.Count() == 1)
				{
					// The skipped reference still has its old type here, so the message names the
					// old and the new type.
					MessageBox.Show(dialogOwner, string.Format(Strings.ReferenceTypeInvalidChildrenExceptionSingleCase, relevantReferences[0].ReferenceType.NameLocalizedAsChild, referenceType.NameLocalizedAsChild), dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					// The message for several references gets the count of skipped references, the
					// new type's name and the first skipped reference.
					var message = StringUtility.FormatSmart(Strings.ReferenceTypeInvalidChildrenExceptionMultipleCase_Smart, referencesWithInvalidChildren.Count, referenceType.NameLocalizedAsChild, referencesWithInvalidChildren[0]);
					MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception e)
			{
				// References processed before an exception keep their changes; the error is only
				// shown as a warning.
				MessageBox.Show(dialogOwner, e.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public SearchForm ShowSearchForm(ProjectShellForm owner, SearchFormWorkspace initialWorkspace = SearchFormWorkspace.Quick)
		{
			// Single search form in _searchForm. An undefined workspace value falls back to Quick
			// for a new form, while an existing form keeps its current workspace.
			if (_searchForm == null)
			{
				if (!Enum.IsDefined(typeof(SearchFormWorkspace), initialWorkspace))
					initialWorkspace = SearchFormWorkspace.Quick;

				_searchForm = new SearchForm(owner, initialWorkspace, null);
				ObserveForm(_searchForm, true);
				_searchForm.Show();
			}
			else
			{
				if (Enum.IsDefined(typeof(SearchFormWorkspace), initialWorkspace))
					_searchForm.ActiveWorkspace = initialWorkspace;

				Program.ActivateForm(_searchForm);
			}
			return _searchForm;
		}

		/// <summary>
		/// A new form receives the query through its constructor; an existing form runs it with
		/// RunQueryAsync before being activated.
		/// </summary>
		public async Task<SearchForm> ShowSearchForm(ProjectShellForm owner, SearchFormWorkspace initialWorkspace, string initialQuery)
		{
			if (_searchForm == null)
			{
				if (!Enum.IsDefined(typeof(SearchFormWorkspace), initialWorkspace))
					initialWorkspace = SearchFormWorkspace.Quick;

				_searchForm = new SearchForm(owner, initialWorkspace, initialQuery);
				ObserveForm(_searchForm, true);
				_searchForm.Show();
			}
			else
			{
				if (Enum.IsDefined(typeof(SearchFormWorkspace), initialWorkspace))
					_searchForm.ActiveWorkspace = initialWorkspace;

				await _searchForm.RunQueryAsync(initialQuery);

				Program.ActivateForm(_searchForm);
			}
			return _searchForm;
		}

		public SearchForm ShowSearchForm(ProjectShellForm owner, SavedSearch savedSearch)
		{
			if (_searchForm == null)
			{
				_searchForm = new SearchForm(owner, SearchFormWorkspace.Quick, string.Empty);
				ObserveForm(_searchForm, true);
				// The call blocks on Wait until the saved search is loaded, so the form is shown
				// or activated only afterwards.
				_searchForm.EditSavedSearchAsync(savedSearch).Wait();
				_searchForm.Show();
			}
			else
			{
				_searchForm.EditSavedSearchAsync(savedSearch).Wait();
				Program.ActivateForm(_searchForm);
			}
			return _searchForm;
		}

		public SearchReplaceForm ShowSearchReplaceForm(MainForm mainForm)
		{
			// The form stays bound to the mainForm passed when it was first created; later calls
			// with another mainForm only activate it.
			if (_searchReplaceForm == null)
			{
				_searchReplaceForm = new SearchReplaceForm(mainForm);
				ObserveForm(_searchReplaceForm, true);
				_searchReplaceForm.Show();
			}
			else
			{
				Program.ActivateForm(_searchReplaceForm);
			}
			return _searchReplaceForm;
		}

		#endregion Methods

	}
}
