using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.RegularExpressions;
using ZenlaNia.Citavi.Metadata;
using Infragistics.Win.UltraWinExplorerBar;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
	partial class PersonDetailEditorRow : CitaviUserControl
	{
        private ZenlaNia.Controls.TextEditor firstNameEditor;
        private ZenlaNia.Controls.TextEditor middleNameEditor;
        private ZenlaNia.Controls.TextEditor prefixEditor;
        private ZenlaNia.Controls.TextEditor suffixEditor;
        private ZenlaNia.Controls.TextEditor lastNameEditor;

        private void InitializeComponent() {
            this.lastNameEditor = new ZenlaNia.Controls.TextEditor();
            this.firstNameEditor = new ZenlaNia.Controls.TextEditor();
            this.middleNameEditor = new ZenlaNia.Controls.TextEditor();
            this.prefixEditor = new ZenlaNia.Controls.TextEditor();
            this.suffixEditor = new ZenlaNia.Controls.TextEditor();
            this.SuspendLayout();
            // 
            // lastNameEditor
            // 
            this.lastNameEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.ExitEditMode;
            this.lastNameEditor.Location = new System.Drawing.Point(0, 0);
            this.lastNameEditor.Name = "lastNameEditor";
            this.lastNameEditor.Size = new System.Drawing.Size(130, 21);
            this.lastNameEditor.TabIndex = 0;
            this.lastNameEditor.Validating += new System.ComponentModel.CancelEventHandler(this.lastNameEditor_Validating);
            // 
            // firstNameEditor
            // 
            this.firstNameEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.ExitEditMode;
            this.firstNameEditor.Location = new System.Drawing.Point(129, 0);
            this.firstNameEditor.Name = "firstNameEditor";
            this.firstNameEditor.Size = new System.Drawing.Size(130, 21);
            this.firstNameEditor.TabIndex = 1;
            this.firstNameEditor.Validating += new System.ComponentModel.CancelEventHandler(this.firstNameEditor_Validating);
            // 
            // middleNameEditor
            // 
            this.middleNameEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.ExitEditMode;
            this.middleNameEditor.Location = new System.Drawing.Point(258, 0);
            this.middleNameEditor.Name = "middleNameEditor";
            this.middleNameEditor.Size = new System.Drawing.Size(120, 21);
            this.middleNameEditor.TabIndex = 2;
            this.middleNameEditor.Validating += new System.ComponentModel.CancelEventHandler(this.middleNameEditor_Validating);
            // 
            // prefixEditor
            // 
            this.prefixEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.ExitEditMode;
            this.prefixEditor.Location = new System.Drawing.Point(377, 0);
            this.prefixEditor.Name = "prefixEditor";
            this.prefixEditor.Size = new System.Drawing.Size(75, 21);
            this.prefixEditor.TabIndex = 3;
            this.prefixEditor.Validating += new System.ComponentModel.CancelEventHandler(this.prefixEditor_Validating);
            // 
            // suffixEditor
            // 
            this.suffixEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.ExitEditMode;
            this.suffixEditor.Location = new System.Drawing.Point(451, 0);
            this.suffixEditor.Name = "suffixEditor";
            this.suffixEditor.Size = new System.Drawing.Size(75, 21);
            this.suffixEditor.TabIndex = 4;
            this.suffixEditor.Validating += new System.ComponentModel.CancelEventHandler(this.suffixEditor_Validating);
            // 
            // PersonDetailEditorRow
            // 
            this.Controls.Add(this.suffixEditor);
            this.Controls.Add(this.prefixEditor);
            this.Controls.Add(this.middleNameEditor);
            this.Controls.Add(this.firstNameEditor);
            this.Controls.Add(this.lastNameEditor);
            this.Name = "PersonDetailEditorRow";
            this.Size = new System.Drawing.Size(527, 21);
            this.ResumeLayout(false);
        }
	}
}
