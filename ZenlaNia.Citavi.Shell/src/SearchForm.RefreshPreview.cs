/*
 * Builds the search form's preview pane for the selected search result. RefreshPreviewAsync picks
 * the controls and last query that belong to the quick or extended workspace, asks the query
 * engine which properties of the selected entity matched, and lays out one bold label plus one
 * value control per hit. RefreshResultGroupAsync binds the items of the active result group to the
 * results grid, sorts them by name, activates the first row and then awaits RefreshPreviewAsync,
 * so changing the group always ends with a rebuilt preview. Generated labels and controls are
 * collected in per-workspace lists. A selection handler turns selected knowledge items into an
 * exclusion filter on the main form's knowledge organizer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using TextEditor = ZenlaNia.Controls.TextEditor;
using UltraGrid = ZenlaNia.Controls.UltraGrid;

namespace ZenlaNia.Citavi.Shell
{
    public partial class SearchForm : ProjectShellForm
    {
        /// <summary>
        /// Rebuilds the preview for the row selected in the given workspace. It either shows an
        /// info label explaining why there is nothing to preview, or hides that label and fills the
        /// preview panel with the full reference and one label/control pair per property hit.
        /// </summary>
        async Task RefreshPreviewAsync(SearchFormWorkspace workspace)
        {
            // The saved searches workspace has no preview, so the method returns before any
            // control is touched.
            if (workspace == SearchFormWorkspace.SavedSearches)
                return;
            TextEditor fullReferenceEditor = null;
            Label fullReferenceLabel = null;
            UltraGrid resultItemsGrid = null;
            Label infoLabel = null;
            Query lastQuery = null;
            List<Label> previewLabels = null;
            List<Control> previewControls = null;
            Panel previewPanel = null;
            // Both workspaces share the rest of the method. This switch binds the locals to that
            // workspace's editor, grid, labels, panel, lists and last query.
            switch (workspace)
            {
                case SearchFormWorkspace.Extended:
                    fullReferenceEditor = extendedSearchFullReferenceEditor;
                    fullReferenceLabel = extendedSearchFullReferenceLabel;
                    resultItemsGrid = extendedSearchResultsGrid;
                    infoLabel = extendedSearchInfoLabel;
                    lastQuery = _extendedSearchLastQuery;
                    previewLabels = _extendedSearchPreviewLabels;
                    previewControls = _extendedSearchPreviewControls;
                    previewPanel = extendedSearchPreviewPanel;
                    break;
                case SearchFormWorkspace.Quick:
                    fullReferenceEditor = quickSearchFullReferenceEditor;
                    fullReferenceLabel = quickSearchFullReferenceLabel;
                    resultItemsGrid = quickSearchResultsGrid;
                    infoLabel = quickSearchInfoLabel;
                    lastQuery = _quickSearchLastQuery;
                    previewLabels = _quickSearchPreviewLabels;
                    previewControls = _quickSearchPreviewControls;
                    previewPanel = quickSearchPreviewPanel;
                    break;
                default:
                    break;
            }

            // The full reference text is cleared up front, so a citation from the previous
            // selection cannot remain on any of the early-return paths below.
            fullReferenceEditor.ResetText();

            // Runs before any new label or control is created in this call, so generated controls
            // from the previous selection are dealt with before the new set is added to
            // previewLabels and previewControls.
            DisposePreviewLabelsAndControls();

            var displayItem = GetSelectedDisplayItem(workspace);
            if (displayItem == null)
            {
                // No display item selected in result group

                previewPanel.Visible = false;
                infoLabel.Visible = true;

                // An empty grid means the group produced no results, so a context-specific
                // no-result message is shown. Rows that exist but are not selected get a prompt to
                // click a row instead.
                if (!resultItemsGrid.Rows.Any())
                {
                    // There is no selected result group in range

                    infoLabel.Text = GetNoResultMessage(_searchInContext);
                }
                else
                {
                    // There is a selected result group in range, but no display item selected

                    infoLabel.Text = Resources.Strings.SearchForm_ClickOnRowToShowPreview;
                }

                return;
            }

            var item = displayItem.CitaviEntity;
            // reference is non-null only when the selected entity itself is a Reference. That
            // decides where the full reference is drawn and how each hit label is worded.
            var reference = item as Reference;

            try
            {
                // Query item for results

                var propertyHits = await GenericProgressDialog.RunTask(this, QueryEngine.GetPropertyHitsAsync, item, lastQuery, GetQuerySettings());
                // Iterates over a ToList copy because the loop body adds hits to propertyHits
                // itself.
                foreach (PropertyHit propertyHit in propertyHits.ToList())
                {
                    // A knowledge item always gets a CoreStatement hit. The Any check keeps this
                    // to one per item, even when several hits belong to the same knowledge item.
                    if (propertyHit.Item is KnowledgeItem knowledgeItem &&
                        !propertyHits.Any(hit => hit.Item == knowledgeItem && hit.Property == KnowledgeItemPropertyDescriptor.CoreStatement))
                    {
                        // Always display core statement when displaying knowledge item

                        propertyHits.Add(knowledgeItem, KnowledgeItemPropertyDescriptor.CoreStatement);
                    }

                    // Matched entity links get their Source, SourceData, Target and TargetData as
                    // extra hits when those are set, each added only once. Both ends of the link
                    // are therefore shown even if only one part matched.
                    if (propertyHit.Item is EntityLink entityLink)
                    {
                        if (entityLink.Source != null && !propertyHits.Any(hit => hit.Item == entityLink && hit.Property == EntityLinkPropertyDescriptor.Source))
                            propertyHits.Add(entityLink, EntityLinkPropertyDescriptor.Source);
                        if (!string.IsNullOrEmpty(entityLink.SourceData) && !propertyHits.Any(hit => hit.Item == entityLink && hit.Property == EntityLinkPropertyDescriptor.SourceData))
                            propertyHits.Add(entityLink, EntityLinkPropertyDescriptor.SourceData);
                        if (entityLink.Target != null && !propertyHits.Any(hit => hit.Item == entityLink && hit.Property == EntityLinkPropertyDescriptor.Target))
                            propertyHits.Add(entityLink, EntityLinkPropertyDescriptor.Target);
                        if (!string.IsNullOrEmpty(entityLink.TargetData) && !propertyHits.Any(hit => hit.Item == entityLink && hit.Property == EntityLinkPropertyDescriptor.TargetData))
                            propertyHits.Add(entityLink, EntityLinkPropertyDescriptor.TargetData);
                    }
                }
                // Sorting happens after the extra hits are added, so they fall into the normal
                // order instead of trailing at the end.
                propertyHits.Sort();

                // Scrolls the panel back to the top so the new preview starts at its first entry.
                previewPanel.AutoScrollPosition = new Point(0, 0);

                // This can only be empty if the query itself returned nothing, because the loop
                // above adds hits only for items already present.
                if (!propertyHits.Any())
                {
                    // Query had no hits

                    previewPanel.Visible = false;
                    infoLabel.Visible = true;
                    infoLabel.Text = Resources.Strings.SearchForm_CannotDisplayPreview;

                    return;
                }

                // Query had hits display preview

                infoLabel.Visible = false;
                previewPanel.Visible = true;

                // Display FullReference

                if (reference == null)
                {
                    // For a non-reference item, the owning reference is shown as a header. It is
                    // hidden when the item is a knowledge item or task item that has a Reference
                    // and that Reference property is already a hit. For example, a quotation whose
                    // Reference field matched shows its reference as a hit row rather than as a
                    // separate header.
                    if (displayItem.Reference != null &&
                        ((!(item is KnowledgeItem) ||
                        ((KnowledgeItem)item).Reference == null ||
                         !propertyHits.ContainsPropertyId(KnowledgeItemPropertyId.Reference)) &&
                            (!(item is TaskItem) ||
                             ((TaskItem)item).Reference == null ||
                              !propertyHits.ContainsPropertyId(TaskItemPropertyId.Reference))))
                    {
                        fullReferenceLabel.Visible = true;
                        fullReferenceLabel.Tag = displayItem.Reference;

                        fullReferenceEditor.Visible = true;
                        // The editor starts at x 110 to leave room for fullReferenceLabel on its
                        // left, in line with the value controls created below.
                        fullReferenceEditor.Location = new Point(110, 0);
                        fullReferenceEditor.Tag = displayItem.Reference;

                        var document = CitationManager.ComposePreviewDocument(new[] { displayItem.Reference }, PreviewCompositionOptions.CreateSimplePreviewOptions());
                        fullReferenceEditor.SetDocumentTextDirect(document);
                    }
                    else
                    {
                        fullReferenceEditor.Visible = false;
                        fullReferenceLabel.Visible = false;
                    }
                }
                else
                {
                    // When the selected entity is itself a reference, its citation fills the row
                    // from x 0 and needs no caption label.
                    fullReferenceLabel.Visible = false;

                    fullReferenceEditor.Visible = true;
                    fullReferenceEditor.Location = new Point(0, 0);
                    fullReferenceEditor.Tag = reference;

                    var document = CitationManager.ComposePreviewDocument(new[] { reference }, PreviewCompositionOptions.CreateSimplePreviewOptions());
                    fullReferenceEditor.SetDocumentTextDirect(document);
                }

                // Display Controls

                for (int i = 0; i < propertyHits.Count; i++)
                {
                    // Each hit gets a label whose Tag holds a TagClass with the hit's item and
                    // property. Every value control created for the same hit carries an equal
                    // TagClass.
                    var label = new Label
                    {
                        Tag = new TagClass(propertyHits[i].Item, propertyHits[i].Property)
                    };

                    if (reference == null)
                    {
                        KnowledgeItem knowledgeItem = item as KnowledgeItem;
                        if (knowledgeItem == null)
                        {
                            // Knowledge item hits pass the knowledge item to GetNameLocalized, so
                            // property names can be worded for that specific item. Other items use
                            // the plain name.
                            label.Text = propertyHits[i].Property.GetNameLocalized(false).AppendColon();
                        }
                        else
                        {
                            label.Text = propertyHits[i].Property.GetNameLocalized(knowledgeItem, false).AppendColon();
                        }
                    }
                    else
                    {
                        Reference referenceForHit = propertyHits[i].Item as Reference;
                        if (referenceForHit != null)
                        {
                            // Hits on the reference itself are named in the context of the
                            // selected reference.
                            label.Text = propertyHits[i].Property.GetNameLocalized(reference, false).AppendColon();
                        }
                        else
                        {
                            Location locationForHit = propertyHits[i].Item as Location;
                            if (locationForHit != null)
                            {
                                // Location hits are prefixed with their 1-based position in
                                // reference.Locations. For example, a hit on the second location
                                // reads "Location 2 - <property>:". An entity not found in the
                                // list gets number 0, because IndexOf returns -1.
                                label.Text = (Resources.Entities.Location + " " +
                                             (reference.Locations.IndexOf(locationForHit) + 1) + " - " +
                                             propertyHits[i].Property.GetNameLocalized(false)).AppendColon();
                            }
                            else
                            {
                                KnowledgeItem quotationForHit = propertyHits[i].Item as KnowledgeItem;
                                if (quotationForHit != null)
                                {
                                    // Quotations are numbered by their position in
                                    // QuotationsFiltered, so the number follows that filtered list
                                    // and not every knowledge item of the reference.
                                    label.Text = (Resources.Strings.Quotation_Singular +
                                                 " " +
                                                 (reference.QuotationsFiltered.IndexOf(quotationForHit) + 1) + " - " +
                                                 propertyHits[i].Property.GetNameLocalized(quotationForHit, false)).AppendColon();
                                }
                                else
                                {
                                    TaskItem referenceTask = propertyHits[i].Item as TaskItem;
                                    if (referenceTask != null)
                                    {
                                        label.Text =
                                            (Resources.Strings.ReferenceTask_Singular + " " + (reference.Tasks.IndexOf(referenceTask) + 1) +
                                            " - " + propertyHits[i].Property.GetNameLocalized(false)).AppendColon();
                                    }
                                    else
                                    {
                                        // Any other item type falls back to the bare property
                                        // name, without AppendColon.
                                        label.Text = propertyHits[i].Property.GetNameLocalized(false);
                                    }
                                }
                            }
                        }
                    }

                    label.Location = new Point(0, 20);
                    label.AutoSize = false;
                    // The fixed pixel sizes here are design-time values. Each control is then
                    // passed to Scale with Control2.AutoScaleSize before it is added to the panel.
                    label.Size = new Size(109, 17);
                    label.Style = LabelStyle.Bold;

                    ObservePreviewControl(label, true);
                    label.Scale(Control2.AutoScaleSize);
                    previewPanel.Controls.Add(label);
                    previewLabels.Add(label);

                    // Starts as true and is cleared by the cover/label-image case or the full-text
                    // case, which show a picture box or buttons instead of text.
                    var useTextEditor = true;

                    // Special case: Cover image and labels
                    var referencePropertyDescriptor = propertyHits[i].Property as ReferencePropertyDescriptor;
                    if (referencePropertyDescriptor != null)
                    {
                        Image image = null;
                        var isLabel = false;
                        switch (referencePropertyDescriptor.PropertyId)
                        {
                            case ReferencePropertyId.CoverPath:
                                // Covers are loaded only from file URIs. If loading throws, the
                                // exception goes to telemetry and image stays null, so the hit
                                // falls back to the text editor.
                                var coverUri = reference.CoverPath.Resolve();
                                if (coverUri != null && coverUri.IsFile)
                                {
                                    try
                                    {
                                        image = Image.FromFile(coverUri.GetLocalPathSafe());
                                    }
                                    catch (Exception ignored)
                                    {
                                        Telemetry.TrackException(ignored);
                                    }
                                }
                                break;

                            case ReferencePropertyId.HasLabel1:
                                // Label flags always produce an image: coloured when set and white
                                // when not. These hits therefore never show as text.
                                if (reference.HasLabel1)
                                    image = Properties.Resources.Label1;
                                else image = Properties.Resources.Label1White;
                                isLabel = true;
                                break;

                            case ReferencePropertyId.HasLabel2:
                                if (reference.HasLabel2)
                                    image = Properties.Resources.Label2;
                                else image = Properties.Resources.Label2White;
                                isLabel = true;
                                break;
                            default:
                                break;
                        }
                        // Label images get a 20x20 box on a white background, and covers get
                        // 100x100. Both sit at x 110 like the text editors.
                        if (image != null)
                        {
                            useTextEditor = false;

                            var pictureBox = new UltraPictureBox
                            {
                                Tag = new TagClass(propertyHits[i].Item, propertyHits[i].Property)
                            };
                            pictureBox.Appearance.ImageHAlign = HAlign.Left;

                            pictureBox.Location = new Point(110, 20);

                            if (isLabel)
                            {
                                pictureBox.Size = new Size(20, 20);
                                pictureBox.BackColor = Color.White;
                            }
                            else
                            {
                                pictureBox.Size = new Size(100, 100);
                            }

                            pictureBox.Image = image;

                            ObservePreviewControl(pictureBox, true);
                            pictureBox.Scale(Control2.AutoScaleSize);
                            previewPanel.Controls.Add(pictureBox);
                            previewControls.Add(pictureBox);
                        }
                        image = null;
                    }

                    // Special case: LocationPropertyDescriptor.FullText

                    if (propertyHits[i].Property == LocationPropertyDescriptor.FullText)
                    {
                        // A full-text hit shows two buttons instead of text. The first opens the
                        // hit in the preview, and the second, at x 220, carries ShowFullScreen =
                        // true in its TagClass.
                        useTextEditor = false;
                        // Button

                        var button = new Button
                        {
                            Tag = new TagClass(propertyHits[i].Item, propertyHits[i].Property)
                        };
                        button.Location = new Point(110, 20);
                        button.Size = new Size(100, 23);
                        button.Text = Resources.ControlTexts.SearchForm_showFullTextHitInPreviewButton;
                        ObservePreviewControl(button, true);
                        button.Scale(Control2.AutoScaleSize);
                        previewPanel.Controls.Add(button);
                        previewControls.Add(button);

                        // Reusing the variable does not drop the first button: it was already
                        // added to the panel and to previewControls.
                        button = new Button
                        {
                            Tag = new TagClass(propertyHits[i].Item, propertyHits[i].Property)
                            {
                                ShowFullScreen = true
                            }
                        };
                        button.Location = new Point(220, 20);
                        button.Size = new Size(200, 23);
                        button.Text = Resources.ControlTexts.SearchForm_showFullTextHitInFullScreenButton;
                        ObservePreviewControl(button, true);
                        button.Scale(Control2.AutoScaleSize);
                        previewPanel.Controls.Add(button);
                        previewControls.Add(button);
                    }

                    if (useTextEditor)
                    {
                        // TextEditor that shows property text and highlights regex match positions
                        var textEditor = new TextEditor
                        {
                            Tag = new TagClass(propertyHits[i].Item, propertyHits[i].Property)
                        };
                        // A read-only, auto-height editor with link detection shows the property
                        // value. It is registered and added to the panel before its text is set.
                        textEditor.Location = new Point(110, 20);
                        textEditor.Size = new Size(100, 21);
                        textEditor.ReadOnly = true;
                        textEditor.AutoHeight = true;
                        textEditor.AllowZoom = false;
                        textEditor.BackColor = ColorScheme.ReadOnly;
                        textEditor.DetectLinks = true;

                        ObservePreviewControl(textEditor, true);
                        textEditor.Scale(Control2.AutoScaleSize);
                        previewPanel.Controls.Add(textEditor);
                        previewControls.Add(textEditor);

                        // The value is read asynchronously per hit. An empty or null value shows a
                        // placeholder and skips highlighting entirely.
                        var value = await propertyHits[i].Property.GetValueAsStringAsync(propertyHits[i].Item);
                        if (string.IsNullOrEmpty(value))
                        {
                            textEditor.Text = Resources.Strings.SearchForm_Empty;
                        }
                        else
                        {
                            textEditor.Text = value;

                            // Each regex match of the hit is highlighted in yellow by selecting
                            // its range and setting the selection's back colour.
                            foreach (Match match in propertyHits[i].RegexMatches)
                            {
                                // Match positions come from value, where a line break is the two
                                // characters CR LF. The editor position is taken as Index minus
                                // the number of CR LF pairs before it. For example, in "ab\r\ncd"
                                // the match "cd" has Index 4, with one pair before it, so
                                // selection starts at 3.
                                var numberOfReturns = 0;
                                for (int j = 0; j < match.Index; j++)
                                {
                                    if (value[j] == '\r' && value[j + 1] == '\n')
                                    {
                                        numberOfReturns++;
                                    }
                                }
                                textEditor.Select(match.Index - numberOfReturns, match.Length);
                                textEditor.SelectionBackColor = KnownColors.HighlightYellow;
                            }
                            // Showing the selection while the caret goes to position 0 lets
                            // ScrollToCaret move the editor back to the top. The yellow highlights
                            // remain as back colour after the selection is collapsed.
                            textEditor.HideSelection = false;
                            textEditor.Select(0, 0);
                            textEditor.ScrollToCaret();
                            textEditor.HideSelection = true;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore OperationCancelledExceptions
            }
        }

        /// <summary>
        /// Records whichever preview control last received focus, overwriting the previous value in
        /// _lastActivePreviewControl.
        /// </summary>
        void previewTextEditor_Enter(object sender, EventArgs e)
        {
            _lastActivePreviewControl = (Control)sender;
        }

        /// <summary>
        /// Convenience overload that refreshes the currently active workspace.
        /// </summary>
        Task RefreshResultGroupAsync() => RefreshResultGroupAsync(ActiveWorkspace);

        /// <summary>
        /// Loads the result group selected in the workspace's tree into its results grid, then
        /// rebuilds the preview for the first row.
        /// </summary>
        async Task RefreshResultGroupAsync(SearchFormWorkspace workspace)
        {
            UltraGrid resultItemsGrid = null;
            Tree resultGroupsTree = null;
            // Saved searches have no result grid here and return at once. The other two workspaces
            // pick their own grid and result groups tree.
            switch (workspace)
            {
                case SearchFormWorkspace.Extended:
                    resultItemsGrid = extendedSearchResultsGrid;
                    resultGroupsTree = extendedSearchResultGroupsTree;
                    break;
                case SearchFormWorkspace.Quick:
                    resultItemsGrid = quickSearchResultsGrid;
                    resultGroupsTree = quickSearchResultGroupsTree;
                    break;
                case SearchFormWorkspace.SavedSearches:
                    return;
            }

            // Without an active node whose Tag is a SearchResultGroup, the method returns before
            // touching the grid. The grid and preview then keep their previous contents.
            if (resultGroupsTree.ActiveNode == null)
            {
                return;
            }

            var resultGroup = resultGroupsTree.ActiveNode.Tag as SearchResultGroup;
            if (resultGroup == null)
            {
                return;
            }

            // The group's items are wrapped in a SearchDisplayCollection, which becomes the grid's
            // data source.
            var dataSource = new SearchDisplayCollection(resultGroup.Items);
            var showSelectionButton = false;

            // The selection button is shown only if at least one item is a Reference. The loop
            // stops at the first one found.
            foreach (var item in dataSource)
            {
                if (item.CitaviEntity is Reference)
                {
                    showSelectionButton = true;
                    break;
                }
            }

            contextMenuButton.Visible = true;
            selectionButton.Visible = showSelectionButton;
            resultItemsGrid.DataSource = dataSource;
            // The Icon column is moved to the first position and narrowed to 18 pixels, scaled for
            // the display, with its image centred.
            var column = resultItemsGrid.DisplayLayout.Bands[0].Columns["Icon"];
            column.Header.VisiblePosition = 0;
            column.Width = Control2.ScaleX(18);
            column.CellAppearance.ImageHAlign = HAlign.Center;
            // Sorts the band ascending by Name, without grouping, before the first row is picked
            // below.
            resultItemsGrid.DisplayLayout.Bands[0].SortedColumns.Add("Name", false, false);

            // Takes the first non-group-by row after the sort on Name, so the preview opens on the
            // first item by name. An empty group leaves no row active.
            var nonGroupByRows = resultItemsGrid.Rows.GetAllNonGroupByRows();
            if (nonGroupByRows.Any())
            {
                resultItemsGrid.ActiveRow = nonGroupByRows[0];
                resultItemsGrid.ActiveRow.Selected = true;
            }

            // Awaited after the row is activated, so the preview reflects the new first row. When
            // the group is empty, the preview shows its info message instead.
            await RefreshPreviewAsync(workspace);
        }

        #region Selection handling

        /// <summary>
        /// Hides the selected knowledge items in the main form's knowledge organizer. No item is
        /// deleted; the selection becomes a KnowledgeItemFilter that excludes those items.
        /// </summary>
        void RemoveKnowledgeItemsFromProjectShell()
        {
            var selectedItems = GetSelectedKnowledgeItems();

            // No selection returns silently. A selection that turns out empty after the project
            // check below shows a message instead.
            if (selectedItems == null)
                return;

            // Remove knowledge items that are not part of main project

            selectedItems.RemoveAll(item => !Project.AllKnowledgeItems.Contains(item));

            if (!selectedItems.Any())
            {
                MessageBox.Show(this, Resources.Strings.SearchForm_CannotRemoveKnowledgeItemsFromSelection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The filter is added to the primary main form's knowledge organizer filter set. That
            // form is then switched to the knowledge organizer workspace and activated, so the
            // user sees the filtered list.
            var knowledgeItemFilter = new KnowledgeItemFilter(selectedItems, KnowledgeItemFilterTypeInternal.ExcludeKnowledgeItems);
            ProjectShell.PrimaryMainForm.KnowledgeOrganizerFilterSet.Filters.Add(knowledgeItemFilter);

            ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.KnowledgeOrganizer;
            Program.ActivateForm(ProjectShell.PrimaryMainForm);
        }

        #endregion
    }
}
