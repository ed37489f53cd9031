/*
 * Shows a citation style preview as five captioned, read-only rich-text panes: in-text citation,
 * footnote citation, and sample journal article, contribution and monograph references.
 * RefreshPreview is the main entry point. It loads each pane's RTF from a CitationStylePreview and
 * hides the in-text and footnote sections when their text is empty. It then counts those empty
 * sections to pick one of three vertical layouts for the lower three, and sets every pane to the
 * environment's default font. OnLoadCore sets the captions at runtime, and Reset clears panes and
 * captions until the next RefreshPreview restores them.
 */
using System;
using System.ComponentModel;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.Citation
{
    public class CitationStylePreviewControl : CitaviUserControl
    {
        /// <summary>
        /// Each section is a label paired with a word processor pane; RefreshPreview keeps the
        /// label above its pane and indents the pane 20 units (before Control2 scaling).
        /// </summary>
        private ZenlaNia.Controls.Label inTextCitationTitleLabel;
        private ZenlaNia.Controls.WordProcessor.WordProcessorControl inTextCitationWordProcessorControl;
        private ZenlaNia.Controls.Label footnoteCitationLabel;
        private ZenlaNia.Controls.WordProcessor.WordProcessorControl footnoteCitationWordProcessorControl;
        private ZenlaNia.Controls.Label journalArticleLabel;
        private ZenlaNia.Controls.WordProcessor.WordProcessorControl journalArticleWordProcessorControl;
        private ZenlaNia.Controls.WordProcessor.WordProcessorControl contributionWordProcessorControl;
        private ZenlaNia.Controls.Label contributionLabel;
        private ZenlaNia.Controls.WordProcessor.WordProcessorControl monographWordProcessorControl;
        private ZenlaNia.Controls.Label monographLabel;


        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged (e);

        }

        /// <summary>
        /// In the designer only the base handler runs, so the localized captions are applied only
        /// at runtime.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (this.DesignMode)
                base.OnLoad (e);
            else
                OnLoadCore (e);
        }

        /// <summary>
        /// Replaces the designer captions with localized texts and sets each caption's color and
        /// font; base.OnLoad is called last, so Load subscribers already see the final captions.
        /// </summary>
        private void OnLoadCore(EventArgs e)
        {

            // InTextCitation Label
            this.inTextCitationTitleLabel.ForeColor = KnownColors.TitleRed;
            this.inTextCitationTitleLabel.Font = Environment.DefaultFont;
            this.inTextCitationTitleLabel.Text = ControlTexts.CitationStylePreviewControl_inTextCitationTitleLabel;

            // Footnote Label
            this.footnoteCitationLabel.ForeColor = KnownColors.TitleRed;
            this.footnoteCitationLabel.Font = Environment.DefaultFont;
            this.footnoteCitationLabel.Text = ControlTexts.CitationStylePreviewControl_footnoteCitationLabel;

            // JournalArticle Label
            this.journalArticleLabel.ForeColor = KnownColors.TitleRed;
            this.journalArticleLabel.Font = Environment.DefaultFont;
            this.journalArticleLabel.Text = ControlTexts.CitationStylePreviewControl_journalArticleLabel;

            // Monograph Label
            this.monographLabel.ForeColor = KnownColors.TitleRed;
            this.monographLabel.Font = Environment.DefaultFont;
            this.monographLabel.Text = ControlTexts.CitationStylePreviewControl_monographLabel;

            // Contribution Label
            this.contributionLabel.ForeColor = KnownColors.TitleRed;
            this.contributionLabel.Font = Environment.DefaultFont;
            this.contributionLabel.Text = ControlTexts.CitationStylePreviewControl_contributionLabel;
            base.OnLoad(e);
        }

        public CitationStylePreviewControl()
        {
            // Builds the child controls with their designer captions and positions; RefreshPreview
            // later overrides those positions.
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing until the in-text pane has a window handle, and ignores a null preview. The
        /// handle check comes first, so a call made before the control is shown is dropped rather
        /// than queued.
        /// </summary>
        internal void RefreshPreview(CitationStylePreview preview)
        {
            if (!inTextCitationWordProcessorControl.IsHandleCreated)
                return;

            if (preview is null)
                return;

            try
            {
                // Redrawing is suspended during the relayout, and the finally block resumes it
                // even when an exception is swallowed below.
                NativeMethods.SuspendDrawing(this);

                this.inTextCitationTitleLabel.Location = new System.Drawing.Point(0, 0);
                // Reset empties every caption, so an empty in-text caption means all five must be
                // restored before the preview is shown again.
                if (this.inTextCitationTitleLabel.Text.Length==0)
                {
                    // InTextCitation Label
                    this.inTextCitationTitleLabel.ForeColor = KnownColors.TitleRed;
                    this.inTextCitationTitleLabel.Font = Environment.DefaultFont;
                    this.inTextCitationTitleLabel.Text = ControlTexts.CitationStylePreviewControl_inTextCitationTitleLabel;

                    // Footnote Label
                    this.footnoteCitationLabel.ForeColor = KnownColors.TitleRed;
                    this.footnoteCitationLabel.Font = Environment.DefaultFont;
                    this.footnoteCitationLabel.Text = ControlTexts.CitationStylePreviewControl_footnoteCitationLabel;

                    // JournalArticle Label
                    this.journalArticleLabel.ForeColor = KnownColors.TitleRed;
                    this.journalArticleLabel.Font = Environment.DefaultFont;
                    this.journalArticleLabel.Text = ControlTexts.CitationStylePreviewControl_journalArticleLabel;

                    // Monograph Label
                    this.monographLabel.ForeColor = KnownColors.TitleRed;
                    this.monographLabel.Font = Environment.DefaultFont;
                    this.monographLabel.Text = ControlTexts.CitationStylePreviewControl_monographLabel;

                    // Contribution Label
                    this.contributionLabel.ForeColor = KnownColors.TitleRed;
                    this.contributionLabel.Font = Environment.DefaultFont;
                    this.contributionLabel.Text = ControlTexts.CitationStylePreviewControl_contributionLabel;
                }                

                // Counts how many of the two linked sections (in-text and footnote) turn out
                // empty, from 0 to 2; that count selects the layout of the three reference
                // sections.
                int	emptyLinkedStylePreviewWordProcessorsCount = 0;
                
                this.inTextCitationWordProcessorControl.Rtf	  	 	= preview.InTextCitation;
                // Visibility is read from IsEmpty only after the RTF is loaded, so an empty or
                // blank in-text result hides both the pane and its caption.
                this.inTextCitationWordProcessorControl.Visible= !this.inTextCitationWordProcessorControl.IsEmpty;
                this.inTextCitationTitleLabel.Visible= this.inTextCitationWordProcessorControl.Visible;
                this.inTextCitationTitleLabel.BringToFront ();
                // With no in-text citation, the footnote section moves up to the top: caption at
                // 0, pane at 15 with height 55.
                if (this.inTextCitationWordProcessorControl.IsEmpty)
                {
                    this.footnoteCitationLabel.Location = new System.Drawing.Point(0, 0);
                    
                    this.footnoteCitationWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(15));
                    this.footnoteCitationWordProcessorControl.Height = Control2.ScaleY(55);
                    
                    emptyLinkedStylePreviewWordProcessorsCount++;
                }
                else
                {
                    this.inTextCitationWordProcessorControl.Visible = true;
                    this.inTextCitationTitleLabel.Visible = true;
                    // Here the in-text pane spans 15 to 70 (15 + 55), so the footnote caption goes
                    // at 70 and its pane at 85.
                    this.inTextCitationWordProcessorControl.Height = Control2.ScaleY(55);
                    
                    this.footnoteCitationLabel.Location = new System.Drawing.Point(0, Control2.ScaleY(70));
                    
                    this.footnoteCitationWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(85));
                    this.footnoteCitationWordProcessorControl.Height = Control2.ScaleY(55);
                }

                this.footnoteCitationWordProcessorControl.Rtf = preview.FootnoteCitation;
                // An empty footnote is hidden and counted. With the in-text pane from the branch
                // above, the count can now be 1 or 2.
                if (this.footnoteCitationWordProcessorControl.IsEmpty)
                {
                    emptyLinkedStylePreviewWordProcessorsCount++;

                    footnoteCitationLabel.Visible = false;
                    footnoteCitationWordProcessorControl.Visible = false;
                }
                else
                {                   
                    this.footnoteCitationLabel.Visible = true;
                    this.footnoteCitationWordProcessorControl.Visible = true;
                }
                
                // The three reference samples are always loaded and shown. Only their positions
                // change with the count.
                this.journalArticleWordProcessorControl.Rtf = preview.JournalArticleCitationPreview;
                this.contributionWordProcessorControl.Rtf =  preview.ContributionCitationPreview;
                this.monographWordProcessorControl.Rtf  = preview.BookCitationPreview;

                // Exactly one linked section is visible, and it always ends at 70: the footnote at
                // 15..70 when in-text is empty, or the in-text pane at 15..70 when footnote is
                // empty. The journal caption therefore starts at 75 in both cases.
                if (emptyLinkedStylePreviewWordProcessorsCount == 1)
                {
                    this.journalArticleLabel.Location = new System.Drawing.Point(0, Control2.ScaleY(75));
                    this.journalArticleWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(95));
                    this.journalArticleWordProcessorControl.Height = Control2.ScaleY(80);
                    // BringToFront is applied after moving, so each moved caption and pane is
                    // drawn above any overlapping hidden or neighbouring control.
                    this.journalArticleWordProcessorControl.BringToFront();
                    this.journalArticleLabel.BringToFront();

                    this.contributionLabel.Location = new System.Drawing.Point(0, Control2.ScaleY(175));
                    this.contributionWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(195));
                    this.contributionWordProcessorControl.Height = Control2.ScaleY(80);
                    this.contributionLabel.BringToFront();

                    this.monographLabel.Location = new System.Drawing.Point(0, Control2.ScaleY(275));
                    this.monographWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(295));
                    this.monographWordProcessorControl.Height = Control2.ScaleY(110);
                    this.monographLabel.BringToFront();
                }
                else if (emptyLinkedStylePreviewWordProcessorsCount == 2)
                {                       
                    // Both linked sections are hidden, so the reference sections start at the top:
                    // journal caption 0, pane 20; contribution caption 80, pane 105; monograph
                    // caption 200, pane 220.
                    this.journalArticleLabel.Location = new System.Drawing.Point(0, 0);
                    this.journalArticleWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(20));
                    this.journalArticleWordProcessorControl.Height = Control2.ScaleY(80);
                    journalArticleWordProcessorControl.BringToFront();
                    journalArticleLabel.BringToFront();

                    this.contributionLabel.Location = new System.Drawing.Point(0, Control2.ScaleY(80));
                    this.contributionWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(105));
                    this.contributionWordProcessorControl.Height = Control2.ScaleY(80);
                    this.contributionLabel.BringToFront();

                    this.monographLabel.Location = new System.Drawing.Point(0, Control2.ScaleY(200));
                    this.monographWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(220));
                    this.monographWordProcessorControl.Height = Control2.ScaleY(110);
                    this.monographLabel.BringToFront();
                }
                else
                {                    
                    // Both linked sections are visible and the footnote pane ends at 140 (85 +
                    // 55), so the journal caption starts there. In this layout the monograph pane
                    // gets height 80 instead of 110.
                    this.journalArticleLabel.Location = new System.Drawing.Point(0, Control2.ScaleY(140));
                    this.journalArticleLabel.BringToFront();
                    this.journalArticleWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(155));
                    this.journalArticleWordProcessorControl.BringToFront();
                    
                    this.journalArticleWordProcessorControl.Height = Control2.ScaleY(80);

                    this.contributionLabel.Location = new System.Drawing.Point(0, Control2.ScaleY(235));
                    this.contributionWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(250));
                    this.contributionWordProcessorControl.Height = Control2.ScaleY(80);

                    this.monographLabel.Location = new System.Drawing.Point(0, Control2.ScaleY(330));
                    this.monographWordProcessorControl.Location = new System.Drawing.Point(Control2.ScaleX(20), Control2.ScaleY(345));
                    this.monographWordProcessorControl.Height = Control2.ScaleY(80);
                }

                // SelectAll followed by font changes applies the default font to the whole loaded
                // text, overriding fonts from the RTF. This must come after the Rtf assignments,
                // which would replace it. Select(0, 0) then collapses the selection to the start.
                inTextCitationWordProcessorControl.SelectAll();
                inTextCitationWordProcessorControl.Selection.FontName = Environment.DefaultFont.Name;
                // The cast binds before the multiplication, so fractional point sizes are
                // truncated first: 9.75 pt becomes 9 * 20 = 180.
                inTextCitationWordProcessorControl.Selection.FontSize = (int) Environment.DefaultFont.SizeInPoints * 20;
                inTextCitationWordProcessorControl.Select (0, 0);   

                footnoteCitationWordProcessorControl.SelectAll();
                footnoteCitationWordProcessorControl.Selection.FontName = Environment.DefaultFont.Name;
                footnoteCitationWordProcessorControl.Selection.FontSize = (int) Environment.DefaultFont.SizeInPoints * 20;
                footnoteCitationWordProcessorControl.Select (0, 0);   

                journalArticleWordProcessorControl.SelectAll();
                journalArticleWordProcessorControl.Selection.FontName = Environment.DefaultFont.Name;
                journalArticleWordProcessorControl.Selection.FontSize = (int) Environment.DefaultFont.SizeInPoints * 20;
                journalArticleWordProcessorControl.Select (0, 0);

                monographWordProcessorControl.SelectAll();
                monographWordProcessorControl.Selection.FontName = Environment.DefaultFont.Name;
                monographWordProcessorControl.Selection.FontSize = (int) Environment.DefaultFont.SizeInPoints * 20;
                monographWordProcessorControl.Select (0, 0);

                contributionWordProcessorControl.SelectAll();
                contributionWordProcessorControl.Selection.FontName = Environment.DefaultFont.Name;
                contributionWordProcessorControl.Selection.FontSize = (int) Environment.DefaultFont.SizeInPoints * 20;
                contributionWordProcessorControl.Select (0, 0);
            }
            catch (System.Exception ex)
            {
                // Any failure during the refresh is reported with the style's name and then
                // swallowed, leaving the panes as far as they got. preview is non-null here
                // because of the earlier check.
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat, ("KnownCitationStyle", (object)preview.KnownCitationStyle.Name));
            }
            finally
            {
                NativeMethods.ResumeDrawing (this);
            }
        }

        /// <summary>
        /// Clears the text of every pane and caption but leaves visibility and positions unchanged.
        /// The next RefreshPreview sees the empty in-text caption and restores all five captions.
        /// </summary>
        internal void Reset()
        {
            inTextCitationWordProcessorControl.Text = string.Empty;
            inTextCitationTitleLabel.Text = string.Empty;

            footnoteCitationWordProcessorControl.Text = string.Empty;
            footnoteCitationLabel.Text = string.Empty;

            journalArticleWordProcessorControl.Text = string.Empty;
            journalArticleLabel.Text = string.Empty;

            monographWordProcessorControl.Text = string.Empty;
            monographLabel.Text = string.Empty;

            contributionWordProcessorControl.Text = string.Empty;
            contributionLabel.Text = string.Empty;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.inTextCitationTitleLabel = new ZenlaNia.Controls.Label();
            this.inTextCitationWordProcessorControl = new ZenlaNia.Controls.WordProcessor.WordProcessorControl();
            this.footnoteCitationLabel = new ZenlaNia.Controls.Label();
            this.footnoteCitationWordProcessorControl = new ZenlaNia.Controls.WordProcessor.WordProcessorControl();
            this.journalArticleLabel = new ZenlaNia.Controls.Label();
            this.journalArticleWordProcessorControl = new ZenlaNia.Controls.WordProcessor.WordProcessorControl();
            this.contributionWordProcessorControl = new ZenlaNia.Controls.WordProcessor.WordProcessorControl();
            this.contributionLabel = new ZenlaNia.Controls.Label();
            this.monographWordProcessorControl = new ZenlaNia.Controls.WordProcessor.WordProcessorControl();
            this.monographLabel = new ZenlaNia.Controls.Label();
            ((System.ComponentModel.ISupportInitialize)(this.inTextCitationWordProcessorControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.footnoteCitationWordProcessorControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalArticleWordProcessorControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contributionWordProcessorControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monographWordProcessorControl)).BeginInit();
            this.SuspendLayout();
            // 
            // inTextCitationTitleLabel
            // 
            this.inTextCitationTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.inTextCitationTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.inTextCitationTitleLabel.Name = "inTextCitationTitleLabel";
            this.inTextCitationTitleLabel.Size = new System.Drawing.Size(90, 15);
            this.inTextCitationTitleLabel.TabIndex = 0;
            this.inTextCitationTitleLabel.Text = "Zitation im Text";
            // 
            // inTextCitationWordProcessorControl
            // 
            this.inTextCitationWordProcessorControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.inTextCitationWordProcessorControl.BorderMargin = false;
            this.inTextCitationWordProcessorControl.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.inTextCitationWordProcessorControl.DoClassCleanup = true;
            this.inTextCitationWordProcessorControl.FittedView = true;
            this.inTextCitationWordProcessorControl.HorzScrollBar = false;
            this.inTextCitationWordProcessorControl.InServer = false;
            this.inTextCitationWordProcessorControl.InWebPage = false;
            this.inTextCitationWordProcessorControl.IsAutoSpellCheckEnabled = false;
            this.inTextCitationWordProcessorControl.Location = new System.Drawing.Point(20, 15);
            this.inTextCitationWordProcessorControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.inTextCitationWordProcessorControl.Name = "inTextCitationWordProcessorControl";
            this.inTextCitationWordProcessorControl.PageMode = false;
            this.inTextCitationWordProcessorControl.PrintViewMode = false;
            this.inTextCitationWordProcessorControl.ReadOnlyMode = true;
            this.inTextCitationWordProcessorControl.RTFOutput = true;
            this.inTextCitationWordProcessorControl.ShowRuler = false;
            this.inTextCitationWordProcessorControl.ShowStatusBar = false;
            this.inTextCitationWordProcessorControl.ShowToolBar = false;
            this.inTextCitationWordProcessorControl.ShowVertRuler = false;
            this.inTextCitationWordProcessorControl.Size = new System.Drawing.Size(310, 40);
            this.inTextCitationWordProcessorControl.TabIndex = 1;
            this.inTextCitationWordProcessorControl.TabStop = false;
            this.inTextCitationWordProcessorControl.UseWindow = true;
            this.inTextCitationWordProcessorControl.VertScrollBar = false;
            this.inTextCitationWordProcessorControl.WordWrap = true;
            // 
            // footnoteCitationLabel
            // 
            this.footnoteCitationLabel.Location = new System.Drawing.Point(0, 55);
            this.footnoteCitationLabel.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.footnoteCitationLabel.Name = "footnoteCitationLabel";
            this.footnoteCitationLabel.Size = new System.Drawing.Size(131, 15);
            this.footnoteCitationLabel.TabIndex = 2;
            this.footnoteCitationLabel.Text = "Zitation in der Fussnote";
            // 
            // footnoteCitationWordProcessorControl
            // 
            this.footnoteCitationWordProcessorControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.footnoteCitationWordProcessorControl.BorderMargin = false;
            this.footnoteCitationWordProcessorControl.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.footnoteCitationWordProcessorControl.DoClassCleanup = true;
            this.footnoteCitationWordProcessorControl.FittedView = true;
            this.footnoteCitationWordProcessorControl.HorzScrollBar = false;
            this.footnoteCitationWordProcessorControl.InServer = false;
            this.footnoteCitationWordProcessorControl.InWebPage = false;
            this.footnoteCitationWordProcessorControl.IsAutoSpellCheckEnabled = false;
            this.footnoteCitationWordProcessorControl.Location = new System.Drawing.Point(20, 70);
            this.footnoteCitationWordProcessorControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.footnoteCitationWordProcessorControl.Name = "footnoteCitationWordProcessorControl";
            this.footnoteCitationWordProcessorControl.PageMode = false;
            this.footnoteCitationWordProcessorControl.PrintViewMode = false;
            this.footnoteCitationWordProcessorControl.ReadOnlyMode = true;
            this.footnoteCitationWordProcessorControl.RTFOutput = true;
            this.footnoteCitationWordProcessorControl.ShowRuler = false;
            this.footnoteCitationWordProcessorControl.ShowStatusBar = false;
            this.footnoteCitationWordProcessorControl.ShowToolBar = false;
            this.footnoteCitationWordProcessorControl.ShowVertRuler = false;
            this.footnoteCitationWordProcessorControl.Size = new System.Drawing.Size(310, 50);
            this.footnoteCitationWordProcessorControl.TabIndex = 3;
            this.footnoteCitationWordProcessorControl.TabStop = false;
            this.footnoteCitationWordProcessorControl.UseWindow = true;
            this.footnoteCitationWordProcessorControl.VertScrollBar = false;
            this.footnoteCitationWordProcessorControl.WordWrap = true;
            // 
            // journalArticleLabel
            // 
            this.journalArticleLabel.Location = new System.Drawing.Point(0, 120);
            this.journalArticleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.journalArticleLabel.Name = "journalArticleLabel";
            this.journalArticleLabel.Size = new System.Drawing.Size(110, 15);
            this.journalArticleLabel.TabIndex = 4;
            this.journalArticleLabel.Text = "Zeitschriftenaufsatz";
            // 
            // journalArticleWordProcessorControl
            // 
            this.journalArticleWordProcessorControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.journalArticleWordProcessorControl.BorderMargin = false;
            this.journalArticleWordProcessorControl.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.journalArticleWordProcessorControl.DoClassCleanup = true;
            this.journalArticleWordProcessorControl.FittedView = true;
            this.journalArticleWordProcessorControl.HorzScrollBar = false;
            this.journalArticleWordProcessorControl.InServer = false;
            this.journalArticleWordProcessorControl.InWebPage = false;
            this.journalArticleWordProcessorControl.IsAutoSpellCheckEnabled = false;
            this.journalArticleWordProcessorControl.Location = new System.Drawing.Point(20, 135);
            this.journalArticleWordProcessorControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.journalArticleWordProcessorControl.Name = "journalArticleWordProcessorControl";
            this.journalArticleWordProcessorControl.PageMode = false;
            this.journalArticleWordProcessorControl.PrintViewMode = false;
            this.journalArticleWordProcessorControl.ReadOnlyMode = true;
            this.journalArticleWordProcessorControl.RTFOutput = true;
            this.journalArticleWordProcessorControl.ShowRuler = false;
            this.journalArticleWordProcessorControl.ShowStatusBar = false;
            this.journalArticleWordProcessorControl.ShowToolBar = false;
            this.journalArticleWordProcessorControl.ShowVertRuler = false;
            this.journalArticleWordProcessorControl.Size = new System.Drawing.Size(310, 80);
            this.journalArticleWordProcessorControl.TabIndex = 5;
            this.journalArticleWordProcessorControl.TabStop = false;
            this.journalArticleWordProcessorControl.UseWindow = true;
            this.journalArticleWordProcessorControl.VertScrollBar = false;
            this.journalArticleWordProcessorControl.WordWrap = true;
            // 
            // contributionWordProcessorControl
            // 
            this.contributionWordProcessorControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contributionWordProcessorControl.BorderMargin = false;
            this.contributionWordProcessorControl.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.contributionWordProcessorControl.DoClassCleanup = true;
            this.contributionWordProcessorControl.FittedView = true;
            this.contributionWordProcessorControl.HorzScrollBar = false;
            this.contributionWordProcessorControl.InServer = false;
            this.contributionWordProcessorControl.InWebPage = false;
            this.contributionWordProcessorControl.IsAutoSpellCheckEnabled = false;
            this.contributionWordProcessorControl.Location = new System.Drawing.Point(20, 230);
            this.contributionWordProcessorControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.contributionWordProcessorControl.Name = "contributionWordProcessorControl";
            this.contributionWordProcessorControl.PageMode = false;
            this.contributionWordProcessorControl.PrintViewMode = false;
            this.contributionWordProcessorControl.ReadOnlyMode = true;
            this.contributionWordProcessorControl.RTFOutput = true;
            this.contributionWordProcessorControl.ShowRuler = false;
            this.contributionWordProcessorControl.ShowStatusBar = false;
            this.contributionWordProcessorControl.ShowToolBar = false;
            this.contributionWordProcessorControl.ShowVertRuler = false;
            this.contributionWordProcessorControl.Size = new System.Drawing.Size(310, 80);
            this.contributionWordProcessorControl.TabIndex = 7;
            this.contributionWordProcessorControl.TabStop = false;
            this.contributionWordProcessorControl.UseWindow = true;
            this.contributionWordProcessorControl.VertScrollBar = false;
            this.contributionWordProcessorControl.WordWrap = true;
            // 
            // contributionLabel
            // 
            this.contributionLabel.Location = new System.Drawing.Point(0, 215);
            this.contributionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.contributionLabel.Name = "contributionLabel";
            this.contributionLabel.Size = new System.Drawing.Size(128, 15);
            this.contributionLabel.TabIndex = 6;
            this.contributionLabel.Text = "Beitrag in Sammelwerk";
            // 
            // monographWordProcessorControl
            // 
            this.monographWordProcessorControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.monographWordProcessorControl.BorderMargin = false;
            this.monographWordProcessorControl.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.monographWordProcessorControl.DoClassCleanup = true;
            this.monographWordProcessorControl.FittedView = true;
            this.monographWordProcessorControl.HorzScrollBar = false;
            this.monographWordProcessorControl.InServer = false;
            this.monographWordProcessorControl.InWebPage = false;
            this.monographWordProcessorControl.IsAutoSpellCheckEnabled = false;
            this.monographWordProcessorControl.Location = new System.Drawing.Point(20, 325);
            this.monographWordProcessorControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.monographWordProcessorControl.Name = "monographWordProcessorControl";
            this.monographWordProcessorControl.PageMode = false;
            this.monographWordProcessorControl.PrintViewMode = false;
            this.monographWordProcessorControl.ReadOnlyMode = true;
            this.monographWordProcessorControl.RTFOutput = true;
            this.monographWordProcessorControl.ShowRuler = false;
            this.monographWordProcessorControl.ShowStatusBar = false;
            this.monographWordProcessorControl.ShowToolBar = false;
            this.monographWordProcessorControl.ShowVertRuler = false;
            this.monographWordProcessorControl.Size = new System.Drawing.Size(310, 80);
            this.monographWordProcessorControl.TabIndex = 9;
            this.monographWordProcessorControl.TabStop = false;
            this.monographWordProcessorControl.UseWindow = true;
            this.monographWordProcessorControl.VertScrollBar = false;
            this.monographWordProcessorControl.WordWrap = true;
            // 
            // monographLabel
            // 
            this.monographLabel.Location = new System.Drawing.Point(0, 310);
            this.monographLabel.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.monographLabel.Name = "monographLabel";
            this.monographLabel.Size = new System.Drawing.Size(117, 15);
            this.monographLabel.TabIndex = 8;
            this.monographLabel.Text = "Buch (Monographie)";
            // 
            // CitationStylePreviewControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.footnoteCitationWordProcessorControl);
            this.Controls.Add(this.footnoteCitationLabel);
            this.Controls.Add(this.inTextCitationWordProcessorControl);
            this.Controls.Add(this.monographWordProcessorControl);
            this.Controls.Add(this.monographLabel);
            this.Controls.Add(this.contributionWordProcessorControl);
            this.Controls.Add(this.contributionLabel);
            this.Controls.Add(this.journalArticleWordProcessorControl);
            this.Controls.Add(this.journalArticleLabel);
            this.Controls.Add(this.inTextCitationTitleLabel);
            this.Name = "CitationStylePreviewControl";
            this.Size = new System.Drawing.Size(330, 480);
            ((System.ComponentModel.ISupportInitialize)(this.inTextCitationWordProcessorControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.footnoteCitationWordProcessorControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalArticleWordProcessorControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contributionWordProcessorControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monographWordProcessorControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the component container only on an explicit Dispose and only when one
			// exists. The base call then disposes the control itself along with its child
			// controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private IContainer components = null;
    }
}
