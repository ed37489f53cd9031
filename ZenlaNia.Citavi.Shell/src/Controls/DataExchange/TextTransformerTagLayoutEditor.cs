/*
 * Lets the user choose how field tags look in an imported text file, and shows which parts of a
 * preview match that choice. Initialize loads up to 100 lines of the file into the preview and
 * checks the built-in layout whose regex matches most often. Checking any radio button, or typing
 * in the custom box, runs UpdateTagLayout. UpdateTagLayout stores the chosen pattern in
 * _tagLayoutPattern and colours its matches red in the preview. TagLayoutPattern sets the
 * selection from outside, and ValidateTagLayout tests the stored pattern against the same preview
 * text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;
using ZenlaNia.RegularExpressions;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
    public class TextTransformerTagLayoutEditor : CitaviUserControl
    {
        /// <summary>
        /// Current pattern text, written by the TagLayoutPattern setter and by UpdateTagLayout, and
        /// read by ValidateTagLayout; it is null until one of them assigns it.
        /// </summary>
        private string _tagLayoutPattern;

        private IContainer components;

        private ZenlaNia.Controls.Label tagLayoutLabel;

        /// <summary>
        /// Holds the loaded sample lines; its text is both what patterns are matched against and
        /// where matches are highlighted.
        /// </summary>
        private TextEditor previewTextEditor;

        private ZenlaNia.Controls.Label previewLabel;

        private ZenlaNia.Controls.RadioButton tagLayout2LettersDoubleDotRadioButton;

        private ZenlaNia.Controls.RadioButton tagLayout2LettersHyphenRadioButton;

        private ZenlaNia.Controls.RadioButton tagLayoutXLettersDoubleDotRadioButton;

        private ZenlaNia.Controls.RadioButton tagLayoutXNumbersWhitespaceRadioButton;

        private ZenlaNia.Controls.RadioButton tagLayoutCustomRadioButton;

        private TextEditor tagLayoutCustomTextEditor;

        public TextTransformerTagLayoutEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hidden from designer serialization so the pattern is not written into form code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TagLayoutPattern
        {
            get
            {
                return _tagLayoutPattern;
            }
            set
            {
                // Null or empty input is ignored, so the previous pattern and selection stay as
                // they were.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _tagLayoutPattern = value;
                // Matching is by pattern text, ignoring case, against each built-in regex's
                // ToString. Checking a button raises CheckedChanged, which runs UpdateTagLayout
                // and re-derives the pattern from that button.
                if (_tagLayoutPattern.Equals(new TextTransformerTagLayout2LettersDoubleDotRegex().ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    tagLayout2LettersDoubleDotRadioButton.Checked = true;
                    return;
                }

                if (_tagLayoutPattern.Equals(new TextTransformerTagLayout2LettersHyphenRegex().ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    tagLayout2LettersHyphenRadioButton.Checked = true;
                    return;
                }

                if (_tagLayoutPattern.Equals(new TextTransformerTagLayoutXLettersDoubleDotRegex().ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    tagLayoutXLettersDoubleDotRadioButton.Checked = true;
                    return;
                }

                if (_tagLayoutPattern.Equals(new TextTransformerTagLayoutXNumbersWhitespaceRegex().ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    tagLayoutXNumbersWhitespaceRadioButton.Checked = true;
                    return;
                }

                // The text is set before the custom button is checked, so the CheckedChanged
                // update that follows already finds the custom pattern in the box.
                this.tagLayoutCustomTextEditor.Text = _tagLayoutPattern;
                this.tagLayoutCustomRadioButton.Checked = true;

            }
        }

        /// <summary>
        /// Reads the file with the property's encoding and stops after 100 lines or at end of
        /// stream; linesLeft counts down from 100 and the loop breaks when it reaches 0.
        /// </summary>
        public void Initialize(FileImportDataExchangeProperty dataExchangeProperty)
        {
            var stringBuilder = new System.Text.StringBuilder();
            int linesLeft = 100;
            using (StreamReader streamReader = new StreamReader(dataExchangeProperty.FileName, dataExchangeProperty.Encoding))
            {
                while (!streamReader.EndOfStream)
                {
                    stringBuilder.AppendLine(streamReader.ReadLine());
                    linesLeft--;
                    if (linesLeft == 0)
                        break;
                }
            }
            this.previewTextEditor.Text = stringBuilder.ToString();
            {
                System.Windows.Forms.RadioButton radioButton = null;
                {
                    // Each built-in regex is counted over the preview, and a button is chosen only
                    // when its count is strictly higher than the best so far. Ties go to the
                    // earlier layout: counts 5, 5, 3, 0 select the two-letters-colon button. If
                    // every count is 0, for example on an empty file, no button is checked.
                    int highestCount = 0;
                    {
                        var count1 = new TextTransformerTagLayout2LettersDoubleDotRegex().Matches(this.previewTextEditor.Text).Count;
                        if (count1 > highestCount)
                        {
                            highestCount = count1;
                            radioButton = this.tagLayout2LettersDoubleDotRadioButton;
                        }
                        var count2 = new TextTransformerTagLayout2LettersHyphenRegex().Matches(this.previewTextEditor.Text).Count;
                        if (count2 > highestCount)
                        {
                            highestCount = count2;
                            radioButton = this.tagLayout2LettersHyphenRadioButton;
                        }
                        var count3 = new TextTransformerTagLayoutXLettersDoubleDotRegex().Matches(this.previewTextEditor.Text).Count;
                        if (count3 > highestCount)
                        {
                            highestCount = count3;
                            radioButton = this.tagLayoutXLettersDoubleDotRadioButton;
                        }
                        var count4 = new TextTransformerTagLayoutXNumbersWhitespaceRegex().Matches(this.previewTextEditor.Text).Count;
                        if (count4 > highestCount)
                        {
                            highestCount = count4;
                            radioButton = this.tagLayoutXNumbersWhitespaceRadioButton;
                        }
                        if (radioButton != null)
                        {
                            // Setting Checked to the value it already has raises no
                            // CheckedChanged, so an already checked button is cleared first to
                            // force UpdateTagLayout to run and highlight the new preview.
                            if (radioButton.Checked)
                            {
                                radioButton.Checked = false;
                            }
                            radioButton.Checked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First resets the whole preview to black so highlights from an earlier pattern do not
        /// remain, then picks the pattern from the checked button. A checked custom button with an
        /// empty box falls through to the remaining checks; if none of them applies, the previous
        /// pattern is kept.
        /// </summary>
        private void UpdateTagLayout()
        {
            this.previewTextEditor.SelectionStart = 0;
            this.previewTextEditor.SelectionLength = this.previewTextEditor.Text.Length;
            this.previewTextEditor.SelectionColor = Color.Black;
            if (this.tagLayout2LettersDoubleDotRadioButton.Checked)
            {
                this._tagLayoutPattern = new TextTransformerTagLayout2LettersDoubleDotRegex().ToString();
            }
            else if (this.tagLayout2LettersHyphenRadioButton.Checked)
            {
                this._tagLayoutPattern = new TextTransformerTagLayout2LettersHyphenRegex().ToString();
            }
            else if (this.tagLayoutCustomRadioButton.Checked && this.tagLayoutCustomTextEditor.Text.Length > 0)
            {
                this._tagLayoutPattern = this.tagLayoutCustomTextEditor.Text;
            }
            else if (this.tagLayoutXLettersDoubleDotRadioButton.Checked)
            {
                this._tagLayoutPattern = new TextTransformerTagLayoutXLettersDoubleDotRegex().ToString();
            }
            else if (this.tagLayoutXNumbersWhitespaceRadioButton.Checked)
            {
                this._tagLayoutPattern = new TextTransformerTagLayoutXNumbersWhitespaceRegex().ToString();
            }
            // Custom text can be an invalid regex, and a still-null pattern makes the Regex
            // constructor throw, so failures are logged as warnings instead of propagating. The
            // preview keeps whatever colouring was applied up to that point.
            try
            {
                // Multiline lets ^ and $ anchor at each line of the preview, not only at the start
                // and end of the whole text.
                var matchCollection = new Regex(this._tagLayoutPattern, RegexOptions.Multiline).Matches(this.previewTextEditor.Text);
                foreach (Match match in matchCollection)
                {
                    this.previewTextEditor.SelectionStart = match.Index;
                    this.previewTextEditor.SelectionLength = match.Length;
                    this.previewTextEditor.SelectionColor = Color.Red;
                }
            }
            catch (Exception exception)
            {
                Gibraltar.Agent.Log.Warning(exception, string.Empty, exception.Message, (string)null);
            }
        }

        /// <summary>
        /// Returns true only when a stored, non-empty pattern finds at least one match in the
        /// preview text.
        /// </summary>
        public bool ValidateTagLayout()
        {
            if (string.IsNullOrEmpty(this._tagLayoutPattern))
            {
                return false;
            }

            var matchCollection = new Regex(this._tagLayoutPattern, RegexOptions.Multiline).Matches(this.previewTextEditor.Text);
            return matchCollection.Count > 0;
        }

        /// <summary>
        /// Runs for both the button being unchecked and the one being checked. The custom box's
        /// Enabled state follows its button both ways, but only the newly checked button triggers
        /// an update, so one switch causes one refresh.
        /// </summary>
        private void tagLayoutRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.RadioButton radioButton = sender as System.Windows.Forms.RadioButton;

            if (radioButton == tagLayoutCustomRadioButton)
            {
                tagLayoutCustomTextEditor.Enabled = radioButton.Checked;
            }

            if (!radioButton.Checked)
                return;

            UpdateTagLayout();
        }

        private void tagLayoutCustomTextEditor_TextChanged(object sender, EventArgs e)
        {
            // An empty box is skipped, so clearing the text leaves the previous pattern and
            // highlights in place.
            if (tagLayoutCustomTextEditor.Text.Length == 0)
            {
                return;
            }

            // This runs even when the custom button is not checked, and then simply re-applies the
            // checked built-in pattern.
            UpdateTagLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The five radio buttons are stacked at x 128, 19 pixels apart, and all share one
        /// CheckedChanged handler. The custom box sits beside the last button and starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.tagLayoutLabel = new ZenlaNia.Controls.Label();
            this.previewTextEditor = new ZenlaNia.Controls.TextEditor();
            this.previewLabel = new ZenlaNia.Controls.Label();
            this.tagLayout2LettersDoubleDotRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tagLayout2LettersHyphenRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tagLayoutXLettersDoubleDotRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tagLayoutXNumbersWhitespaceRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tagLayoutCustomRadioButton = new ZenlaNia.Controls.RadioButton();
            this.tagLayoutCustomTextEditor = new ZenlaNia.Controls.TextEditor();
            this.SuspendLayout();
            //
            // tagLayoutLabel
            //
            this.tagLayoutLabel.Location = new System.Drawing.Point(0, 2);
            this.tagLayoutLabel.Name = "tagLayoutLabel";
            this.tagLayoutLabel.Size = new System.Drawing.Size(104, 16);
            this.tagLayoutLabel.TabIndex = 0;
            this.tagLayoutLabel.Text = "Feldbezeichner:";
            //
            // previewTextEditor
            //
            this.previewTextEditor.AllowCut = false;
            this.previewTextEditor.AllowPaste = false;
            this.previewTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.previewTextEditor.Location = new System.Drawing.Point(0, 122);
            this.previewTextEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.previewTextEditor.Multiline = true;
            this.previewTextEditor.Name = "previewTextEditor";
            this.previewTextEditor.ReadOnly = true;
            this.previewTextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.previewTextEditor.Size = new System.Drawing.Size(385, 200);
            this.previewTextEditor.TabIndex = 1;
            //
            // previewLabel
            //
            this.previewLabel.Location = new System.Drawing.Point(0, 101);
            this.previewLabel.Name = "previewLabel";
            this.previewLabel.Size = new System.Drawing.Size(104, 16);
            this.previewLabel.TabIndex = 2;
            this.previewLabel.Text = "Vorschau:";
            //
            // tagLayout2LettersDoubleDotRadioButton
            //
            this.tagLayout2LettersDoubleDotRadioButton.AutoEllipsis = true;
            this.tagLayout2LettersDoubleDotRadioButton.Location = new System.Drawing.Point(128, 0);
            this.tagLayout2LettersDoubleDotRadioButton.Name = "tagLayout2LettersDoubleDotRadioButton";
            this.tagLayout2LettersDoubleDotRadioButton.Size = new System.Drawing.Size(257, 19);
            this.tagLayout2LettersDoubleDotRadioButton.TabIndex = 3;
            this.tagLayout2LettersDoubleDotRadioButton.TabStop = true;
            this.tagLayout2LettersDoubleDotRadioButton.Text = "TI: (2 Buchstaben Doppelpunkt)";
            this.tagLayout2LettersDoubleDotRadioButton.CheckedChanged += new System.EventHandler(this.tagLayoutRadioButton_CheckedChanged);
            //
            // tagLayout2LettersHyphenRadioButton
            //
            this.tagLayout2LettersHyphenRadioButton.AutoEllipsis = true;
            this.tagLayout2LettersHyphenRadioButton.Location = new System.Drawing.Point(128, 19);
            this.tagLayout2LettersHyphenRadioButton.Name = "tagLayout2LettersHyphenRadioButton";
            this.tagLayout2LettersHyphenRadioButton.Size = new System.Drawing.Size(257, 19);
            this.tagLayout2LettersHyphenRadioButton.TabIndex = 4;
            this.tagLayout2LettersHyphenRadioButton.TabStop = true;
            this.tagLayout2LettersHyphenRadioButton.Text = "TI- (2 Buchstaben Bindestrich)";
            this.tagLayout2LettersHyphenRadioButton.CheckedChanged += new System.EventHandler(this.tagLayoutRadioButton_CheckedChanged);
            //
            // tagLayoutXLettersDoubleDotRadioButton
            //
            this.tagLayoutXLettersDoubleDotRadioButton.AutoEllipsis = true;
            this.tagLayoutXLettersDoubleDotRadioButton.Location = new System.Drawing.Point(128, 38);
            this.tagLayoutXLettersDoubleDotRadioButton.Name = "tagLayoutXLettersDoubleDotRadioButton";
            this.tagLayoutXLettersDoubleDotRadioButton.Size = new System.Drawing.Size(257, 19);
            this.tagLayoutXLettersDoubleDotRadioButton.TabIndex = 5;
            this.tagLayoutXLettersDoubleDotRadioButton.TabStop = true;
            this.tagLayoutXLettersDoubleDotRadioButton.Text = "Titel: (X Buchstaben Doppelpunkt)";
            this.tagLayoutXLettersDoubleDotRadioButton.CheckedChanged += new System.EventHandler(this.tagLayoutRadioButton_CheckedChanged);
            //
            // tagLayoutXNumbersWhitespaceRadioButton
            //
            this.tagLayoutXNumbersWhitespaceRadioButton.AutoEllipsis = true;
            this.tagLayoutXNumbersWhitespaceRadioButton.Location = new System.Drawing.Point(128, 57);
            this.tagLayoutXNumbersWhitespaceRadioButton.Name = "tagLayoutXNumbersWhitespaceRadioButton";
            this.tagLayoutXNumbersWhitespaceRadioButton.Size = new System.Drawing.Size(257, 19);
            this.tagLayoutXNumbersWhitespaceRadioButton.TabIndex = 6;
            this.tagLayoutXNumbersWhitespaceRadioButton.TabStop = true;
            this.tagLayoutXNumbersWhitespaceRadioButton.Text = "245 (X Nummern Leerzeichen)";
            this.tagLayoutXNumbersWhitespaceRadioButton.CheckedChanged += new System.EventHandler(this.tagLayoutRadioButton_CheckedChanged);
            //
            // tagLayoutCustomRadioButton
            //
            this.tagLayoutCustomRadioButton.AutoEllipsis = true;
            this.tagLayoutCustomRadioButton.Location = new System.Drawing.Point(128, 76);
            this.tagLayoutCustomRadioButton.Name = "tagLayoutCustomRadioButton";
            this.tagLayoutCustomRadioButton.Size = new System.Drawing.Size(257, 19);
            this.tagLayoutCustomRadioButton.TabIndex = 7;
            this.tagLayoutCustomRadioButton.TabStop = true;
            this.tagLayoutCustomRadioButton.Text = "Anderer:";
            this.tagLayoutCustomRadioButton.CheckedChanged += new System.EventHandler(this.tagLayoutRadioButton_CheckedChanged);
            //
            // tagLayoutCustomTextEditor
            //
            this.tagLayoutCustomTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.tagLayoutCustomTextEditor.Enabled = false;
            this.tagLayoutCustomTextEditor.Location = new System.Drawing.Point(214, 76);
            this.tagLayoutCustomTextEditor.Name = "tagLayoutCustomTextEditor";
            this.tagLayoutCustomTextEditor.Size = new System.Drawing.Size(171, 21);
            this.tagLayoutCustomTextEditor.TabIndex = 8;
            this.tagLayoutCustomTextEditor.TextChanged += new System.EventHandler(this.tagLayoutCustomTextEditor_TextChanged);
            //
            // TextTransformerTagLayoutEditor
            //
            this.Controls.Add(this.tagLayoutCustomTextEditor);
            this.Controls.Add(this.tagLayoutCustomRadioButton);
            this.Controls.Add(this.tagLayoutXNumbersWhitespaceRadioButton);
            this.Controls.Add(this.tagLayoutXLettersDoubleDotRadioButton);
            this.Controls.Add(this.tagLayout2LettersHyphenRadioButton);
            this.Controls.Add(this.tagLayout2LettersDoubleDotRadioButton);
            this.Controls.Add(this.previewLabel);
            this.Controls.Add(this.previewTextEditor);
            this.Controls.Add(this.tagLayoutLabel);
            this.Name = "TextTransformerTagLayoutEditor";
            this.Size = new System.Drawing.Size(385, 322);
            this.ResumeLayout(false);
        }
    }
}
