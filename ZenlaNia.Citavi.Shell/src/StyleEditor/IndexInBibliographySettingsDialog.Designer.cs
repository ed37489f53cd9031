using ZenlaNia.Controls;
using System.Windows.Forms;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;
using Label = ZenlaNia.Controls.Label;
using Panel = System.Windows.Forms.Panel;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
  public partial class IndexInBibliographySettingsDialog
  {
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
    private void InitializeComponent()
    {
      this.redrawPanel = new Panel();
      this.groupIndexInBibliographyCheckBox = new CheckBox();
      this.groupIndexInBibliographyMinConsecutiveNumbersLabel = new Label();
      this.groupIndexInBibliographySeparatorLabel = new Label();
      this.groupIndexInBibliographyMinConsecutiveNumbersEditor = new TextEditor();
      this.groupIndexInBibliographySeparatorEditor = new TextEditor();
      this.mergeNonrecurringReferencesCheckBox = new CheckBox();
      this.okButton = new Button();
      this.cancelledButton = new Button();
      this.redrawPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // redrawPanel
      // 
      this.redrawPanel.Controls.Add(this.groupIndexInBibliographyCheckBox);
      this.redrawPanel.Controls.Add(this.groupIndexInBibliographyMinConsecutiveNumbersLabel);
      this.redrawPanel.Controls.Add(this.groupIndexInBibliographySeparatorLabel);
      this.redrawPanel.Controls.Add(this.groupIndexInBibliographyMinConsecutiveNumbersEditor);
      this.redrawPanel.Controls.Add(this.groupIndexInBibliographySeparatorEditor);
      this.redrawPanel.Controls.Add(this.mergeNonrecurringReferencesCheckBox);
      this.redrawPanel.Controls.Add(this.okButton);
      this.redrawPanel.Controls.Add(this.cancelledButton);
      this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
      this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.redrawPanel.Location = new System.Drawing.Point(0, 0);
      this.redrawPanel.Name = "redrawPanel";
      this.redrawPanel.Padding = new System.Windows.Forms.Padding(10);
      this.redrawPanel.Size = new System.Drawing.Size(294, 233);
      this.redrawPanel.TabIndex = 0;
      // 
      // groupIndexInBibliographyCheckBox
      // 
      this.groupIndexInBibliographyCheckBox.AutoSize = true;
      this.groupIndexInBibliographyCheckBox.Location = new System.Drawing.Point(10, 10);
      this.groupIndexInBibliographyCheckBox.Margin = new System.Windows.Forms.Padding(0);
      this.groupIndexInBibliographyCheckBox.Name = "groupIndexInBibliographyCheckBox";
      this.groupIndexInBibliographyCheckBox.Size = new System.Drawing.Size(257, 19);
      this.groupIndexInBibliographyCheckBox.TabIndex = 0;
      this.groupIndexInBibliographyCheckBox.Text = "Aufeinanderfolgende Nummern gruppieren";
      // 
      // groupIndexInBibliographyMinConsecutiveNumbersLabel
      // 
      this.groupIndexInBibliographyMinConsecutiveNumbersLabel.Location = new System.Drawing.Point(10, 42);
      this.groupIndexInBibliographyMinConsecutiveNumbersLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
      this.groupIndexInBibliographyMinConsecutiveNumbersLabel.Name = "groupIndexInBibliographyMinConsecutiveNumbersLabel";
      this.groupIndexInBibliographyMinConsecutiveNumbersLabel.Size = new System.Drawing.Size(122, 15);
      this.groupIndexInBibliographyMinConsecutiveNumbersLabel.TabIndex = 1;
      this.groupIndexInBibliographyMinConsecutiveNumbersLabel.Text = "Ab Anzahl Nummern:";
      // 
      // groupIndexInBibliographySeparatorLabel
      // 
      this.groupIndexInBibliographySeparatorLabel.Location = new System.Drawing.Point(10, 62);
      this.groupIndexInBibliographySeparatorLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
      this.groupIndexInBibliographySeparatorLabel.Name = "groupIndexInBibliographySeparatorLabel";
      this.groupIndexInBibliographySeparatorLabel.Size = new System.Drawing.Size(75, 15);
      this.groupIndexInBibliographySeparatorLabel.TabIndex = 3;
      this.groupIndexInBibliographySeparatorLabel.Text = "Trennen mit:";
      // 
      // groupIndexInBibliographyMinConsecutiveNumbersEditor
      // 
      this.groupIndexInBibliographyMinConsecutiveNumbersEditor.Location = new System.Drawing.Point(200, 39);
      this.groupIndexInBibliographyMinConsecutiveNumbersEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
      this.groupIndexInBibliographyMinConsecutiveNumbersEditor.Name = "groupIndexInBibliographyMinConsecutiveNumbersEditor";
      this.groupIndexInBibliographyMinConsecutiveNumbersEditor.Size = new System.Drawing.Size(50, 21);
      this.groupIndexInBibliographyMinConsecutiveNumbersEditor.TabIndex = 2;
      this.groupIndexInBibliographyMinConsecutiveNumbersEditor.Validated += new System.EventHandler(this.groupIndexInBibliographyMinConsecutiveNumbersEditor_Validated);
      // 
      // groupIndexInBibliographySeparatorEditor
      // 
      this.groupIndexInBibliographySeparatorEditor.Location = new System.Drawing.Point(200, 59);
      this.groupIndexInBibliographySeparatorEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
      this.groupIndexInBibliographySeparatorEditor.Name = "groupIndexInBibliographySeparatorEditor";
      this.groupIndexInBibliographySeparatorEditor.Size = new System.Drawing.Size(50, 21);
      this.groupIndexInBibliographySeparatorEditor.TabIndex = 4;
      // 
      // mergeNonrecurringReferencesCheckBox
      // 
      this.mergeNonrecurringReferencesCheckBox.Location = new System.Drawing.Point(10, 108);
      this.mergeNonrecurringReferencesCheckBox.Margin = new System.Windows.Forms.Padding(0);
      this.mergeNonrecurringReferencesCheckBox.Name = "mergeNonrecurringReferencesCheckBox";
      this.mergeNonrecurringReferencesCheckBox.Size = new System.Drawing.Size(274, 73);
      this.mergeNonrecurringReferencesCheckBox.TabIndex = 5;
      this.mergeNonrecurringReferencesCheckBox.Text = "Titel, die nur ein Mal innerhalb eines Mehrfach-Nachweises vorkommen, im Literatur" +
    "verzeichnis zu einem Nachweis zusammenfassen";
      // 
      // okButton
      // 
      this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.okButton.Location = new System.Drawing.Point(104, 200);
      this.okButton.Margin = new System.Windows.Forms.Padding(10);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(85, 23);
      this.okButton.TabIndex = 6;
      this.okButton.Text = "OK";
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // cancelledButton
      // 
      this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelledButton.Location = new System.Drawing.Point(199, 200);
      this.cancelledButton.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
      this.cancelledButton.Name = "cancelledButton";
      this.cancelledButton.Size = new System.Drawing.Size(85, 23);
      this.cancelledButton.TabIndex = 7;
      this.cancelledButton.Text = "Abbrechen";
      // 
      // IndexInBibliographySettingsDialog
      // 
      this.CancelButton = this.cancelledButton;
      this.ClientSize = new System.Drawing.Size(294, 233);
      this.Controls.Add(this.redrawPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "IndexInBibliographySettingsDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Optionen für Referenznummern";
      this.redrawPanel.ResumeLayout(false);
      this.redrawPanel.PerformLayout();
      this.ResumeLayout(false);
    }

    private Panel redrawPanel;
    private Button okButton;
    private Button cancelledButton;
    private CheckBox mergeNonrecurringReferencesCheckBox;
    private Label groupIndexInBibliographyMinConsecutiveNumbersLabel;
    private Label groupIndexInBibliographySeparatorLabel;
    private TextEditor groupIndexInBibliographyMinConsecutiveNumbersEditor;
    private TextEditor groupIndexInBibliographySeparatorEditor;
    private CheckBox groupIndexInBibliographyCheckBox;

    #endregion
  }
}
