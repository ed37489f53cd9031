using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    partial class LocationsFieldElementPropertyEditorControl
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            includeGroupBox = new ZenlaNia.Controls.GroupBox();
            includeElectronicLocationsCheckBox = new ZenlaNia.Controls.CheckBox();
            includePrivateCollectionCheckBox = new ZenlaNia.Controls.CheckBox();
            includeLibraryLocationsCheckBox = new ZenlaNia.Controls.CheckBox();
            requiredCheckBox = new ZenlaNia.Controls.CheckBox();
            stylePanel = new System.Windows.Forms.Panel();
            locationsFieldFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            fontStyleLabel = new ZenlaNia.Controls.Label();
            mainTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)includeGroupBox).BeginInit();
            includeGroupBox.SuspendLayout();
            stylePanel.SuspendLayout();
            SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            mainTableLayoutPanel.AutoScroll = true;
            mainTableLayoutPanel.AutoSize = true;
            mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            mainTableLayoutPanel.ColumnCount = 1;
            mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 690F));
            mainTableLayoutPanel.Controls.Add(includeGroupBox, 0, 2);
            mainTableLayoutPanel.Controls.Add(requiredCheckBox, 0, 0);
            mainTableLayoutPanel.Controls.Add(stylePanel, 0, 1);
            mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
            mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            mainTableLayoutPanel.RowCount = 3;
            mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainTableLayoutPanel.Size = new System.Drawing.Size(690, 199);
            mainTableLayoutPanel.TabIndex = 0;
            // 
            // includeGroupBox
            // 
            includeGroupBox.Controls.Add(includeElectronicLocationsCheckBox);
            includeGroupBox.Controls.Add(includePrivateCollectionCheckBox);
            includeGroupBox.Controls.Add(includeLibraryLocationsCheckBox);
            includeGroupBox.Location = new System.Drawing.Point(10, 78);
            includeGroupBox.Margin = new System.Windows.Forms.Padding(10);
            includeGroupBox.Name = "includeGroupBox";
            includeGroupBox.Size = new System.Drawing.Size(670, 111);
            includeGroupBox.TabIndex = 13;
            includeGroupBox.Text = "Einschließen:";
            // 
            // includeElectronicLocationsCheckBox
            // 
            includeElectronicLocationsCheckBox.AutoSize = true;
            includeElectronicLocationsCheckBox.Location = new System.Drawing.Point(19, 32);
            includeElectronicLocationsCheckBox.Name = "includeElectronicLocationsCheckBox";
            includeElectronicLocationsCheckBox.Size = new System.Drawing.Size(236, 17);
            includeElectronicLocationsCheckBox.TabIndex = 0;
            includeElectronicLocationsCheckBox.Text = "Elektronische Standorte (Dateien und URLs)";
            // 
            // includePrivateCollectionCheckBox
            // 
            includePrivateCollectionCheckBox.AutoSize = true;
            includePrivateCollectionCheckBox.Location = new System.Drawing.Point(19, 76);
            includePrivateCollectionCheckBox.Name = "includePrivateCollectionCheckBox";
            includePrivateCollectionCheckBox.Size = new System.Drawing.Size(111, 17);
            includePrivateCollectionCheckBox.TabIndex = 2;
            includePrivateCollectionCheckBox.Text = "Private Sammlung";
            // 
            // includeLibraryLocationsCheckBox
            // 
            includeLibraryLocationsCheckBox.AutoSize = true;
            includeLibraryLocationsCheckBox.Location = new System.Drawing.Point(19, 54);
            includeLibraryLocationsCheckBox.Name = "includeLibraryLocationsCheckBox";
            includeLibraryLocationsCheckBox.Size = new System.Drawing.Size(121, 17);
            includeLibraryLocationsCheckBox.TabIndex = 1;
            includeLibraryLocationsCheckBox.Text = "Bibliotheksstandorte";
            // 
            // requiredCheckBox
            // 
            requiredCheckBox.AutoSize = true;
            requiredCheckBox.Location = new System.Drawing.Point(0, 0);
            requiredCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            requiredCheckBox.Name = "requiredCheckBox";
            requiredCheckBox.Size = new System.Drawing.Size(170, 17);
            requiredCheckBox.TabIndex = 0;
            requiredCheckBox.Text = "Dieses Feld darf nicht leer sein";
            // 
            // stylePanel
            // 
            stylePanel.Controls.Add(locationsFieldFontStyleEditor);
            stylePanel.Controls.Add(fontStyleLabel);
            stylePanel.Location = new System.Drawing.Point(10, 37);
            stylePanel.Margin = new System.Windows.Forms.Padding(10);
            stylePanel.Name = "stylePanel";
            stylePanel.Size = new System.Drawing.Size(670, 21);
            stylePanel.TabIndex = 12;
            // 
            // locationsFieldFontStyleEditor
            // 
            locationsFieldFontStyleEditor.AllowContextMenu = false;
            locationsFieldFontStyleEditor.AllowCut = false;
            locationsFieldFontStyleEditor.AllowPaste = false;
            locationsFieldFontStyleEditor.AllowUndo = false;
            locationsFieldFontStyleEditor.AllowZoom = false;
            locationsFieldFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            locationsFieldFontStyleEditor.DropDownStyle = DropDownStyle.DropDownList;
            locationsFieldFontStyleEditor.Location = new System.Drawing.Point(440, 0);
            locationsFieldFontStyleEditor.Name = "locationsFieldFontStyleEditor";
            locationsFieldFontStyleEditor.ReadOnly = true;
            locationsFieldFontStyleEditor.SelectionMode = SelectionMode.AutoSuggest;
            locationsFieldFontStyleEditor.Size = new System.Drawing.Size(220, 21);
            locationsFieldFontStyleEditor.TabIndex = 8;
            locationsFieldFontStyleEditor.CloseDropDownCustomForm += fontStyleEditor_CloseCustomDropDownForm;
            locationsFieldFontStyleEditor.InitializeDropDownCustomForm += fontStyleEditor_InitializeCustomDropDownForm;
            // 
            // fontStyleLabel
            // 
            fontStyleLabel.Location = new System.Drawing.Point(0, 0);
            fontStyleLabel.Name = "fontStyleLabel";
            fontStyleLabel.Size = new System.Drawing.Size(24, 13);
            fontStyleLabel.TabIndex = 9;
            fontStyleLabel.Text = "Stil:";
            // 
            // LocationsFieldElementPropertyEditorControl
            // 
            AutoScroll = true;
            AutoScrollMargin = new System.Drawing.Size(10, 10);
            Controls.Add(mainTableLayoutPanel);
            Name = "LocationsFieldElementPropertyEditorControl";
            Size = new System.Drawing.Size(713, 240);
            mainTableLayoutPanel.ResumeLayout(false);
            mainTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)includeGroupBox).EndInit();
            includeGroupBox.ResumeLayout(false);
            includeGroupBox.PerformLayout();
            stylePanel.ResumeLayout(false);
            stylePanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private CheckBox requiredCheckBox;
        private CheckBox includeElectronicLocationsCheckBox;
        private CheckBox includePrivateCollectionCheckBox;
        private CheckBox includeLibraryLocationsCheckBox;
        private System.Windows.Forms.Panel stylePanel;
        private TextEditor locationsFieldFontStyleEditor;
        private Label fontStyleLabel;
        private GroupBox includeGroupBox;

        #endregion
    }
}
