/*
 * Lets the user choose the regular expression that marks where each record begins in a text file
 * being imported, and shows the resulting split. Initialize loads the start of the file into a
 * read-only preview and runs UpdateRecordDelimiterLayout, which takes the pattern from the checked
 * radio button or the custom text and colours each matched segment. The RecordDelimiterPattern
 * setter maps a stored pattern back onto the radio buttons; checking a button raises
 * CheckedChanged, which re-runs the preview. ValidateRecordDelimiter tests the current pattern
 * against the preview text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Gibraltar.Agent;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
  public partial class TextTransformerRecordDelimiterEditor : CitaviUserControl
  {
    /// <summary>
    /// Matches an empty or whitespace-only line. The regex calls use Multiline, so ^ and $ anchor
    /// at every line.
    /// </summary>
    const string RecordLayoutBlankLine    = @"^\s*$";
    /// <summary>
    /// Matches a word, whitespace and digits at the start of a line, as in "Treffer 1".
    /// </summary>
    const string RecordLayoutXLettersNumber = @"^\s*\w+\s+\d+";
    /// <summary>
    /// Matches number, word, number separated by single whitespace characters, as in "1 von 10".
    /// </summary>
    const string RecordLayoutNumberLettersNumber = @"^\s*\d+\s\w+\s\d+";

    public TextTransformerRecordDelimiterEditor()
    {
      this.InitializeComponent();
    }// c'tor

    #region Properties

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string RecordDelimiterPattern
    {
      get
      {
        return _recordDelimiterPattern;
      }
      set
      {
        // A null or empty value is ignored, so the previous pattern and radio selection stay as
        // they were.
        if (string.IsNullOrEmpty(value)) return;
        _recordDelimiterPattern = value;
        if (_recordDelimiterPattern.Equals(RecordLayoutBlankLine, StringComparison.OrdinalIgnoreCase))
        {
          this.recordLayoutBlankLineRadioButton.Checked = true;
        }
        else if (_recordDelimiterPattern.Equals(RecordLayoutXLettersNumber, StringComparison.OrdinalIgnoreCase))
        {
          this.recordLayoutXLettersNumberRadioButton.Checked = true;
        }
        else if (_recordDelimiterPattern.Equals(RecordLayoutNumberLettersNumber, StringComparison.OrdinalIgnoreCase))
        {
          this.recordLayoutNumberLettersNumberRadioButton.Checked = true;
        }
        else // Custom
        {
          // The text is set before the button is checked, so the update raised by checking the
          // button reads the new custom text.
          this.recordLayoutCustomTextEditor.Text = _recordDelimiterPattern;
          this.recordLayoutCustomRadioButton.Checked = true;
        }
      }
    }

    /// <summary>
    /// Null until the setter or an update assigns it. ValidateRecordDelimiter treats null or empty
    /// as invalid.
    /// </summary>
    string _recordDelimiterPattern;

    #endregion

    public void Initialize(FileImportDataExchangeProperty dataExchangeProperty)
    {
      var sb = new StringBuilder();
      // Countdown limiting the preview. A 250-line file yields only its first 100 lines.
      var lines = 100;
      using (var sr = new StreamReader(dataExchangeProperty.FileName, dataExchangeProperty.Encoding))
      {
        while (!sr.EndOfStream)
        {
          sb.AppendLine(sr.ReadLine());
          lines--;
          if (lines == 0)
            break;
        }
      }

      this.previewTextEditor.Text = sb.ToString();
      // The preview must be filled first because the pattern is matched against the preview text.
      this.UpdateRecordDelimiterLayout();
    }

    #region Methods

    void UpdateRecordDelimiterLayout()
    {
      // Selecting all text and colouring it black clears the highlighting from the previous
      // pattern.
      this.previewTextEditor.SelectionStart = 0;
      this.previewTextEditor.SelectionLength = this.previewTextEditor.Text.Length;
      this.previewTextEditor.SelectionColor = Color.Black;
      if (this.recordLayoutBlankLineRadioButton.Checked)
      {
        _recordDelimiterPattern = RecordLayoutBlankLine;
      }
      else if (this.recordLayoutCustomRadioButton.Checked)
      {
        // With empty custom text the method returns after clearing the colours and keeps the
        // previous pattern.
        if (this.recordLayoutCustomTextEditor.Text.Length == 0) return;
        _recordDelimiterPattern = this.recordLayoutCustomTextEditor.Text;
      }
      else if (this.recordLayoutXLettersNumberRadioButton.Checked)
      {
        _recordDelimiterPattern = RecordLayoutXLettersNumber;
      }
      else if (this.recordLayoutNumberLettersNumberRadioButton.Checked)
      {
        _recordDelimiterPattern = RecordLayoutNumberLettersNumber;
      }

      try
      {
        var highlight = 0;
        // Each match starts a segment that runs to the next match or to the end of the text. With
        // matches at 0 and 40 in 100 characters, 0–40 is red and 40–100 green. Text before the
        // first match stays black.
        var match = Regex.Match(this.previewTextEditor.Text, _recordDelimiterPattern, RegexOptions.Multiline);
        while (match.Success)
        {
          this.previewTextEditor.SelectionStart = match.Index;
          match = match.NextMatch();
          if (match.Success)
            this.previewTextEditor.SelectionLength = match.Index - this.previewTextEditor.SelectionStart;
          else
            this.previewTextEditor.SelectionLength = this.previewTextEditor.Text.Length - this.previewTextEditor.SelectionStart;

          if (highlight % 2 == 0)
            this.previewTextEditor.SelectionColor = Color.Red;
          else
            this.previewTextEditor.SelectionColor = Color.Green;
          highlight++;
        }
      }
      catch (Exception ex)
      {
        // An invalid custom expression throws here. It is only logged, so the preview stays black
        // or is only partly coloured.
        Log.Warning(ex, string.Empty, ex.Message, null);
      }
    }

    public bool ValidateRecordDelimiter()
    {
      if (string.IsNullOrEmpty(_recordDelimiterPattern)) return false;
      // The blank-line pattern is accepted without searching. Every other pattern needs at least
      // one match in the preview.
      if (this.recordLayoutBlankLineRadioButton.Checked) return true;
      try
      {
        var matches = Regex.Matches(this.previewTextEditor.Text, _recordDelimiterPattern, RegexOptions.Multiline);
        return matches.Count > 0;
      }
      catch (ArgumentException)
      {
        // A pattern that fails to parse counts as invalid.
        return false;
      }
    }

    #endregion

    #region Event Handler

    void tagLayoutRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      var radioButton = sender as System.Windows.Forms.RadioButton;
      // CheckedChanged fires on the unchecked button as well as the checked one. Only the newly
      // checked button triggers an update, so a switch causes one refresh.
      if (!radioButton.Checked) return;
      this.UpdateRecordDelimiterLayout();
    }

    void tagLayoutCustomTextEditor_TextChanged(object sender, EventArgs e)
    {
      if (this.recordLayoutCustomTextEditor.Text.Length == 0) return;
      this.UpdateRecordDelimiterLayout();
    }

    #endregion
  }//class TextTransformerRecordDelimiterEditor
}//namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
