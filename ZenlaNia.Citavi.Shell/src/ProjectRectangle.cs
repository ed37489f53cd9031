/*
 * Draws one project row onto a Graphics the caller supplies. The row is a 16-pixel icon at x 20
 * and the project name at x 50, with rows stacked 25 pixels apart by Index. Draw must run before
 * the hit and popup methods, because it sets the rectangles that IsMouseHover, ShowToolTip and
 * ShowContextMenu read. Rows whose path is NewProject, OpenProject or SampleProject are action
 * rows: they keep their full text width and get no tooltip or context menu. Other rows are clipped
 * to a maximum width and show their path in a tooltip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Select and Deselect set IsSelected, which picks the text background on the next Draw, and
    /// they invalidate the control.
    /// </summary>
    public class ProjectRectangle : Control
    {
        #region Variables
        private Pen _defaultPen = new Pen(Color.White);
        private Pen _selectedPen = new Pen(Color.WhiteSmoke);
        /// <summary>
        /// Upper bound in pixels for the name width of ordinary rows, set once by the constructor.
        /// </summary>
        private int _textWidth;
        /// <summary>
        /// Keeps ShowToolTip from calling Show again while its tooltip is already up.
        /// </summary>
        private bool _toolTipIsVisible = false;
        private ToolTip _toolTip;
        private string _projectName;
        private ContextMenu _contextMenu;
        #endregion
        #region Constructor
        internal ProjectRectangle(int textMaxWidth)
        {
            _textWidth = textMaxWidth;
        }
        #endregion
        #region Proeprties
        #region Private
        private Rectangle Rectangle { get; set; }
        /// <summary>
        /// Area above the text row, one text height plus 4 pixels higher, where the tooltip and
        /// context menu are placed. Only Draw on an ordinary row assigns it.
        /// </summary>
        private Rectangle ToolTipRectangle { get; set; }
        /// <summary>
        /// Created lazily with fading, so a tooltip released by DisposeToolTip is rebuilt on next
        /// use.
        /// </summary>
        private ToolTip ToolTip
        {
            get
            {
                if (_toolTip == null)
                {
                    _toolTip = new ToolTip();
                    _toolTip.UseFading = true;
                }
                return _toolTip;
            }
        }
        #endregion
        #region Internal
        internal Brush FontBrush { get; set; }

        internal int Index { get; set; }

        internal Image Image { get; set; }

        internal bool IsSampleProject { get; set; }

        internal bool IsVisible { get; set; }

        internal bool IsSelected { get; set; }

        internal string ProjectName
        {
            get
            {
                // Ampersands are doubled so text rendering shows them literally instead of as
                // mnemonic prefixes, so "A&B" is returned as "A&&B". AccessibleName gets the raw
                // value.
                if (_projectName.IndexOf("&") != -1)
                    return _projectName.Replace("&", "&&");
                return _projectName;
            }
            set
            {
                _projectName = value;
                AccessibleName = value;
            }
        }

        internal string ProjectPath { get; set; }
        #endregion
        #endregion
        #region Methods
        #region Protected
        protected override void Dispose(System.Boolean disposing)
        {
            if (disposing)
            {
                if (_defaultPen != null)
                    _defaultPen.Dispose();
                if (_selectedPen != null)
                    _selectedPen.Dispose();
                if (_toolTip != null)
                    _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Internal
        internal void DisposeToolTip()
        {
            ToolTip.Dispose();
            _toolTip = null;
        }

        internal void Draw(Graphics g, List<ProjectRectangle> projectRectangles)
        {
            // Row y is 131 + Index * 25, so Index 2 sits at y 181. The icon and the text rectangle
            // use the same offset.
            Location = new Point(50, 131 + (Index * 25));

            switch (ProjectPath)
            {
                case "NewProject":
                case "OpenProject":
                case "SampleProject":
                    // Action rows are measured without the Graphics and never clipped, and they
                    // return before ToolTipRectangle is set.
                    var projectNameTextSize = TextRenderer.MeasureText(ProjectName, Environment.DefaultFont);
                    Rectangle = new Rectangle(50, 131 + (Index * 25), projectNameTextSize.Width, projectNameTextSize.Height);

                    // Draw Image/Icon
                    g.DrawImage(Image, 20, 131 + (Index * 25), 16, 16);

                    Size = new Size(projectNameTextSize.Width, projectNameTextSize.Height);

                    // Draw Text
                    TextRenderer.DrawText(g, ProjectName, Environment.DefaultFont, Rectangle, ForeColor, IsSelected ? Drawing.KnownColors.LightBlue : Color.White, TextFormatFlags.EndEllipsis);

                    return;
            }

            var projectTextSize = TextRenderer.MeasureText(g, ProjectName, Environment.DefaultFont);
            // A name wider than the limit is cut to _textWidth, and EndEllipsis shortens the drawn
            // text. For example, 300 pixels against a 200 limit draws 200 pixels ending in an
            // ellipsis.
            if (projectTextSize.Width > _textWidth)
                projectTextSize = new Size(_textWidth, projectTextSize.Height);

            Rectangle = new Rectangle(50, 131 + (Index * 25), projectTextSize.Width, projectTextSize.Height);
            // With a text height of 13 at y 181, the tooltip area starts at y 164, just above the
            // row.
            ToolTipRectangle = new Rectangle(Rectangle.X, Rectangle.Y - Rectangle.Height - 4, projectTextSize.Width, projectTextSize.Height);

            // Draw Image/Icon
            g.DrawImage(Image, 20, 131 + (Index * 25), 16, 16);

            Size = new Size(projectTextSize.Width, projectTextSize.Height);

            // Draw Text
            TextRenderer.DrawText(g, ProjectName, Environment.DefaultFont, Rectangle, ForeColor, IsSelected ? Drawing.KnownColors.LightBlue : Color.White, TextFormatFlags.EndEllipsis);
        }

        /// <summary>
        /// Hidden rows never report a hit. With checkToolTipRectangle set, a point in the tooltip
        /// area above the row also counts.
        /// </summary>
        internal bool IsMouseHover(Point p, bool checkToolTipRectangle = false)
        {
            if (!IsVisible)
                return false;

            if (checkToolTipRectangle)
            {
                if (Rectangle.Contains(p) || ToolTipRectangle.Contains(p))
                    return true;
            }
            else
            {
                if (Rectangle.Contains(p))
                    return true;
            }
            return false;
        }

        public void Select()
        {
            IsSelected = true;
            // Invalidate repaints this control, and the highlight comes from IsSelected when Draw
            // next runs.
            Invalidate();
        }

        public void Deselect()
        {
            IsSelected = false;
            Invalidate();
        }

        internal void ShowContextMenu(Control parent, EventHandler clickEventhandler = null)
        {
            // Rows with no path and action rows get no menu.
            switch (ProjectPath)
            {
                case null:
                case "":
                case "OpenProject":
                case "NewProject":
                case "SampleProject":
                    return;
            }

            // The tooltip is released before the menu opens.
            DisposeToolTip();

            // The menu is built once. clickEventhandler is attached only on that first call, and
            // later calls reuse the same menu.
            if (_contextMenu == null)
            {
                _contextMenu = new ContextMenu();

                var menuItem = new MenuItem();
                menuItem.Name = "DeleteProject";
                menuItem.Text = "Projekt löschen (NUR DEBUG)";
                menuItem.Click += clickEventhandler;

                _contextMenu.MenuItems.Add(menuItem);
            }

            // The menu opens at the tooltip area's top-left corner, in parent's coordinates.
            _contextMenu.Show(parent, ToolTipRectangle.Location);
        }

        internal void ShowToolTip(IWin32Window owner, bool visible = true)
        {

            if (string.IsNullOrEmpty(ProjectPath))
                return;

            switch (ProjectPath)
            {
                case "NewProject":
                case "OpenProject":
                case "SampleProject":
                    return;
            }

            // A show request is ignored while the flag is set. Hiding always calls Hide and clears
            // the flag. Show keeps the path on screen for 2000 milliseconds.
            if (visible)
            {
                if (_toolTipIsVisible)
                    return;

                _toolTipIsVisible = true;
                ToolTip.Show(ProjectPath, owner, ToolTipRectangle.X, ToolTipRectangle.Y, 2000);
            }
            else
            {
                ToolTip.Hide(owner);
                _toolTipIsVisible = false;
            }

        }
        #endregion
        #endregion

    }
}
