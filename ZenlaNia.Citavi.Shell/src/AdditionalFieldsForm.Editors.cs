/*
 * Loads one reference's additional fields into the form's editors and keeps the editors' drop-down
 * lists and the field checkboxes in step with the project and the program settings. Reset is the
 * entry point: it finds the lost core fields, applies either read-only state or the custom-field
 * drop-down styles depending on project permission, copies each reference value into its editor,
 * then runs ResetCheckBoxes, RefreshLostFields and RefreshControlPositions in that order. The
 * Refresh*Editor methods fill an editor's ListItems from project data; the periodical, publisher,
 * series-title and person variants rebuild only while their pending flag is set. The Show*Dialog
 * methods validate or focus an editor before opening a project dialog, and
 * ValidateOthersInvolvedEditor parses typed names back into the reference.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class AdditionalFieldsForm : ProjectShellForm, ICitaviEntityDataForm
	{
		/// <summary>
		/// Shows one label/editor pair below the custom fields for each property in
		/// _lostFieldProperties. Pairs in _lostFields are reused and hidden rather than removed,
		/// and the explanation editor is shown only when at least one lost property exists.
		/// </summary>
		private void RefreshLostFields()
		{
			if (!_lostFieldProperties.Any())
			{
				// With nothing to show, every pooled pair is hidden and the method returns before
				// any layout work.
				_lostFields.ForEach(pair => pair.Hide());
				lostFieldsExplanationEditor.Visible = false;
				return;
			}
			// The explanation sits 30 scaled pixels below the last custom-field editor and spans
			// from the left edge to that editor's right edge.
			lostFieldsExplanationEditor.Location = new Point(0, customField9Editor.Bottom + Control2.ScaleY(30));
			lostFieldsExplanationEditor.Width = customField9Editor.Right;
			lostFieldsExplanationEditor.Visible = true;
			// Grows the pool to one pair per lost property; with 2 pairs and 5 properties, 3 pairs
			// are added, and with more pairs than properties nothing is added.
			for (var i = _lostFields.Count; i < _lostFieldProperties.Count; i++) AddLabelAndEditorPair();
			// Clearing every mark lets the loop tell which pairs have been claimed in this pass.
			_lostFields.ForEach((item) => item.IsRefreshed = false);
			var top = lostFieldsExplanationEditor.Bottom + Control2.ScaleY(10);
			// Tab order continues 10 past the last custom-field checkbox, and each pair takes two
			// numbers, label then editor: with TabIndex 50 the first label gets 61, its editor 62
			// and the next label 63.
			var tabIndex = customField9CheckBox.TabIndex + 10;
			for (var i = 0; i < _lostFieldProperties.Count; i++)
			{
				// A pair that already shows this property is preferred, so the same controls keep
				// the same field across refreshes.
				var pair = _lostFields.Find((item) => item.Property == _lostFieldProperties[i]);
				// Otherwise the first empty pair is taken, or a pair not yet claimed in this pass
				// whose property is no longer in the lost list.
				if (pair == null) pair = _lostFields.Find((item) => item.Property == null || (!item.IsRefreshed && !_lostFieldProperties.Exists((fieldProperty) => fieldProperty == item.Property)));
				pair.SetProperty(_lostFieldProperties[i], Reference, false);
				pair.Show();
				pair.IsRefreshed = true;
				// The label sits 3 scaled pixels below the editor's top so its text lines up with
				// the editor text.
				pair.Label.Top = top + Control2.ScaleY(3);
				tabIndex++;
				pair.Label.TabIndex = tabIndex;
				pair.TextEditor.Top = top;
				tabIndex++;
				pair.TextEditor.TabIndex = tabIndex;
				pair.TextEditor.Text = _lostFieldProperties[i].GetValueAsString(Reference);
				// Each following pair starts one pixel above this editor's bottom, so neighbouring
				// editors overlap by one pixel.
				top = pair.TextEditor.Bottom - 1;
			}
			// Pairs not claimed in this pass are hidden, which covers surplus pairs left from an
			// earlier, longer list.
			_lostFields.FindAll((item) => !item.IsRefreshed).ForEach((item) => item.Hide());
		}
		/// <summary>
		/// Offers every project reference whose type is an allowed parent of the current
		/// reference's type, ordered by the references' own ordering; the query is deferred and
		/// runs when the editor enumerates it.
		/// </summary>
		private void RefreshParentReferenceEditor(TextEditor textEditor)
		{
			var parentReferenceTypes = Reference.ReferenceType.GetAllowedParents();
			var references = from reference in Project.References where parentReferenceTypes.Contains(reference.ReferenceType) orderby reference select reference;
			textEditor.ListItems = references;
		}
		private void RefreshPeriodicalEditor(TextEditor textEditor)
		{
			// The pending flag makes repeated calls skip the rebuild until other code sets it
			// again.
			if (!_refreshPeriodicalEditorPending) return;
			_refreshPeriodicalEditorPending = false;

			// AutoSort is switched on before ToArray takes its snapshot. The switch is wrapped in
			// SuspendNotification and ResumeNotification(false), and AutoSort stays on afterwards.
			if (!Project.Periodicals.AutoSort)
			{
				Project.Periodicals.SuspendNotification();
				Project.Periodicals.AutoSort = true;
				Project.Periodicals.ResumeNotification(false);
			}

			// ToArray hands the editor a fixed copy, so later changes to the collection do not
			// appear until the next pending refresh.
			textEditor.ListItems = Project.Periodicals.ToArray();
		}
		/// <summary>
		/// Each person role has its own pending flag, but every role except organizations gets the
		/// full persons list. A property id not listed in the switch leaves the editor unchanged.
		/// </summary>
		private void RefreshPersonsEditor(ReferencePropertyLabelEditorPair pair)
		{
			switch (pair.Property.PropertyId)
			{
				case ReferencePropertyId.Authors:
					if (!_refreshAuthorsEditorPending) return;
					_refreshAuthorsEditorPending = false;
					if (!Project.Persons.AutoSort)
					{
						Project.Persons.SuspendNotification();
						Project.Persons.AutoSort = true;
						Project.Persons.ResumeNotification(false);
					}
					pair.TextEditor.ListItems = Project.Persons.ToArray();
					break;
				case ReferencePropertyId.Collaborators:
					if (!_refreshCollaboratorsEditorPending) return;
					_refreshCollaboratorsEditorPending = false;
					if (!Project.Persons.AutoSort)
					{
						Project.Persons.SuspendNotification();
						Project.Persons.AutoSort = true;
						Project.Persons.ResumeNotification(false);
					}
					pair.TextEditor.ListItems = Project.Persons.ToArray();
					break;
				case ReferencePropertyId.Editors:
					if (!_refreshEditorsEditorPending) return;
					_refreshEditorsEditorPending = false;
					if (!Project.Persons.AutoSort)
					{
						Project.Persons.SuspendNotification();
						Project.Persons.AutoSort = true;
						Project.Persons.ResumeNotification(false);
					}
					pair.TextEditor.ListItems = Project.Persons.ToArray();
					break;
				case ReferencePropertyId.Organizations:
					if (!_refreshOrganizationsEditorPending) return;
					_refreshOrganizationsEditorPending = false;
					if (!Project.Persons.AutoSort)
					{
						Project.Persons.SuspendNotification();
						Project.Persons.AutoSort = true;
						Project.Persons.ResumeNotification(false);
					}
					// Organizations get a deferred, ordered query filtered to IsOrganization
					// instead of an array snapshot.
					pair.TextEditor.ListItems = from person in Project.Persons where person.IsOrganization orderby person select person;
					break;
				case ReferencePropertyId.Translators:
					if (!_refreshTranslatorsEditorPending) return;
					_refreshTranslatorsEditorPending = true;
					if (!Project.Persons.AutoSort)
					{
						Project.Persons.SuspendNotification();
						Project.Persons.AutoSort = true;
						Project.Persons.ResumeNotification(false);
					}
					pair.TextEditor.ListItems = Project.Persons.ToArray();
					break;
			}
		}
		/// <summary>
		/// Has no pending flag, so the place list is fetched again on every call.
		/// </summary>
		private void RefreshPlaceOfPublicationsEditor(TextEditor textEditor)
		{
			textEditor.ListItems = Project.GetPlacesOfPublication();
		}
		private void RefreshPublishersEditor(TextEditor textEditor)
		{
			if (!_refreshPublishersEditorPending) return;
			_refreshPublishersEditorPending = false;

			if (!Project.Publishers.AutoSort)
			{
				Project.Publishers.SuspendNotification();
				Project.Publishers.AutoSort = true;
				Project.Publishers.ResumeNotification(false);
			}

			textEditor.ListItems = Project.Publishers.ToArray();
		}
		private void RefreshSeriesTitleEditor(TextEditor textEditor)
		{
			if (!_refreshSeriesTitleEditorPending) return;
			_refreshSeriesTitleEditorPending = false;

			if (!Project.SeriesTitles.AutoSort)
			{
				Project.SeriesTitles.SuspendNotification();
				Project.SeriesTitles.AutoSort = true;
				Project.SeriesTitles.ResumeNotification(false);
			}

			textEditor.ListItems = Project.SeriesTitles.ToArray();
		}
		/// <summary>
		/// Lists the display name of every preset value, sorted with the default string comparison;
		/// it is rebuilt on every call.
		/// </summary>
		private void RefreshSourceOfBibliographicInformationEditor(TextEditor textEditor)
		{
			var items = new List<string>();
			foreach (SourceOfBibliographicInformationPreset presetSource in Enum.GetValues(typeof(SourceOfBibliographicInformationPreset))) items.Add(presetSource.GetEnumName());
			items.Sort();
			textEditor.ListItems = items;
		}
		private void Reset()
		{
			// A lost field is a core field that the reference does not have as a core field but
			// whose value text is non-empty; a core field holding an empty string is left out.
			_lostFieldProperties = ReferencePropertyDescriptor.GetPropertyDescriptors().Where((property) => property.IsCoreField && !Reference.HasCoreField(property.CoreFieldId) && !String.IsNullOrEmpty(property.GetValueAsString(Reference))).ToList();
			// Any resolved permission other than ReadWrite makes the whole form read-only.
			var readOnly = Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite;
			if (readOnly)
			{
				affiliationEditor.ReadOnly = true;
				notesEditor.ReadOnly = true;
				othersInvolvedEditor.ReadOnly = true;
				translatorEditor.ReadOnly = true;
				originalPublicationEditor.ReadOnly = true;
				languageEditor.ReadOnly = true;
				additionsEditor.ReadOnly = true;
				priceEditor.ReadOnly = true;
				pageCountEditor.ReadOnly = true;
				pubMedIdEditor.ReadOnly = true;
				pmcIdEditor.ReadOnly = true;
				arxivIdEditor.ReadOnly = true;
				titleInOtherLanguagesEditor.ReadOnly = true;
				parallelTitleEditor.ReadOnly = true;
				uniformTitleEditor.ReadOnly = true;
				translatedTitleEditor.ReadOnly = true;
				sourceOfBibliographicInformationEditor.ReadOnly = true;
				// In read-only mode the source editor also loses its drop-down.
				sourceOfBibliographicInformationEditor.DropDownStyle = DropDownStyle.None;
				createdByEditor.ReadOnly = true;
				modifiedByEditor.ReadOnly = true;
				originalCheckedByEditor.ReadOnly = true;
				customField1Editor.ReadOnly = true;
				customField2Editor.ReadOnly = true;
				customField3Editor.ReadOnly = true;
				customField4Editor.ReadOnly = true;
				customField5Editor.ReadOnly = true;
				customField6Editor.ReadOnly = true;
				customField7Editor.ReadOnly = true;
				customField8Editor.ReadOnly = true;
				customField9Editor.ReadOnly = true;
				affiliationLabel.Style = LabelStyle.Unselectable;
				othersInvolvedLabel.Style = LabelStyle.Unselectable;
				translatorLabel.Style = LabelStyle.Unselectable;
				pageCountLabel.Style = LabelStyle.Unselectable;
				pubMedIdLabel.Style = LabelStyle.Unselectable;
				pmcIdLabel.Style = LabelStyle.Unselectable;
				arxivIdLabel.Style = LabelStyle.Unselectable;
				customField1Label.Style = LabelStyle.Unselectable;
				customField2Label.Style = LabelStyle.Unselectable;
				customField3Label.Style = LabelStyle.Unselectable;
				customField4Label.Style = LabelStyle.Unselectable;
				customField5Label.Style = LabelStyle.Unselectable;
				customField6Label.Style = LabelStyle.Unselectable;
				customField7Label.Style = LabelStyle.Unselectable;
				customField8Label.Style = LabelStyle.Unselectable;
				customField9Label.Style = LabelStyle.Unselectable;
			}
			else
			{
				// Custom-field drop-down styles come from the project settings only when the
				// project is writable; in read-only mode the editors keep their current style.
				customField1Editor.DropDownStyle = Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField1].DropDownStyle;
				customField2Editor.DropDownStyle = Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField2].DropDownStyle;
				customField3Editor.DropDownStyle = Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField3].DropDownStyle;
				customField4Editor.DropDownStyle = Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField4].DropDownStyle;
				customField5Editor.DropDownStyle = Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField5].DropDownStyle;
				customField6Editor.DropDownStyle = Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField6].DropDownStyle;
				customField7Editor.DropDownStyle = Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField7].DropDownStyle;
				customField8Editor.DropDownStyle = Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField8].DropDownStyle;
				customField9Editor.DropDownStyle = Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField9].DropDownStyle;
				// Only in writable mode are special characters disallowed in the three identifier
				// editors.
				pubMedIdEditor.AllowSpecialChars = false;
				pmcIdEditor.AllowSpecialChars = false;
				arxivIdEditor.AllowSpecialChars = false;
			}
			affiliationEditor.Text = Reference.Affiliation;
			notesEditor.Text = Reference.Notes;
			// Person lists are shown as the collection's ToString text, which
			// ValidateOthersInvolvedEditor compares against to detect edits.
			othersInvolvedEditor.Text = Reference.OthersInvolved.ToString();
			translatorEditor.Text = Reference.Translators.ToString();
			originalPublicationEditor.Text = Reference.OriginalPublication;
			languageEditor.Text = Reference.Language;
			additionsEditor.Text = Reference.Additions;
			priceEditor.Text = Reference.Price;
			pageCountEditor.Text = (string)Reference.PageCount;
			pubMedIdEditor.Text = Reference.PubMedId;
			pmcIdEditor.Text = Reference.PmcId;
			arxivIdEditor.Text = Reference.ArxivId;
			titleInOtherLanguagesEditor.Text = Reference.TitleInOtherLanguages;
			parallelTitleEditor.Text = Reference.ParallelTitle;
			uniformTitleEditor.Text = Reference.UniformTitle;
			translatedTitleEditor.Text = Reference.TranslatedTitle;
			sourceOfBibliographicInformationEditor.Text = Reference.SourceOfBibliographicInformation;
			// Creation and modification editors show composed text from GetCreationText and
			// GetModificationText.
			createdByEditor.Text = Reference.GetCreationText();
			modifiedByEditor.Text = Reference.GetModificationText();
			originalCheckedByEditor.Text = Reference.OriginalCheckedBy;
			customField1Editor.Text = Reference.CustomField1;
			customField2Editor.Text = Reference.CustomField2;
			customField3Editor.Text = Reference.CustomField3;
			customField4Editor.Text = Reference.CustomField4;
			customField5Editor.Text = Reference.CustomField5;
			customField6Editor.Text = Reference.CustomField6;
			customField7Editor.Text = Reference.CustomField7;
			customField8Editor.Text = Reference.CustomField8;
			customField9Editor.Text = Reference.CustomField9;
			// RefreshLostFields must run after the custom-field editors are set up, because it
			// places the lost fields below customField9Editor.
			ResetCheckBoxes();
			RefreshLostFields();
			RefreshControlPositions();
		}
		/// <summary>
		/// Sets each checkbox from the fields listed in the reference-tab settings.
		/// _eventsSuspended is raised meanwhile, and the saved value is restored in finally, so an
		/// outer suspension is kept and an exception cannot leave the flag set.
		/// </summary>
		private void ResetCheckBoxes()
		{
			var oldEventsSuspended = _eventsSuspended;
			try
			{
				_eventsSuspended = true;
				var properties = Program.Settings.ReferenceTabFields.GetFieldProperties();

				affiliationCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.Affiliation);
				notesCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.Notes);
				othersInvolvedCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.OthersInvolved);
				translatorCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.Translators);
				originalPublicationCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.OriginalPublication);
				languageCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.Language);
				additionsCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.Additions);
				priceCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.Price);
				pageCountCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.PageCount);
				pubMedIdCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.PubMedId);
				pmcIdCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.PmcId);
				arxivIdCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.ArxivId);
				titleInOtherLanguagesCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.TitleInOtherLanguages);
				parallelTitleCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.ParallelTitle);
				uniformTitleCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.UniformTitle);
				translatedTitleCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.TranslatedTitle);
				sourceOfBibliographicInformationCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.SourceOfBibliographicInformation);
				createdByCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CreatedBy);
				modifiedByCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.ModifiedBy);
				originalCheckedByCheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.OriginalCheckedBy);
				customField1CheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CustomField1);
				customField2CheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CustomField2);
				customField3CheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CustomField3);
				customField4CheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CustomField4);
				customField5CheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CustomField5);
				customField6CheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CustomField6);
				customField7CheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CustomField7);
				customField8CheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CustomField8);
				customField9CheckBox.Checked = properties.Contains(ReferencePropertyDescriptor.CustomField9);
				autoShowFieldsWithValuesCheckBox.Checked = Program.Settings.ReferenceTabFields.AutoShowFieldsWithValues;
			}
			finally
			{
				_eventsSuspended = oldEventsSuspended;
			}
		}
		/// <summary>
		/// The focused editor is validated; otherwise focus moves to the editor before the persons
		/// dialog opens for this reference.
		/// </summary>
		private void ShowOthersInvolvedDialog()
		{
			if (othersInvolvedEditor.Focused) othersInvolvedEditor.Validate();
			else othersInvolvedEditor.Focus();
			ProjectShell.ShowPersonsDialog(this, Reference, PersonRole.OthersInvolved);
		}
		/// <summary>
		/// Same sequence as ShowOthersInvolvedDialog, using the translator editor and the
		/// Translator role.
		/// </summary>
		private void ShowTranslatorsDialog()
		{
			if (translatorEditor.Focused) translatorEditor.Validate();
			else translatorEditor.Focus();
			ProjectShell.ShowPersonsDialog(this, Reference, PersonRole.Translator);
		}
		/// <summary>
		/// Same sequence as ShowOthersInvolvedDialog, but it opens the numbering-type dialog for
		/// PageCount.
		/// </summary>
		private void ShowPageCountDialog()
		{
			if (pageCountEditor.Focused) pageCountEditor.Validate();
			else pageCountEditor.Focus();
			ProjectShell.ShowNumberingTypeDialog(this, Reference, ReferencePropertyDescriptor.PageCount);
		}
		/// <summary>
		/// Writes the typed names to Reference.OthersInvolved. It returns false only when the user
		/// declines duplicate names and the list is deduplicated; every other path returns true.
		/// </summary>
		private bool ValidateOthersInvolvedEditor()
		{
			// Leading and trailing spaces and semicolons are dropped, so " Smith; Jones; " becomes
			// "Smith; Jones".
			var text = othersInvolvedEditor.Text.Trim(' ', ';');
			var oldText = Reference.OthersInvolved.ToString();

			// Text equal to the current list string changes nothing.
			if (oldText.Equals(text, StringComparison.Ordinal)) return true;
			// The previous members are copied before any change so they can be passed to Cleanup
			// afterwards.
			var oldReferenceOthersInvolved = new List<Person>(Reference.OthersInvolved);
			// Empty text clears the list.
			if (String.IsNullOrEmpty(text))
			{
				Reference.OthersInvolved.Clear();
				Project.Persons.Cleanup(oldReferenceOthersInvolved);
				return true;
			}

			// A comma anywhere selects last-name-comma-first-name parsing, so "Smith, Ann; Lee,
			// Bo" is split that way; "Ann Smith; Bo Lee" keeps each semicolon-separated entry as a
			// full name.
			var settings = text.IndexOf(",", StringComparison.Ordinal) == -1 ? PersonTextParserSettings.Semicolon_KeepAsFullName : PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma;
			settings.AllowDuplicates = true;
			var parsedPersons = PersonTextParser.ParseJoinedPersonNames(text, settings, Project);
			// If parsing normalizes the text back to the stored string, nothing is written.
			if (parsedPersons.ToString().Equals(oldText, StringComparison.Ordinal)) return true;
			var result = true;
			var distinctedPersons = parsedPersons.GetFullNameDuplicates();
			if (distinctedPersons.Any())
			{
				string message;
				if (distinctedPersons.Count == 1)
				{
					message = String.Format(Strings.AcceptListDuplicates1, distinctedPersons[0]);
				}
				else
				{
					var duplicatedPersons = new StringBuilder();
					// All names but the last are appended as `, "name"`. With A, B and C this
					// gives `, "A", "B"`; Substring(2) removes the leading comma and space, and C
					// is passed separately.
					for (var i = 0; i < distinctedPersons.Count - 1; i++)
					{
						duplicatedPersons.Append(", \"" + distinctedPersons[i] + "\"");
					}
					message = String.Format(Strings.AcceptListDuplicates2, duplicatedPersons.ToString().Substring(2), distinctedPersons[distinctedPersons.Count - 1]);
				}
				if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
				{
					// Answering No keeps the first person for each name, comparing names
					// case-insensitively in the current culture.
					parsedPersons = parsedPersons.Distinct((p) => p.ToString(), StringComparer.CurrentCultureIgnoreCase).ToList();
					result = false;
				}
			}

			// The list is replaced whether or not duplicates were kept.
			Reference.OthersInvolved.ReplaceBy(parsedPersons);
			Reference.OthersInvolved.Project.Persons.Cleanup(oldReferenceOthersInvolved);
			return result;
		}
	}
}
