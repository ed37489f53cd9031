/*
 * Lays out, labels and localizes the rows of the additional reference fields form, routes its
 * toolbar commands, and turns its event subscriptions on or off. Localize sizes every row from the
 * same few scaled measures taken from the scroll panel's client width, and sets each label from
 * the localized name of its reference property. RefreshControlPositions later right-aligns the
 * header label and picture and stacks any lost-field rows below their explanation text.
 * PerformCommand picks its action from whichever editor has focus when the link shortcut arrives.
 * ObserveProject and ObserveReference attach or detach the project collection and reference
 * handlers, and each call with true needs a matching call with false.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class AdditionalFieldsForm : ProjectShellForm, ICitaviEntityDataForm
    {
        #region Methods

        /// <summary>
        /// Rebuilds every localized text and the horizontal layout of each field row, then hands
        /// over to base.Localize last.
        /// </summary>
        public override void Localize()
        {
            // The label's old position and size are saved before localizing so its right edge can
            // stay put when the new text changes its width. For example, with a left of 400 and a
            // width of 100, the right edge is 500; if the localized width becomes 130, Left
            // becomes 400 + 100 - 130 = 370.
            var tempPoint = showOnReferenceTabLabel.Location;
            var tempSize = showOnReferenceTabLabel.Size;
            this.LocalizeControls(showOnReferenceTabLabel, titleLabel, autoShowFieldsWithValuesCheckBox);
            showOnReferenceTabLabel.Left = tempPoint.X + tempSize.Width - showOnReferenceTabLabel.Size.Width;

            // Every row uses the same four measures. Labels end 2 unscaled units before the
            // editors start. The editors stretch to 45 scaled units short of the panel's right
            // edge, and the checkbox sits 10 units into that margin. Taking each scaled value as
            // unchanged, with EditorLeft 150 and a client width of 600, editorWidth is 600 - 150 -
            // 45 = 405 and indicatorLeft is 600 - 45 + 10 = 565.
            var editorLeft = (EditorLeft - 2).ScaleX();
            var editorStart = EditorLeft.ScaleX();
            var editorEnd = 45.ScaleX();
            var editorWidth = scrollPanel.ClientRectangle.Width - editorStart - editorEnd;
            var indicatorStart = 10.ScaleX();
            var indicatorLeft = scrollPanel.ClientRectangle.Width - editorEnd + indicatorStart;

            // Each block below repeats one pattern for one property: label width, localized
            // property name with a colon, editor left and width, and checkbox left. A new field
            // row needs all five lines to line up with the others.
            notesLabel.Width = editorLeft;
            notesLabel.Text = ReferencePropertyDescriptor.Notes.GetNameLocalized(Reference, true).AppendColon();
            notesEditor.Left = editorStart;
            notesEditor.Width = editorWidth;
            notesCheckBox.Left = indicatorLeft;


            affiliationLabel.Width = editorLeft;
            affiliationLabel.Text = ReferencePropertyDescriptor.Affiliation.GetNameLocalized(Reference, true).AppendColon();
            affiliationEditor.Left = editorStart;
            affiliationEditor.Width = editorWidth;
            affiliationCheckBox.Left = indicatorLeft;


            othersInvolvedLabel.Width = editorLeft;
            othersInvolvedLabel.Text = ReferencePropertyDescriptor.OthersInvolved.GetNameLocalized(Reference, true).AppendColon();
            othersInvolvedEditor.Left = editorStart;
            othersInvolvedEditor.Width = editorWidth;
            othersInvolvedCheckBox.Left = indicatorLeft;


            translatorLabel.Width = editorLeft;
            translatorLabel.Text = ReferencePropertyDescriptor.Translators.GetNameLocalized(Reference, true).AppendColon();
            translatorEditor.Left = editorStart;
            translatorEditor.Width = editorWidth;
            translatorCheckBox.Left = indicatorLeft;


            originalPublicationLabel.Width = editorLeft;
            originalPublicationLabel.Text = ReferencePropertyDescriptor.OriginalPublication.GetNameLocalized(Reference, true).AppendColon();
            originalPublicationEditor.Left = editorStart;
            originalPublicationEditor.Width = editorWidth;
            originalPublicationCheckBox.Left = indicatorLeft;


            languageLabel.Width = editorLeft;
            languageLabel.Text = ReferencePropertyDescriptor.Language.GetNameLocalized(Reference, true).AppendColon();
            languageEditor.Left = editorStart;
            languageEditor.Width = editorWidth;
            languageCheckBox.Left = indicatorLeft;


            additionsLabel.Width = editorLeft;
            additionsLabel.Text = ReferencePropertyDescriptor.Additions.GetNameLocalized(Reference, true).AppendColon();
            additionsEditor.Left = editorStart;
            additionsEditor.Width = editorWidth;
            additionsCheckBox.Left = indicatorLeft;


            priceLabel.Width = editorLeft;
            priceLabel.Text = ReferencePropertyDescriptor.Price.GetNameLocalized(Reference, true).AppendColon();
            priceEditor.Left = editorStart;
            priceEditor.Width = editorWidth;
            priceCheckBox.Left = indicatorLeft;


            pageCountLabel.Width = editorLeft;
            pageCountLabel.Text = ReferencePropertyDescriptor.PageCount.GetNameLocalized(Reference, true).AppendColon();
            pageCountEditor.Left = editorStart;
            pageCountEditor.Width = editorWidth;
            pageCountCheckBox.Left = indicatorLeft;


            pubMedIdLabel.Width = editorLeft;
            pubMedIdLabel.Text = ReferencePropertyDescriptor.PubMedId.GetNameLocalized(Reference, true).AppendColon();
            pubMedIdEditor.Left = editorStart;
            pubMedIdEditor.Width = editorWidth;
            pubMedIdCheckBox.Left = indicatorLeft;


            pmcIdLabel.Width = editorLeft;
            pmcIdLabel.Text = ReferencePropertyDescriptor.PmcId.GetNameLocalized(Reference, true).AppendColon();
            pmcIdEditor.Left = editorStart;
            pmcIdEditor.Width = editorWidth;
            pmcIdCheckBox.Left = indicatorLeft;


            arxivIdLabel.Width = editorLeft;
            arxivIdLabel.Text = ReferencePropertyDescriptor.ArxivId.GetNameLocalized(Reference, true).AppendColon();
            arxivIdEditor.Left = editorStart;
            arxivIdEditor.Width = editorWidth;
            arxivIdCheckBox.Left = indicatorLeft;


            titleInOtherLanguagesLabel.Width = editorLeft;
            titleInOtherLanguagesLabel.Text = ReferencePropertyDescriptor.TitleInOtherLanguages.GetNameLocalized(Reference, true).AppendColon();
            titleInOtherLanguagesEditor.Left = editorStart;
            titleInOtherLanguagesEditor.Width = editorWidth;
            titleInOtherLanguagesCheckBox.Left = indicatorLeft;


            parallelTitleLabel.Width = editorLeft;
            parallelTitleLabel.Text = ReferencePropertyDescriptor.ParallelTitle.GetNameLocalized(Reference, true).AppendColon();
            parallelTitleEditor.Left = editorStart;
            parallelTitleEditor.Width = editorWidth;
            parallelTitleCheckBox.Left = indicatorLeft;


            uniformTitleLabel.Width = editorLeft;
            uniformTitleLabel.Text = ReferencePropertyDescriptor.UniformTitle.GetNameLocalized(Reference, true).AppendColon();
            uniformTitleEditor.Left = editorStart;
            uniformTitleEditor.Width = editorWidth;
            uniformTitleCheckBox.Left = indicatorLeft;


            translatedTitleLabel.Width = editorLeft;
            translatedTitleLabel.Text = ReferencePropertyDescriptor.TranslatedTitle.GetNameLocalized(Reference, true).AppendColon();
            translatedTitleEditor.Left = editorStart;
            translatedTitleEditor.Width = editorWidth;
            translatedTitleCheckBox.Left = indicatorLeft;


            sourceOfBibliographicInformationLabel.Width = editorLeft;
            sourceOfBibliographicInformationLabel.Text = ReferencePropertyDescriptor.SourceOfBibliographicInformation.GetNameLocalized(Reference, true).AppendColon();
            sourceOfBibliographicInformationEditor.Left = editorStart;
            sourceOfBibliographicInformationEditor.Width = editorWidth;
            sourceOfBibliographicInformationCheckBox.Left = indicatorLeft;

            // The editor's text is assigned after the refresh, so whatever the refresh left in the
            // editor, it ends up showing the reference's current value.
            RefreshSourceOfBibliographicInformationEditor(sourceOfBibliographicInformationEditor);
            sourceOfBibliographicInformationEditor.Text = Reference.SourceOfBibliographicInformation;


            createdByLabel.Width = editorLeft;
            createdByLabel.Text = ReferencePropertyDescriptor.CreatedBy.GetNameLocalized(Reference, true).AppendColon();
            createdByEditor.Left = editorStart;
            createdByEditor.Width = editorWidth;
            createdByCheckBox.Left = indicatorLeft;


            modifiedByLabel.Width = editorLeft;
            modifiedByLabel.Text = ReferencePropertyDescriptor.ModifiedBy.GetNameLocalized(Reference, true).AppendColon();
            modifiedByEditor.Left = editorStart;
            modifiedByEditor.Width = editorWidth;
            modifiedByCheckBox.Left = indicatorLeft;


            originalCheckedByLabel.Width = editorLeft;
            originalCheckedByLabel.Text = ReferencePropertyDescriptor.OriginalCheckedBy.GetNameLocalized(Reference, true).AppendColon();
            originalCheckedByEditor.Left = editorStart;
            originalCheckedByEditor.Width = editorWidth;
            originalCheckedByCheckBox.Left = indicatorLeft;


            customField1Label.Width = editorLeft;
            customField1Label.Text = ReferencePropertyDescriptor.CustomField1.GetNameLocalized(Reference, true).AppendColon();
            customField1Editor.Left = editorStart;
            customField1Editor.Width = editorWidth;
            customField1CheckBox.Left = indicatorLeft;


            customField2Label.Width = editorLeft;
            customField2Label.Text = ReferencePropertyDescriptor.CustomField2.GetNameLocalized(Reference, true).AppendColon();
            customField2Editor.Left = editorStart;
            customField2Editor.Width = editorWidth;
            customField2CheckBox.Left = indicatorLeft;


            customField3Label.Width = editorLeft;
            customField3Label.Text = ReferencePropertyDescriptor.CustomField3.GetNameLocalized(Reference, true).AppendColon();
            customField3Editor.Left = editorStart;
            customField3Editor.Width = editorWidth;
            customField3CheckBox.Left = indicatorLeft;


            customField4Label.Width = editorLeft;
            customField4Label.Text = ReferencePropertyDescriptor.CustomField4.GetNameLocalized(Reference, true).AppendColon();
            customField4Editor.Left = editorStart;
            customField4Editor.Width = editorWidth;
            customField4CheckBox.Left = indicatorLeft;


            customField5Label.Width = editorLeft;
            customField5Label.Text = ReferencePropertyDescriptor.CustomField5.GetNameLocalized(Reference, true).AppendColon();
            customField5Editor.Left = editorStart;
            customField5Editor.Width = editorWidth;
            customField5CheckBox.Left = indicatorLeft;


            customField6Label.Width = editorLeft;
            customField6Label.Text = ReferencePropertyDescriptor.CustomField6.GetNameLocalized(Reference, true).AppendColon();
            customField6Editor.Left = editorStart;
            customField6Editor.Width = editorWidth;
            customField6CheckBox.Left = indicatorLeft;


            customField7Label.Width = editorLeft;
            customField7Label.Text = ReferencePropertyDescriptor.CustomField7.GetNameLocalized(Reference, true).AppendColon();
            customField7Editor.Left = editorStart;
            customField7Editor.Width = editorWidth;
            customField7CheckBox.Left = indicatorLeft;


            customField8Label.Width = editorLeft;
            customField8Label.Text = ReferencePropertyDescriptor.CustomField8.GetNameLocalized(Reference, true).AppendColon();
            customField8Editor.Left = editorStart;
            customField8Editor.Width = editorWidth;
            customField8CheckBox.Left = indicatorLeft;


            customField9Label.Width = editorLeft;
            customField9Label.Text = ReferencePropertyDescriptor.CustomField9.GetNameLocalized(Reference, true).AppendColon();
            customField9Editor.Left = editorStart;
            customField9Editor.Width = editorWidth;
            customField9CheckBox.Left = indicatorLeft;

            lostFieldsExplanationEditor.Text = ZenlaNia.Resources.ControlTexts.AdditionalFieldsForm_lostFieldsExplanationEditor;

            // Lost fields are visited in the order of _lostFieldProperties. A property with no
            // matching entry in _lostFields is skipped, because List.Find returns null when
            // nothing matches. These rows have no checkbox, so only the label and editor are
            // placed.
            foreach (var property in _lostFieldProperties)
            {
                var lostField = _lostFields.Find(item => item.Property == property);
                if (lostField == null)
                    continue;

                lostField.Label.Width = editorLeft;
                lostField.Label.Text = lostField.Property.GetNameLocalized(Reference, true).AppendColon();
                lostField.TextEditor.Left = editorStart;
                lostField.TextEditor.Width = editorWidth;
            }

            // The reference's own string form is shown as the header before the base class
            // finishes localizing.
            referenceLabel.Text = Reference.ToString();
            base.Localize();
        }

        /// <summary>
        /// Builds a title of the form "&lt;form text&gt; - &lt;project type name&gt; - &lt;product
        /// name&gt;". The form text is looked up by the form's Name.
        /// </summary>
        public override void LocalizeFormText()
        {
            var suffix = $"{Project.ProjectType.GetEnumName()} - {ProductName}";
            var localizedText = ResourceHelper.GetFormText(Name);
            Text = $"{localizedText} - {suffix}";
        }

        /// <summary>
        /// Runs a toolbar command while all toolbar events are switched off, so that changes made
        /// by the command do not raise further toolbar events during it. The finally block turns
        /// them back on after a normal end, an early return or an exception. Exceptions go to
        /// HandlePerformCommandException instead of propagating.
        /// </summary>
        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                toolbarsManager.EventManager.AllEventsEnabled = false;

                switch (key)
                {
                    case "LinkLabelShortcut":
                        {
                            // The shortcut only acts on a project whose resolved permission is
                            // ReadWrite. In any other case it does nothing, and
                            // base.PerformCommand is not called either.
                            var editAllowed = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
                            if (!editAllowed)
                                return;

                            // The focused editor decides what the shortcut does. In the
                            // affiliation and notes branches, the main form is switched to this
                            // reference in the reference editor with the preview tab active before
                            // the preview is shown. The steps run in that order, so the preview is
                            // drawn into the pane that was just selected.
                            if (affiliationEditor.Focused)
                            {
                                ProjectShell.PrimaryMainForm.ActiveReference = Reference;
                                ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
                                ProjectShell.PrimaryMainForm.ActiveRightPaneTab = RightPaneTab.Preview;
                                ProjectShell.PrimaryMainForm.PreviewControl.ShowReferenceAffiliationPreview(Reference);
                            }
                            else if (notesEditor.Focused)
                            {
                                ProjectShell.PrimaryMainForm.ActiveReference = Reference;
                                ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
                                ProjectShell.PrimaryMainForm.ActiveRightPaneTab = RightPaneTab.Preview;
                                ProjectShell.PrimaryMainForm.PreviewControl.ShowReferenceNotesPreview(Reference);
                            }
                            else if (othersInvolvedEditor.Focused)
                            {
                                // These branches open the matching dialog for the focused field
                                // and do not call base.PerformCommand.
                                ShowOthersInvolvedDialog();
                            }
                            else if (translatorEditor.Focused)
                            {
                                ShowTranslatorsDialog();
                            }
                            else if (pageCountEditor.Focused)
                            {
                                ShowPageCountDialog();
                            }
                            else if (pubMedIdEditor.Focused)
                            {
                                // These three identifier fields ask ReferenceUtility to complete
                                // the reference's title data. Each passes its own identifier type:
                                // PubMed, PMC or arXiv.
                                ReferenceUtility.CompleteTitleData(Reference, this, DataExchange.ReferenceIdentifierType.PubMedId);
                            }
                            else if (pmcIdEditor.Focused)
                            {
                                ReferenceUtility.CompleteTitleData(Reference, this, DataExchange.ReferenceIdentifierType.PmcId);
                            }
                            else if (arxivIdEditor.Focused)
                            {
                                ReferenceUtility.CompleteTitleData(Reference, this, DataExchange.ReferenceIdentifierType.Arxiv);
                            }
                            else
                            {
                                // This is the fallback when none of the fields above has focus.
                                // property stays null unless one of the nine custom-field editors
                                // is focused.
                                ReferencePropertyDescriptor property = null;
                                if (customField1Editor.Focused)
                                {
                                    // The focused custom-field editor is validated before its
                                    // dialog opens, so the dialog sees the value only after that
                                    // editor's validation has run.
                                    customField1Editor.Validate();
                                    property = ReferencePropertyDescriptor.CustomField1;
                                }
                                else if (customField2Editor.Focused)
                                {
                                    customField2Editor.Validate();
                                    property = ReferencePropertyDescriptor.CustomField2;
                                }
                                else if (customField3Editor.Focused)
                                {
                                    customField3Editor.Validate();
                                    property = ReferencePropertyDescriptor.CustomField3;
                                }
                                else if (customField4Editor.Focused)
                                {
                                    customField4Editor.Validate();
                                    property = ReferencePropertyDescriptor.CustomField4;
                                }
                                else if (customField5Editor.Focused)
                                {
                                    customField5Editor.Validate();
                                    property = ReferencePropertyDescriptor.CustomField5;
                                }
                                else if (customField6Editor.Focused)
                                {
                                    customField6Editor.Validate();
                                    property = ReferencePropertyDescriptor.CustomField6;
                                }
                                else if (customField7Editor.Focused)
                                {
                                    customField7Editor.Validate();
                                    property = ReferencePropertyDescriptor.CustomField7;
                                }
                                else if (customField8Editor.Focused)
                                {
                                    customField8Editor.Validate();
                                    property = ReferencePropertyDescriptor.CustomField8;
                                }
                                else if (customField9Editor.Focused)
                                {
                                    customField9Editor.Validate();
                                    property = ReferencePropertyDescriptor.CustomField9;
                                }

                                // The custom-field dialog opens only when a custom-field editor
                                // had focus. Otherwise nothing is shown here.
                                if (property != null)
                                    ProjectShell.ShowCustomFieldDialog(this, property);

                                // Only this fallback branch passes the shortcut on to the base
                                // class. It does so whether or not a custom-field dialog was
                                // shown.
                                base.PerformCommand(key, tool, listToolItem, tag);
                            }

                            break;
                        }

                    // Every key other than the link shortcut is handled entirely by the base
                    // class.
                    default:
                        {
                            base.PerformCommand(key, tool, listToolItem, tag);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
            finally
            {
                toolbarsManager.EventManager.AllEventsEnabled = true;
            }
        }

        /// <summary>
        /// Attaches the handlers to the change events of five project collections when start is
        /// true, and detaches them when it is false. Each += adds another delegate, so two start
        /// calls in a row would make each handler run twice. Each -= removes one occurrence and
        /// does nothing if that handler is absent.
        /// </summary>
        private void ObserveProject(bool start)
        {
            if (start)
            {
                Project.Periodicals.CollectionChanged += projectPeriodicals_CollectionChanged;
                Project.Persons.CollectionChanged += projectPersons_CollectionChanged;
                Project.Publishers.CollectionChanged += projectPublishers_CollectionChanged;
                Project.References.CollectionChanged += projectReferences_CollectionChanged;
                Project.SeriesTitles.CollectionChanged += projectSeriesTitles_CollectionChanged;
            }
            else
            {
                Project.Periodicals.CollectionChanged -= projectPeriodicals_CollectionChanged;
                Project.Persons.CollectionChanged -= projectPersons_CollectionChanged;
                Project.Publishers.CollectionChanged -= projectPublishers_CollectionChanged;
                Project.References.CollectionChanged -= projectReferences_CollectionChanged;
                Project.SeriesTitles.CollectionChanged -= projectSeriesTitles_CollectionChanged;
            }
        }

        /// <summary>
        /// Same on/off contract as ObserveProject, but for the reference's PropertyChanged event.
        /// The true and false calls should be paired one to one.
        /// </summary>
        private void ObserveReference(bool start)
        {
            if (start)
                Reference.PropertyChanged += reference_PropertyChanged;
            else
                Reference.PropertyChanged -= reference_PropertyChanged;
        }

        /// <summary>
        /// Recomputes the header positions and the vertical stack of lost-field rows from the
        /// current sizes of other controls. It must run after those controls have their final
        /// widths.
        /// </summary>
        private void RefreshControlPositions()
        {
            // The header label is right-aligned with the right edge of the others-involved
            // checkbox, and the picture box is then right-aligned with the label. The label has to
            // be placed first, because the picture box is placed from it.
            showOnReferenceTabLabel.Left = othersInvolvedCheckBox.Left + othersInvolvedCheckBox.Width - showOnReferenceTabLabel.Width;
            showOnReferenceTabPictureBox.Left = showOnReferenceTabLabel.Left + showOnReferenceTabLabel.Width - showOnReferenceTabPictureBox.Width;

            // With no lost fields, the explanation text and the rows are left as they are.
            if (_lostFields.Any())
            {
                // The explanation's width is set to the right edge coordinate of the last
                // custom-field editor. The rows start 10 scaled units below the explanation.
                lostFieldsExplanationEditor.Width = customField9Editor.Right;
                var nextControlTop = lostFieldsExplanationEditor.Bottom + 10.ScaleY();
                foreach (var lostField in _lostFields)
                {
                    // Each label sits 3 scaled units lower than its editor. Each next row starts
                    // one pixel before the previous editor's bottom, so adjacent editors overlap
                    // by one pixel. For example, with scaled values taken as unchanged and an
                    // explanation bottom of 300, the first editor is at 310 with its label at 313.
                    // With an editor height of 22, the next editor is at 331.
                    lostField.Label.Top = nextControlTop + 3.ScaleY();
                    lostField.TextEditor.Top = nextControlTop;
                    nextControlTop += lostField.TextEditor.Height - 1;
                }
            }
        }

        #endregion
    }
}
