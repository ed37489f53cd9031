/*
 * Draws one row of a passive entity link list: a relation-type icon and the link's source text in
 * one panel, and optionally the link's notes in a second panel below it. Each control is created
 * on first access through its property getter, added to ContentPanel or to a panel, and registered
 * with ObserveControl. Refresh lays the panels out top to bottom with a running y offset and sets
 * ContentPanel's height to the total. Data is rewritten only on ReloadData refreshes, while
 * positions and widths are recomputed on every refresh.
 */
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    internal class PassiveLinkSmartRepeaterRow : SmartRepeaterRowWithControls<EntityLink>
    {
        #region Variables

        private TextEditor _activeEntityEditor;
        private Panel _activeEntityPanel;
        private PictureBox _iconBox;
        private TextEditor _notesEditor;
        private Panel _notesPanel;

        #endregion
        #region Properties

        /// <summary>
        /// Getting this editor also creates ActiveEntityPanel if needed, so the editor always lives
        /// inside that panel.
        /// </summary>
        public TextEditor ActiveEntityEditor
        {
            get
            {
                if (_activeEntityEditor == null)
                {
                    _activeEntityEditor = CreateTextEditor(ActiveEntityPanel);
                }

                return _activeEntityEditor;
            }
        }
        public Panel ActiveEntityPanel
        {
            get
            {
                if (_activeEntityPanel == null)
                {
                    _activeEntityPanel = CreatePanel();
                }

                return _activeEntityPanel;
            }
        }
        /// <summary>
        /// The icon is created inside ActiveEntityPanel, next to the source text.
        /// </summary>
        public PictureBox IconBox
        {
            get
            {
                if (_iconBox == null)
                {
                    _iconBox = CreatePictureBox(ActiveEntityPanel);
                }

                return _iconBox;
            }
        }
        /// <summary>
        /// Created only when first read. Refresh reads it only for links that have notes, so rows
        /// without notes never build the notes controls.
        /// </summary>
        public TextEditor NotesEditor
        {
            get
            {
                if (_notesEditor == null)
                {
                    _notesEditor = CreateTextEditor(NotesPanel);
                }

                return _notesEditor;
            }
        }
        public Panel NotesPanel
        {
            get
            {
                if (_notesPanel == null)
                {
                    _notesPanel = CreatePanel();
                }

                return _notesPanel;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Each panel starts at the origin of ContentPanel; Refresh sets its final position and
        /// size.
        /// </summary>
        private Panel CreatePanel()
        {
            Panel panel = new Panel();
            panel.Location = new Point(0, 0);
            ContentPanel.Controls.Add(panel);
            ObserveControl(panel, true);
            return panel;
        }
        /// <summary>
        /// The icon is a fixed 16×16 at a scaled left offset of 3. The getters in this row always
        /// pass a parent panel, so the null branch is not used here.
        /// </summary>
        private PictureBox CreatePictureBox(Panel parentPanel)
        {
            PictureBox pictureBox = new PictureBox();
            pictureBox.Location = new Point(SmartRepeater.ScalePositionValueX(3), 0);
            pictureBox.Size = new Size(16, 16);
            if (parentPanel == null)
            {
                ContentPanel.Controls.Add(pictureBox);
            }
            else
            {
                parentPanel.Controls.Add(pictureBox);
            }

            ObserveControl(pictureBox, true);
            return pictureBox;
        }
        /// <summary>
        /// Builds a borderless, read-only, auto-height editor. Because of AutoHeight, the editor's
        /// Bottom follows its text, and Refresh uses that to size the enclosing panels. The initial
        /// x of scaled 130 is replaced by Refresh.
        /// </summary>
        private TextEditor CreateTextEditor(Panel parentPanel)
        {
            TextEditor textEditor = new TextEditor();
            textEditor.AllowContextMenu = false;
            textEditor.AllowCut = false;
            textEditor.AllowPaste = false;
            textEditor.AmbientBackColor = true;
            textEditor.AutoHeight = true;
            textEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            textEditor.Location = new Point(SmartRepeater.ScalePositionValueX(130), 0);
            textEditor.Multiline = true;
            textEditor.ReadOnly = true;
            textEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            textEditor.TabStop = false;
            ObserveControl(textEditor, true);
            if (parentPanel == null)
            {
                ContentPanel.Controls.Add(textEditor);
            }
            else
            {
                parentPanel.Controls.Add(textEditor);
            }

            return textEditor;
        }

        #endregion
        #region Construction

        internal PassiveLinkSmartRepeaterRow(PassiveEntityLinkSmartRepeater smartRepeater)
            : base(smartRepeater)
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// The cast holds because this row's constructor only accepts a
        /// PassiveEntityLinkSmartRepeater.
        /// </summary>
        public new PassiveEntityLinkSmartRepeater SmartRepeater
        {
            get { return (PassiveEntityLinkSmartRepeater)base.SmartRepeater; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Compares against the backing fields rather than the properties, so asking for a context
        /// never creates controls. The source editor and its panel map to the passive-entity
        /// property; the icon gets a context with no property descriptor.
        /// </summary>
        public override ISmartRepeaterRowControlContext<EntityLink> GetControlContext(Control control)
        {
            if (control == null) return null;
            if (control == _activeEntityEditor || control == _activeEntityPanel)
                return new SmartRepeaterRowControlContext<EntityLink>(control, EntityLinkPropertyDescriptor.PassiveEntity);
            if (control == _iconBox)
                return new SmartRepeaterRowControlContext<EntityLink>(control, null, false, true);
            return base.GetControlContext(control);
        }

        internal override void Localize()
        {
        }
        /// <summary>
        /// Rows with no list item are left untouched.
        /// </summary>
        internal override void Refresh(SmartRepeaterRefresh action)
        {
            if (ListItem == null) return;

            StartLayout();

            #region Variables

            int x = SmartRepeater.ScalePositionValueX(25);
            // Only the row bound to the first data-source item gets a scaled top offset of 2; all
            // other rows start at 0.
            int y = ListItem != SmartRepeater.DataSource[0] ? 0 : SmartRepeater.ScalePositionValueY(2);
            #endregion
            #region IconBox

            // Dummy rows never create or position the icon, and the image is chosen only on
            // ReloadData; unknown relation types fall back to the neutral image.
            if (!IsDummy)
            {
                IconBox.Location = new Point(SmartRepeater.ScalePositionValueX(3), y);
            }
            if (!IsDummy && action == SmartRepeaterRefresh.ReloadData)
            {
                switch (ListItem.RelationType)
                {
                    case EntityLinkRelationType.Negative:
                        IconBox.Image = Properties.Resources.EntityLinkRelationTypeNegative;
                        break;

                    case EntityLinkRelationType.SomewhatNegative:
                        IconBox.Image = Properties.Resources.EntityLinkRelationTypeSomewhatNegative;
                        break;

                    case EntityLinkRelationType.SomewhatPositive:
                        IconBox.Image = Properties.Resources.EntityLinkRelationTypeSomewhatPositive;
                        break;

                    case EntityLinkRelationType.Positive:
                        IconBox.Image = Properties.Resources.EntityLinkRelationTypePositive;
                        break;

                    default:
                        IconBox.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                        break;
                }
            }

            #endregion
            #region ActiveEntityPanel

            ActiveEntityPanel.Location = new Point(0, 0);
            ActiveEntityPanel.Width = ContentPanel.Width;
            ActiveEntityEditor.Location = new Point(x, y);
            ActiveEntityEditor.Width = ActiveEntityPanel.Width - ActiveEntityEditor.Left;
            // The source text is reloaded only when the action equals ReloadData exactly, whereas
            // the notes use a flag test. The text is "Source (SourceData)" when SourceData is
            // non-empty: source "A" with data "p. 5" shows "A (p. 5)".
            if (action == SmartRepeaterRefresh.ReloadData)
            {
                ActiveEntityEditor.Text = !string.IsNullOrEmpty(ListItem.SourceData) ? string.Format("{0} ({1})", ListItem.Source, ListItem.SourceData) : ListItem.Source.ToString();
            }

            // The panel is as tall as the editor's bottom edge, and the next section starts below
            // it.
            ActiveEntityPanel.Height = ActiveEntityEditor.Bottom;
            y = ActiveEntityPanel.Bottom;

            #endregion
            #region NotesPanel

            // Trace at unchanged scaling: a first row puts the source editor at y 2. If the editor
            // is 16 high, the panel ends at 18. A 32-high notes editor then makes the notes panel
            // span 18 to 50, so ContentPanel becomes 50 high.
            if (!string.IsNullOrEmpty(ListItem.Notes))
            {
                NotesPanel.Location = new Point(0, y);
                NotesPanel.Width = ContentPanel.Width;
                NotesEditor.Location = new Point(x, 0);
                NotesEditor.Width = NotesPanel.Width - NotesEditor.Left;
                if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
                {
                    NotesEditor.Text = ListItem.Notes;
                }

                NotesPanel.Height = NotesEditor.Bottom;
                y = NotesPanel.Bottom;
            }

            #endregion

            // The row's height is the y reached after the last visible section, so a row without
            // notes ends at the source panel.
            ContentPanel.Height = y;

            EndLayout();
        }
        #endregion
    }
}
