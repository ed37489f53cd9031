/*
 * Pairs a label with a text editor for one reference property. SetProperty sets up both controls
 * for that property and for the project's edit permission. GetValue renders the property of a
 * reference as editor text, and the Validate methods write the editor's text or selection back to
 * the reference. Label and TextEditor must be assigned before SetProperty, Show or Hide are
 * called; IsRefreshed is only stored here. For persons and publishers, validation parses the text,
 * replaces the collection and then passes the former members to Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi;
using System.Text;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    class ReferencePropertyLabelEditorPair
    {
        /// <summary>
        /// Set only through SetProperty. GetValue and ValidatePersonsEditor read it through
        /// Property, so SetProperty must have run first.
        /// </summary>
        private ReferencePropertyDescriptor _property;

        public bool IsRefreshed { get; set; }
        public ZenlaNia.Controls.Label Label { get; set; }
        public TextEditor TextEditor { get; set; }

        public ReferencePropertyDescriptor Property
        {
            get { return _property; }
        }

        public void Hide()
        {
            Label.Hide();
            TextEditor.Hide();
        }

        /// <summary>
        /// Linked entities become their ToString text, or empty when unset, and the dates come from
        /// the reference's text helpers. Title fields return their tagged form, which matches the
        /// ValidateTitle methods writing TaggedText back. Every other property goes through the
        /// descriptor, with null shown as empty.
        /// </summary>
        internal string GetValue(Reference reference)
        {
            switch (Property.PropertyId)
            {
                case ReferencePropertyId.Periodical:
                    if (reference.Periodical == null)
                        return string.Empty;
                    return reference.Periodical.ToString();

                case ReferencePropertyId.ParentReference:
                    if (reference.ParentReference == null)
                        return string.Empty;
                    return reference.ParentReference.ToString();

                case ReferencePropertyId.SeriesTitle:
                    if (reference.SeriesTitle == null)
                        return string.Empty;
                    return reference.SeriesTitle.ToString();

                case ReferencePropertyId.CreationDate:
                    return reference.GetCreationText();

                case ReferencePropertyId.LastModificationDate:
                    return reference.GetModificationText();

                case ReferencePropertyId.SubtitleTagged:
                    return reference.SubtitleTagged;

                case ReferencePropertyId.TitleTagged:
                    return reference.TitleTagged;

                case ReferencePropertyId.TitleSupplementTagged:
                    return reference.TitleSupplementTagged;

                default:
                    object value = Property.GetValue(reference);
                    return value == null ? string.Empty : value.ToString();
            }
        }

        /// <summary>
        /// Empty text clears the link. Typed text that matches no list item creates a new reference
        /// of the first type returned by GetAllowedParents; First throws if that list is empty. A
        /// selected item that is not a Reference leaves the link unchanged.
        /// </summary>
        internal void ValidateParentReference(Reference reference)
        {
            if (string.IsNullOrEmpty(TextEditor.Text))
            {
                reference.ParentReference = null;
            }
            else if (TextEditor.SelectedItem == null) // Create new reference
            {
                reference.ParentReference = reference.Project.References.Add(reference.ReferenceType.GetAllowedParents().First(), TextEditor.Text);
            }
            else
            {
                if (TextEditor.SelectedItem is Reference parent)
                    reference.ParentReference = parent;
            }
        }

        /// <summary>
        /// Follows the same three cases as ValidateParentReference, but adds a new periodical to
        /// the project.
        /// </summary>
        internal void ValidatePeriodical(Reference reference)
        {
            if (string.IsNullOrEmpty(TextEditor.Text))
            {
                reference.Periodical = null;
            }
            else if (TextEditor.SelectedItem == null) // Create new periodical
            {
                reference.Periodical = reference.Project.Periodicals.Add(TextEditor.Text);
            }
            else
            {
                if (TextEditor.SelectedItem is Periodical periodical)
                    reference.Periodical = periodical;
            }
        }

        /// <summary>
        /// Returns false when the text holds only separators, or when the user declines to keep
        /// duplicate names; otherwise it returns true.
        /// </summary>
        internal bool ValidatePersonsEditor(Form dialogOwner, Reference reference)
        {
            // Get old values
            ReferencePersonCollection personCollection = (ReferencePersonCollection)Property.GetValue(reference);
            // Snapshot taken before the collection is cleared or replaced, so Cleanup still
            // receives the former members.
            var oldPersons = new List<Person>(personCollection);

            // Only spaces are trimmed here, to test for an empty field; the next trim starts again
            // from the untrimmed text.
            var text = TextEditor.Text.Trim(' ');
            if (string.IsNullOrEmpty(text))
            {
                personCollection.Clear();
                reference.Project.Persons.Cleanup(oldPersons);
                return true;
            }

            // Example: ";;" passes the first check, becomes empty here, and returns false without
            // changing anything.
            text = TextEditor.Text.Trim(';', ',');
            if (string.IsNullOrEmpty(text))
                return false;

            var oldText = personCollection.ToString();
            // Unchanged text ends the method before parsing, so an untouched field costs nothing.
            if (oldText.Equals(text))
                return true;

            // A comma selects "Last, First" parsing, for example "Doe, Jane; Roe, Max". The
            // Organizations collection always keeps whole names.
            var settings = (personCollection != reference.Organizations) && text.IndexOf(",", StringComparison.Ordinal) != -1 ?
                           PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma : PersonTextParserSettings.Semicolon_KeepAsFullName;
            // Duplicates are parsed through so that the user can be asked about them below.
            settings.AllowDuplicates = true;

            var newPersons = PersonTextParser.ParseJoinedPersonNames(text, settings, reference.Project);

            // Parsing can normalise the text back to the current value; in that case nothing is
            // written.
            if (string.CompareOrdinal(newPersons.ToString(), oldText) == 0)
                return true;

            bool result = true;

            var duplicates = newPersons.GetFullNameDuplicates();
            if (duplicates.Any())
            {
                string message;
                if (duplicates.Count == 1)
                {
                    message = string.Format(Strings.AcceptListDuplicates1, duplicates[0].ToString());
                }
                else
                {
                    // Example: for duplicates A, B and C, the loop builds `, "A", "B"`.
                    // Substring(2) drops the leading ", ", and C fills the format's last slot
                    // separately.
                    var b = new StringBuilder();
                    for (int i = 0; i < duplicates.Count - 1; i++)
                    {
                        b.Append(", \"" + duplicates[i].ToString() + "\"");
                    }
                    message = string.Format(Strings.AcceptListDuplicates2, b.ToString().Substring(2), duplicates[duplicates.Count - 1].ToString());
                }

                // Answering No removes names that are equal ignoring case and reports false.
                // Answering Yes keeps the duplicates.
                if (MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    newPersons = newPersons.Distinct(p => p.ToString(), StringComparer.CurrentCultureIgnoreCase).ToList();
                    result = false;
                }
            }

            // The new list replaces the old members and is written back through the descriptor.
            // Cleanup then receives the former members.
            personCollection.ReplaceBy(newPersons);
            Property.SetValue(reference, personCollection);
            personCollection.Project.Persons.Cleanup(oldPersons);
            return result;
        }

        /// <summary>
        /// Trims spaces and semicolons before comparing with the current text. The method returns
        /// true on every path.
        /// </summary>
        internal bool ValidatePublishersEditor(Reference reference)
        {
            var text = TextEditor.Text.Trim(' ', ';');
            var oldText = reference.Publishers.ToString();

            if (string.CompareOrdinal(text, oldText) == 0)
                return true;

            var oldPublishers = new List<Publisher>(reference.Publishers);

            // An empty field clears the publishers and passes the former ones to Cleanup.
            if (string.IsNullOrEmpty(text))
            {
                reference.Publishers.Clear();
                reference.Project.Publishers.Cleanup(oldPublishers);
                return true;
            }

            var publishers = PublisherTextParser.Parse(text, reference.Project);

            // Parsing can reproduce the current text, and then nothing is replaced.
            if (string.CompareOrdinal(publishers.ToString(), oldText) == 0)
                return true;

            reference.Publishers.ReplaceBy(publishers);
            reference.Project.Publishers.Cleanup(oldPublishers);
            return true;
        }

        /// <summary>
        /// Follows the same three cases as ValidatePeriodical, but for series titles.
        /// </summary>
        internal void ValidateSeriesTitle(Reference reference)
        {
            if (string.IsNullOrEmpty(TextEditor.Text))
            {
                reference.SeriesTitle = null;
            }
            else if (TextEditor.SelectedItem == null) // Create new series title
            {
                reference.SeriesTitle = reference.Project.SeriesTitles.Add(TextEditor.Text);
            }
            else
            {
                if (TextEditor.SelectedItem is SeriesTitle seriesTitle)
                    reference.SeriesTitle = seriesTitle;
            }
        }

        /// <summary>
        /// The tagged text is stored so that markup in the subtitle survives the round trip with
        /// GetValue.
        /// </summary>
        internal void ValidateSubtitle(Reference reference)
        {
            reference.SubtitleTagged = TextEditor.TaggedText;
        }

        internal void ValidateTitle(Reference reference)
        {
            reference.TitleTagged = TextEditor.TaggedText;
        }

        internal void ValidateTitleSupplement(Reference reference)
        {
            reference.TitleSupplementTagged = TextEditor.TaggedText;
        }

        /// <summary>
        /// Nothing changes when the same descriptor is set again, unless force is true. For
        /// example, force lets a new reference or a changed permission reapply the styling.
        /// </summary>
        public void SetProperty(ReferencePropertyDescriptor property, Reference reference, bool force = false)
        {
            if (!force && property == _property)
                return;

            // Only ReadWrite counts as edit permission; every other resolved permission makes the
            // editor read-only or display-only.
            bool hasEditPersmission = reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            _property = property;

            if (TextEditor != null)
            {
                // The editor is named after the property's enum value.
                TextEditor.Name = _property.PropertyEnum.ToString();
            }

            switch (_property.PropertyId)
            {
                // Link-style labels here only when editing is allowed, and the editor then offers
                // a fixed drop-down list.
                case ReferencePropertyId.IsLocatedIn:
                case ReferencePropertyId.OriginalWork:
                case ReferencePropertyId.ReferenceMatches:
                case ReferencePropertyId.Categories:
                case ReferencePropertyId.TableOfContents:
                    Label.Style = (hasEditPersmission ? LabelStyle.Link : LabelStyle.Default);
                    Label.Text = property.GetNameLocalized(reference).AppendColon();
                    TextEditor.BackColor = Color.White;
                    TextEditor.DropDownStyle = hasEditPersmission ? DropDownStyle.DropDownList : DropDownStyle.Editable;
                    TextEditor.ReadOnly = !hasEditPersmission;
                    break;

                case ReferencePropertyId.CustomField1:
                case ReferencePropertyId.CustomField2:
                case ReferencePropertyId.CustomField3:
                case ReferencePropertyId.CustomField4:
                case ReferencePropertyId.CustomField5:
                case ReferencePropertyId.CustomField6:
                case ReferencePropertyId.CustomField7:
                case ReferencePropertyId.CustomField8:
                case ReferencePropertyId.CustomField9:
                    Label.Style = (hasEditPersmission ? LabelStyle.Link : LabelStyle.Default);
                    Label.Text = property.GetNameLocalized(reference).AppendColon();
                    TextEditor.BackColor = Color.White;
                    // The drop-down style comes from the project's settings for this custom field,
                    // but only when editing is allowed.
                    TextEditor.DropDownStyle = hasEditPersmission ? reference.Project.ProjectSettings.CustomFields[property].DropDownStyle : DropDownStyle.Editable;
                    TextEditor.ReadOnly = !hasEditPersmission;
                    break;

                // Both dates are always read-only and use the scheme's read-only colour. Their
                // labels are links even without edit permission.
                case ReferencePropertyId.CreationDate:
                case ReferencePropertyId.LastModificationDate:
                    Label.Style = LabelStyle.Link;
                    Label.Text = property.GetNameLocalized(reference).AppendColon();
                    TextEditor.BackColor = reference.Project.ProjectSettings.ColorScheme.ReadOnly;
                    TextEditor.DropDownStyle = DropDownStyle.Editable;
                    TextEditor.ReadOnly = true;
                    break;

                // Plain labels; with permission the editor becomes a fixed drop-down list.
                case ReferencePropertyId.CategoryNames:
                case ReferencePropertyId.CategoriesKeywordsSource:
                case ReferencePropertyId.CategoriesKeywordsTarget:
                    Label.Style = LabelStyle.Default;
                    Label.Text = property.GetNameLocalized(reference).AppendColon();
                    TextEditor.BackColor = Color.White;
                    TextEditor.DropDownStyle = hasEditPersmission ? DropDownStyle.DropDownList : DropDownStyle.Editable;
                    TextEditor.ReadOnly = !hasEditPersmission;
                    break;

                case ReferencePropertyId.PageRange:
                    Label.Style = (hasEditPersmission ? LabelStyle.Link : LabelStyle.Default);
                    // The caption comes from a resource key built from the page range's numbering
                    // type instead of the property's localized name.
                    Label.Text = ControlTexts.ResourceManager.GetString("PageRangeNumberingTypeFormCaption_" + reference.PageRange.NumberingType.ToString()).AppendColon();
                    TextEditor.BackColor = Color.White;
                    TextEditor.DropDownStyle = DropDownStyle.Editable;
                    TextEditor.ReadOnly = !hasEditPersmission;
                    break;

                // With permission these fields get an editable drop-down, so text can be typed
                // that matches no list item; the Validate methods then create a new entry from
                // that text.
                case ReferencePropertyId.ParentReference:
                case ReferencePropertyId.Periodical:
                case ReferencePropertyId.EBookDeviceType:
                case ReferencePropertyId.SeriesTitle:
                    Label.Style = LabelStyle.Default;
                    Label.Text = property.GetNameLocalized(reference).AppendColon();
                    TextEditor.BackColor = Color.White;
                    TextEditor.DropDownStyle = hasEditPersmission ? DropDownStyle.DropDown : DropDownStyle.Editable;
                    TextEditor.ReadOnly = !hasEditPersmission;
                    break;

                case ReferencePropertyId.Abstract:
                case ReferencePropertyId.AbstractOriginal:
                case ReferencePropertyId.AuthorAddress:
                case ReferencePropertyId.AvailableOnKeywords:
                case ReferencePropertyId.Notes:
                case ReferencePropertyId.AbstractRtf:
                case ReferencePropertyId.EvaluationRtf:
                case ReferencePropertyId.TableOfContentsRtf:
                    Label.Style = (hasEditPersmission ? LabelStyle.Link : LabelStyle.Default);
                    Label.Text = property.GetNameLocalized(reference).AppendColon();
                    TextEditor.BackColor = Color.White;
                    TextEditor.DropDownStyle = DropDownStyle.Editable;
                    TextEditor.ReadOnly = !hasEditPersmission;
                    break;

                case ReferencePropertyId.CitationKey:
                    Label.Style = (hasEditPersmission ? LabelStyle.Link : LabelStyle.Default);
                    Label.Text = property.GetNameLocalized(reference).AppendColon();
                    // The key is read-only when editing is not allowed or when the key is updated
                    // automatically.
                    if (!hasEditPersmission || reference.CitationKeyUpdateType == UpdateType.Automatic)
                    {
                        TextEditor.ReadOnly = true;
                        TextEditor.BackColor = reference.Project.ProjectSettings.ColorScheme.ReadOnly;
                    }
                    else
                    {
                        TextEditor.ReadOnly = false;
                        TextEditor.BackColor = Color.White;
                    }
                    TextEditor.DropDownStyle = DropDownStyle.Editable;
                    break;

                case ReferencePropertyId.EBookDRMProtectionType:
                    // The label is a link only if editing is allowed and the reference type has
                    // the DRM protection core field.
                    Label.Style = hasEditPersmission && reference.HasCoreField(ReferenceTypeCoreFieldId.DRMProtectionType) ? LabelStyle.Link : LabelStyle.Default;
                    Label.Text = property.GetNameLocalized(reference).AppendColon();
                    TextEditor.BackColor = Color.White;
                    TextEditor.DropDownStyle = DropDownStyle.Editable;
                    TextEditor.ReadOnly = !hasEditPersmission;
                    break;
                // Every other property gets a plain label and an editable text field that is
                // read-only without permission.
                default:
                    Label.Style = LabelStyle.Default;
                    Label.Text = property.GetNameLocalized(reference).AppendColon();
                    TextEditor.BackColor = Color.White;
                    TextEditor.DropDownStyle = DropDownStyle.Editable;
                    TextEditor.ReadOnly = !hasEditPersmission;
                    break;
            }
        }

        public void Show()
        {
            Label.Show();
            TextEditor.Show();
        }
    }
}
