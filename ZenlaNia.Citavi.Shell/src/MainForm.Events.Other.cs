/*
 * Handles knowledge organizer events on the main form: starting a drag of the selected knowledge
 * items, and keeping the item counts shown in the captions of the "All" and "no
 * category/group/keyword" rows up to date. The drag handler first requires read-write permission
 * on the project. It then records in a KnowledgeOrganizerDragDropBag where the items came from,
 * based on the active filter tab. It cancels the drag when the top selection is neither one real
 * category, group or keyword nor one of the two fixed top rows. The collection-change handlers
 * leave the captions alone until _knowledgeOrganizerInitialized is set, then rewrite them as
 * "(label) (count)" from the project's filtered collections.
 */
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
namespace ZenlaNia.Citavi.Shell
{
    partial class MainForm
    {
        /// <summary>
        /// Setting e.Cancel stops the drag before anything else runs, so a cancelled drag never
        /// reaches DoDragDrop.
        /// </summary>
        private void knowledgeOrganizerGrid_SelectionDrag(object sender, CancelEventArgs e)
        {
            // Any permission other than ReadWrite cancels, so items cannot be dragged out of a
            // project that cannot be changed.
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
            {
                e.Cancel = true;
                return;
            }
            var dragDropBag = new KnowledgeOrganizerDragDropBag();
            // The bag carries the selected grid rows and the project key, plus the one source set
            // by the switch below.
            dragDropBag.SelectedRows = knowledgeOrganizerGrid.Selected.Rows;
            dragDropBag.ProjectKey = Project.Key;

            // Each tab case sets exactly one source object or source flag, or cancels. An unlisted
            // tab value falls to default and starts the drag with only rows and project key.
            switch (ActiveKnowledgeOrganizerFilterTab)
            {
                case KnowledgeOrganizerFilterTab.Categories:
                    {
                        // A null result means no real category is selected, so the fixed top nodes
                        // decide the source.
                        var category = (Category)GetSelectedKnowledgeOrganizerCategory();
                        if (category == null)
                        {
                            // Only a single selected top node is accepted; zero or several
                            // selected nodes cancel the drag.
                            if (knowledgeOrganizerCategoriesTopTree.SelectedNodes.Count == 1)
                            {
                                // Keys are compared ordinally, so only the exact keys "All" and
                                // "NoCategory" match; any other single node cancels.
                                if (knowledgeOrganizerCategoriesTopTree.SelectedNodes[0].Key.Equals("All", StringComparison.Ordinal))
                                {
                                    dragDropBag.SourceIsAllKnowledgeItemsExceptSubheadings = true;
                                }
                                else if (knowledgeOrganizerCategoriesTopTree.SelectedNodes[0].Key.Equals("NoCategory", StringComparison.Ordinal))
                                {
                                    dragDropBag.SourceIsKnowledgeItemsWithNoCategory = true;
                                }
                                else
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        else dragDropBag.SourceCategory = category;
                    }
                    break;
                case KnowledgeOrganizerFilterTab.Groups:
                    {
                        var group = (Group)GetSelectedKnowledgeOrganizerGroup();
                        if (group == null)
                        {
                            // The groups top grid is read by position: visible row 0 stands for
                            // all items and visible row 1 for items with no group. These are the
                            // same rows whose captions the count handlers below rewrite.
                            if (knowledgeOrganizerGroupsTopGrid.Selected.Rows.Count == 1)
                            {
                                if (knowledgeOrganizerGroupsTopGrid.Rows.GetRowAtVisibleIndex(0).Selected)
                                {
                                    dragDropBag.SourceIsAllKnowledgeItemsExceptSubheadings = true;
                                }
                                else if (knowledgeOrganizerGroupsTopGrid.Rows.GetRowAtVisibleIndex(1).Selected)
                                {
                                    dragDropBag.SourceIsKnowledgeItemsWithNoGroup = true;
                                }
                                else
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        else dragDropBag.SourceGroup = group;
                    }
                    break;
                case KnowledgeOrganizerFilterTab.Keywords:
                    {
                        // Keywords follow the same pattern as groups, with row 1 standing for
                        // items with no keyword.
                        var keyword = (Keyword)GetSelectedKnowledgeOrganizerKeyword();
                        if (keyword == null)
                        {
                            if (knowledgeOrganizerKeywordsTopGrid.Selected.Rows.Count == 1)
                            {
                                if (knowledgeOrganizerKeywordsTopGrid.Rows.GetRowAtVisibleIndex(0).Selected)
                                {
                                    dragDropBag.SourceIsAllKnowledgeItemsExceptSubheadings = true;
                                }
                                else if (knowledgeOrganizerKeywordsTopGrid.Rows.GetRowAtVisibleIndex(1).Selected)
                                {
                                    dragDropBag.SourceIsKnowledgeItemsWithNoKeyword = true;
                                }
                                else
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        else dragDropBag.SourceKeyword = keyword;
                    }

                    break;
                // No source is set here, yet the drag still starts.
                default:
                    break;
            }

            //Start DragDrop from the grid.
            knowledgeOrganizerGrid.DoDragDrop(dragDropBag, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// Runs on every change to the project's knowledge items. It does two independent things:
        /// it selects a newly added quotation, and it refreshes the "All" counts.
        /// </summary>
        private void AllKnowledgeItems_CollectionChanged(object sender, Collections.CollectionChangedEventArgs<KnowledgeItem> e)
        {
            // The selection step runs only for an Add while the reference editor shows the
            // quotations tab with the center pane expanded. The last added record must also belong
            // to the active reference. When several records arrive at once, only the last one is
            // checked and selected.
            if (e.ChangeType == Collections.CollectionChangeType.Add &&
                ActiveWorkspace == MainFormWorkspace.ReferenceEditor && !IsCenterPaneCollapsed &&
                ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations &&
                ActiveReference == e.Records.Last().Item.Reference)
            {
                // A Windows Forms timer with a 10 ms interval moves the selection to a later pass
                // of the message loop instead of running it inside this change notification.
                var renderTimer = new Timer();
                renderTimer.Interval = 10;
                renderTimer.Tick += (object o, EventArgs te) =>
                {
                    // The timer is disposed at the start of its first tick, which stops it, so the
                    // selection runs once.
                    renderTimer.Dispose();

                    quotationSmartRepeater.SelectAndActivate(e.Records.Last().Item, false);
                };
                renderTimer.Start();
            }
            // Unlike the selection step, this runs for every change type. It writes the same text
            // into all three top controls, e.g. with 12 filtered items each shows the All label
            // followed by "(12)".
            if (_knowledgeOrganizerInitialized)
            {
                knowledgeOrganizerCategoriesTopTree.Nodes["All"].Text = $"({Strings.All}) ({Project.AllKnowledgeItemsFiltered.Count})";
                knowledgeOrganizerKeywordsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.AllKnowledgeItemsFiltered.Count})";
                knowledgeOrganizerGroupsTopGrid.Rows[0].Cells[0].Value = $"({Strings.All}) ({Project.AllKnowledgeItemsFiltered.Count})";
            }
        }



        private void ProjectKnowledgeItemsWithNoCategoryFiltered_CollectionChanged(object sender, Collections.CollectionChangedEventArgs<KnowledgeItem> e)
        {
            // Before the knowledge organizer is initialized, this and the two handlers below
            // return without touching any caption.
            if (!_knowledgeOrganizerInitialized) return;
            // Only Add, Remove and Replace refresh the caption; any other change type leaves it as
            // it is.
            switch (e.ChangeType)
            {
                case Collections.CollectionChangeType.Add:
                case Collections.CollectionChangeType.Remove:
                case Collections.CollectionChangeType.Replace:
                    knowledgeOrganizerCategoriesTopTree.Nodes["NoCategory"].Text = $"({Strings.KnowledgeItemsWithNoCategory}) ({Project.KnowledgeItemsWithNoCategoryFiltered.Count})";
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Writes to grid row 1, the row the drag handler treats as the source of items with no
        /// group.
        /// </summary>
        private void KnowledgeItemsWithNoGroupFiltered_CollectionChanged(object sender, Collections.CollectionChangedEventArgs<KnowledgeItem> e)
        {
            if (!_knowledgeOrganizerInitialized) return;
            switch (e.ChangeType)
            {
                case Collections.CollectionChangeType.Add:
                case Collections.CollectionChangeType.Remove:
                case Collections.CollectionChangeType.Replace:
                    knowledgeOrganizerGroupsTopGrid.Rows[1].Cells[0].Value = $"({Strings.KnowledgeItemsWithNoGroup}) ({Project.KnowledgeItemsWithNoGroupFiltered.Count})";
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same as the group handler, but for row 1 of the keywords grid and the count of items
        /// with no keyword.
        /// </summary>
        private void ProjectKnowledgeItemsWithNoKeywordFiltered_CollectionChanged(object sender, Collections.CollectionChangedEventArgs<KnowledgeItem> e)
        {
            if (!_knowledgeOrganizerInitialized) return;
            switch (e.ChangeType)
            {
                case Collections.CollectionChangeType.Add:
                case Collections.CollectionChangeType.Remove:
                case Collections.CollectionChangeType.Replace:
                    knowledgeOrganizerKeywordsTopGrid.Rows[1].Cells[0].Value = $"({Strings.KnowledgeItemsWithNoKeyword}) ({Project.KnowledgeItemsWithNoKeywordFiltered.Count})";
                    break;
                default:
                    break;
            }
        }
    }
}
