using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public class AssignTaskDialog : ProjectShellForm
    {
        private TaskItem _task;
        private IEnumerable<ContactInfo> _members;
        private CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Label titleLabel;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.RadioButton contactTextRadioButton;
        private TextEditor projectMembersTextEditor;
        private ZenlaNia.Controls.RadioButton projectMembersRadioButton;
        private TextEditor contactTextTextEditor;

        protected override void OnLoad(EventArgs e)
        {
            _members = Project.Contacts.GetMembers();

            projectMembersTextEditor.ListItems = _members;

            if (_members.Any(i => i.Key == _task.AssignedTo))
            {
                projectMembersTextEditor.SelectedIndex = _members.FindFirstIndex(i => i.Key == _task.AssignedTo);
            }
            else
            {
                if (_task.GetAssigned().IsDesktopContact)
                {
                    contactTextTextEditor.Text = _task.GetAssigned().FullName;
                }
            }
            
            base.OnLoad(e);
        }

        internal AssignTaskDialog(ProjectShellForm dialogOwner, TaskItem task) : base(dialogOwner)
        {
            InitializeComponent();
            _task = task;
        }

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            base.ChangeColorScheme(colorScheme);
        }

        public override void Localize()
        {

            LocalizationSupport.LocalizeControls(this,
                titleLabel,
                okButton,
                cancelledButton
            );

            projectMembersRadioButton.Text = ControlTexts.ProjectPropertiesDialog_createdByModifiedByReplaceByContactKeyRadioButton;
            contactTextRadioButton.Text = ControlTexts.ProjectPropertiesDialog_createdByModifiedByReplaceByContactTextRadioButton;

            helpBox.Localize();
            base.Localize();
        }

        protected override void UpdateGui()
        {
            if (projectMembersRadioButton.Checked)
            {
                okButton.Enabled = projectMembersTextEditor.SelectedItem != null;
            }
            else
            {
                okButton.Enabled = !string.IsNullOrWhiteSpace(contactTextTextEditor.Text);
            }
            base.UpdateGui();
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;

            if (projectMembersRadioButton.Checked)
            {
                _task.AssignedTo = ((ContactInfo)projectMembersTextEditor.SelectedItem).Key;
            }
            else
            {
                ContactInfo i = _members.FirstOrDefault(m => string.Equals(m.FullName, contactTextTextEditor.Text, System.StringComparison.CurrentCulture));

                if (i != null)
                    _task.AssignedTo = i.Key;
                else
                    _task.AssignedTo = ContactInfo.BuildKey(contactTextTextEditor.Text);
            }

            _task.AssignedOn = DateTime.Now;
        }

        private void projectMembersTextEditor_TextChanged(object sender, EventArgs e)
        {
            projectMembersRadioButton.Checked = true;
        }

        private void contactTextTextEditor_Enter(object sender, EventArgs e)
        {
            contactTextRadioButton.Checked = true;
        }

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            titleLabel = new ZenlaNia.Controls.Label();
            helpBox = new CitaviHelpBox();
            paddingPanel = new System.Windows.Forms.Panel();
            contentPanel = new System.Windows.Forms.Panel();
            contactTextTextEditor = new ZenlaNia.Controls.TextEditor();
            contactTextRadioButton = new ZenlaNia.Controls.RadioButton();
            projectMembersTextEditor = new TextEditor();
            projectMembersRadioButton = new ZenlaNia.Controls.RadioButton();
            okButton = new ZenlaNia.Controls.Button();
            cancelledButton = new ZenlaNia.Controls.Button();
            paddingPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            SuspendLayout();
            // 
            // titleLabel
            // 
            titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            titleLabel.Location = new System.Drawing.Point(0, 0);
            titleLabel.Margin = new System.Windows.Forms.Padding(0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(119, 19);
            titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Aufgabe zuweisen";
            // 
            // helpBox
            // 
            helpBox.SetCitaviHelpProvider_HelpContext(helpBox, HelpContext.AssignTask);
            helpBox.Dock = DockStyle.Right;
            helpBox.Location = new System.Drawing.Point(359, 0);
            helpBox.Name = "helpBox";
            helpBox.Size = new System.Drawing.Size(200, 316);
            helpBox.TabIndex = 2;
            // 
            // paddingPanel
            // 
            paddingPanel.Controls.Add(contentPanel);
            paddingPanel.Controls.Add(okButton);
            paddingPanel.Controls.Add(cancelledButton);
            paddingPanel.Cursor = Cursors.Default;
            paddingPanel.Dock = DockStyle.Fill;
            paddingPanel.Location = new System.Drawing.Point(0, 0);
            paddingPanel.Name = "paddingPanel";
            paddingPanel.Padding = new Padding(20, 20, 20, 50);
            paddingPanel.Size = new System.Drawing.Size(359, 316);
            paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(contactTextTextEditor);
            contentPanel.Controls.Add(contactTextRadioButton);
            contentPanel.Controls.Add(projectMembersTextEditor);
            contentPanel.Controls.Add(projectMembersRadioButton);
            contentPanel.Controls.Add(titleLabel);
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Location = new Point(20, 20);
            contentPanel.Name = "contentPanel";
            contentPanel.Size = new Size(319, 246);
            contentPanel.TabIndex = 7;
            // 
            // contactTextTextEditor
            // 
            contactTextTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            contactTextTextEditor.Cursor = Cursors.IBeam;
            contactTextTextEditor.Location = new Point(20, 119);
            contactTextTextEditor.Margin = new Padding(0, 5, 0, 0);
            contactTextTextEditor.Name = "contactTextTextEditor";
            contactTextTextEditor.Size = new Size(299, 21);
            contactTextTextEditor.TabIndex = 20;
            contactTextTextEditor.Enter += contactTextTextEditor_Enter;
            // 
            // contactTextRadioButton
            // 
            contactTextRadioButton.AutoSize = true;
            contactTextRadioButton.Location = new Point(20, 95);
            contactTextRadioButton.Margin = new Padding(0, 10, 0, 0);
            contactTextRadioButton.Name = "contactTextRadioButton";
            contactTextRadioButton.Size = new Size(47, 19);
            contactTextRadioButton.TabIndex = 19;
            contactTextRadioButton.Text = "Text";
            contactTextRadioButton.UseVisualStyleBackColor = true;
            // 
            // projectMembersTextEditor
            // 
            projectMembersTextEditor.AllowCut = false;
            projectMembersTextEditor.AllowPaste = false;
            projectMembersTextEditor.AllowUndo = false;
            projectMembersTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            projectMembersTextEditor.Cursor = Cursors.Arrow;
            projectMembersTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            projectMembersTextEditor.Location = new Point(20, 64);
            projectMembersTextEditor.Margin = new Padding(0, 5, 0, 0);
            projectMembersTextEditor.Name = "projectMembersTextEditor";
            projectMembersTextEditor.ReadOnly = true;
            projectMembersTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Item;
            projectMembersTextEditor.Size = new Size(299, 21);
            projectMembersTextEditor.TabIndex = 18;
            projectMembersTextEditor.TextChanged += projectMembersTextEditor_TextChanged;
            // 
            // projectMembersRadioButton
            // 
            projectMembersRadioButton.AutoSize = true;
            projectMembersRadioButton.Checked = true;
            projectMembersRadioButton.Location = new Point(20, 40);
            projectMembersRadioButton.Name = "projectMembersRadioButton";
            projectMembersRadioButton.Size = new Size(128, 19);
            projectMembersRadioButton.TabIndex = 17;
            projectMembersRadioButton.TabStop = true;
            projectMembersRadioButton.Text = "Eindeutige Identität";
            projectMembersRadioButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(159, 276);
            okButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(85, 23);
            okButton.TabIndex = 3;
            okButton.Text = "OK";
            okButton.Click += okButton_Click;
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelledButton.DialogResult = DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(254, 276);
            cancelledButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(85, 23);
            cancelledButton.TabIndex = 4;
            cancelledButton.Text = "Cancel";
            // 
            // AssignTaskDialog
            // 
            AcceptButton = okButton;
            CancelButton = cancelledButton;
            ClientSize = new System.Drawing.Size(559, 316);
            Controls.Add(paddingPanel);
            Controls.Add(helpBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AssignTaskDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            StaticHelpContext = HelpContext.AssignTask;
            Text = "Aufgabe zuweisen";
            paddingPanel.ResumeLayout(false);
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
