/*
 * Sorts knowledge items in place, for the scope the user picks and by the key and direction chosen
 * in two drop-down editors. The scope depends on the owner MainForm's active knowledge organizer
 * tab and its filter set. OnLoad reads that state to enable, disable or preselect the scope radio
 * buttons and fills the sort-by list. Changing the sort-by choice refills the order list. After
 * confirmation, the OK handler calls Execute, which walks the chosen categories or keywords and
 * hands each item collection to Sort. Sort builds a comparer from the two editors' current
 * selections.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class SortKnowledgeItemsForm : ProjectShellForm
    {
        #region Fields

        /// <summary>
        /// Holds SortByType values; its selection decides which comparer family Sort uses and what
        /// the order editor offers.
        /// </summary>
        ZenlaNia.Controls.TextEditor sortEditor;
        ZenlaNia.Controls.Label sortLabel;
        System.Windows.Forms.Panel paddingPanel;
        ZenlaNia.Controls.Button okButton;
        ZenlaNia.Controls.Button cancelledButton;
        ZenlaNia.Controls.Label subtitleLabel;
        ZenlaNia.Controls.Label titleLabel;
        ZenlaNia.Controls.RadioButton allItemsRadioButton;
        ZenlaNia.Controls.RadioButton currentCategoryAndSubcategoriesRadioButton;
        /// <summary>
        /// Shared by both tabs: it means the current category on the Categories tab and the current
        /// keyword on the Keywords tab.
        /// </summary>
        ZenlaNia.Controls.RadioButton currentCategoryOrKeywordRadioButton;
        ZenlaNia.Controls.Label orderLabel;
        /// <summary>
        /// Holds OrderByType values after a CoreStatement choice, ListSortDirection values after
        /// ModifiedOn, and nothing for the reference sorts, so Sort must cast its selection to
        /// match the sort type.
        /// </summary>
        ZenlaNia.Controls.TextEditor orderEditor;

        IContainer components = null;

        #endregion Fields

        #region Overrides

        /// <summary>
        /// Sets up the scope choices before the base load runs, so that every option Execute may
        /// later act on is enabled only when its target exists.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Used without a null check; the constructor only accepts a MainForm as owner.
            var mainForm = DialogOwner as MainForm;

            switch (mainForm.ActiveKnowledgeOrganizerFilterTab)
            {
                case KnowledgeOrganizerFilterTab.Categories:
                    #region Categories

                    // A current-category scope exists only when exactly one filter is active and
                    // it selects a category; otherwise sorting all items is the only choice left.
                    if (mainForm.KnowledgeOrganizerFilterSet.IsEmpty || mainForm.KnowledgeOrganizerFilterSet.Filters.Count != 1 || mainForm.KnowledgeOrganizerFilterSet.Filters[0].Category == null)
                    {
                        currentCategoryOrKeywordRadioButton.Enabled = false;
                        currentCategoryAndSubcategoriesRadioButton.Enabled = false;
                        allItemsRadioButton.Checked = true;
                    }
                    else
                    {
                        var currentCategory = mainForm.KnowledgeOrganizerFilterSet.Filters[0].Category;

                        // With fewer than two direct items, sorting only this category cannot
                        // change any order; for example, a single item leaves nothing to compare.
                        if (currentCategory.KnowledgeItems.Count < 2)
                        {
                            currentCategoryOrKeywordRadioButton.Enabled = false;

                            // If HasKnowledgeItems(true) reports items, the deep scope is still
                            // useful and is preselected; otherwise both narrower scopes are
                            // disabled.
                            if (currentCategory.HasKnowledgeItems(true))
                            {
                                currentCategoryAndSubcategoriesRadioButton.Checked = true;
                            }
                            else
                            {
                                currentCategoryAndSubcategoriesRadioButton.Enabled = false;
                                allItemsRadioButton.Checked = true;
                            }
                        }
                        else
                        {
                            currentCategoryOrKeywordRadioButton.Checked = true;

                            // The deep scope adds something only if some child reports items; the
                            // loop stops at the first such child.
                            if (currentCategory.HasChildren)
                            {
                                var hasKnowledgeItems = false;

                                foreach (var child in currentCategory.Categories)
                                {
                                    if (child.HasKnowledgeItems(true))
                                    {
                                        hasKnowledgeItems = true;
                                        break;
                                    }
                                }

                                if (!hasKnowledgeItems)
                                    currentCategoryAndSubcategoriesRadioButton.Enabled = false;
                            }
                            else
                            {
                                currentCategoryAndSubcategoriesRadioButton.Enabled = false;
                            }
                        }
                    }

                    #endregion
                    break;
                case KnowledgeOrganizerFilterTab.Keywords:
                    #region Keywords

                    // Keywords have no subcategories, so the deep option is hidden. The all-items
                    // button moves into its slot (top 128 instead of 147), which closes the
                    // 19-pixel gap.
                    currentCategoryAndSubcategoriesRadioButton.Visible = false;
                    allItemsRadioButton.Top = currentCategoryAndSubcategoriesRadioButton.Top;

                    if (mainForm.KnowledgeOrganizerFilterSet.IsEmpty || mainForm.KnowledgeOrganizerFilterSet.Filters.Count != 1 || mainForm.KnowledgeOrganizerFilterSet.Filters[0].Keyword == null)
                    {
                        currentCategoryOrKeywordRadioButton.Enabled = false;
                        allItemsRadioButton.Checked = true;
                    }
                    else
                    {
                        var currentKeyword = mainForm.KnowledgeOrganizerFilterSet.Filters[0].Keyword;

                        // Same two-item threshold as for categories.
                        if (currentKeyword.KnowledgeItems.Count < 2)
                        {
                            currentCategoryOrKeywordRadioButton.Enabled = false;
                            allItemsRadioButton.Checked = true;
                        }
                        else
                        {
                            currentCategoryOrKeywordRadioButton.Checked = true;
                        }
                    }

                    #endregion
                    break;
            }

            // CoreStatement is preselected; the order editor's contents come from the
            // sortEditor_AutoCompleted handler.
            var sortComboBoxHelperCollection = new ComboBoxHelperCollection();
            sortComboBoxHelperCollection.Add(SortByType.CoreStatement, Entities.KnowledgeItem_CoreStatement);
            sortComboBoxHelperCollection.Add(SortByType.ModifiedOn, Entities.CommonProperty_ModifiedOn);
            sortComboBoxHelperCollection.Add(SortByType.Reference, Strings.SortByType_Reference);
            sortComboBoxHelperCollection.Add(SortByType.ReferenceEditor, Strings.SortByType_ReferenceEditor);

            sortEditor.ListItems = sortComboBoxHelperCollection;
            sortEditor.SelectedItem = SortByType.CoreStatement;

            base.OnLoad(e);
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Publics

        public SortKnowledgeItemsForm(MainForm dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the scope from the checked radio button and sorts the matching collections.
        /// Filters[0] is read only when a narrower scope is checked, and OnLoad leaves those
        /// enabled only when exactly one matching filter existed.
        /// </summary>
        void Execute()
        {
            var mainForm = DialogOwner as MainForm;

            switch (mainForm.ActiveKnowledgeOrganizerFilterTab)
            {
                case KnowledgeOrganizerFilterTab.Categories:
                    if (currentCategoryOrKeywordRadioButton.Checked)
                    {
                        Sort(mainForm.KnowledgeOrganizerFilterSet.Filters[0].Category.KnowledgeItems);
                    }
                    else if (currentCategoryAndSubcategoriesRadioButton.Checked)
                    {
                        SortCategoryKnowledgeItemsDeep(mainForm.KnowledgeOrganizerFilterSet.Filters[0].Category);
                    }
                    else if (allItemsRadioButton.Checked)
                    {
                        // Each category in Project.Categories is sorted together with all of its
                        // descendants.
                        foreach (var category in Project.Categories)
                        {
                            SortCategoryKnowledgeItemsDeep(category);
                        }
                    }
                    break;
                case KnowledgeOrganizerFilterTab.Keywords:
                    if (currentCategoryOrKeywordRadioButton.Checked)
                    {
                        Sort(mainForm.KnowledgeOrganizerFilterSet.Filters[0].Keyword.KnowledgeItems);
                    }
                    else if (allItemsRadioButton.Checked)
                    {
                        foreach (var keyword in Project.Keywords)
                        {
                            Sort(keyword.KnowledgeItems);
                        }
                    }
                    break;
            }
        }

        #endregion Publics

        #region Form Methods

        /// <summary>
        /// Besides the shared controls, the scope texts are chosen per tab. On the Keywords tab the
        /// hidden deep-scope button gets no text.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this,
                                                 okButton,
                                                 cancelledButton,
                                                 titleLabel,
                                                 subtitleLabel,
                                                 sortLabel,
                                                 orderLabel);

            var mainForm = DialogOwner as MainForm;

            switch (mainForm.ActiveKnowledgeOrganizerFilterTab)
            {
                case KnowledgeOrganizerFilterTab.Categories:
                    #region Categories

                    currentCategoryOrKeywordRadioButton.Text = ControlTexts.CreateCompilationDialog_currentCategoryRadioButton;
                    currentCategoryAndSubcategoriesRadioButton.Text = ControlTexts.CreateCompilationDialog_currentCategoryIncludingSubcategoriesRadioButton;
                    allItemsRadioButton.Text = Strings.AllKnowledgeItemsInAllCategories;

                    #endregion
                    break;
                case KnowledgeOrganizerFilterTab.Keywords:
                    #region Keyword

                    currentCategoryOrKeywordRadioButton.Text = ControlTexts.CreateCompilationByKeywordDialog_currentKeywordRadioButton;
                    allItemsRadioButton.Text = Strings.AllKnowledgeItemsInAllKeywords;

                    #endregion
                    break;
            }

            base.Localize();
        }

        #endregion Form Methods

        #region Non-Public Methods

        /// <summary>
        /// Pre-order recursion: it sorts the category's own items, then recurses into each child,
        /// so the recursion depth equals the nesting depth of the categories.
        /// </summary>
        void SortCategoryKnowledgeItemsDeep(Category category)
        {
            Sort(category.KnowledgeItems);

            if (category.HasChildren)
            {
                foreach (var child in category.Categories)
                {
                    SortCategoryKnowledgeItemsDeep(child);
                }
            }
        }

        /// <summary>
        /// Sorts one collection in place. A null or empty collection returns at once. A sort/order
        /// pair that matches no case leaves the collection unchanged.
        /// </summary>
        void Sort(NotificationCollection<KnowledgeItem> knowledgeItems)
        {
            if (knowledgeItems == null || knowledgeItems.Count == 0)
                return;

            switch ((SortByType)sortEditor.SelectedItem)
            {
                case SortByType.CoreStatement:
                    // This cast only holds while the order editor contains OrderByType values,
                    // which the AutoCompleted handler loads for CoreStatement.
                    switch ((OrderByType)orderEditor.SelectedItem)
                    {
                        case OrderByType.Alphabetic:
                            knowledgeItems.Sort(KnowledgeItemComparer.CoreStatementAlphabetic);
                            break;
                        case OrderByType.CoreStatementAsDateTimeAscending:
                            knowledgeItems.Sort(KnowledgeItemComparer.CoreStatementAsDateTimeAscending);
                            break;
                        case OrderByType.CoreStatementAsDateTimeDescending:
                            knowledgeItems.Sort(KnowledgeItemComparer.CoreStatementAsDateTimeDescending);
                            break;
                    }
                    break;
                case SortByType.ModifiedOn:
                    // For ModifiedOn, the order editor holds ListSortDirection values.
                    switch ((ListSortDirection)orderEditor.SelectedItem)
                    {
                        case ListSortDirection.Ascending:
                            knowledgeItems.Sort(KnowledgeItemComparer.ModifiedByAsDateTimeAscending);
                            break;
                        case ListSortDirection.Descending:
                            knowledgeItems.Sort(KnowledgeItemComparer.ModifiedByAsDateTimeDescending);
                            break;
                    }
                    break;
                case SortByType.Reference:
                    knowledgeItems.Sort(KnowledgeItemComparer.Reference);
                    break;
                case SortByType.ReferenceEditor:
                    // Unlike the fixed Reference comparer, this wraps the project's current
                    // reference comparer, and a new wrapper is built on each call.
                    var comparer = new KnowledgeItemComparer(Project.References.Comparer);
                    knowledgeItems.Sort(comparer);
                    break;
            }
        }

        /// <summary>
        /// Designer layout. The scope radio buttons sit at tops 109, 128 and 147, each 19 high, and
        /// OnLoad relies on this spacing when it moves the all-items button. Default texts set here
        /// are replaced by Localize.
        /// </summary>
        void InitializeComponent()
        {
            this.sortEditor = new ZenlaNia.Controls.TextEditor();
            this.sortLabel = new ZenlaNia.Controls.Label();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.subtitleLabel = new ZenlaNia.Controls.Label();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.allItemsRadioButton = new ZenlaNia.Controls.RadioButton();
            this.currentCategoryAndSubcategoriesRadioButton = new ZenlaNia.Controls.RadioButton();
            this.currentCategoryOrKeywordRadioButton = new ZenlaNia.Controls.RadioButton();
            this.orderLabel = new ZenlaNia.Controls.Label();
            this.orderEditor = new ZenlaNia.Controls.TextEditor();
            this.paddingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // sortEditor
            // 
            this.sortEditor.AllowCut = false;
            this.sortEditor.AllowPaste = false;
            this.sortEditor.AllowUndo = false;
            this.sortEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.sortEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.sortEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.sortEditor.Location = new System.Drawing.Point(130, 186);
            this.sortEditor.Name = "sortEditor";
            this.sortEditor.ReadOnly = true;
            this.sortEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.sortEditor.Size = new System.Drawing.Size(457, 21);
            this.sortEditor.TabIndex = 6;
            this.sortEditor.AutoCompleted += new System.EventHandler(this.sortEditor_AutoCompleted);
            // 
            // sortLabel
            // 
            this.sortLabel.Location = new System.Drawing.Point(20, 186);
            this.sortLabel.Name = "sortLabel";
            this.sortLabel.Size = new System.Drawing.Size(86, 15);
            this.sortLabel.TabIndex = 5;
            this.sortLabel.Text = "Sortieren nach:";
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.okButton);
            this.paddingPanel.Controls.Add(this.cancelledButton);
            this.paddingPanel.Controls.Add(this.subtitleLabel);
            this.paddingPanel.Controls.Add(this.titleLabel);
            this.paddingPanel.Controls.Add(this.allItemsRadioButton);
            this.paddingPanel.Controls.Add(this.currentCategoryAndSubcategoriesRadioButton);
            this.paddingPanel.Controls.Add(this.currentCategoryOrKeywordRadioButton);
            this.paddingPanel.Controls.Add(this.orderLabel);
            this.paddingPanel.Controls.Add(this.sortLabel);
            this.paddingPanel.Controls.Add(this.orderEditor);
            this.paddingPanel.Controls.Add(this.sortEditor);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(607, 291);
            this.paddingPanel.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(411, 258);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 9;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(502, 258);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 10;
            this.cancelledButton.Text = "Cancel";
            // 
            // subtitleLabel
            // 
            this.subtitleLabel.Location = new System.Drawing.Point(126, 80);
            this.subtitleLabel.Name = "subtitleLabel";
            this.subtitleLabel.Size = new System.Drawing.Size(305, 19);
            this.subtitleLabel.Style = ZenlaNia.Controls.LabelStyle.Subtitle;
            this.subtitleLabel.TabIndex = 1;
            this.subtitleLabel.Text = "Welche Wissenselemente möchten Sie sortieren?";
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(20, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(197, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Wissenselemente sortieren";
            // 
            // allItemsRadioButton
            // 
            this.allItemsRadioButton.AutoSize = true;
            this.allItemsRadioButton.Location = new System.Drawing.Point(130, 147);
            this.allItemsRadioButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.allItemsRadioButton.Name = "allItemsRadioButton";
            this.allItemsRadioButton.Size = new System.Drawing.Size(139, 19);
            this.allItemsRadioButton.TabIndex = 4;
            this.allItemsRadioButton.TabStop = true;
            this.allItemsRadioButton.Text = "Alle Wissenselemente";
            this.allItemsRadioButton.UseVisualStyleBackColor = true;
            // 
            // currentCategoryAndSubcategoriesRadioButton
            // 
            this.currentCategoryAndSubcategoriesRadioButton.AutoSize = true;
            this.currentCategoryAndSubcategoriesRadioButton.Location = new System.Drawing.Point(130, 128);
            this.currentCategoryAndSubcategoriesRadioButton.Name = "currentCategoryAndSubcategoriesRadioButton";
            this.currentCategoryAndSubcategoriesRadioButton.Size = new System.Drawing.Size(461, 19);
            this.currentCategoryAndSubcategoriesRadioButton.TabIndex = 3;
            this.currentCategoryAndSubcategoriesRadioButton.TabStop = true;
            this.currentCategoryAndSubcategoriesRadioButton.Text = "Die Wissenselemente der aktuellen Kategorie und aller untergeordneten Kategorien";
            this.currentCategoryAndSubcategoriesRadioButton.UseVisualStyleBackColor = true;
            // 
            // currentCategoryOrKeywordRadioButton
            // 
            this.currentCategoryOrKeywordRadioButton.AutoSize = true;
            this.currentCategoryOrKeywordRadioButton.Location = new System.Drawing.Point(130, 109);
            this.currentCategoryOrKeywordRadioButton.Name = "currentCategoryOrKeywordRadioButton";
            this.currentCategoryOrKeywordRadioButton.Size = new System.Drawing.Size(260, 19);
            this.currentCategoryOrKeywordRadioButton.TabIndex = 2;
            this.currentCategoryOrKeywordRadioButton.TabStop = true;
            this.currentCategoryOrKeywordRadioButton.Text = "Die Wissenselemente der aktuellen Kategorie";
            this.currentCategoryOrKeywordRadioButton.UseVisualStyleBackColor = true;
            // 
            // orderLabel
            // 
            this.orderLabel.Location = new System.Drawing.Point(20, 206);
            this.orderLabel.Name = "orderLabel";
            this.orderLabel.Size = new System.Drawing.Size(73, 15);
            this.orderLabel.TabIndex = 7;
            this.orderLabel.Text = "Reihenfolge:";
            // 
            // orderEditor
            // 
            this.orderEditor.AllowCut = false;
            this.orderEditor.AllowPaste = false;
            this.orderEditor.AllowUndo = false;
            this.orderEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.orderEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.orderEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.orderEditor.Location = new System.Drawing.Point(130, 206);
            this.orderEditor.Name = "orderEditor";
            this.orderEditor.ReadOnly = true;
            this.orderEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
            this.orderEditor.Size = new System.Drawing.Size(457, 21);
            this.orderEditor.TabIndex = 8;
            // 
            // SortKnowledgeItemsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(607, 291);
            this.Controls.Add(this.paddingPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SortKnowledgeItemsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SortKnowledgeItemsForm";
            this.paddingPanel.ResumeLayout(false);
            this.paddingPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Non-Public Methods

        #region Enums

        /// <summary>
        /// Directions offered only for the CoreStatement sort; Alphabetic is the preselected one.
        /// </summary>
        internal enum OrderByType
        {
            Alphabetic,
            CoreStatementAsDateTimeDescending,
            CoreStatementAsDateTimeAscending
        }

        /// <summary>
        /// The list order here matches the order in which OnLoad adds the entries to the sort
        /// editor.
        /// </summary>
        internal enum SortByType
        {
            CoreStatement,
            ModifiedOn,
            Reference,
            ReferenceEditor
        }

        #endregion Enums

        #region Event Handlers

        /// <summary>
        /// Asks for confirmation with Cancel as the default button. Only on OK does it sort and
        /// close. Any exception is sent to telemetry and shown to the user, and the form stays
        /// open.
        /// </summary>
        void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show(this, Strings.SortKnowledgeItems_MessageText, DialogOwner.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    Execute();
                    Close();
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                MessageBox.Show(this, ex.Message, DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds the order editor for the newly chosen sort key and preselects the first
        /// direction. The reference sorts take no direction, so their list is emptied and the
        /// editor disabled.
        /// </summary>
        void sortEditor_AutoCompleted(object sender, EventArgs e)
        {
            switch ((SortByType)sortEditor.SelectedItem)
            {
                case SortByType.CoreStatement:
                    var orderByComboBoxHelperCollection = new ComboBoxHelperCollection();
                    orderByComboBoxHelperCollection.Add(OrderByType.Alphabetic, Strings.Alphabetic);
                    orderByComboBoxHelperCollection.Add(OrderByType.CoreStatementAsDateTimeDescending, Strings.CoreStatementAsDateTimeDescending);
                    orderByComboBoxHelperCollection.Add(OrderByType.CoreStatementAsDateTimeAscending, Strings.CoreStatementAsDateTimeAscending);

                    orderEditor.ListItems = orderByComboBoxHelperCollection;
                    orderEditor.SelectedItem = OrderByType.Alphabetic;
                    orderEditor.Enabled = true;
                    break;
                case SortByType.ModifiedOn:
                    var sortDirectionComboBoxHelperCollection = new ComboBoxHelperCollection();
                    sortDirectionComboBoxHelperCollection.Add(ListSortDirection.Ascending, Strings.Ascending);
                    sortDirectionComboBoxHelperCollection.Add(ListSortDirection.Descending, Strings.Descending);

                    orderEditor.ListItems = sortDirectionComboBoxHelperCollection;
                    orderEditor.SelectedItem = ListSortDirection.Ascending;
                    orderEditor.Enabled = true;
                    break;
                case SortByType.Reference:
                case SortByType.ReferenceEditor:
                    // The selection is cleared before the list is replaced.
                    orderEditor.SelectedItem = null;
                    orderEditor.ListItems = new System.Collections.Generic.List<string>();
                    orderEditor.Enabled = false;
                    break;
            }
        }

        #endregion Event Handlers
    }
}
