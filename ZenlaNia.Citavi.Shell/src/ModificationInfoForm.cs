/*
 * Shows a borderless popup that counts how many references, knowledge items and task items changed
 * within a recent window, split by the contact who made the change. The window is a count plus a
 * unit stored in Program.Settings.General. The count box and the unit list write to those
 * settings, and the settings-changed override rebuilds the editors and the tree through
 * RefreshModificationEditors and then Reset. The first fill runs on a timer tick started in
 * OnLoad. Clicking node text opens the extended search form with a query built from the same
 * threshold date and then closes the popup, which also closes on deactivation unless the unit list
 * is open.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace ZenlaNia.Citavi.Shell
{
    public class ModificationInfoForm : ProjectShellForm
    {
        #region Variables
        /// <summary>
        /// Owns startTimer, which is created with this container, and is disposed in Dispose.
        /// </summary>
        IContainer components = null;
        /// <summary>
        /// True while the unit list is dropped down, so that a deactivation during that time does
        /// not close the popup.
        /// </summary>
        bool _dontClose;
        /// <summary>
        /// Blocks the editor handlers from writing to settings while RefreshModificationEditors
        /// fills the editors from those same settings, which would otherwise feed the values
        /// straight back.
        /// </summary>
        bool _eventsSuspended;
        ZenlaNia.Controls.Tree modificationsTree;
        ZenlaNia.Controls.Label modificationsLabel;
        System.Windows.Forms.Timer startTimer;
        ZenlaNia.Controls.TextEditor modificationsMeasurementUnitEditor;
        ZenlaNia.Controls.TextEditor modificationsCountEditor;
        System.Windows.Forms.PictureBox closePictureBox;
        internal ModificationInfoForm(MainForm mainForm) : base(mainForm) => InitializeComponent();
        #endregion

        #region Methods
        /// <summary>
        /// Tree text stays link blue whatever scheme is passed, and the base class then applies the
        /// rest of the scheme.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            modificationsTree.Appearance.ForeColor = KnownColors.LinkBlue;
            modificationsTree.Override.SelectedNodeAppearance.ForeColor = KnownColors.LinkBlue;
            base.ChangeColorScheme(colorScheme);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        /// <summary>
        /// Subtracts the configured count of units from local now. Day and any unit not listed fall
        /// to the default branch in days. For example, a count of 3 with Week gives AddDays(-21).
        /// AddMonths clamps to the last valid day, so one month before the 31st of a month lands on
        /// the last day of the shorter month.
        /// </summary>
        static DateTime GetThresholdDate()
        {
            switch (Program.Settings.General.ModificationInfoMeasurementUnit)
            {
                case ModificationInfoMeasurementUnit.Minute:
                    return DateTime.Now.AddMinutes(-Program.Settings.General.ModificationInfoCount);
                case ModificationInfoMeasurementUnit.Hour:
                    return DateTime.Now.AddHours(-Program.Settings.General.ModificationInfoCount);
                case ModificationInfoMeasurementUnit.Week:
                    return DateTime.Now.AddDays(-(Program.Settings.General.ModificationInfoCount * 7));
                case ModificationInfoMeasurementUnit.Month:
                    return DateTime.Now.AddMonths(-Program.Settings.General.ModificationInfoCount);
                default:
                    return DateTime.Now.AddDays(-Program.Settings.General.ModificationInfoCount);
            }
        }
        /// <summary>
        /// Only modificationsLabel is passed for localization, so the other controls keep their
        /// texts.
        /// </summary>
        public override void Localize() => LocalizationSupport.LocalizeControls(this, modificationsLabel);
        /// <summary>
        /// Syncs both editors with the settings and then rebuilds the tree. A count of exactly 1
        /// gets singular unit captions and any other count gets plural ones. For example, 1 shows
        /// the singular hour caption and 2 shows the plural one.
        /// </summary>
        void RefreshModificationEditors()
        {
            modificationsCountEditor.Text = Program.Settings.General.ModificationInfoCount.ToString();

            var helpers = new ComboBoxHelperCollection();

            if (Program.Settings.General.ModificationInfoCount == 1)
            {
                helpers.Add(ModificationInfoMeasurementUnit.Minute, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Minute);
                helpers.Add(ModificationInfoMeasurementUnit.Hour, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Hour);
                helpers.Add(ModificationInfoMeasurementUnit.Day, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Day);
                helpers.Add(ModificationInfoMeasurementUnit.Week, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Week);
                helpers.Add(ModificationInfoMeasurementUnit.Month, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Month);
            }
            else
            {
                helpers.Add(ModificationInfoMeasurementUnit.Minute, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Minutes);
                helpers.Add(ModificationInfoMeasurementUnit.Hour, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Hours);
                helpers.Add(ModificationInfoMeasurementUnit.Day, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Days);
                helpers.Add(ModificationInfoMeasurementUnit.Week, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Weeks);
                helpers.Add(ModificationInfoMeasurementUnit.Month, ZenlaNia.Resources.Enums.ModificationInfoMeasurementUnit_Months);
            }

            // The previous flag is restored in finally, so a call made while an outer caller
            // already suspended events leaves that caller's state intact, even if setting the
            // items throws.
            var eventsSuspended = _eventsSuspended;

            try
            {
                _eventsSuspended = true;
                // The items are assigned before the selection, so the stored unit is among the
                // list entries when it is selected.
                modificationsMeasurementUnitEditor.ListItems = helpers;
                modificationsMeasurementUnitEditor.SelectedItem = Program.Settings.General.ModificationInfoMeasurementUnit;
            }
            finally { _eventsSuspended = eventsSuspended; }

            Reset();
        }
        /// <summary>
        /// Rebuilds the tree from scratch. For each entity kind it keeps the items whose ModifiedOn
        /// is strictly later than the threshold, groups them by ModifiedBy, and adds a top-level
        /// node with the total. If any items match, it adds a grey caption node and one node per
        /// modifier group. The Where results are lazy LINQ queries, so Count and Any each run the
        /// filter again.
        /// </summary>
        void Reset()
        {
            var thresholdDate = GetThresholdDate();
            var modifiedReferences = Project.References.Where(item => item.ModifiedOn > thresholdDate);
            var modifiedReferencesGroups = modifiedReferences.Group(ReferencePropertyDescriptor.ModifiedBy);
            var modifiedKnowledgeItems = Project.AllKnowledgeItemsFiltered.Where(item => item.ModifiedOn > thresholdDate);
            var modifiedKnowledgeItemsGroups = modifiedKnowledgeItems.Group(KnowledgeItemPropertyDescriptor.ModifiedBy);
            var modifiedTaskItems = Project.AllTaskItems.Where(item => item.ModifiedOn > thresholdDate);
            var modifiedTaskItemsGroups = modifiedTaskItems.Group(TaskItemPropertyDescriptor.ModifiedBy);

            // Clearing first keeps nodes from earlier refreshes from piling up.
            modificationsTree.Nodes.Clear();

            var referenceCount = modifiedReferences.Count();
            // The key "References" is what the click handler matches to run a search on
            // modification date alone. The text reads as the entity name, a colon and the count.
            var referenceNode = modificationsTree.Nodes.Add("References", StringUtility.FormatString("{0}: {1}", ZenlaNia.Resources.Entities.References, referenceCount));

            if (modifiedReferences.Any())
            {
                // Grey text, a default cursor and a white selected background make this caption
                // look inert. Its key matches no case in the click handler and it has no Tag, so a
                // click on it returns without searching or closing.
                var referenceModifiedByNode = referenceNode.Nodes.Add("ReferencesModifiedBy", ZenlaNia.Resources.ControlTexts.ModificationInfoForm_ModifiedBy);
                referenceModifiedByNode.Override.NodeAppearance.ForeColor = KnownColors.FontGray;
                referenceModifiedByNode.Override.NodeAppearance.Cursor = Cursors.Default;
                referenceModifiedByNode.Override.SelectedNodeAppearance.ForeColor = KnownColors.FontGray;
                referenceModifiedByNode.Override.SelectedNodeAppearance.BackColor = Color.White;
                referenceModifiedByNode.Expanded = true;

                foreach (var group in modifiedReferencesGroups)
                {
                    // An empty header means no modifier was recorded. It stays empty in the tag so
                    // that the click query can use "!". A non-empty header is looked up in
                    // Project.Contacts and shown by FullName.
                    var contactFullName = string.IsNullOrEmpty(group.HeaderText) ? group.HeaderText : Project.Contacts.Get(group.HeaderText).FullName;
                    // Group nodes get no key, so clicks on them reach the default case, which
                    // reads the NodeTag.
                    var groupNode = referenceNode.Nodes.Add();

                    groupNode.Tag = new NodeTag() { ModifiedBy = contactFullName, Type = typeof(Reference) };
                    // Shows the contact name and the group size, for example "name: 3". An unknown
                    // modifier shows the parenthesised N/A resource instead.
                    groupNode.Text = StringUtility.FormatString("{0}: {1}", string.IsNullOrEmpty(group.HeaderText) ? StringUtility.FormatString("({0})", ZenlaNia.Resources.Strings.NA) : contactFullName, group.Items.Count);
                }
            }

            var knowledgeItemCount = modifiedKnowledgeItems.Count();
            // The knowledge item count comes from AllKnowledgeItemsFiltered, and the node follows
            // the same pattern as the references with its own key.
            var knowledgeItemNode = modificationsTree.Nodes.Add("KnowledgeItems", StringUtility.FormatString("{0}: {1}", ZenlaNia.Resources.Entities.KnowledgeItems, knowledgeItemCount));

            if (modifiedKnowledgeItems.Any())
            {
                var knowledgeItemModifiedByNode = knowledgeItemNode.Nodes.Add("KnowledgeItemsModifiedBy", ZenlaNia.Resources.ControlTexts.ModificationInfoForm_ModifiedBy);
                knowledgeItemModifiedByNode.Override.NodeAppearance.ForeColor = KnownColors.FontGray;
                knowledgeItemModifiedByNode.Override.NodeAppearance.Cursor = Cursors.Default;
                knowledgeItemModifiedByNode.Override.SelectedNodeAppearance.ForeColor = KnownColors.FontGray;
                knowledgeItemModifiedByNode.Override.SelectedNodeAppearance.BackColor = Color.White;
                knowledgeItemModifiedByNode.Expanded = true;

                foreach (var group in modifiedKnowledgeItemsGroups)
                {
                    var contactFullName = string.IsNullOrEmpty(group.HeaderText) ? group.HeaderText : Project.Contacts.Get(group.HeaderText).FullName;
                    var groupNode = knowledgeItemNode.Nodes.Add();

                    groupNode.Tag = new NodeTag() { ModifiedBy = contactFullName, Type= typeof(KnowledgeItem) };
                    groupNode.Text = StringUtility.FormatString("{0}: {1}", string.IsNullOrEmpty(group.HeaderText) ? StringUtility.FormatString("({0})", ZenlaNia.Resources.Strings.NA) : contactFullName, group.Items.Count);
                }
            }

            var taskItemCount = modifiedTaskItems.Count();
            // Task items follow the same pattern, and their group tags carry typeof(TaskItem) so
            // the click handler picks the task item search fields.
            var taskItemNode = modificationsTree.Nodes.Add("TaskItems", StringUtility.FormatString("{0}: {1}", ZenlaNia.Resources.Entities.TaskItems, taskItemCount));

            if (modifiedTaskItems.Any())
            {
                var taskItemModifiedByNode = taskItemNode.Nodes.Add("TaskItemsModifiedBy", ZenlaNia.Resources.ControlTexts.ModificationInfoForm_ModifiedBy);
                taskItemModifiedByNode.Override.NodeAppearance.ForeColor = KnownColors.FontGray;
                taskItemModifiedByNode.Override.NodeAppearance.Cursor = Cursors.Default;
                taskItemModifiedByNode.Override.SelectedNodeAppearance.ForeColor = KnownColors.FontGray;
                taskItemModifiedByNode.Override.SelectedNodeAppearance.BackColor = Color.White;
                taskItemModifiedByNode.Expanded = true;

                foreach (var group in modifiedTaskItemsGroups)
                {
                    var contactFullName = string.IsNullOrEmpty(group.HeaderText) ? group.HeaderText : Project.Contacts.Get(group.HeaderText).FullName;
                    var groupNode = taskItemNode.Nodes.Add();

                    groupNode.Tag = new NodeTag() { ModifiedBy = contactFullName, Type = typeof(TaskItem) };
                    groupNode.Text = StringUtility.FormatString("{0}: {1}", string.IsNullOrEmpty(group.HeaderText) ? StringUtility.FormatString("({0})", ZenlaNia.Resources.Strings.NA) : contactFullName, group.Items.Count);
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Makes the form act as a transient popup: activating any other window closes it, except
        /// while the unit list is open.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (!_dontClose) Close();
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                base.OnPaintBackground(e);
                // Draws a one-pixel frame. Width and Height are reduced by 1 because a rectangle
                // outline covers one pixel beyond its width and height, which would otherwise fall
                // outside the client area on the right and bottom.
                e.Graphics.DrawRectangle(KnownPens.TitleBlue, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            }
            catch (InvalidOperationException ex) { Telemetry.TrackException(ex); }
        }
        protected override void OnLoad(EventArgs e)
        {
            modificationsTree.Appearance.Cursor = KnownCursors.Hand;

            closePictureBox.Image = Shell.Properties.Resources.Close;
            closePictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            base.OnLoad(e);
            // Filling the editors and the tree is left to the first timer tick, after base.OnLoad
            // has run.
            startTimer.Start();
        }
        /// <summary>
        /// Only the two window settings trigger a rebuild, and every setting is still passed on to
        /// the base class.
        /// </summary>
        protected override void OnUserSettingsChanged(SettingsEventArgs e)
        {
            switch (e.Name)
            {
                case "ModificationInfoCount":
                case "ModificationInfoMeasurementUnit":
                    RefreshModificationEditors();
                    break;
            }

            base.OnUserSettingsChanged(e);
        }
      
        void closePictureBox_MouseDown(object sender, MouseEventArgs e) => closePictureBox.Image = Shell.Properties.Resources.CloseDark;
        void closePictureBox_MouseEnter(object sender, EventArgs e) => closePictureBox.Image = Shell.Properties.Resources.CloseBright;
        void closePictureBox_MouseLeave(object sender, EventArgs e) => closePictureBox.Image = Shell.Properties.Resources.Close;
        /// <summary>
        /// Closing happens on mouse up, so a press without a release over the image only shows the
        /// pressed image.
        /// </summary>
        void closePictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            closePictureBox.Image = Shell.Properties.Resources.CloseBright;
            Close();
        }
        /// <summary>
        /// Any non-control character that Char.IsNumber rejects is discarded. Numeric characters that
        /// int.TryParse cannot read are caught on validation and fall back to 1.
        /// </summary>
        void modificationsCountEditor_KeyPress(object sender, KeyPressEventArgs e) => e.Handled = !Char.IsNumber(e.KeyChar) && !Char.IsControl(e.KeyChar);
        /// <summary>
        /// Blank, non-numeric, zero or overflowing input becomes 1. For example, "0" is stored as
        /// 1, and a value too large for int fails TryParse and is also stored as 1. Writes are
        /// skipped while a refresh is filling the editor.
        /// </summary>
        void modificationsCountEditor_Validated(object sender, EventArgs e)
        {
            if (_eventsSuspended) return;
            if (!int.TryParse(modificationsCountEditor.Text, out var result) || result < 1)
            {
                result = 1;
            }
            Program.Settings.General.ModificationInfoCount = result;
        }
        void modificationsMeasurementUnitEditor_AfterDropDownClosed(object sender, EventArgs e) => _dontClose = false;
        /// <summary>
        /// SelectedItem holds the enum value passed in RefreshModificationEditors, so the cast
        /// recovers the unit, which is then written to settings.
        /// </summary>
        void modificationsMeasurementUnitEditor_AutoCompleted(object sender, EventArgs e)
        {
            if (_eventsSuspended) return;
            Program.Settings.General.ModificationInfoMeasurementUnit = (ModificationInfoMeasurementUnit)modificationsMeasurementUnitEditor.SelectedItem;
        }
        void modificationsMeasurementUnitEditor_BeforeDropDown(object sender, EventArgs e) => _dontClose = true;
        /// <summary>
        /// Acts only on clicks over node text. A click on empty tree space or an expansion
        /// indicator fails the first check and is ignored.
        /// </summary>
        async void modificationsTree_MouseClick(object sender, MouseEventArgs e)
        {
            if (!(modificationsTree.UIElement.ElementFromPoint(e.Location) is Infragistics.Win.UltraWinTree.NodeTextUIElement)) return;

            var node = modificationsTree.UIElement.ElementFromPoint(e.Location).GetContext(typeof(Infragistics.Win.UltraWinTree.UltraTreeNode)) as Infragistics.Win.UltraWinTree.UltraTreeNode;

            if (node is null) return;

            // A threshold whose hour and minute are both zero becomes a date-only criterion. Any
            // other threshold becomes the yyyy-MM-ddTHH-mm form, so a threshold at 14:30 yields
            // "T14-30", and seconds are always dropped.
            var thresholdDate = GetThresholdDate(); // Gets the time span to check before showing the referneces
                                                    // Gets the selected date and time
            var dateTimeCriteria = thresholdDate.Hour == 0 && thresholdDate.Minute == 0 ? // if timespan is in days and months, there hours and minut should be replaced by 0
                thresholdDate.ToString("yyyy-MM-dd") :
                thresholdDate.ToString("yyyy-MM-ddTHH-mm");

            // Top-level keys search on the modification date alone, producing the quoted field
            // name, then ": > " and the criterion.
            switch (node.Key)
            {
                case "References":
                    {
                        var query = StringUtility.FormatString("\"{0}\": > {1}", ZenlaNia.Resources.Enums.VirtualSearchFieldType_ReferencesModifiedOn, dateTimeCriteria);
                        await ProjectShell.ShowSearchForm(DialogOwner, SearchFormWorkspace.Extended, query);
                        break;
                    }
                case "KnowledgeItems":
                    {
                        var query = StringUtility.FormatString("\"{0}\": > {1}", ZenlaNia.Resources.Enums.VirtualSearchFieldType_KnowledgeItemsModifiedOn, dateTimeCriteria);
                        await ProjectShell.ShowSearchForm(DialogOwner, SearchFormWorkspace.Extended, query);
                        break;
                    }
                case "TaskItems":
                    {
                        var query = StringUtility.FormatString("\"{0}\": > {1}", ZenlaNia.Resources.Enums.VirtualSearchFieldType_TaskItemsModifiedOn, dateTimeCriteria);
                        await ProjectShell.ShowSearchForm(DialogOwner, SearchFormWorkspace.Extended, query);
                        break;
                    }
                // Group nodes carry a NodeTag, and nodes without one, such as the grey captions,
                // return here before the form closes. The query joins the modifier and the date
                // with AND, and an empty modifier becomes "!".
                default:
                    if (!(node.Tag is NodeTag tag)) return;

                    if (tag.Type == typeof(Reference))
                    {
                        var query = StringUtility.FormatString("\"{0}\": {1} AND \"{2}\": > {3}",
                            ZenlaNia.Resources.Enums.VirtualSearchFieldType_ReferencesModifiedBy,
                            string.IsNullOrEmpty(tag.ModifiedBy) ? "!" : tag.ModifiedBy,
                            ZenlaNia.Resources.Enums.VirtualSearchFieldType_ReferencesModifiedOn,
                            dateTimeCriteria);

                        await ProjectShell.ShowSearchForm(DialogOwner, SearchFormWorkspace.Extended, query);
                    }
                    else if (tag.Type == typeof(KnowledgeItem))
                    {
                        var query = StringUtility.FormatString("\"{0}\": {1} AND \"{2}\": > {3}",
                            ZenlaNia.Resources.Enums.VirtualSearchFieldType_KnowledgeItemsModifiedBy,
                            string.IsNullOrEmpty(tag.ModifiedBy) ? "!" : tag.ModifiedBy,
                            ZenlaNia.Resources.Enums.VirtualSearchFieldType_KnowledgeItemsModifiedOn,
                            dateTimeCriteria);

                        await ProjectShell.ShowSearchForm(DialogOwner, SearchFormWorkspace.Extended, query);
                    }
                    else if (tag.Type == typeof(TaskItem))
                    {
                        var query = StringUtility.FormatString("\"{0}\": {1} AND \"{2}\": > {3}",
                            ZenlaNia.Resources.Enums.VirtualSearchFieldType_TaskItemsModifiedBy,
                            string.IsNullOrEmpty(tag.ModifiedBy) ? "!" : tag.ModifiedBy,
                            ZenlaNia.Resources.Enums.VirtualSearchFieldType_TaskItemsModifiedOn,
                            dateTimeCriteria);

                        await ProjectShell.ShowSearchForm(DialogOwner, SearchFormWorkspace.Extended, query);
                    }
                    break;
            }

            // Runs once the awaited search form call returns, so the popup stays open until then.
            Close();
        }
        /// <summary>
        /// Stopping first makes the tick fire only once per load.
        /// </summary>
        void startTimer_Tick(object sender, EventArgs e)
        {
            startTimer.Stop();
            RefreshModificationEditors();
        }
        #endregion

        #region Component Designer
        /// <summary>
        /// Builds a borderless form with no taskbar entry that starts at zero opacity. Its top
        /// padding of 81 leaves room for the label and the two editors above the tree, which fills
        /// the rest of the client area.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _Override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.modificationsTree = new ZenlaNia.Controls.Tree();
            this.modificationsLabel = new ZenlaNia.Controls.Label();
            this.startTimer = new System.Windows.Forms.Timer(this.components);
            this.modificationsMeasurementUnitEditor = new ZenlaNia.Controls.TextEditor();
            this.modificationsCountEditor = new ZenlaNia.Controls.TextEditor();
            this.closePictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.modificationsTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // modificationsTree
            // 
            appearance1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.modificationsTree.Appearance = appearance1;
            this.modificationsTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.modificationsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modificationsTree.Location = new System.Drawing.Point(20, 81);
            this.modificationsTree.Name = "modificationsTree";
            appearance2.BackColor = System.Drawing.Color.White;
            _Override1.SelectedNodeAppearance = appearance2;
            this.modificationsTree.Override = _Override1;
            this.modificationsTree.Size = new System.Drawing.Size(200, 199);
            this.modificationsTree.TabIndex = 3;
            this.modificationsTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.modificationsTree_MouseClick);
            // 
            // modificationsLabel
            // 
            this.modificationsLabel.Location = new System.Drawing.Point(20, 22);
            this.modificationsLabel.Margin = new System.Windows.Forms.Padding(0, 30, 5, 5);
            this.modificationsLabel.Name = "modificationsLabel";
            this.modificationsLabel.Size = new System.Drawing.Size(144, 21);
            this.modificationsLabel.Style = ZenlaNia.Controls.LabelStyle.Heading3;
            this.modificationsLabel.TabIndex = 0;
            this.modificationsLabel.Text = "Letzte Änderungen:";
            // 
            // startTimer
            // 
            this.startTimer.Tick += new System.EventHandler(this.startTimer_Tick);
            // 
            // modificationsMeasurementUnitEditor
            // 
            this.modificationsMeasurementUnitEditor.AllowCut = false;
            this.modificationsMeasurementUnitEditor.AllowPaste = false;
            this.modificationsMeasurementUnitEditor.AllowUndo = false;
            this.modificationsMeasurementUnitEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.modificationsMeasurementUnitEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.modificationsMeasurementUnitEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.modificationsMeasurementUnitEditor.Location = new System.Drawing.Point(70, 57);
            this.modificationsMeasurementUnitEditor.Name = "modificationsMeasurementUnitEditor";
            this.modificationsMeasurementUnitEditor.ReadOnly = true;
            this.modificationsMeasurementUnitEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Item;
            this.modificationsMeasurementUnitEditor.Size = new System.Drawing.Size(150, 21);
            this.modificationsMeasurementUnitEditor.TabIndex = 2;
            this.modificationsMeasurementUnitEditor.AfterDropDownClosed += new System.EventHandler(this.modificationsMeasurementUnitEditor_AfterDropDownClosed);
            this.modificationsMeasurementUnitEditor.AutoCompleted += new System.EventHandler(this.modificationsMeasurementUnitEditor_AutoCompleted);
            this.modificationsMeasurementUnitEditor.BeforeDropDown += new System.EventHandler(this.modificationsMeasurementUnitEditor_BeforeDropDown);
            // 
            // modificationsCountEditor
            // 
            this.modificationsCountEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.BlurAndSelect;
            this.modificationsCountEditor.Location = new System.Drawing.Point(20, 57);
            this.modificationsCountEditor.Name = "modificationsCountEditor";
            this.modificationsCountEditor.Size = new System.Drawing.Size(51, 21);
            this.modificationsCountEditor.TabIndex = 1;
            this.modificationsCountEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.modificationsCountEditor_KeyPress);
            this.modificationsCountEditor.Validated += new System.EventHandler(this.modificationsCountEditor_Validated);
            // 
            // closePictureBox
            // 
            this.closePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closePictureBox.Location = new System.Drawing.Point(222, 2);
            this.closePictureBox.Name = "closePictureBox";
            this.closePictureBox.Size = new System.Drawing.Size(16, 16);
            this.closePictureBox.TabIndex = 5;
            this.closePictureBox.TabStop = false;
            this.closePictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closePictureBox_MouseDown);
            this.closePictureBox.MouseEnter += new System.EventHandler(this.closePictureBox_MouseEnter);
            this.closePictureBox.MouseLeave += new System.EventHandler(this.closePictureBox_MouseLeave);
            this.closePictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.closePictureBox_MouseUp);
            // 
            // ModificationInfoForm
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 330);
            this.Controls.Add(this.closePictureBox);
            this.Controls.Add(this.modificationsCountEditor);
            this.Controls.Add(this.modificationsMeasurementUnitEditor);
            this.Controls.Add(this.modificationsTree);
            this.Controls.Add(this.modificationsLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ModificationInfoForm";
            this.Opacity = 0D;
            this.Padding = new System.Windows.Forms.Padding(20, 81, 20, 50);
            this.ShowInTaskbar = false;
            this.Text = "f";
            ((System.ComponentModel.ISupportInitialize)(this.modificationsTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Attached to modifier group nodes to carry the contact name, which may be empty, and the
        /// entity type that selects the search fields on click.
        /// </summary>
        class NodeTag
        {
            public string ModifiedBy { get; set; }
            public Type Type { get; set; }
        }
    }
}
