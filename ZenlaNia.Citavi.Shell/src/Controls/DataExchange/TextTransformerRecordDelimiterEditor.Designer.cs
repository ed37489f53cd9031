using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
  partial class TextTransformerRecordDelimiterEditor
  {
    private IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.recordLayoutLabel = new ZenlaNia.Controls.Label();
      this.previewTextEditor = new ZenlaNia.Controls.TextEditor();
      this.previewLabel = new ZenlaNia.Controls.Label();
      this.recordLayoutBlankLineRadioButton = new ZenlaNia.Controls.RadioButton();
      this.recordLayoutXLettersNumberRadioButton = new ZenlaNia.Controls.RadioButton();
      this.recordLayoutNumberLettersNumberRadioButton = new ZenlaNia.Controls.RadioButton();
      this.recordLayoutCustomRadioButton = new ZenlaNia.Controls.RadioButton();
      this.recordLayoutCustomTextEditor = new ZenlaNia.Controls.TextEditor();
      this.SuspendLayout();
      // 
      // recordLayoutLabel
      // 
      this.recordLayoutLabel.Location = new System.Drawing.Point(0, 3);
      this.recordLayoutLabel.Name = "recordLayoutLabel";
      this.recordLayoutLabel.Size = new System.Drawing.Size(71, 15);
      this.recordLayoutLabel.TabIndex = 0;
      this.recordLayoutLabel.Text = "Titeltrenner:";
      // 
      // previewTextEditor
      // 
      this.previewTextEditor.AllowCut = false;
      this.previewTextEditor.AllowPaste = false;
      this.previewTextEditor.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.previewTextEditor.Location = new System.Drawing.Point(0, 101);
      this.previewTextEditor.Margin = new Padding(0, 5, 0, 0);
      this.previewTextEditor.Multiline = true;
      this.previewTextEditor.Name = "previewTextEditor";
      this.previewTextEditor.ReadOnly = true;
      this.previewTextEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
      this.previewTextEditor.Size = new System.Drawing.Size(385, 221);
      this.previewTextEditor.TabIndex = 1;
      // 
      // previewLabel
      // 
      this.previewLabel.Location = new System.Drawing.Point(0, 80);
      this.previewLabel.Name = "previewLabel";
      this.previewLabel.Size = new System.Drawing.Size(59, 15);
      this.previewLabel.TabIndex = 2;
      this.previewLabel.Text = "Vorschau:";
      // 
      // recordLayoutBlankLineRadioButton
      // 
      this.recordLayoutBlankLineRadioButton.AutoEllipsis = true;
      this.recordLayoutBlankLineRadioButton.Checked = true;
      this.recordLayoutBlankLineRadioButton.Location = new System.Drawing.Point(128, 0);
      this.recordLayoutBlankLineRadioButton.Name = "recordLayoutBlankLineRadioButton";
      this.recordLayoutBlankLineRadioButton.Size = new System.Drawing.Size(257, 19);
      this.recordLayoutBlankLineRadioButton.TabIndex = 3;
      this.recordLayoutBlankLineRadioButton.TabStop = true;
      this.recordLayoutBlankLineRadioButton.Text = "Leere Zeile";
      this.recordLayoutBlankLineRadioButton.CheckedChanged += new System.EventHandler(this.tagLayoutRadioButton_CheckedChanged);
      // 
      // recordLayoutXLettersNumberRadioButton
      // 
      this.recordLayoutXLettersNumberRadioButton.AutoEllipsis = true;
      this.recordLayoutXLettersNumberRadioButton.Location = new System.Drawing.Point(128, 19);
      this.recordLayoutXLettersNumberRadioButton.Name = "recordLayoutXLettersNumberRadioButton";
      this.recordLayoutXLettersNumberRadioButton.Size = new System.Drawing.Size(257, 19);
      this.recordLayoutXLettersNumberRadioButton.TabIndex = 5;
      this.recordLayoutXLettersNumberRadioButton.Text = "Treffer 1 (X Buchstaben Nummer)";
      this.recordLayoutXLettersNumberRadioButton.CheckedChanged += new System.EventHandler(this.tagLayoutRadioButton_CheckedChanged);
      // 
      // recordLayoutNumberLettersNumberRadioButton
      // 
      this.recordLayoutNumberLettersNumberRadioButton.AutoEllipsis = true;
      this.recordLayoutNumberLettersNumberRadioButton.Location = new System.Drawing.Point(128, 38);
      this.recordLayoutNumberLettersNumberRadioButton.Name = "recordLayoutNumberLettersNumberRadioButton";
      this.recordLayoutNumberLettersNumberRadioButton.Size = new System.Drawing.Size(257, 19);
      this.recordLayoutNumberLettersNumberRadioButton.TabIndex = 6;
      this.recordLayoutNumberLettersNumberRadioButton.Text = "1 von 10 (Nummer Buchstaben Nummer)";
      this.recordLayoutNumberLettersNumberRadioButton.CheckedChanged += new System.EventHandler(this.tagLayoutRadioButton_CheckedChanged);
      // 
      // recordLayoutCustomRadioButton
      // 
      this.recordLayoutCustomRadioButton.AutoEllipsis = true;
      this.recordLayoutCustomRadioButton.Location = new System.Drawing.Point(128, 57);
      this.recordLayoutCustomRadioButton.Name = "recordLayoutCustomRadioButton";
      this.recordLayoutCustomRadioButton.Size = new System.Drawing.Size(257, 19);
      this.recordLayoutCustomRadioButton.TabIndex = 7;
      this.recordLayoutCustomRadioButton.Text = "Anderer:";
      this.recordLayoutCustomRadioButton.CheckedChanged += new System.EventHandler(this.tagLayoutRadioButton_CheckedChanged);
      // 
      // recordLayoutCustomTextEditor
      // 
      this.recordLayoutCustomTextEditor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.recordLayoutCustomTextEditor.Location = new System.Drawing.Point(214, 57);
      this.recordLayoutCustomTextEditor.Name = "recordLayoutCustomTextEditor";
      this.recordLayoutCustomTextEditor.Size = new System.Drawing.Size(171, 21);
      this.recordLayoutCustomTextEditor.TabIndex = 8;
      this.recordLayoutCustomTextEditor.TextChanged += new System.EventHandler(this.tagLayoutCustomTextEditor_TextChanged);
      // 
      // TextTransformerRecordDelimiterEditor
      // 
      this.Controls.Add(this.recordLayoutCustomTextEditor);
      this.Controls.Add(this.recordLayoutCustomRadioButton);
      this.Controls.Add(this.recordLayoutNumberLettersNumberRadioButton);
      this.Controls.Add(this.recordLayoutXLettersNumberRadioButton);
      this.Controls.Add(this.recordLayoutBlankLineRadioButton);
      this.Controls.Add(this.previewLabel);
      this.Controls.Add(this.previewTextEditor);
      this.Controls.Add(this.recordLayoutLabel);
      this.Name = "TextTransformerRecordDelimiterEditor";
      this.Size = new System.Drawing.Size(385, 322);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private ZenlaNia.Controls.Label recordLayoutLabel;
    private ZenlaNia.Controls.TextEditor previewTextEditor;
    private ZenlaNia.Controls.Label previewLabel;
    private ZenlaNia.Controls.RadioButton recordLayoutBlankLineRadioButton;
    private ZenlaNia.Controls.RadioButton recordLayoutXLettersNumberRadioButton;
    private ZenlaNia.Controls.RadioButton recordLayoutNumberLettersNumberRadioButton;
    private ZenlaNia.Controls.RadioButton recordLayoutCustomRadioButton;
    private ZenlaNia.Controls.TextEditor recordLayoutCustomTextEditor;
  }
}
