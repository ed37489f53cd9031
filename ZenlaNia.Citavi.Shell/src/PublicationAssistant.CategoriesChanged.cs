/*
 * Keeps the publication assistant's reference and knowledge trees in step with category changes in
 * the project, and maps tab selection onto the active workspace. When categories are renamed or
 * reset, the captions of matching nodes are updated in place, after any active filter on that tree
 * is cleared. Hierarchy or position changes set a pending flag for each tree arranged by category
 * and then run a refresh. Tab switches are ignored until the form is initialized.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System;

namespace ZenlaNia.Citavi.Shell
{
    public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter
    {
        #region Events

        private void Project_CategoriesChanged(object sender, ProjectCategoriesEventArgs e)
        {
            switch (e.ChangeType)
            {
                // Only item changes within the collection are handled here; any other collection
                // change type returns without touching either tree.
                case ProjectCategoriesChangeType.AllCategoriesCollectionChanged:
                    //Check if it's a rename first
                    if (e.CollectionChangedEventArgs.ChangeType != CollectionChangeType.ItemsChanged) return;

                    try
                    {
                        if (ArrangeReferencesBy == Settings.PublicationAssistantArrangeItemsBy.Category)
                        {
                            try
                            {
                                // The clear-filter command runs before BeginUpdate, so any tree
                                // changes it makes happen outside the update bracket.
                                if (!string.IsNullOrEmpty(_lastReferenceFilter)) PerformCommand("PlaceholderClearFilter", null);

                                referenceTree.BeginUpdate();

                                if (e.CollectionChangedEventArgs.HasRecords)
                                    foreach (var record in e.CollectionChangedEventArgs.Records)
                                    {
                                        if (record.Trigger is null) continue;
                                        // A reset trigger is treated like a name change, so the
                                        // caption is rebuilt from the category's ToString; changes
                                        // to other properties leave the node alone.
                                        if (record.Trigger.IsReset || record.Trigger.Property == CategoryPropertyDescriptor.Name)
                                        {
                                            // Nodes are keyed by the category Id as a string; a
                                            // category with no node in the tree gives null and is
                                            // skipped.
                                            var node = referenceTree.GetNodeByKey(record.Item.Id.ToString());
                                            if (node != null) node.Text = record.Item.ToString();
                                        }
                                    }
                            }
                            finally
                            {
                                // EndUpdate sits in finally so the tree is not left suspended if
                                // the filter command or a node lookup throws.
                                referenceTree.EndUpdate();
                            }
                        }

                        // Same steps as for the reference tree, using the knowledge tree's own
                        // filter field and clear command.
                        if (ArrangeKnowledgeItemsBy == Settings.PublicationAssistantArrangeItemsBy.Category)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(_lastKnowledgeFilter)) PerformCommand("KnowledgeItemClearFilter", null);

                                knowledgeTree.BeginUpdate();
                                if (e.CollectionChangedEventArgs.HasRecords)
                                    foreach (var record in e.CollectionChangedEventArgs.Records)
                                    {
                                        if (record.Trigger is null) continue;
                                        if (record.Trigger.IsReset || record.Trigger.Property == CategoryPropertyDescriptor.Name)
                                        {
                                            var node = knowledgeTree.GetNodeByKey(record.Item.Id.ToString());
                                            if (node != null) node.Text = record.Item.ToString();
                                        }
                                    }
                            }
                            finally
                            {
                                knowledgeTree.EndUpdate();
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // Failures are recorded as handled warnings and swallowed; because both
                        // trees share this try, an exception in the reference pass also skips the
                        // knowledge pass.
                        Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Handled);
                    }

                    return;
                case ProjectCategoriesChangeType.CollectionInHierarchyChanged:
                case ProjectCategoriesChangeType.CategoryRepositioned:
                    if (ArrangeKnowledgeItemsBy == Settings.PublicationAssistantArrangeItemsBy.Category)
                    {
                        // The pending flag is set before RefreshInternal is called. When both
                        // trees are arranged by category, RefreshInternal runs twice, once after
                        // each flag is set.
                        _refreshKnowledgeWorkspacePending = true;
                        RefreshInternal();
                    }

                    if (ArrangeReferencesBy == Settings.PublicationAssistantArrangeItemsBy.Category)
                    {
                        _refreshReferencesWorkspacePending = true;
                        RefreshInternal();
                    }

                    break;
            }
        }

        #endregion
        #region Private Methods
        private void mainTabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            if (!_isInitialized)
                return;

            // Tab keys other than these two leave Workspace unchanged.
            switch (e.Tab.Key)
            {
                case "References":
                    Workspace = PublicationAssistantWorkspace.References;
                    break;
                case "Knowledge":
                    Workspace = PublicationAssistantWorkspace.Knowledge;
                    break;
            }
        }

        #endregion
    }
}
