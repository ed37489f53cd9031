/*
 * Shows a reference's abstract, table of contents and evaluation as read-only rich-text editors
 * stacked top to bottom in the row's content panel. Each section has its own panel with a
 * clickable header label, and a one-pixel separator line sits below each panel. Every control is
 * built the first time its property getter is read, so a control exists only once Refresh or one
 * of the Get methods has reached it. Refresh lays out the sections, reloads their text and the
 * rating when asked to, and in abstract-only mode hides the other sections. Header clicks open a
 * form through the hosting ProjectShellForm, and a rating change is written back to the reference.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Label = ZenlaNia.Controls.Label;
using BorderStyle = ZenlaNia.Controls.BorderStyle;
using SelectionMode = ZenlaNia.Controls.SelectionMode;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    /// <summary>
    /// Row bound to a Reference through ListItem. The fields below start as null and are filled in
    /// by the matching lazy property getters.
    /// </summary>
    internal class ReferenceContentSmartRepeaterRow : SmartRepeaterRowWithControls<Reference>
    {
        #region Fields
        /// <summary>
        /// Vertical gap in pixels, used above each label, between a label and its editor, and below
        /// each editor when panel heights are computed.
        /// </summary>
        int _lineDistance;
        Label _abstractLabel;
        Panel _abstractLine;
        TextEditor _abstractEditor;
        Panel _abstractPanel;
        Label _evaluationLabel;
        Panel _evaluationLine;
        TextEditor _evaluationEditor;
        Panel _evaluationPanel;
        RatingEditor _ratingEditor;
        Label _tableOfContentsLabel;
        Panel _tableOfContentsLine;
        TextEditor _tableOfContentsEditor;
        Panel _tableOfContentsPanel;
        #endregion

        #region Constructors
        internal ReferenceContentSmartRepeaterRow(ReferenceContentSmartRepeater smartRepeater)
            : base(smartRepeater)
        {
            // Computed once here. CreateLabel and every height calculation in Refresh reuse this
            // value.
            _lineDistance = 5.ScaleY();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the reference content smart repeater that contains the row.
        /// </summary>
        public new ReferenceContentSmartRepeater SmartRepeater => (ReferenceContentSmartRepeater)base.SmartRepeater;

        /// <summary>
        /// Gets the abstract label.
        /// </summary>
        public Label AbstractLabel
        {
            get
            {
                if (_abstractLabel is null)
                {
                    // Reading AbstractPanel first creates the panel, so the label becomes its
                    // child at y = _lineDistance. The click handler is subscribed only here, which
                    // is why Dispose unsubscribes only when the field is non-null.
                    _abstractLabel = CreateLabel(AbstractPanel, ReferencePropertyDescriptor.Abstract);
                    ObserveAbstractLabel(true);
                }
                return _abstractLabel;
            }
        }

        /// <summary>
        /// Gets the abstract line.
        /// </summary>
        public Panel AbstractLine
        {
            get
            {
                if (_abstractLine is null)
                    _abstractLine = CreateLine();
                return _abstractLine;
            }
        }

        /// <summary>
        /// Gets the abstract editor.
        /// </summary>
        public TextEditor AbstractEditor
        {
            get
            {
                if (_abstractEditor is null)
                {
                    _abstractEditor = CreateTextEditor(AbstractPanel);
                    // Only the abstract editor turns on link detection; the other two editors keep
                    // the defaults from CreateTextEditor.
                    _abstractEditor.DetectLinks = true;
                    _abstractEditor.ShowLinkTooltips = false;
                }
                return _abstractEditor;
            }
        }

        /// <summary>
        /// Gets the panel that contains the abstract label, editor and line.
        /// </summary>
        public Panel AbstractPanel
        {
            get
            {
                if (_abstractPanel is null)
                    _abstractPanel = CreatePanel();
                return _abstractPanel;
            }
        }

        /// <summary>
        /// Gets the evaluation label.
        /// </summary>
        public Label EvaluationLabel
        {
            get
            {
                if (_evaluationLabel is null)
                {
                    _evaluationLabel = CreateLabel(EvaluationPanel, ReferencePropertyDescriptor.Evaluation);
                    ObserveEvaluationLabel(true);
                }
                return _evaluationLabel;
            }
        }

        /// <summary>
        /// Gets the evaluation line.
        /// </summary>
        public Panel EvaluationLine
        {
            get
            {
                if (_evaluationLine is null)
                    _evaluationLine = CreateLine();
                return _evaluationLine;
            }
        }

        /// <summary>
        /// Gets the evaluation editor.
        /// </summary>
        public TextEditor EvaluationEditor
        {
            get
            {
                if (_evaluationEditor is null)
                    _evaluationEditor = CreateTextEditor(EvaluationPanel);
                return _evaluationEditor;
            }
        }

        /// <summary>
        /// Gets the panel that contains the evaluation label, editor and line.
        /// </summary>
        public Panel EvaluationPanel
        {
            get
            {
                if (_evaluationPanel is null)
                    _evaluationPanel = CreatePanel();
                return _evaluationPanel;
            }
        }

        /// <summary>
        /// Gets the rating editor.
        /// </summary>
        public RatingEditor RatingEditor
        {
            get
            {
                if (_ratingEditor is null)
                {
                    _ratingEditor = new RatingEditor();
                    // Placed at the top of the evaluation panel. Refresh later overwrites Left to
                    // right-align it. The size is given in fixed pixels, while the y offset is
                    // scaled.
                    _ratingEditor.Location = new System.Drawing.Point(0, 3.ScaleY());
                    _ratingEditor.Size = new System.Drawing.Size(80, 16);
                    // Every value change is routed to ratingEditor_ValueChanged, which writes the
                    // value to ListItem.Rating.
                    _ratingEditor.ValueChanged += ratingEditor_ValueChanged;
                    EvaluationPanel.Controls.Add(_ratingEditor);
                }

                return _ratingEditor;
            }
        }

        /// <summary>
        /// Gets the table of contents label.
        /// </summary>
        public Label TableOfContentsLabel
        {
            get
            {
                if (_tableOfContentsLabel is null)
                {
                    _tableOfContentsLabel = CreateLabel(TableOfContentsPanel, ReferencePropertyDescriptor.TableOfContents);
                    ObserveTableOfContentsLabel(true);
                }
                return _tableOfContentsLabel;
            }
        }

        /// <summary>
        /// Gets the table of contents line.
        /// </summary>
        public Panel TableOfContentsLine
        {
            get
            {
                if (_tableOfContentsLine is null)
                    _tableOfContentsLine = CreateLine();
                return _tableOfContentsLine;
            }
        }

        /// <summary>
        /// Gets the table of contents editor.
        /// </summary>
        public TextEditor TableOfContentsEditor
        {
            get
            {
                if (_tableOfContentsEditor is null)
                    _tableOfContentsEditor = CreateTextEditor(TableOfContentsPanel);
                return _tableOfContentsEditor;
            }
        }

        /// <summary>
        /// Gets the panel that contains the table of contents label, editor and line.
        /// </summary>
        public Panel TableOfContentsPanel
        {
            get
            {
                if (_tableOfContentsPanel is null)
                    _tableOfContentsPanel = CreatePanel();
                return _tableOfContentsPanel;
            }
        }
        #endregion

        #region Methods
        #region (Protected) Overrides
        /// <summary>
        /// Unsubscribes label click handlers only for labels that were actually created. It checks
        /// the fields and not the properties, because reading a property would create a control
        /// during disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(_abstractLabel is null)) ObserveAbstractLabel(false);
                if (!(_evaluationLabel is null)) ObserveEvaluationLabel(false);
                if (!(_tableOfContentsLabel is null)) ObserveTableOfContentsLabel(false);
            }

            base.Dispose(disposing);
        }
        #endregion

        #region (Internal) Overrides
        /// <summary>
        /// Relocalizes only labels that already exist; reading the fields avoids creating controls
        /// for sections that were never shown.
        /// </summary>
        internal override void Localize()
        {
            if (_abstractLabel != null) LocalizeLabel(_abstractLabel, ReferencePropertyDescriptor.Abstract);
            if (_evaluationLabel != null) LocalizeLabel(_evaluationLabel, ReferencePropertyDescriptor.Evaluation);
            if (_tableOfContentsLabel != null) LocalizeLabel(_tableOfContentsLabel, ReferencePropertyDescriptor.TableOfContents);
        }

        /// <summary>
        /// Sets the label text to the property's localized name. CreateLabel uses the same call for
        /// the initial text.
        /// </summary>
        internal override void LocalizeLabel(Label label, PropertyDescriptor<Reference> property)
        {
            label.Text = property.GetNameLocalized();
        }

        /// <summary>
        /// ReloadData copies the abstract, table of contents, evaluation and rating from ListItem
        /// into the controls; any other action only recomputes positions and sizes. With no bound
        /// reference the method returns before StartLayout, so StartLayout and EndLayout stay
        /// paired: both branches below call EndLayout.
        /// </summary>
        internal override void Refresh(SmartRepeaterRefresh action)
        {
            if(ListItem is null) return;
            
            StartLayout();

            // The panel width is set first because the editor width below is derived from it.
            AbstractPanel.Width = ContentPanel.Width;

            if (action == SmartRepeaterRefresh.ReloadData)
            {
                // Empty RTF resets the editor instead of assigning it, so the editor does not keep
                // text from an earlier load.
                string abstract_ = ListItem.Abstract.TextRtf;
                if (RtfUtility.HasRtfContent(abstract_)) AbstractEditor.Rtf = abstract_;
                else AbstractEditor.ResetText();
            }
           
            // The editor is indented by 3 scaled pixels and fills the remaining width. Its y is
            // then replaced by the label bottom plus the gap.
            AbstractEditor.Location = new System.Drawing.Point(3.ScaleX(), 0);
            AbstractEditor.Width = AbstractPanel.Width - AbstractEditor.Left;
            AbstractEditor.Top = AbstractLabel.Bottom + _lineDistance;
            
            // The panel grows to fit the editor. Example: label bottom 20 and gap 5 give editor
            // top 25; an editor 40 high ends at 65, so the panel is 70 high. The panel sits at y
            // 0, so the line goes at y 70.
            AbstractPanel.Height = AbstractEditor.Bottom + _lineDistance;
            // The separator is a child of ContentPanel, not of the section panel, so it is placed
            // by the panel's Bottom in ContentPanel coordinates.
            AbstractLine.Top = AbstractPanel.Bottom;
            AbstractLine.Width = ContentPanel.Width;

            // A missing repeater counts as not abstract-only.
            if (SmartRepeater?.AbstractOnly ?? false)
            {
                // In abstract-only mode the header is shown in the normal style instead of the
                // link style.
                AbstractLabel.Style = LabelStyle.Normal;

                AbstractLine.Visible = false;
                // Uses the fields so that sections which were never created are not built only to
                // be hidden.
                if(_tableOfContentsPanel != null) _tableOfContentsPanel.Visible = false;
                if(_tableOfContentsLine != null) _tableOfContentsLine.Visible = false;
                if(_evaluationPanel != null) _evaluationPanel.Visible = false;
                if(_evaluationLine != null) _evaluationLine.Visible = false;
                
                // The row ends at the abstract panel; the hidden separator below it is not
                // counted.
                ContentPanel.Height = AbstractPanel.Bottom;
                EndLayout();
            }
            else
            {
                // Full mode: the abstract header goes back to the link style, and any controls
                // hidden by an earlier abstract-only refresh are shown again.
                AbstractLabel.Style = LabelStyle.LinkLabel;

                if(_abstractLine != null) _abstractLine.Visible = true;
                if(_tableOfContentsPanel != null) _tableOfContentsPanel.Visible = true;
                if(_tableOfContentsLine != null) _tableOfContentsLine.Visible = true;
                if(_evaluationPanel != null) _evaluationPanel.Visible = true;
                if(_evaluationLine != null) _evaluationLine.Visible = true;
                
                // Each section starts at the bottom of the separator above it. Example: abstract
                // line top 70, height 1, so the table of contents panel starts at y 71.
                TableOfContentsPanel.Location = new System.Drawing.Point(0, AbstractLine.Bottom);
                TableOfContentsPanel.Width = ContentPanel.Width;
                
                if (action == SmartRepeaterRefresh.ReloadData)
                {
                    string tableOfContents = ListItem.TableOfContents.TextRtf;
                    if (RtfUtility.HasRtfContent(tableOfContents)) TableOfContentsEditor.Rtf = tableOfContents;
                    else TableOfContentsEditor.ResetText();
                }

                // Shares the abstract editor's left indent, so all three text blocks line up.
                TableOfContentsEditor.Location = new System.Drawing.Point(AbstractEditor.Left, TableOfContentsLabel.Bottom + _lineDistance);
                TableOfContentsEditor.Width = TableOfContentsPanel.Width - TableOfContentsEditor.Left;

                // Same sizing rule as the abstract section: editor bottom plus the gap, with the
                // separator placed right below.
                TableOfContentsPanel.Height = TableOfContentsEditor.Bottom + _lineDistance;
                TableOfContentsLine.Top = TableOfContentsPanel.Bottom;
                TableOfContentsLine.Width = ContentPanel.Width;

                EvaluationPanel.Location = new System.Drawing.Point(0, TableOfContentsLine.Bottom);
                EvaluationEditor.Location = new System.Drawing.Point(AbstractEditor.Left, EvaluationLabel.Bottom + _lineDistance);
                EvaluationPanel.Width = ContentPanel.Width;
                // Right-aligns the rating against the content width. Example: width 400 and rating
                // width 80 give Left 321.
                RatingEditor.Left = (ContentPanel.Width - RatingEditor.Width) + 1;
                
                if (action == SmartRepeaterRefresh.ReloadData)
                {
                    string evaluation = ListItem.Evaluation.TextRtf;
                    if (RtfUtility.HasRtfContent(evaluation)) EvaluationEditor.Rtf = evaluation;
                    else EvaluationEditor.ResetText();

                    // Loaded only on ReloadData, together with the evaluation text.
                    RatingEditor.Value = ListItem.Rating;

                    // The rating is disabled unless the resolved project permission is ReadWrite.
                    if (ListItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
                        RatingEditor.Enabled = false;
                }
                
                EvaluationEditor.Width = EvaluationPanel.Width;
                EvaluationPanel.Height = EvaluationEditor.Bottom + _lineDistance;
                EvaluationLine.Top = EvaluationPanel.Bottom;
                EvaluationLine.Width = ContentPanel.Width;
                // The row height ends at the last separator, so it covers all three sections.
                ContentPanel.Height = EvaluationLine.Bottom;

                EndLayout();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Does nothing when no reference is bound or the row is not hosted in a ProjectShellForm.
        /// Otherwise the project shell opens the abstract form for this reference.
        /// </summary>
        void abstractLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if(ListItem is null) return;
            if (!(TopLevelControl is ProjectShellForm form)) return;
            form.ProjectShell.ShowAbstractForm(ListItem);
        }

        /// <summary>
        /// Same checks as the abstract handler, then opens the evaluation form.
        /// </summary>
        void evaluationLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ListItem is null) return;
            if (!(TopLevelControl is ProjectShellForm form)) return;
            form.ProjectShell.ShowEvaluationForm(ListItem);
        }

        /// <summary>
        /// Same checks as the abstract handler, then opens the table of contents form.
        /// </summary>
        void tableOfContentsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ListItem is null) return;
            if (!(TopLevelControl is ProjectShellForm form)) return;
            form.ProjectShell.ShowTableOfContentsForm(ListItem);
        }

        /// <summary>
        /// Writes the new rating to the bound reference. The write happens between SuspendUpdate
        /// and ResumeUpdate on the repeater.
        /// </summary>
        void ratingEditor_ValueChanged(object sender, EventArgs e)
        {
            SmartRepeater.SuspendUpdate();
            ListItem.Rating = RatingEditor.Value;
            SmartRepeater.ResumeUpdate();
        }
        #endregion

        #region Private
        /// <summary>
        /// Creates an auto-sized label in the link style at y = _lineDistance. A null parent panel
        /// puts the label directly in ContentPanel. Every caller in this class passes a panel and
        /// keeps the default localize = true.
        /// </summary>
        Label CreateLabel(Panel parentPanel, ReferencePropertyDescriptor property, bool localize = true)
        {
            var label = new Label();
            label.AutoSize = true;
            label.Style = LabelStyle.LinkLabel;
            label.Location = new System.Drawing.Point(0, _lineDistance);
            label.Padding = new System.Windows.Forms.Padding(0);
            if (localize) LocalizeLabel(label, property);

            if (parentPanel is null)
                ContentPanel.Controls.Add(label);
            else
                parentPanel.Controls.Add(label);

            ObserveControl(label, true);
            return label;
        }

        /// <summary>
        /// A one-pixel-high gray bar at the origin, added directly to ContentPanel. Unlike labels,
        /// panels and editors, it is not passed to ObserveControl.
        /// </summary>
        Panel CreateLine()
        {
            var line = new Panel();
            line.Height = 1;
            line.BackColor = KnownColors.LineGray;
            line.Location = new System.Drawing.Point(0, 0);
            ContentPanel.Controls.Add(line);
            return line;
        }

        /// <summary>
        /// Created at the origin of ContentPanel; Refresh sets its real location, width and height.
        /// </summary>
        Panel CreatePanel()
        {
            var panel = new Panel();
            panel.Location = new System.Drawing.Point(0, 0);
            ContentPanel.Controls.Add(panel);
            ObserveControl(panel, true);
            return panel;
        }

        /// <summary>
        /// Builds a borderless, read-only, multi-line display editor with cut, paste and the
        /// context menu turned off, kept out of the tab order. It starts at a scaled y of 20, which
        /// Refresh later replaces. A null parent panel puts it in ContentPanel.
        /// </summary>
        TextEditor CreateTextEditor(Panel parentPanel)
        {
            var textEditor = new TextEditor();
            textEditor.AllowContextMenu = false;
            textEditor.AllowCut = false;
            textEditor.AllowPaste = false;
            textEditor.AmbientBackColor = true;
            textEditor.AutoHeight = true;
            textEditor.BorderStyle = BorderStyle.None;
            textEditor.Location = new System.Drawing.Point(0, 20.ScaleY());
            textEditor.Multiline = true;
            textEditor.ReadOnly = true;
            textEditor.SelectionMode = SelectionMode.Line;
            textEditor.TabStop = false;
            ObserveControl(textEditor, true);

            if (parentPanel is null)
                ContentPanel.Controls.Add(textEditor);
            else
                parentPanel.Controls.Add(textEditor);

            return textEditor;
        }

        /// <summary>
        /// Maps a property and its Direct variant to the same section's label; any other property
        /// id returns null. Calling it creates the label, and its panel, if they do not exist yet.
        /// </summary>
        public Label GetLabel(ReferencePropertyDescriptor property)
        {
            switch (property.PropertyId)
            {
                case ReferencePropertyId.Abstract:
                case ReferencePropertyId.DirectAbstract:
                    return AbstractLabel;

                case ReferencePropertyId.Evaluation:
                case ReferencePropertyId.DirectEvaluation:
                    return EvaluationLabel;

                case ReferencePropertyId.TableOfContents:
                case ReferencePropertyId.DirectTableOfContents:
                    return TableOfContentsLabel;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Same mapping as GetLabel, returning the section panel and creating it on first use.
        /// </summary>
        public Panel GetPanel(ReferencePropertyDescriptor property)
        {
            switch (property.PropertyId)
            {
                case ReferencePropertyId.Abstract:
                case ReferencePropertyId.DirectAbstract:
                    return AbstractPanel;

                case ReferencePropertyId.Evaluation:
                case ReferencePropertyId.DirectEvaluation:
                    return EvaluationPanel;

                case ReferencePropertyId.TableOfContents:
                case ReferencePropertyId.DirectTableOfContents:
                    return TableOfContentsPanel;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Same mapping as GetLabel, returning the section editor and creating the editor and its
        /// panel on first use.
        /// </summary>
        public TextEditor GetTextEditor(ReferencePropertyDescriptor property)
        {
            switch (property.PropertyId)
            {
                case ReferencePropertyId.Abstract:
                case ReferencePropertyId.DirectAbstract:
                    return AbstractEditor;

                case ReferencePropertyId.Evaluation:
                case ReferencePropertyId.DirectEvaluation:
                    return EvaluationEditor;

                case ReferencePropertyId.TableOfContents:
                case ReferencePropertyId.DirectTableOfContents:
                    return TableOfContentsEditor;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Expects _abstractLabel to be set. The getter calls this right after assigning the field,
        /// and Dispose calls it only after a null check.
        /// </summary>
        void ObserveAbstractLabel(bool start)
        {
            if (start)
                _abstractLabel.LinkClicked += abstractLabel_LinkClicked;
            else
                _abstractLabel.LinkClicked -= abstractLabel_LinkClicked;
        }

        /// <summary>
        /// Same contract as ObserveAbstractLabel, for the evaluation label's click handler.
        /// </summary>
        void ObserveEvaluationLabel(bool start)
        {
            if (start)
                _evaluationLabel.LinkClicked += evaluationLabel_LinkClicked;
            else
                _evaluationLabel.LinkClicked -= evaluationLabel_LinkClicked;
        }

        /// <summary>
        /// Same contract as ObserveAbstractLabel, for the table of contents label's click handler.
        /// </summary>
        void ObserveTableOfContentsLabel(bool start)
        {
            if (start)
                _tableOfContentsLabel.LinkClicked += tableOfContentsLabel_LinkClicked;
            else
                _tableOfContentsLabel.LinkClicked -= tableOfContentsLabel_LinkClicked;
        }
        #endregion
        #endregion
    }
}
