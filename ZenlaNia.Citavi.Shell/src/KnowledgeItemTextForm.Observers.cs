/*
 * Sets the form's toolbar captions, icons and shortcuts once the base localization has run, and
 * switches event subscriptions on or off for the project's groups, keywords, references and
 * thoughts and for the working and original knowledge items. Each Observe method keeps a flag so
 * that repeated calls never attach the same handler twice. The two editor refresh methods act only
 * when a pending flag is set. They clear that flag and then, for a read-write project only, turn
 * on auto-sort for the project list and give the editor a new list built from it. Removing the
 * message filter is likewise guarded by a flag.
 */
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.WordProcessing;

#region Aliased Namespaces

using UI = ZenlaNia.Resources;
using S = ZenlaNia.Citavi.Shell.Properties.Resources;
using I = ZenlaNia.Resources.Icons;

#endregion

namespace ZenlaNia.Citavi.Shell
{
    public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
    {
        #region Methods

        #region Overrides

        /// <summary>
        /// The base localization runs first, so the captions, images and shortcuts set below
        /// replace whatever it assigned to these tools.
        /// </summary>
        protected override void LocalizeToolbars()
        {
            base.LocalizeToolbars();

            // When the original item has no reference, the five new-quotation tools get captions
            // that ask for a reference to be chosen; otherwise they keep the captions they already
            // have.
            if (_originalKnowledgeItem is not null && _originalKnowledgeItem.Reference is null)
            {
                toolbarsManager.Tools["NewQuotationComment"].SharedProps.Caption = UI.Tools.NewQuotationComment_ChooseReference;
                toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Caption = UI.Tools.NewQuotationDirect_ChooseReference;
                toolbarsManager.Tools["NewQuotationFile"].SharedProps.Caption = UI.Tools.NewQuotationFile_ChooseReference;
                toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Caption = UI.Tools.NewQuotationIndirect_ChooseReference;
                toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Caption = UI.Tools.NewQuotationSummary_ChooseReference;
            }

            toolbarsManager.Tools["PasteKeywords"].SharedProps.Caption = UI.Tools.MainForm_PasteKeywords;

            toolbarsManager.Tools["QuotationTypeComment"].SharedProps.Caption = UI.Enums.QuotationType_Comment;
            toolbarsManager.Tools["QuotationTypeDirectQuotation"].SharedProps.Caption = UI.Enums.QuotationType_DirectQuotation;
            toolbarsManager.Tools["QuotationTypeIndirectQuotation"].SharedProps.Caption = UI.Enums.QuotationType_IndirectQuotation;
            toolbarsManager.Tools["QuotationTypeQuickReference"].SharedProps.Caption = UI.Enums.QuotationType_QuickReference;
            toolbarsManager.Tools["QuotationTypeSummary"].SharedProps.Caption = UI.Enums.QuotationType_Summary;

            toolbarsManager.Tools["FileDelete"].SharedProps.Caption = UI.Tools.KnowledgeItemForm_FileDelete;

            toolbarsManager.Tools["FormatBold"].SharedProps.AppearancesSmall.Appearance.Image = S.Bold;
            toolbarsManager.Tools["FormatItalic"].SharedProps.AppearancesSmall.Appearance.Image = S.Italic;
            toolbarsManager.Tools["FormatUnderline"].SharedProps.AppearancesSmall.Appearance.Image = S.Underline;

            // Enum.Parse needs each resource string to be the exact name of a Shortcut member; any
            // other text throws here, partway through localizing.
            toolbarsManager.Tools["FormatBold"].SharedProps.Shortcut = (Shortcut)System.Enum.Parse(typeof(Shortcut), UI.Settings.Shortcut_FormatBold);
            toolbarsManager.Tools["FormatItalic"].SharedProps.Shortcut = (Shortcut)System.Enum.Parse(typeof(Shortcut), UI.Settings.Shortcut_FormatItalic);
            toolbarsManager.Tools["FormatUnderline"].SharedProps.Shortcut = (Shortcut)System.Enum.Parse(typeof(Shortcut), UI.Settings.Shortcut_FormatUnderline);
            toolbarsManager.Tools["Save"].SharedProps.Shortcut = (Shortcut)System.Enum.Parse(typeof(Shortcut), UI.Settings.Shortcut_Save);
        }

        private void ObserveProjectGroups(bool start)
        {
            // An event accepts the same handler more than once, so without this flag a second
            // start call would make the handler fire twice for each change.
            if (start == _observingProjectGroups)
                return;

            _observingProjectGroups = start;

            if (start)
                Project.Groups.CollectionChanged += ProjectGroups_CollectionChanged;
            else
                Project.Groups.CollectionChanged -= ProjectGroups_CollectionChanged;
        }

        private void ObserveProjectKeywords(bool start)
        {
            if (start == _observingProjectKeywords)
                return;

            _observingProjectKeywords = start;

            if (start)
                Project.Keywords.CollectionChanged += ProjectKeywords_CollectionChanged;
            else
                Project.Keywords.CollectionChanged -= ProjectKeywords_CollectionChanged;
        }

        private void ObserveProjectReferences(bool start)
        {
            if (start == _observingProjectReferences)
                return;

            _observingProjectReferences = start;

            if (start)
                Project.References.CollectionChanged += ProjectReferences_CollectionChanged;
            else
                Project.References.CollectionChanged -= ProjectReferences_CollectionChanged;
        }

        private void ObserveProjectThoughts(bool start)
        {
            if (start == _observingProjectThoughts)
                return;

            _observingProjectThoughts = start;

            if (start)
                Project.Thoughts.CollectionChanged += ProjectThoughts_CollectionChanged;
            else
                Project.Thoughts.CollectionChanged -= ProjectThoughts_CollectionChanged;
        }

        private void ObserveWorkingKnowledgeItem(bool start)
        {
            if (start == _observingWorkingKnowledgeItem)
                return;

            // With no working item the flag stays unchanged, so a later start call made once an
            // item exists can still subscribe.
            if (_workingKnowledgeItem is null)
                return;

            _observingWorkingKnowledgeItem = start;

            if (start)
                _workingKnowledgeItem.PropertyChanged += workingKnowledgeItem_PropertyChanged;
            else
                _workingKnowledgeItem.PropertyChanged -= workingKnowledgeItem_PropertyChanged;
        }

        private void ObserveOriginalKnowledgeItem(bool start)
        {
            // Unlike the other Observe methods, the stop branch does not check the flag first: it
            // always detaches and then clears the flag, while start returns early if already
            // observing.
            if (_originalKnowledgeItem is null)
                return;

            if (start)
            {
                if (_observingOriginalKnowledgeItem)
                    return;

                _observingOriginalKnowledgeItem = true;
                _originalKnowledgeItem.PropertyChanged += originalKnowledgeItem_PropertyChanged;
            }
            else
            {
                _originalKnowledgeItem.PropertyChanged -= originalKnowledgeItem_PropertyChanged;
                _observingOriginalKnowledgeItem = false;
            }
        }

        private void RefreshGroupsEditor()
        {
            // A call does nothing unless a refresh has been requested. The request is cleared
            // before the permission check, so a project without read-write permission also uses up
            // the request.
            if (!_refreshGroupsEditorPending)
                return;

            _refreshGroupsEditorPending = false;

            // Only ReadWrite counts here; every other resolved permission leaves the editor's list
            // as it was.
            bool adminMode = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (!adminMode)
                return;

            // Auto-sort is switched on while notifications on the collection are suspended, so the
            // list is sorted before the editor reads it below.
            if (!Project.Groups.AutoSort)
            {
                Project.Groups.SuspendNotification();
                Project.Groups.AutoSort = true;
                Project.Groups.ResumeNotification(false, false);
            }

            // Only groups whose display type is All or KnowledgeOrganizer are listed; a group with
            // any other display type is left out. ToList gives the editor its own list instead of
            // the live collection.
            groupsEditor.ListItems = Project.Groups.Where(group => group.DisplayType == GroupDisplayType.All || group.DisplayType == GroupDisplayType.KnowledgeOrganizer).ToList();
        }

        private void RefreshKeywordsEditor()
        {
            if (!_refreshKeywordsEditorPending)
                return;

            _refreshKeywordsEditorPending = false;

            bool adminMode = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (!adminMode)
                return;

            if (!Project.Keywords.AutoSort)
            {
                Project.Keywords.SuspendNotification();
                Project.Keywords.AutoSort = true;
                Project.Keywords.ResumeNotification(false, false);
            }

            // Unlike groups, keywords are not filtered, so every project keyword is offered.
            keywordsEditor.ListItems = Project.Keywords.ToList();
        }

        /// <summary>
        /// With no working item the label keeps its previous text. Otherwise the name of the page
        /// range's numbering type selects a caption, and a colon is appended to it.
        /// </summary>
        public void RefreshPageRangeLabel()
        {
            if (_workingKnowledgeItem is not null)
            {
                pageRangeLabel.Text = UI.ResourceHelper.AppendColon(UI.ResourceHelper.GetNumberingTypeFormCaption(_workingKnowledgeItem.PageRange.NumberingType.ToString()));
            }
        }

        private void RemoveMessageFilter()
        {
            // Once the flag is cleared, calling this again does not try to remove the filter a
            // second time.
            if (!_messageFilterAdded)
                return;

            _messageFilterAdded = false;
            Application.RemoveMessageFilter(this);
        }
        #endregion

        #endregion
    }
}
