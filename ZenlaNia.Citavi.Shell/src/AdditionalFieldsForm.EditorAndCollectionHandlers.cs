/*
 * Keeps the editors of the additional-fields form and the current Reference in step in both
 * directions, and reacts to changes in the project's collections. textEditor_Validating writes
 * editor text into the Reference. reference_PropertyChanged writes changed Reference values back
 * into the matching editor, and only when the text differs. The project collection handlers only
 * raise the _refresh…Pending flags. The BeforeDropDown handlers read and clear those flags, so a
 * drop-down's list is rebuilt just before it opens. _lostFields and _lostFieldProperties hold the
 * fields that still have values but are not core fields of the current reference type; the
 * lost-field handlers and the ReferenceType branch read and replace them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Shell.Properties;

namespace ZenlaNia.Citavi.Shell
{
	public partial class AdditionalFieldsForm : ProjectShellForm, ICitaviEntityDataForm
	{
		#region Event Handling

		/// <summary>
		/// Finds the lost-field pair that owns the editor about to drop down and refreshes its list
		/// by property id. The five person-type properties get the whole pair; the other listed
		/// properties get only the editor. Properties not listed open with whatever list the editor
		/// already has.
		/// </summary>
		private void lostFieldTextEditor_BeforeDropDown(object sender, EventArgs e)
		{
			var textEditor = (TextEditor)sender;
			var pair = _lostFields.Find(item => item.TextEditor == textEditor);

			// The sender has no entry in _lostFields, so there is no property to choose a list
			// for.
			if (pair == null)
			{
				return;
			}

			switch (pair.Property.PropertyId)
			{
				case ReferencePropertyId.Authors:
				case ReferencePropertyId.Collaborators:
				case ReferencePropertyId.Editors:
				case ReferencePropertyId.Organizations:
				case ReferencePropertyId.Translators:
					RefreshPersonsEditor(pair);
					break;
				case ReferencePropertyId.ParentReference:
					RefreshParentReferenceEditor(textEditor);
					break;
				case ReferencePropertyId.Periodical:
					RefreshPeriodicalEditor(textEditor);
					break;
				case ReferencePropertyId.PlaceOfPublication:
					RefreshPlaceOfPublicationsEditor(textEditor);
					break;
				case ReferencePropertyId.SeriesTitle:
					RefreshSeriesTitleEditor(textEditor);
					break;
                case ReferencePropertyId.Publishers:
					RefreshPublishersEditor(textEditor);
					break;
				default:
					break;
			}
		}

		private void notesLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The active reference is set first, so the workspace switch and the notes preview
			// that follow both refer to this form's Reference.
			ProjectShell.PrimaryMainForm.ActiveReference = Reference;
			ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
			ProjectShell.PrimaryMainForm.ActiveRightPaneTab = RightPaneTab.Preview;
			ProjectShell.PrimaryMainForm.PreviewControl.ShowReferenceNotesPreview(Reference);
		}

		private void othersInvolvedEditor_BeforeDropDown(object sender, EventArgs e)
		{
			// Rebuilds only when a collection change has raised the flag. The flag is cleared
			// before the rebuild, so later drop-downs reuse the same list until the flag is raised
			// again.
			if (_refreshOthersInvolvedEditorPending == false)
				return;

			_refreshOthersInvolvedEditorPending = false;
			// AutoSort is switched on while notifications are suspended, so the list handed to the
			// editor is sorted. AutoSort stays on afterwards.
			if (Project.Persons.AutoSort == false)
			{
				Project.Persons.SuspendNotification();
				Project.Persons.AutoSort = true;
				Project.Persons.ResumeNotification(false, false);
			}
			// Takes a snapshot array of the project's persons; later changes reach the editor only
			// through the next flagged rebuild.
			othersInvolvedEditor.ListItems = Project.Persons.ToArray();
		}

		private void othersInvolvedLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowOthersInvolvedDialog();
		}

		private void pageCountLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowPageCountDialog();
		}

		private void projectPeriodicals_CollectionChanged(object sender, CollectionChangedEventArgs<Periodical> e)
		{
			// Only marks the editor as stale; the list itself is rebuilt in the drop-down handler,
			// so many changes in a row cost one rebuild.
			_refreshPeriodicalEditorPending = true;
		}

		private void projectPersons_CollectionChanged(object sender, CollectionChangedEventArgs<Person> e)
		{
			// One change to the persons collection marks all five person-based editors as stale.
			_refreshAuthorsEditorPending = true;
			_refreshCollaboratorsEditorPending = true;
			_refreshEditorsEditorPending = true;
			_refreshOrganizationsEditorPending = true;
			_refreshTranslatorsEditorPending = true;
		}

        private void projectPublishers_CollectionChanged(object sender, CollectionChangedEventArgs<Publisher> e)
		{
			_refreshPublishersEditorPending = true;
		}

		private void projectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{
			// Closes the form when its Reference leaves the project, and marks the custom-field
			// editors as stale on additions or edits.
			switch (e.ChangeType)
			{
				case CollectionChangeType.Removed:
					// HasRecords is checked before Records is read. The form closes only if one of
					// the removed records is this form's Reference.
					if (e.HasRecords && e.Records.Any(record => record.Item == Reference))
					{
						Close();
					}
					break;

				case CollectionChangeType.Cleared:
					// A Cleared change comes without per-item records, so the project itself is
					// asked whether it still holds the Reference.
					if (!Project.Contains(Reference))
					{
						Close();
					}
					break;
				case CollectionChangeType.Added:
				case CollectionChangeType.Modified:
					// One flag for each of the nine custom fields (CustomField1 to CustomField9,
					// at indexes 0 to 8); _customFieldEditorNeedsRefresh must have at least nine
					// entries.
					for (int i = 0; i < 9; i++)
						_customFieldEditorNeedsRefresh[i] = true;
					break;
			}
		}

		private void projectSeriesTitles_CollectionChanged(object sender, CollectionChangedEventArgs<SeriesTitle> e)
		{
			_refreshSeriesTitleEditorPending = true;
		}
		private void pubMedIdLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ReferenceUtility.CompleteTitleData(Reference, this, DataExchange.ReferenceIdentifierType.PubMedId);
		}

		private void reference_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Handles only Reference senders. property is null when the args are not
			// CitaviPropertyChangedEventArgs or do not carry a ReferencePropertyDescriptor.
			if (!(sender is Reference reference))
				return;

			var args = e as CitaviPropertyChangedEventArgs;
			var property = args?.PropertyDescriptor as ReferencePropertyDescriptor;

			if (IsDisposed)
				return;

			if (Reference == null)
				return;

			// Refreshed on every change, before the branches, so the modification text stays
			// current whichever property changed.
			modifiedByEditor.Text = Reference.GetModificationText();

			// A reset takes priority over all single-property branches and reloads the form
			// through Reset.
			if (args?.IsReset ?? false)
			{
				Reset();
			}
			else if(property == ReferencePropertyDescriptor.Additions)
			{
				// Each branch compares ordinally and assigns only on a difference. An editor that
				// already shows the value, such as the one whose Validating just wrote it, is left
				// untouched.
				if (!Reference.Additions.Equals(additionsEditor.Text, StringComparison.Ordinal))
				{
					additionsEditor.Text = Reference.Additions;
				}
			}
			else if (property == ReferencePropertyDescriptor.Affiliation)
			{
				if (!Reference.Affiliation.Equals(affiliationEditor.Text, StringComparison.Ordinal))
				{
					affiliationEditor.Text = Reference.Affiliation;
				}
			}
			else if (property == ReferencePropertyDescriptor.ArxivId)
			{
				if (!Reference.ArxivId.Equals(arxivIdEditor.Text, StringComparison.Ordinal))
				{
					arxivIdEditor.Text = Reference.ArxivId;
				}
			}
			else if (property == ReferencePropertyDescriptor.CustomField1)
			{
				if (!Reference.CustomField1.Equals(customField1Editor.Text, StringComparison.Ordinal))
				{
					customField1Editor.Text = Reference.CustomField1;
				}
			}
			else if (property == ReferencePropertyDescriptor.CustomField2)
			{
				if (!Reference.CustomField2.Equals(customField2Editor.Text, StringComparison.Ordinal))
				{
					customField2Editor.Text = Reference.CustomField2;
				}
			}
			else if (property == ReferencePropertyDescriptor.CustomField3)
			{
				if (!Reference.CustomField3.Equals(customField3Editor.Text, StringComparison.Ordinal))
				{
					customField3Editor.Text = Reference.CustomField3;
				}
			}
			else if (property == ReferencePropertyDescriptor.CustomField4)
			{
				if (!Reference.CustomField4.Equals(customField4Editor.Text, StringComparison.Ordinal))
				{
					customField4Editor.Text = Reference.CustomField4;
				}
			}
			else if (property == ReferencePropertyDescriptor.CustomField5)
			{
				if (!Reference.CustomField5.Equals(customField5Editor.Text, StringComparison.Ordinal))
				{
					customField5Editor.Text = Reference.CustomField5;
				}
			}
			else if (property == ReferencePropertyDescriptor.CustomField6)
			{
				if (!Reference.CustomField6.Equals(customField6Editor.Text, StringComparison.Ordinal))
				{
					customField6Editor.Text = Reference.CustomField6;
				}
			}
			else if (property == ReferencePropertyDescriptor.CustomField7)
			{
				if (!Reference.CustomField7.Equals(customField7Editor.Text, StringComparison.Ordinal))
				{
					customField7Editor.Text = Reference.CustomField7;
				}
			}
			else if (property == ReferencePropertyDescriptor.CustomField8)
			{
				if (!Reference.CustomField8.Equals(customField8Editor.Text, StringComparison.Ordinal))
				{
					customField8Editor.Text = Reference.CustomField8;
				}
			}
			else if (property == ReferencePropertyDescriptor.CustomField9)
			{
				if (!Reference.CustomField9.Equals(customField9Editor.Text, StringComparison.Ordinal))
				{
					customField9Editor.Text = Reference.CustomField9;
				}
			}
			else if(property == ReferencePropertyDescriptor.CreatedBy)
			{
				if (!Reference.GetCreationText().Equals(createdByEditor.Text, StringComparison.Ordinal))
				{
					createdByEditor.Text = Reference.GetCreationText();
				}
			}
			else if (property == ReferencePropertyDescriptor.Language)
			{
				if (!Reference.Language.Equals(languageEditor.Text, StringComparison.Ordinal))
				{
					languageEditor.Text = Reference.Language;
				}
			}
			else if(property == ReferencePropertyDescriptor.ModifiedBy)
			{
				if (!Reference.GetModificationText().Equals(modifiedByEditor.Text, StringComparison.Ordinal))
				{
					modifiedByEditor.Text = Reference.GetModificationText();
				}
			}
			else if (property == ReferencePropertyDescriptor.Notes)
			{
				if (!Reference.Notes.Equals(notesEditor.Text, StringComparison.Ordinal))
				{
					notesEditor.Text = Reference.Notes;
				}
			}
			else if (property == ReferencePropertyDescriptor.OriginalCheckedBy)
			{
				if (!Reference.OriginalCheckedBy.Equals(originalCheckedByEditor.Text, StringComparison.Ordinal))
				{
					originalCheckedByEditor.Text = Reference.OriginalCheckedBy;
				}
			}
			else if (property == ReferencePropertyDescriptor.OriginalPublication)
			{
				if (!Reference.OriginalPublication.Equals(originalPublicationEditor.Text, StringComparison.Ordinal))
				{
					originalPublicationEditor.Text = Reference.OriginalPublication;
				}
			}
			else if (property == ReferencePropertyDescriptor.OthersInvolved)
			{
				// OthersInvolved is a collection, so it is compared and shown through its string
				// form.
				var text = Reference.OthersInvolved.ToString();
				if (!text.Equals(othersInvolvedEditor.Text, StringComparison.Ordinal))
				{
					othersInvolvedEditor.Text = text;
				}
			}
			else if (property == ReferencePropertyDescriptor.PageCount)
			{
				// Compares parsed page counts, not text. Editor text that parses to a value equal
				// to Reference.PageCount is kept as the user typed it.
				var value = new PageCount(pageCountEditor.Text);
				if (Reference.PageCount != value)
				{
					pageCountEditor.Text = Reference.PageCount.ToString();
				}
			}
			else if (property == ReferencePropertyDescriptor.ParallelTitle)
			{
				if (!Reference.ParallelTitle.Equals(parallelTitleEditor.Text, StringComparison.Ordinal))
				{
					parallelTitleEditor.Text = Reference.ParallelTitle;
				}
			}
			else if (property == ReferencePropertyDescriptor.Price)
			{
				if (!Reference.Price.Equals(priceEditor.Text, StringComparison.Ordinal))
				{
					priceEditor.Text = Reference.Price;
				}
			}
			else if (property == ReferencePropertyDescriptor.PubMedId)
			{
				if (!Reference.PubMedId.Equals(pubMedIdEditor.Text, StringComparison.Ordinal))
				{
					pubMedIdEditor.Text = Reference.PubMedId;
				}
			}
			else if (property == ReferencePropertyDescriptor.PmcId)
			{
				if (!Reference.PmcId.Equals(pmcIdEditor.Text, StringComparison.Ordinal))
				{
					pmcIdEditor.Text = Reference.PmcId;
				}
			}
			else
			{
				// The ReferenceType check is a separate if, not part of the else-if chain below,
				// so a ReferenceType change also runs through that chain afterwards.
				if (property == ReferencePropertyDescriptor.ReferenceType)
				{
					// Falls hier die Eigenschaft neue Felder verloren hat, muss die Liste der verlorenen Felder im UI aktualisiert werden.
					var list = ReferencePropertyDescriptor.GetPropertyDescriptors()
						.Where(prop => prop.IsCoreField
									&& !Reference.HasCoreField(prop.CoreFieldId)
									&& !string.IsNullOrEmpty(prop.GetValueAsString(Reference)))
						.ToList();
					// The new list holds core-field properties the new type lacks but that still
					// carry a value. A different count, or any entry missing from the old list,
					// counts as a change. For example, old {A, B} and new {A, C} have equal
					// counts, but Except yields C, so the lost fields are rebuilt.
					if (list.Count != _lostFieldProperties.Count ||
						list.Except(_lostFieldProperties).Any())
					{
						_lostFieldProperties = list;
						RefreshLostFields();
					}
				}

				if (property == ReferencePropertyDescriptor.ShortTitle)
				{
					// The short title feeds the label text through Reference.ToString.
					referenceLabel.Text = Reference.ToString();
				}
				else if (property == ReferencePropertyDescriptor.SourceOfBibliographicInformation)
				{
					if (!Reference.SourceOfBibliographicInformation.Equals(sourceOfBibliographicInformationEditor.Text, StringComparison.Ordinal))
					{
						sourceOfBibliographicInformationEditor.Text = Reference.SourceOfBibliographicInformation;
					}
				}
				else if (property == ReferencePropertyDescriptor.TitleInOtherLanguages)
				{
					if (!Reference.TitleInOtherLanguages.Equals(titleInOtherLanguagesEditor.Text, StringComparison.Ordinal))
					{
						titleInOtherLanguagesEditor.Text = Reference.TitleInOtherLanguages;
					}
				}
				else if (property == ReferencePropertyDescriptor.TranslatedTitle)
				{
					if (!Reference.TranslatedTitle.Equals(translatedTitleEditor.Text, StringComparison.Ordinal))
					{
						translatedTitleEditor.Text = Reference.TranslatedTitle;
					}
				}
				else if (property == ReferencePropertyDescriptor.Translators)
				{
					var text = Reference.Translators.ToString();
					if (!text.Equals(translatorEditor.Text, StringComparison.Ordinal))
					{
						translatorEditor.Text = text;
					}
				}
				else if (property == ReferencePropertyDescriptor.UniformTitle)
				{
					if (!Reference.UniformTitle.Equals(uniformTitleEditor.Text, StringComparison.Ordinal))
					{
						uniformTitleEditor.Text = Reference.UniformTitle;
					}
				}
				else if (property.IsCoreField && !Reference.HasCoreField(property.CoreFieldId))
				{
					// Another core field that the current type lacks belongs in the lost-fields
					// area, and only refreshed pairs are matched. With no pair and a non-empty
					// value, a newly lost field has appeared and the area is rebuilt. With a pair,
					// only its editor text is brought up to date.
					var pair = _lostFields.Find(item => item.IsRefreshed && item.Property == property);
					if (pair == null)
					{
						var valueAsString = property.GetValueAsString(Reference);
						if (!string.IsNullOrEmpty(valueAsString))
							RefreshLostFields();
					}
					else
					{
						var valueAsString = pair.GetValue(Reference);
						if (!valueAsString.Equals(pair.TextEditor.Text, StringComparison.Ordinal))
							pair.TextEditor.Text = valueAsString;
					}
				}
			}
		}
		
		private void referenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The wait cursor is reset in finally, so it goes back to the default even if
			// activating the main form throws.
			try
			{
				Cursor = Cursors.WaitCursor;
				ProjectShell.PrimaryMainForm.ActiveReference = Reference;
				Program.ActivateForm(ProjectShell.PrimaryMainForm);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		
		private void referenceIdentifierEditor_KeyUp(object sender, KeyEventArgs e)
		{
			// Only Return triggers a lookup; the keystroke is marked handled so it is not
			// processed further.
			if (e.KeyData != Keys.Return)
				return;

			e.Handled = true;
			TextEditor textEditor = sender as TextEditor;
			// Validating runs first and writes the typed identifier into the Reference before
			// CompleteTitleData reads it from there.
			textEditor.Validate();
			if (sender == pubMedIdEditor)
			{
				ReferenceUtility.CompleteTitleData(Reference, this, DataExchange.ReferenceIdentifierType.PubMedId);
			}
			else if (sender == pmcIdEditor)
			{
				ReferenceUtility.CompleteTitleData(Reference, this, DataExchange.ReferenceIdentifierType.PmcId);
			}
			else
			{
				// Any sender other than the PubMed and PMC editors is treated as an arXiv ID, so
				// this handler fits only the three identifier editors.
				ReferenceUtility.CompleteTitleData(Reference, this, DataExchange.ReferenceIdentifierType.Arxiv);
			}
		}

		private void sourceOfBibliographicInformationEditor_BeforeDropDown(object sender, EventArgs e)
		{
			var textEditor = (TextEditor)sender;
			// Only a null sender is caught here; a sender of another type makes the cast above
			// throw.
			if (textEditor == null)
				return;

			RefreshSourceOfBibliographicInformationEditor(textEditor);
		}

		/// <summary>
		/// One shared handler for all editors, picking the target property by comparing the sender
		/// to each editor field. It never sets e.Cancel, so focus always moves on, even after an
		/// invalid identifier.
		/// </summary>
		private void textEditor_Validating(object sender, CancelEventArgs e)
		{
			TextEditor textEditor = sender as TextEditor;

			if (textEditor == affiliationEditor)
			{
				Reference.Affiliation = affiliationEditor.Text;
			}
			else if (textEditor == arxivIdEditor)
			{
				var value = textEditor.Text;
				// Empty text is stored as it is. Text matching the arXiv pattern is reduced to its
				// ID group, and the editor shows that reduced form. Text that does not match shows
				// a message and is cleared in both the editor and the Reference.
				if (!string.IsNullOrEmpty(value))
				{
					var match = DataExchange.ReferenceIdentifierSupport.ArxivRegex.Match(value);
					if (match.Success)
					{
						value = match.Groups["ID"].Value;
					}
					else
					{
						MessageBox.Show(this, Resources.Strings.NotAValidArxivId, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						value = string.Empty;
					}
					textEditor.Text = value;

				}
				Reference.ArxivId = value;
            }
			else if (textEditor == notesEditor)
			{
				Reference.Notes = notesEditor.Text;
			}
			else if (textEditor == othersInvolvedEditor)
			{
				ValidateOthersInvolvedEditor();
			}
			else if (textEditor == originalPublicationEditor)
			{
				Reference.OriginalPublication = originalPublicationEditor.Text;
			}
			else if (textEditor == languageEditor)
			{
				Reference.Language = textEditor.Text;
			}
            else if (textEditor == additionsEditor)
            {
                Reference.Additions = textEditor.Text;
            }
            else if (textEditor == priceEditor)
            {
                Reference.Price = textEditor.Text;
            }
			else if (textEditor == pageCountEditor)
			{
				// The text is converted to a PageCount through the type's explicit conversion from
				// string.
				Reference.PageCount = (PageCount)textEditor.Text;
			}
			else if(textEditor == pmcIdEditor)
			{
				var value = textEditor.Text;
				if (!string.IsNullOrEmpty(value))
				{
					var match = MainForm.PmcIdCheck.Match(value);
					if (match.Success)
					{
						// The ID group is stored with "PMC" put in front, so a non-empty stored
						// PMC ID always has that prefix, whatever the user typed around the
						// matched part.
						value = "PMC" + match.Groups["ID"].Value;
					}
					else
					{
						MessageBox.Show(this, Resources.Strings.NotAValidPmcId, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						value = string.Empty;
					}
					textEditor.Text = value;

				}
				Reference.PmcId = value;
            }
            else if (textEditor == pubMedIdEditor)
            {
                // Unlike the arXiv and PMC IDs, the PubMed ID is stored without any pattern check.
                Reference.PubMedId = textEditor.Text;
            }
            else if (textEditor == titleInOtherLanguagesEditor)
            {
                Reference.TitleInOtherLanguages = textEditor.Text;
            }
            else if (textEditor == parallelTitleEditor)
            {
                Reference.ParallelTitle = textEditor.Text;
            }
            else if (textEditor == uniformTitleEditor)
            {
                Reference.UniformTitle = textEditor.Text;
            }
            else if (textEditor == translatedTitleEditor)
            {
                Reference.TranslatedTitle = textEditor.Text;
            }
			else if (textEditor == translatorEditor)
			{
				ValidateTranslatorsEditor();
			}
			else if (textEditor == sourceOfBibliographicInformationEditor)
			{
				Reference.SourceOfBibliographicInformation = textEditor.Text;
			}
			else if (textEditor == createdByEditor)
			{
				// read only
			}
			else if (textEditor == originalCheckedByEditor)
			{
				Reference.OriginalCheckedBy = textEditor.Text;
			}
			else if(textEditor == customField1Editor)
            {
				Reference.CustomField1 = textEditor.Text;
			}
			else if (textEditor == customField2Editor)
			{
				Reference.CustomField2 = textEditor.Text;
			}
			else if (textEditor == customField3Editor)
			{
				Reference.CustomField3 = textEditor.Text;
			}
			else if (textEditor == customField4Editor)
			{
				Reference.CustomField4 = textEditor.Text;
			}
			else if (textEditor == customField5Editor)
			{
				Reference.CustomField5 = textEditor.Text;
			}
			else if (textEditor == customField6Editor)
			{
				Reference.CustomField6 = textEditor.Text;
			}
			else if (textEditor == customField7Editor)
			{
				Reference.CustomField7 = textEditor.Text;
			}
			else if (textEditor == customField8Editor)
			{
				Reference.CustomField8 = textEditor.Text;
			}
			else if (textEditor == customField9Editor)
			{
				Reference.CustomField9 = textEditor.Text;
			}
		}

		private void translatorsEditor_BeforeDropDown(object sender, EventArgs e)
		{
			// Same lazy rebuild as the others-involved editor. The flag is raised by
			// projectPersons_CollectionChanged and cleared here before the list is rebuilt.
			if (_refreshTranslatorsEditorPending == false)
				return;

			_refreshTranslatorsEditorPending = false;
			if (Project.Persons.AutoSort == false)
			{
				Project.Persons.SuspendNotification();
				Project.Persons.AutoSort = true;
				Project.Persons.ResumeNotification(false, false);
			}
			translatorEditor.ListItems = Project.Persons.ToArray();
		}

		private void translatorsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowTranslatorsDialog();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Tells add-ons which hosting form this is.
		/// </summary>
		protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.AdditionalFieldsForm;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ToolbarsManager MainToolbarsManager => toolbarsManager;
		/// <summary>
		/// OriginalEntity and WorkingEntity both return the same Reference, so edits go straight to
		/// it with no separate working copy. Property is null because the form is not bound to a
		/// single property.
		/// </summary>
		ICitaviEntity ICitaviEntityDataForm.OriginalEntity => Reference;
		ICitaviEntity ICitaviEntityDataForm.WorkingEntity => Reference;
		ICitaviPropertyDescriptor ICitaviEntityDataForm.Property => null;
		#endregion
	}
}
