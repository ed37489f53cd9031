/*
 * Handles the events of the form that edits a knowledge item's text, core statement, categories,
 * groups, keywords, quotation type and page range. Word processor events only set shared state:
 * `_wordProcessorEntered`, `_dirty`, `_lastTextEditorModified` and
 * `_gotUpdateToolbarsEventFromWordProcessor`. Property changes on `_workingKnowledgeItem` are
 * routed by descriptor so that only the matching editor is reloaded, while a reset reloads them
 * all. Accessors expose toolbars and the text editor by id. The form also acts as a message filter
 * that reacts to mouse-down messages by calling `EvaluateMessageFilterMouseDown`.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.WordProcessing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
    {
        #region Methods
  
        /// <summary>
        /// Records that the word processor has received focus; nothing in this file clears the flag
        /// again.
        /// </summary>
        private void wordProcessor_Enter(object sender, EventArgs e)
        {
            Telemetry.TrackTrace(nameof(KnowledgeItemTextForm) + " > " + nameof(wordProcessor_Enter));
            _wordProcessorEntered = true;
        }
        /// <summary>
        /// Every edit in the word processor marks the form dirty and stamps the local time of the
        /// latest change.
        /// </summary>
        private void wordProcessor_Modified(object Sender)
        {
            _dirty = true;
            _lastTextEditorModified = DateTime.Now;
        }
        /// <summary>
        /// The context menu depends on the resolved permission. Only ReadWrite gets the full menu,
        /// and any other value gets the read-only one.
        /// </summary>
        private void wordProcessor_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button is MouseButtons.Right)
            {
                if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved is ProjectPermissionResolved.ReadWrite)
                    toolbarsManager.ShowPopup("WordProcessorContextMenu");
                else
                    toolbarsManager.ShowPopup("WordProcessorContextMenuReadOnly");
            }
        }
        /// <summary>
        /// Only sets a flag. No toolbar is updated inside this handler.
        /// </summary>
        private void wordProcessor_UpdateToolbar(object Sender)
        {
            _gotUpdateToolbarsEventFromWordProcessor = true;
        }
        /// <summary>
        /// The order of the early exits matters. A sender that is not a KnowledgeItem is ignored. A
        /// missing working item is traced as a warning. While events are suspended, nothing is
        /// refreshed and the form does not become dirty.
        /// </summary>
        private void workingKnowledgeItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var knowledgeItem = sender as KnowledgeItem;
            if (knowledgeItem is null)
                return;

            // `descriptor` is null when the event args are plain PropertyChangedEventArgs or carry
            // a descriptor of another type.
            var citaviPropertyChange = e as CitaviPropertyChangedEventArgs;
            var descriptor = citaviPropertyChange?.PropertyDescriptor as KnowledgeItemPropertyDescriptor;

            // This checks the form's field, not the sender, so a change raised by any
            // KnowledgeItem reaches the code below.
            if (_workingKnowledgeItem is null)
            {
                Telemetry.TrackTrace("_workinglKnowledgeItem is null", SeverityLevel.Warning,
                                           new System.ValueTuple<string, object>("Sender", knowledgeItem.ToStringSafe()));
                return;
            }

            if (_eventsSuspended)
                return;

            // CoreStatementUpdateType changes neither refresh an editor nor make the form dirty.
            if (descriptor == KnowledgeItemPropertyDescriptor.CoreStatementUpdateType)
                return;

            // Every change that gets past the checks above marks the form dirty, even one with a
            // null descriptor.
            _dirty = true;

            // A null `citaviPropertyChange` counts as no reset. A reset reloads every editor from
            // the working item and then returns.
            if (citaviPropertyChange?.IsReset ?? false)
            {
                // Without a Reference, the reference label, quotation type, icon and page range
                // keep their earlier values.
                if (_workingKnowledgeItem.Reference is not null)
                {
                    referenceLabel.Text = _workingKnowledgeItem.Reference.ToString();
                    quotationTypeEditor.SelectedItem = _workingKnowledgeItem.QuotationType;
                    var icon = _workingKnowledgeItem.GetIcon();
                    quotationTypeEditor.LeftIcon = icon;
                    quotationTypeButton.Image = icon.ScaleBitmap();
                    pageRangeEditor.Text = _workingKnowledgeItem.PageRange.ToString();
                    RefreshPageRangeLabel();
                }
                LocalizeFormText();

                // Assigning only on a difference leaves an unchanged editor untouched.
                // String.Equals(string) compares ordinally.
                if (!coreStatementEditor.Text.Equals(_workingKnowledgeItem.CoreStatement))
                {
                    coreStatementEditor.Text = _workingKnowledgeItem.CoreStatement;
                }

                // Stored RTF content is loaded together with its complexity and source format.
                // Otherwise the editor is cleared to empty text. Both calls pass the resolved
                // permission.
                if (_workingKnowledgeItem.TextRtf.HasRtfContent())
                {
                    wordProcessor.SetRtf(_workingKnowledgeItem.TextRtf, _workingKnowledgeItem.TextComplexity, _workingKnowledgeItem.TextSourceTextFormat, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
                }
                else
                {
                    wordProcessor.SetText(string.Empty, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
                }

                // Loading new content is followed by resetting the editor's default font.
                WordProcessorUtility.ResetDefaultFont(wordProcessor.Editor);

                //_workingKnowledgeItem can be null because the user has removed the wordprocessor quotation
                if (_workingKnowledgeItem is null)
                    return;

                // Unlike the per-descriptor branches below, these three editors are written
                // without comparing first.
                categoriesEditor.Text = _workingKnowledgeItem.Categories.ToString();
                groupsEditor.Text = _workingKnowledgeItem.Groups.ToString();
                keywordsEditor.Text = _workingKnowledgeItem.Keywords.ToString();


                return;
            }

            // A non-reset change without a KnowledgeItemPropertyDescriptor only leaves the form
            // dirty.
            if (descriptor is null)
                return;

            // Each branch below handles one descriptor and returns. Descriptors not listed leave
            // only the dirty flag set.
            if (descriptor == KnowledgeItemPropertyDescriptor.CoreStatement)
            {
                LocalizeFormText();

                if (!coreStatementEditor.Text.Equals(_workingKnowledgeItem.CoreStatement))
                {
                    coreStatementEditor.Text = _workingKnowledgeItem.CoreStatement;
                }

                return;
            }

            if (descriptor == KnowledgeItemPropertyDescriptor.Categories)
            {
                var categoriesStr = _workingKnowledgeItem.Categories.ToString();
                // CompareOrdinal compares character by character, so "A; B" and "A;B" differ and
                // the editor is rewritten.
                if (string.CompareOrdinal(categoriesEditor.Text, categoriesStr) != 0)
                {
                    categoriesEditor.Text = categoriesStr;
                }
                return;
            }

            if (descriptor == KnowledgeItemPropertyDescriptor.Groups)
            {
                var groupsStr = _workingKnowledgeItem.Groups.ToString();
                if (string.CompareOrdinal(groupsEditor.Text, groupsStr) != 0)
                {
                    groupsEditor.Text = groupsStr;
                }
                return;
            }

            if (descriptor == KnowledgeItemPropertyDescriptor.Keywords)
            {
                var keywordsStr = _workingKnowledgeItem.Keywords.ToString();
                if (string.CompareOrdinal(keywordsEditor.Text, keywordsStr) != 0)
                {
                    keywordsEditor.Text = keywordsStr;
                }
                return;
            }

            // The quotation type drives both the editor's selection and the icon, which is shown
            // at editor size and scaled on the button.
            if (descriptor == KnowledgeItemPropertyDescriptor.QuotationType)
            {
                quotationTypeEditor.SelectedItem = _workingKnowledgeItem.QuotationType;
                var icon = _workingKnowledgeItem.GetIcon();

                quotationTypeEditor.LeftIcon = icon;
                quotationTypeButton.Image = icon.ScaleBitmap();

                return;
            }

            // RTF is reloaded only when the stored string differs from the editor's current Rtf.
            // An empty stored text clears the editor on every Text change.
            if (descriptor == KnowledgeItemPropertyDescriptor.Text)
            {
                if (_workingKnowledgeItem.TextRtf.HasRtfContent())
                {
                    if (string.CompareOrdinal(wordProcessor.Editor.Rtf, _workingKnowledgeItem.TextRtf) != 0)
                    {
                        wordProcessor.SetRtf(_workingKnowledgeItem.TextRtf, _workingKnowledgeItem.TextComplexity, _workingKnowledgeItem.TextSourceTextFormat, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
                        WordProcessorUtility.ResetDefaultFont(wordProcessor.Editor);
                        if (_workingKnowledgeItem is null) return;
                    }
                }
                else
                {
                    wordProcessor.SetText(string.Empty, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
                    WordProcessorUtility.ResetDefaultFont(wordProcessor.Editor);
                }
                return;
            }

            // The page range editor and its label are refreshed together.
            if (descriptor == KnowledgeItemPropertyDescriptor.PageRange)
            {
                pageRangeEditor.Text = _workingKnowledgeItem.PageRange.ToString();
                RefreshPageRangeLabel();
                return;
            }
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Identifies this form to the add-on hosting machinery.
        /// </summary>
        protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.KnowledgeItemTextForm;
        /// <summary>
        /// Maps commandbar ids to toolbar keys: Menu to "Menu", SpecialChars to "SpecialChars",
        /// Toolbar to "Standard". Each call wraps the toolbar in a new object, and any other id
        /// yields null.
        /// </summary>
        public KnowledgeItemTextFormCommandbar GetCommandbar(KnowledgeItemTextFormCommandbarId id)
        {
            switch (id)
            {
                case KnowledgeItemTextFormCommandbarId.Menu:
                    return new KnowledgeItemTextFormCommandbar(toolbarsManager.Toolbars["Menu"]);
                case KnowledgeItemTextFormCommandbarId.SpecialChars:
                    return new KnowledgeItemTextFormCommandbar(toolbarsManager.Toolbars["SpecialChars"]);
                case KnowledgeItemTextFormCommandbarId.Toolbar:
                    return new KnowledgeItemTextFormCommandbar(toolbarsManager.Toolbars["Standard"]);
                default:
                    return null;
            }
        }
        /// <summary>
        /// Only TextEditor is mapped, to the word processor. Every other id returns null.
        /// </summary>
        public Control GetControl(KnowledgeItemTextFormControlId id)
        {
            switch (id)
            {
                case KnowledgeItemTextFormControlId.TextEditor:
                    return wordProcessor;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Hides the raw toolbars manager from IntelliSense while keeping it public.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager MainToolbarsManager => toolbarsManager;
        #endregion Properties

        #region ICitaviEntityDataForm

        /// <summary>
        /// OriginalEntity and WorkingEntity expose the two knowledge item copies the form holds.
        /// Property is null here.
        /// </summary>
        ICitaviEntity ICitaviEntityDataForm.OriginalEntity => _originalKnowledgeItem;

        ICitaviEntity ICitaviEntityDataForm.WorkingEntity => _workingKnowledgeItem;

        ICitaviPropertyDescriptor ICitaviEntityDataForm.Property => null;

        /// <summary>
        /// Returns false for every message, so the filter only observes and each message still
        /// reaches its target.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            // The InfragisticsFramework disables the OLEDragDrop right away as long as
            // the mouse button is pressed. If the user drag and drops text into the editor, there will
            // never be a message to enable OLEDragDrop again.
            // This method filters window messages and tries to enable OLEDragDrop again when the
            // mouse button (of any button) is released. Because pressing the mouse button is only a necessary condition
            // for starting a drag and drop operation, but not a sufficient one, the method EvaluateMessageFilterMouseDown()
            // will enable the OLEDragDrop again in any scenario.
            // This should be a safe workaround.
            switch (m.Msg)
            {
                // The six cases cover left, right and middle button presses in both the non-client
                // and client areas.
                case 0xA1: // WM_NCLBUTTONDOWN
                case 0xA4: // WM_NCRBUTTONDOWN 
                case 0xA7: // WM_NCMBUTTONDOWN 
                case 0x0201: // WM_LBUTTONDOWN 
                case 0x0204: // WM_RBUTTONDOWN 
                case 0x0207: // WM_MBUTTONDOWN
                    EvaluateMessageFilterMouseDown();
                    break;
            }

            return false;
        }
        #endregion
    }
}
