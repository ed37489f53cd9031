using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using Panel = System.Windows.Forms.Panel;
using RadioButton = ZenlaNia.Controls.RadioButton;

namespace ZenlaNia.Citavi.Shell
{
    public class SortReferencesCustomDialog : ProjectShellForm
	{
        private Button okButton;
        private Button cancelledButton;
        private TextEditor sort1Editor;
        private Label sort1Label;
        private Panel sort1Panel;
        private RadioButton sort1AscendingRadioButton;
        private RadioButton sort1DescendingRadioButton;
        private Panel sort2Panel;
        private RadioButton sort2AscendingRadioButton;
        private TextEditor sort2Editor;
        private Label sort2Label;
        private RadioButton sort2DescendingRadioButton;
        private Panel sort3Panel;
        private RadioButton sort3AscendingRadioButton;
        private TextEditor sort3Editor;
        private Label sort3Label;
        private RadioButton sort3DescendingRadioButton;
        private Panel contentPanel;
        private Panel sort4Panel;
        private RadioButton sort4AscendingRadioButton;
        private TextEditor sort4Editor;
        private Label sort4Label;
        private RadioButton sort4DescendingRadioButton;
        private Panel sort5Panel;
        private RadioButton sort5AscendingRadioButton;
        private TextEditor sort5Editor;
        private Label sort5Label;
        private RadioButton sort5DescendingRadioButton;
        private Button clearResetButton;
        private bool _eventsEnabled;

        private List<TextEditor> _sortEditors = new List<TextEditor>();
        private List<Panel> _sortPanels = new List<Panel>();
        private List<RadioButton> _descendingRadioButtons = new List<RadioButton>();

        private List<PropertySortDescriptor<Reference>> _initialSortDescriptors = new List<PropertySortDescriptor<Reference>>();
        internal SortReferencesCustomDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
        }

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            sort1Editor = new TextEditor();
            sort1Label = new Label();
            sort1Panel = new Panel();
            sort1AscendingRadioButton = new RadioButton();
            sort1DescendingRadioButton = new RadioButton();
            sort2Panel = new Panel();
            sort2AscendingRadioButton = new RadioButton();
            sort2Editor = new TextEditor();
            sort2Label = new Label();
            sort2DescendingRadioButton = new RadioButton();
            sort3Panel = new Panel();
            sort3AscendingRadioButton = new RadioButton();
            sort3Editor = new TextEditor();
            sort3Label = new Label();
            sort3DescendingRadioButton = new RadioButton();
            okButton = new Button();
            cancelledButton = new Button();
            contentPanel = new Panel();
            clearResetButton = new Button();
            sort5Panel = new Panel();
            sort5AscendingRadioButton = new RadioButton();
            sort5Editor = new TextEditor();
            sort5Label = new Label();
            sort5DescendingRadioButton = new RadioButton();
            sort4Panel = new Panel();
            sort4AscendingRadioButton = new RadioButton();
            sort4Editor = new TextEditor();
            sort4Label = new Label();
            sort4DescendingRadioButton = new RadioButton();
            sort1Panel.SuspendLayout();
            sort2Panel.SuspendLayout();
            sort3Panel.SuspendLayout();
            contentPanel.SuspendLayout();
            sort5Panel.SuspendLayout();
            sort4Panel.SuspendLayout();
            SuspendLayout();
            // 
            // sort1Editor
            // 
            sort1Editor.AllowCut = false;
            sort1Editor.AllowPaste = false;
            sort1Editor.AllowUndo = false;
            sort1Editor.AutoInsertNullListValue = true;
            sort1Editor.Cursor = Cursors.Arrow;
            sort1Editor.DropDownAutoWidth = false;
            sort1Editor.DropDownStyle = DropDownStyle.DropDownList;
            sort1Editor.Location = new Point(1, 20);
            sort1Editor.Name = "sort1Editor";
            sort1Editor.ReadOnly = true;
            sort1Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            sort1Editor.Size = new Size(213, 21);
            sort1Editor.TabIndex = 1;
            // 
            // sort1Label
            // 
            sort1Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            sort1Label.Location = new Point(0, 0);
            sort1Label.Name = "sort1Label";
            sort1Label.Size = new Size(86, 15);
            sort1Label.TabIndex = 0;
            sort1Label.Text = "Sortieren nach:";
            // 
            // sort1Panel
            // 
            sort1Panel.Controls.Add(sort1AscendingRadioButton);
            sort1Panel.Controls.Add(sort1DescendingRadioButton);
            sort1Panel.Controls.Add(sort1Editor);
            sort1Panel.Controls.Add(sort1Label);
            sort1Panel.Location = new Point(0, 0);
            sort1Panel.Name = "sort1Panel";
            sort1Panel.Size = new Size(343, 70);
            sort1Panel.TabIndex = 0;
            // 
            // sort1AscendingRadioButton
            // 
            sort1AscendingRadioButton.AutoSize = true;
            sort1AscendingRadioButton.Checked = true;
            sort1AscendingRadioButton.Location = new Point(236, 12);
            sort1AscendingRadioButton.Name = "sort1AscendingRadioButton";
            sort1AscendingRadioButton.Size = new Size(87, 19);
            sort1AscendingRadioButton.TabIndex = 2;
            sort1AscendingRadioButton.TabStop = true;
            sort1AscendingRadioButton.Text = "aufsteigend";
            // 
            // sort1DescendingRadioButton
            // 
            sort1DescendingRadioButton.AutoSize = true;
            sort1DescendingRadioButton.Location = new Point(236, 31);
            sort1DescendingRadioButton.Name = "sort1DescendingRadioButton";
            sort1DescendingRadioButton.Size = new Size(83, 19);
            sort1DescendingRadioButton.TabIndex = 3;
            sort1DescendingRadioButton.Text = "absteigend";
            // 
            // sort2Panel
            // 
            sort2Panel.Controls.Add(sort2AscendingRadioButton);
            sort2Panel.Controls.Add(sort2Editor);
            sort2Panel.Controls.Add(sort2Label);
            sort2Panel.Controls.Add(sort2DescendingRadioButton);
            sort2Panel.Location = new Point(1, 70);
            sort2Panel.Name = "sort2Panel";
            sort2Panel.Size = new Size(343, 70);
            sort2Panel.TabIndex = 1;
            // 
            // sort2AscendingRadioButton
            // 
            sort2AscendingRadioButton.AutoSize = true;
            sort2AscendingRadioButton.Checked = true;
            sort2AscendingRadioButton.Location = new Point(236, 11);
            sort2AscendingRadioButton.Name = "sort2AscendingRadioButton";
            sort2AscendingRadioButton.Size = new Size(87, 19);
            sort2AscendingRadioButton.TabIndex = 2;
            sort2AscendingRadioButton.TabStop = true;
            sort2AscendingRadioButton.Text = "aufsteigend";
            // 
            // sort2Editor
            // 
            sort2Editor.AllowCut = false;
            sort2Editor.AllowPaste = false;
            sort2Editor.AllowUndo = false;
            sort2Editor.AutoInsertNullListValue = true;
            sort2Editor.Cursor = Cursors.Arrow;
            sort2Editor.DropDownAutoWidth = false;
            sort2Editor.DropDownStyle = DropDownStyle.DropDownList;
            sort2Editor.Location = new Point(0, 20);
            sort2Editor.Name = "sort2Editor";
            sort2Editor.ReadOnly = true;
            sort2Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            sort2Editor.Size = new Size(213, 21);
            sort2Editor.TabIndex = 1;
            // 
            // sort2Label
            // 
            sort2Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            sort2Label.Location = new Point(-1, 0);
            sort2Label.Name = "sort2Label";
            sort2Label.Size = new Size(111, 15);
            sort2Label.TabIndex = 0;
            sort2Label.Text = "Anschließend nach:";
            // 
            // sort2DescendingRadioButton
            // 
            sort2DescendingRadioButton.AutoSize = true;
            sort2DescendingRadioButton.Location = new Point(236, 30);
            sort2DescendingRadioButton.Name = "sort2DescendingRadioButton";
            sort2DescendingRadioButton.Size = new Size(83, 19);
            sort2DescendingRadioButton.TabIndex = 3;
            sort2DescendingRadioButton.Text = "absteigend";
            // 
            // sort3Panel
            // 
            sort3Panel.Controls.Add(sort3AscendingRadioButton);
            sort3Panel.Controls.Add(sort3Editor);
            sort3Panel.Controls.Add(sort3Label);
            sort3Panel.Controls.Add(sort3DescendingRadioButton);
            sort3Panel.Location = new Point(0, 140);
            sort3Panel.Name = "sort3Panel";
            sort3Panel.Size = new Size(343, 70);
            sort3Panel.TabIndex = 2;
            // 
            // sort3AscendingRadioButton
            // 
            sort3AscendingRadioButton.AutoSize = true;
            sort3AscendingRadioButton.Checked = true;
            sort3AscendingRadioButton.Location = new Point(236, 11);
            sort3AscendingRadioButton.Name = "sort3AscendingRadioButton";
            sort3AscendingRadioButton.Size = new Size(87, 19);
            sort3AscendingRadioButton.TabIndex = 2;
            sort3AscendingRadioButton.TabStop = true;
            sort3AscendingRadioButton.Text = "aufsteigend";
            // 
            // sort3Editor
            // 
            sort3Editor.AllowCut = false;
            sort3Editor.AllowPaste = false;
            sort3Editor.AllowUndo = false;
            sort3Editor.AutoInsertNullListValue = true;
            sort3Editor.Cursor = Cursors.Arrow;
            sort3Editor.DropDownAutoWidth = false;
            sort3Editor.DropDownStyle = DropDownStyle.DropDownList;
            sort3Editor.Location = new Point(0, 20);
            sort3Editor.Name = "sort3Editor";
            sort3Editor.ReadOnly = true;
            sort3Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            sort3Editor.Size = new Size(213, 21);
            sort3Editor.TabIndex = 1;
            // 
            // sort3Label
            // 
            sort3Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            sort3Label.Location = new Point(0, 0);
            sort3Label.Name = "sort3Label";
            sort3Label.Size = new Size(111, 15);
            sort3Label.TabIndex = 0;
            sort3Label.Text = "Anschließend nach:";
            // 
            // sort3DescendingRadioButton
            // 
            sort3DescendingRadioButton.AutoSize = true;
            sort3DescendingRadioButton.Location = new Point(236, 30);
            sort3DescendingRadioButton.Name = "sort3DescendingRadioButton";
            sort3DescendingRadioButton.Size = new Size(83, 19);
            sort3DescendingRadioButton.TabIndex = 3;
            sort3DescendingRadioButton.Text = "absteigend";
            // 
            // okButton
            // 
            okButton.Location = new Point(168, 351);
            okButton.Margin = new Padding(6, 0, 0, 10);
            okButton.Name = "okButton";
            okButton.Size = new Size(85, 23);
            okButton.TabIndex = 5;
            okButton.Text = "OK";
            okButton.Click += new EventHandler(okButton_Click);
            // 
            // cancelledButton
            // 
            cancelledButton.DialogResult = DialogResult.Cancel;
            cancelledButton.Location = new Point(259, 351);
            cancelledButton.Margin = new Padding(6, 0, 0, 10);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new Size(85, 23);
            cancelledButton.TabIndex = 6;
            cancelledButton.Text = "Cancel";
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(clearResetButton);
            contentPanel.Controls.Add(sort5Panel);
            contentPanel.Controls.Add(sort4Panel);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Controls.Add(sort3Panel);
            contentPanel.Controls.Add(sort2Panel);
            contentPanel.Controls.Add(sort1Panel);
            contentPanel.Cursor = Cursors.Default;
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Location = new Point(20, 20);
            contentPanel.Margin = new Padding(0);
            contentPanel.Name = "contentPanel";
            contentPanel.Size = new Size(343, 374);
            contentPanel.TabIndex = 0;
            // 
            // clearResetButton
            // 
            clearResetButton.Location = new Point(0, 351);
            clearResetButton.Name = "clearResetButton";
            clearResetButton.Size = new Size(107, 23);
            clearResetButton.TabIndex = 7;
            clearResetButton.Text = "Leeren";
            clearResetButton.Click += new EventHandler(clearResetButton_Click);
            // 
            // sort5Panel
            // 
            sort5Panel.Controls.Add(sort5AscendingRadioButton);
            sort5Panel.Controls.Add(sort5Editor);
            sort5Panel.Controls.Add(sort5Label);
            sort5Panel.Controls.Add(sort5DescendingRadioButton);
            sort5Panel.Location = new Point(0, 280);
            sort5Panel.Name = "sort5Panel";
            sort5Panel.Size = new Size(343, 70);
            sort5Panel.TabIndex = 4;
            // 
            // sort5AscendingRadioButton
            // 
            sort5AscendingRadioButton.AutoSize = true;
            sort5AscendingRadioButton.Checked = true;
            sort5AscendingRadioButton.Location = new Point(236, 11);
            sort5AscendingRadioButton.Name = "sort5AscendingRadioButton";
            sort5AscendingRadioButton.Size = new Size(87, 19);
            sort5AscendingRadioButton.TabIndex = 2;
            sort5AscendingRadioButton.TabStop = true;
            sort5AscendingRadioButton.Text = "aufsteigend";
            // 
            // sort5Editor
            // 
            sort5Editor.AllowCut = false;
            sort5Editor.AllowPaste = false;
            sort5Editor.AllowUndo = false;
            sort5Editor.AutoInsertNullListValue = true;
            sort5Editor.Cursor = Cursors.Arrow;
            sort5Editor.DropDownAutoWidth = false;
            sort5Editor.DropDownStyle = DropDownStyle.DropDownList;
            sort5Editor.Location = new Point(1, 20);
            sort5Editor.Name = "sort5Editor";
            sort5Editor.ReadOnly = true;
            sort5Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            sort5Editor.Size = new Size(213, 21);
            sort5Editor.TabIndex = 1;
            // 
            // sort5Label
            // 
            sort5Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            sort5Label.Location = new Point(0, 0);
            sort5Label.Name = "sort5Label";
            sort5Label.Size = new Size(111, 15);
            sort5Label.TabIndex = 0;
            sort5Label.Text = "Anschließend nach:";
            // 
            // sort5DescendingRadioButton
            // 
            sort5DescendingRadioButton.AutoSize = true;
            sort5DescendingRadioButton.Location = new Point(236, 30);
            sort5DescendingRadioButton.Name = "sort5DescendingRadioButton";
            sort5DescendingRadioButton.Size = new Size(83, 19);
            sort5DescendingRadioButton.TabIndex = 3;
            sort5DescendingRadioButton.Text = "absteigend";
            // 
            // sort4Panel
            // 
            sort4Panel.Controls.Add(sort4AscendingRadioButton);
            sort4Panel.Controls.Add(sort4Editor);
            sort4Panel.Controls.Add(sort4Label);
            sort4Panel.Controls.Add(sort4DescendingRadioButton);
            sort4Panel.Location = new Point(0, 210);
            sort4Panel.Name = "sort4Panel";
            sort4Panel.Size = new Size(343, 70);
            sort4Panel.TabIndex = 3;
            // 
            // sort4AscendingRadioButton
            // 
            sort4AscendingRadioButton.AutoSize = true;
            sort4AscendingRadioButton.Checked = true;
            sort4AscendingRadioButton.Location = new Point(236, 11);
            sort4AscendingRadioButton.Name = "sort4AscendingRadioButton";
            sort4AscendingRadioButton.Size = new Size(87, 19);
            sort4AscendingRadioButton.TabIndex = 2;
            sort4AscendingRadioButton.TabStop = true;
            sort4AscendingRadioButton.Text = "aufsteigend";
            // 
            // sort4Editor
            // 
            sort4Editor.AllowCut = false;
            sort4Editor.AllowPaste = false;
            sort4Editor.AllowUndo = false;
            sort4Editor.AutoInsertNullListValue = true;
            sort4Editor.Cursor = Cursors.Arrow;
            sort4Editor.DropDownAutoWidth = false;
            sort4Editor.DropDownStyle = DropDownStyle.DropDownList;
            sort4Editor.Location = new Point(0, 18);
            sort4Editor.Name = "sort4Editor";
            sort4Editor.ReadOnly = true;
            sort4Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            sort4Editor.Size = new Size(213, 21);
            sort4Editor.TabIndex = 1;
            // 
            // sort4Label
            // 
            sort4Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            sort4Label.Location = new Point(0, 0);
            sort4Label.Name = "sort4Label";
            sort4Label.Size = new Size(111, 15);
            sort4Label.TabIndex = 0;
            sort4Label.Text = "Anschließend nach:";
            // 
            // sort4DescendingRadioButton
            // 
            sort4DescendingRadioButton.AutoSize = true;
            sort4DescendingRadioButton.Location = new Point(236, 30);
            sort4DescendingRadioButton.Name = "sort4DescendingRadioButton";
            sort4DescendingRadioButton.Size = new Size(83, 19);
            sort4DescendingRadioButton.TabIndex = 3;
            sort4DescendingRadioButton.Text = "absteigend";
            // 
            // SortReferencesCustomDialog
            // 
            AcceptButton = okButton;
            CancelButton = cancelledButton;
            ClientSize = new Size(383, 404);
            Controls.Add(contentPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SortReferencesCustomDialog";
            Padding = new Padding(20, 20, 20, 10);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Titel sortieren";
            sort1Panel.ResumeLayout(false);
            sort1Panel.PerformLayout();
            sort2Panel.ResumeLayout(false);
            sort2Panel.PerformLayout();
            sort3Panel.ResumeLayout(false);
            sort3Panel.PerformLayout();
            contentPanel.ResumeLayout(false);
            sort5Panel.ResumeLayout(false);
            sort5Panel.PerformLayout();
            sort4Panel.ResumeLayout(false);
            sort4Panel.PerformLayout();
            ResumeLayout(false);
        }

        public List<PropertySortDescriptor<Reference>> SortDescriptors
        {
            get
            {
                var result = new List<PropertySortDescriptor<Reference>>();

                for (var i = 0; i < _sortEditors.Count; i++)
                {
                    if (_sortEditors[i].SelectedItem == null)
                        continue;

                    var descriptor = _sortEditors[i].SelectedItem as ReferencePropertyDescriptor;
                    var direction = _descendingRadioButtons[i].Checked ? ListSortDirection.Descending : ListSortDirection.Ascending;
                    result.Add(new PropertySortDescriptor<Reference>(descriptor, direction));
                }
                return result;
            }
        }

        private bool IsCleared => _sortEditors.All(item => item.SelectedItem == null);

        private bool IsDirty
        {
            get
            {
                for (int i = 0; i < _sortEditors.Count(); i++)
                {
                    var selectedDescriptor = _sortEditors[i].SelectedItem;
                    var initialDescriptor =_initialSortDescriptors.Count > i ?  _initialSortDescriptors[i].PropertyDescriptor : null;

                    if (selectedDescriptor != null && initialDescriptor != null)
                    {
                        if (!selectedDescriptor.Equals(initialDescriptor))
                            return true;                       
                    }

                    else if (selectedDescriptor == null && initialDescriptor != null ||
                        selectedDescriptor != null && initialDescriptor == null)
                    {
                        return true;
                    }

                    // Sort direction
                    var selectedSortDirection = _descendingRadioButtons[i].Checked ? ListSortDirection.Descending : ListSortDirection.Ascending;
                    var initialSortDirection = _initialSortDescriptors.Count > i ? _initialSortDescriptors[i].SortDirection : ListSortDirection.Ascending;

                    if (!selectedSortDirection.Equals(initialSortDirection))
                        return true;
                }
                return false;
            }
        }

        private void InitializeGui()
        {
            var eventsEnabled = _eventsEnabled;
            _eventsEnabled = false;
            try
            {
                if (_initialSortDescriptors != null)
                {
                    var count = Math.Min(_sortEditors.Count, _initialSortDescriptors.Count);

                    for (var i = 0; i < count; i++)
                    {
                        _sortEditors[i].SelectedItem = _initialSortDescriptors[i].PropertyDescriptor;

                        if (_initialSortDescriptors[i].SortDirection == ListSortDirection.Descending)
                        {
                            _descendingRadioButtons[i].Checked = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
            finally
            {
                _eventsEnabled = eventsEnabled;
            }
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, new Control[]
            {
                sort1Label,
                sort1AscendingRadioButton,
                sort1DescendingRadioButton,
                sort2Label,
                sort2AscendingRadioButton,
                sort2DescendingRadioButton,
                sort3Label,
                sort3AscendingRadioButton,
                sort3DescendingRadioButton,
                sort4Label,
                sort4AscendingRadioButton,
                sort4DescendingRadioButton,
                sort5Label,
                sort5AscendingRadioButton,
                sort5DescendingRadioButton,
                okButton,
                cancelledButton
            });
            clearResetButton.Text = IsCleared
                ? ControlTexts.SortReferencesCustomDialog_clearResetButton_Reset
                : ControlTexts.SortReferencesCustomDialog_clearResetButton;
            base.Localize();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            var list = new ComboBoxHelperCollection();
            foreach (var item in ReferencePropertyDescriptor.GetPropertyDescriptors().Where(property => property.IsEndUserSorting))
            {
                list.Add(item, item.GetNameLocalized(Project));
            }
            list.Sort();

            sort1Editor.ListItems = list;
            sort2Editor.ListItems = list;
            sort3Editor.ListItems = list;
            sort4Editor.ListItems = list;
            sort5Editor.ListItems = list;

            _sortEditors = new List<TextEditor>();
            _sortEditors.Add(sort1Editor);
            _sortEditors.Add(sort2Editor);
            _sortEditors.Add(sort3Editor);
            _sortEditors.Add(sort4Editor);
            _sortEditors.Add(sort5Editor);


            _sortPanels = new List<Panel>();
            _sortPanels.Add(sort1Panel);
            _sortPanels.Add(sort2Panel);
            _sortPanels.Add(sort3Panel);
            _sortPanels.Add(sort4Panel);
            _sortPanels.Add(sort5Panel);

            _descendingRadioButtons = new List<RadioButton>();
            _descendingRadioButtons.Add(sort1DescendingRadioButton);
            _descendingRadioButtons.Add(sort2DescendingRadioButton);
            _descendingRadioButtons.Add(sort3DescendingRadioButton);
            _descendingRadioButtons.Add(sort4DescendingRadioButton);
            _descendingRadioButtons.Add(sort5DescendingRadioButton);
            
            _initialSortDescriptors = (DialogOwner is ImportForm) ? Project.ProjectUserSettings.SortOrderImport.ToList() : Project.ProjectUserSettings.SortOrder.ToList();

            try
            {
                _eventsEnabled = false;
                InitializeGui();
                
            }
            finally
            {
                _eventsEnabled = true;
            }
            base.OnLoad(e);
        }

        protected override void UpdateGui()
        {
            if (!_eventsEnabled)
                return;

            try
            {
                _eventsEnabled = false;
                foreach (var panel in _sortPanels)
                {
                    var textEditor = panel.Controls.OfType<TextEditor>().First();                   
                    var radioButtons = panel.Controls.OfType<RadioButton>();

                    if (textEditor == null )
                        continue;


                    if(radioButtons == null || radioButtons.Count() == 0)
                        continue;

                    if (textEditor.SelectedItem != null)
                    {
                        radioButtons.ToList().ForEach(item => item.Enabled = true);
                    }

                    else if (textEditor.SelectedItem == null)
                    {
                        radioButtons.First().Checked = true;
                        radioButtons.ToList().ForEach(item => item.Enabled = false);
                    }
                }

                okButton.Enabled = !IsCleared && IsDirty;

                clearResetButton.Text = IsCleared
                ? ControlTexts.SortReferencesCustomDialog_clearResetButton_Reset
                : ControlTexts.SortReferencesCustomDialog_clearResetButton;
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
            finally
            {
                _eventsEnabled = true;
            }
            base.UpdateGui();
        }
        private void okButton_Click(object sender, System.EventArgs e)
        {
            if (Program.Settings.Warnings.YearField)
            {
                if (_sortEditors.Any(item => item.SelectedItem == ReferencePropertyDescriptor.Year) &&
                    !_sortEditors.Any(item => item.SelectedItem == ReferencePropertyDescriptor.YearResolved))
                {
                    using (var dialog = new CitaviMessageBox(this))
                    {
                        dialog.Description = Strings.YearFieldWarningDescription;
                        dialog.AddRadioButton(Strings.YearFieldWarning_ReplaceByYearResolved, true);
                        dialog.AddRadioButton(Strings.YearFieldWarning_Ignore);
                        dialog.CancelledButton.Visible = true;
                        dialog.DontShowAgainCheckBox.Visible = true;
                        dialog.Icon = System.Windows.Forms.MessageBoxIcon.Warning;
                        dialog.ShowDialog(this);

                        if (dialog.DialogResult == DialogResult.OK)
                        {
                            switch ((YearWarningResult)dialog.Result)
                            {
                                case YearWarningResult.ReplaceByYearResolved:
                                    _sortEditors.FindAll(item => item.SelectedItem == ReferencePropertyDescriptor.Year).ForEach(item => item.SelectedItem = ReferencePropertyDescriptor.YearResolved);
                                    break;
                                case YearWarningResult.Ignore:
                                    break;
                                default:
                                    break;
                            }
                            if (dialog.DontShowAgainCheckBox.Checked)
                            {
                                Program.Settings.Warnings.YearField = false;
                            }
                        }
                        else
                            return;
                    }
                }
            }
            DialogResult = DialogResult.OK;
        }
        private void clearResetButton_Click(object sender, System.EventArgs e)
        {
            var eventsEnabled = _eventsEnabled;
            _eventsEnabled = false;
            try
            {
                if (IsCleared)
                    InitializeGui();
                else
                {
                    _sortEditors.ForEach(item => item.SelectedItem = null);
                    _descendingRadioButtons.ForEach(item => item.Checked = false);
                }
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
            finally
            {
                _eventsEnabled = eventsEnabled;
            }
        }
    }
}
