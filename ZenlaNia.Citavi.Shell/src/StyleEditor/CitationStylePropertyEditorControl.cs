/*
 * A WinForms panel that edits the notes text of a CitationStyle and opens a settings dialog for
 * the host's style. The host hands in the style through IPropertyEditorControl.SelectedObject. The
 * setter first writes the editor's current text back into the old style (Accept) and then loads
 * the new style's notes (RefreshInternal). While _eventsEnabled is true, user typing goes straight
 * into CitationStyle.Notes; code-driven reads and writes clear that flag so they don't echo back.
 * OnLoad loads and localizes the texts and hooks cell painting, and Dispose unhooks it.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    /// <summary>
    /// The UserControl that Citavi uses to edit <see cref="CitationStyle"/> objects.
    /// </summary>
    internal class CitationStylePropertyEditorControl : UserControl, IPropertyEditorControl
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="CitationStylePropertyEditorControl"/>.
        /// </summary>
        public CitationStylePropertyEditorControl()
        {
            // Double buffering paints through an off-screen buffer, which cuts flicker when
            // CellPaint fills the table cells.
            DoubleBuffered = true;

            // This is a designer generated method.
            InitializeComponent();

            Dock = DockStyle.Fill;
            VisibleChanged += StylePropertyEditorControl_VisibleChanged;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CitationStylePropertyEditorControl"/> for the <see cref="CitationStyle"/> of the given <see cref="StyleEditorControl"/>.
        /// </summary>
        /// <param name="styleEditorControl">The <see cref="StyleEditorControl"/> whose <see cref="CitationStyle"/> shall be edited by this control.</param>
        internal CitationStylePropertyEditorControl(StyleEditorControl styleEditorControl) : this()
        {
            // The host is kept for the settings dialog, which reads the style, the last tab page
            // and the color scheme from it and refreshes its preview.
            _styleEditorControl = styleEditorControl;
            // This assigns the field, not the property, so no Accept or reload runs here; OnLoad
            // fills the editor later.
            _citationStyle = styleEditorControl.CitationStyle;
        }

        #endregion

        #region Fields

        #region Private

        private CitationStyle _citationStyle;
        /// <summary>
        /// Set to false while code itself reads or writes the notes, so that
        /// notesEditor_UserInputChanged and settingsButton_Click ignore events raised in the
        /// meantime.
        /// </summary>
        private bool _eventsEnabled = true;
        private ColorScheme _colorScheme = ColorSchemes.Blue;
        private StyleEditorControl _styleEditorControl;

        #endregion

        #endregion

        #region Properties

        #region Internal
        /// <summary>
        /// Gets the edited <see cref="CitationStyle"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal CitationStyle CitationStyle
        {
            get
            {
                return _citationStyle;
            }
            set
            {
                // Reference comparison: assigning the same style again does nothing, so pending
                // text is neither flushed nor reloaded.
                if (value != _citationStyle)
                {
                    // Accept must run before the field changes so the editor's text lands in the
                    // outgoing style; e.g. switching from style A to B saves the typed notes into
                    // A, then shows B's notes.
                    Accept();
                    _citationStyle = value;

                    // If the new value is null, RefreshInternal sets nothing, so the editor keeps
                    // showing the previous text.
                    RefreshInternal();
                }
            }
        }

        #endregion

        #region Public
        /// <summary>
        /// Gets the current <see cref="ColorScheme"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorScheme ColorScheme
        {
            get { return _colorScheme; }
        }
        #endregion

        #region Private
        /// <summary>
        /// Gives German only when the engine's UI culture has the two-letter name "de" (any case).
        /// It gives English at design time, when there is no engine, and for every other language.
        /// </summary>
        private CultureInfo UICulture
        {
            get
            {
                if (!Environment.DesignTime)
                {
                    if (Program.Engine == null)
                        return CultureInfo.GetCultureInfo("en");

                    else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    {
                        return CultureInfo.GetCultureInfo("de");
                    }
                    else
                    {
                        return CultureInfo.GetCultureInfo("en");
                    }
                }
                else
                {
                    return CultureInfo.GetCultureInfo("en");
                }
            }
        }
        #endregion

        #endregion

        #region Methods

        #region Private
        private void Accept()
        {
            // With no style there is nowhere to save the text.
            if (CitationStyle is null)
                return;

            try
            {
                // The flag is off during the write and is restored in finally, even if the Notes
                // setter throws.
                _eventsEnabled = false;

                CitationStyle.Notes = notesEditor.Text;
            }
            finally
            {
                _eventsEnabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The CellPaint handler is removed only on a managed dispose, before the base
                // class disposes the child controls.
                ObserveMainTableLayoutPanel(false);
            }

            base.Dispose(disposing);
        }

        public void Localize()
        {
            // These replace the German default texts set in InitializeComponent with the resource
            // strings.
            settingsButton.Text = ZenlaNia.Resources.StyleEditor.StylePropertyEditorControl_settingsButton;
            notesLabel.Text = ZenlaNia.Resources.StyleEditor.StylePropertyEditorControl_notesLabel;
        }

        /// <summary>
        /// The flag makes start and stop idempotent: a second start adds no second handler, which
        /// would paint each cell twice, and a stop without a start removes nothing.
        /// </summary>
        private void ObserveMainTableLayoutPanel(Boolean start)
        {
            if (mainTableLayoutPanel == null) return;
            if (start)
            {
                if (_observeMainTableLayoutPanel) return;
                _observeMainTableLayoutPanel = true;
                mainTableLayoutPanel.CellPaint += mainTableLayoutPanel_CellPaint;
            }
            else
            {
                if (!_observeMainTableLayoutPanel) return;
                _observeMainTableLayoutPanel = false;
                mainTableLayoutPanel.CellPaint -= mainTableLayoutPanel_CellPaint;
            }
        }

        /// <summary>
        /// Reloads the notes from the style before the base class repaints.
        /// </summary>
        public override void Refresh()
        {
            RefreshInternal();
            base.Refresh();
        }

        private void RefreshInternal()
        {
            try
            {
                _eventsEnabled = false;

                // A null style leaves the editor text unchanged.
                if (CitationStyle is not null)
                {
                    notesEditor.Text = CitationStyle.Notes;

                    Localize();
                }
            }
            finally
            {
                _eventsEnabled = true;
            }
        }

        public void UpdateGui()
        {
        }
        #endregion

        #region Event Handlers
        private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            try
            {
                // Rows 1 to 4 are filled with the system Control color. The designer creates only
                // rows 0 and 1, so row 1, which holds the notes panel, is filled and row 0 with
                // the settings button is not.
                if(e.Row >= 1 && e.Row < 5)
                {
                    var g = e.Graphics;
                    var r = e.CellBounds;
                    using (SolidBrush b = new SolidBrush(Color.FromName("Control")))
                    {
                        g.FillRectangle(b, r);
                    }
                }
                // Row 1 gets a gray border on all sides, drawn after the fill so it stays visible;
                // row 0 gets nothing.
                var p = Pens.Gray;
                switch (e.Row)
                {
                    case 0:
                        break;
                    case 1:
                        TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.All, e, p);
                        break;                    
                }
            }
            catch (InvalidOperationException ex)
            {
                // The exception is recorded and swallowed so it does not escape the paint event.
                Telemetry.TrackException(ex);
            }
        }

        private void notesEditor_UserInputChanged(object sender, EventArgs e)
        {
            // The flag check stops RefreshInternal's own assignment to notesEditor.Text from being
            // written back.
            if (_eventsEnabled && CitationStyle is not null)
            {
                CitationStyle.Notes = notesEditor.Text;
            }
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            if (_eventsEnabled)
            {
                // The dialog edits the host's style, not necessarily _citationStyle, and opens on
                // the tab the user last left active.
                using (var dlg = new CitationStyleSettingsDialog(FindForm(), _styleEditorControl.CitationStyle, _styleEditorControl.LastCitationStyleSettingsInitialTabPage))
                {
                    dlg.ColorScheme = _styleEditorControl.ColorScheme;
                    // On any result other than OK, neither the preview nor the remembered tab
                    // changes.
                    if (dlg.ShowDialog(this) != DialogResult.OK) return;
                    _styleEditorControl.RefreshPreview();
                    // This tab is remembered so the next dialog opens on it.
                    _styleEditorControl.LastCitationStyleSettingsInitialTabPage = dlg.ActiveTab;
                }
            }
        }

        private void StylePropertyEditorControl_VisibleChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Explicit Interface Implementations
        #region IPropertyEditorControl Members
        /// <summary>
        /// Gets or sets the edited <see cref="CitationStyle"/> object.
        /// </summary>
        object IPropertyEditorControl.SelectedObject
        {
            get { return CitationStyle; }
            set
            {
                // A value that is not a CitationStyle throws InvalidCastException here, so hosts
                // can check AcceptsObject first. Null casts to null and clears the style.
                CitationStyle = (CitationStyle)value;
            }
        }

        /// <summary>
        /// Saves the changed property values.
        /// </summary>
        void IPropertyEditorControl.Accept()
        {
            Accept();
        }

        /// <summary>
        /// Determines whether the edited <see cref="CitationStyle"/> can be handled by this <see cref="UserControl"/>.
        /// </summary>
        /// <param name="selectedObject">A <see cref="CitationStyle"/> that shall be edited.</param>
        /// <returns>True, if the given object is of type <see cref="CitationStyle"/>; False otherwise.</returns>
        bool IPropertyEditorControl.AcceptsObject(object selectedObject)
        {
            return selectedObject is CitationStyle;
        }

        /// <summary>
        /// Changes the colors of the user control.
        /// </summary>
        /// <param name="colorScheme">The <see cref="ColorScheme"/> object.</param>
        void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
        {
            // Rejecting null keeps null out of the field by this path, so ColorScheme returns what
            // the caller gave.
            if (colorScheme is null) throw new ArgumentNullException(nameof(colorScheme));

            _colorScheme = colorScheme;
        }
        #endregion
        #endregion
        #endregion
        #region Windows Forms Designer generated code

        /// <summary>
        /// This records whether mainTableLayoutPanel_CellPaint is currently attached.
        /// </summary>
        private Boolean _observeMainTableLayoutPanel;

        private ZenlaNia.Controls.TextEditor notesEditor;
        private ZenlaNia.Controls.Label notesLabel;
        private ZenlaNia.Controls.Button settingsButton;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;        
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// The notes are loaded and the texts localized before painting is hooked and base.OnLoad
        /// raises Load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            RefreshInternal();
            Localize();

            ObserveMainTableLayoutPanel(true);

            base.OnLoad(e);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.notesEditor = new ZenlaNia.Controls.TextEditor();
            this.notesLabel = new ZenlaNia.Controls.Label();
            this.settingsButton = new ZenlaNia.Controls.Button();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mainTableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // notesEditor
            // 
            this.notesEditor.AllowZoom = false;
            this.notesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.notesEditor.Location = new System.Drawing.Point(183, 0);
            this.notesEditor.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.notesEditor.Multiline = true;
            this.notesEditor.Name = "notesEditor";
            this.notesEditor.TabIndex = 2;
            this.notesEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.notesEditor.Size = new System.Drawing.Size(477, 80);
            this.notesEditor.UserInputChanged += new System.EventHandler(this.notesEditor_UserInputChanged);
            // 
            // notesLabel
            // 
            this.notesLabel.AutoSize = false;
            this.notesLabel.Location = new System.Drawing.Point(0, 0);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Size = new System.Drawing.Size(180, 17);
            this.notesLabel.TabIndex = 1;
            this.notesLabel.Text = "Notiz:";
            // 
            // settingsButton
            // 
            this.settingsButton.Location = new System.Drawing.Point(0, 0);
            this.settingsButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new System.Drawing.Size(260, 23);
            this.settingsButton.TabIndex = 0;
            this.settingsButton.Text = "Eigenschaften des Zitationsstils...";
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.AutoSize = true;
            this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainTableLayoutPanel.Controls.Add(this.panel1, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.settingsButton, 0, 0);
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 2;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(690, 130);
            this.mainTableLayoutPanel.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.notesLabel);
            this.panel1.Controls.Add(this.notesEditor);
            this.panel1.Location = new System.Drawing.Point(10, 38);
            this.panel1.Margin = new System.Windows.Forms.Padding(10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(670, 82);
            this.panel1.TabIndex = 4;
            // 
            // notesPanel
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "notesPanel";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(1223, 501);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Explicit implementation that forwards to the control's own Visible property.
        /// </summary>
        bool IPropertyEditorControl.Visible
        {
            get => Visible;
            set => Visible = value;
        }
    }
}
