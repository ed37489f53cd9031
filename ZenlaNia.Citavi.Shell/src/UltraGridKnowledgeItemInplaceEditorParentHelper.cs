/*
 * Hosts an in-place knowledge-item text editor over one row of a grid by implementing
 * IKnowledgeItemTextInplaceEditorParent. The constructor takes the row and derives the grid and
 * its ProjectShellForm from it. Each bounds property reads the row's live UI elements and its
 * CoreStatement and Icon cells, so the values follow the current layout. Rectangles are relative
 * to the row's top, and ScreenLocation gives that top on screen.
 */
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    internal class UltraGridKnowledgeItemInplaceEditorParentHelper : IKnowledgeItemTextInplaceEditorParent
    {
        #region Fields

        private int _initiallyFocusedFieldPropertyCharIndex = -1;
        private int _initiallyFocusedFieldPropertyColumnIndex = -1;
        private int _initiallyFocusedFieldPropertyLineIndex = -1;
        private KnowledgeItemComposition _knowledgeItemComposition;

        #endregion

        #region Constructors

        public UltraGridKnowledgeItemInplaceEditorParentHelper(UltraGridRow row)
        {
            Row = row;
            Grid = (ZenlaNia.Controls.UltraGrid)Row.Band.Layout.Grid;
            ProjectShellForm = (ProjectShellForm)Grid.FindForm();
        }

        #endregion

        #region Properties

        public Rectangle CoreStatementEditorBounds
        {
            get
            {
                var rowElement = Row.GetUIElement();
                var coreStatementElement = Row.Cells["CoreStatement"].GetUIElement();
                // X is the cell's X plus ScaleX(1). Y is the cell's offset from the row top plus
                // ScaleY(1) and ScaleY(5); a cell at 120 in a row at 100 gives 20 + ScaleY(1) +
                // ScaleY(5). The size equals the cell's.
                return new Rectangle(coreStatementElement.Rect.X + Control2.ScaleX(1), coreStatementElement.Rect.Y - rowElement.Rect.Y + Control2.ScaleY(1) + Control2.ScaleY(5), coreStatementElement.Rect.Width, coreStatementElement.Rect.Height);
            }
        }

        public ZenlaNia.Controls.UltraGrid Grid { get; private set; }

        Rectangle IKnowledgeItemTextInplaceEditorParent.IconBoxBounds
        {
            get
            {
                var rowElement = Row.GetUIElement();
                var iconElement = Row.Cells["Icon"].GetUIElement();
                // X is the icon cell's width less ScaleX(16) and ScaleX(7). Y is the cell's
                // vertical middle relative to the row, up ScaleY(8) then down ScaleY(5). The
                // rectangle takes the whole cell's size.
                int x = iconElement.Rect.Width - Control2.ScaleX(16) - Control2.ScaleX(7);
                int y = iconElement.Rect.Y - rowElement.Rect.Y + iconElement.Rect.Height / 2 - Control2.ScaleY(8) + Control2.ScaleY(5);
                return new Rectangle(x, y, iconElement.Rect.Width, iconElement.Rect.Height);
            }
        }

        public PropertyDescriptor<KnowledgeItem> InitiallyFocusedFieldProperty { get; private set; }

        public int InitiallyFocusedFieldPropertyCharIndex => _initiallyFocusedFieldPropertyCharIndex;

        int IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldPropertyColumnIndex => _initiallyFocusedFieldPropertyColumnIndex;

        int IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldPropertyLineIndex => _initiallyFocusedFieldPropertyLineIndex;

        public bool IsKnowledgeItemTextEditorAutoHeight => false;

        public KnowledgeItem Item
        {
            get
            {
                // Null when the row's list object is not a KnowledgeOrganizerDisplayItem.
                var descriptiveText = Row.ListObject as KnowledgeOrganizerDisplayItem;
                return descriptiveText?.KnowledgeItem;
            }
        }

        public KnowledgeItemComposition KnowledgeItemComposition
        {
            get
            {
                // Built once on first read and then reused: it shows the Reference row, appends
                // page numbers, and allows preview plus adding and changing pages.
                if (_knowledgeItemComposition == null)
                {
                    _knowledgeItemComposition = new KnowledgeItemComposition();
                    _knowledgeItemComposition.AppendPageNumbersToReference = true;
                    _knowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.Reference].Visible = true;
                    _knowledgeItemComposition.ReferenceHandling = KnowledgeItemCompositionReferenceHandling.Preview | KnowledgeItemCompositionReferenceHandling.AllowAddPages | KnowledgeItemCompositionReferenceHandling.AllowPageChanges;

                }

                return _knowledgeItemComposition;
            }
        }

        public Rectangle KnowledgeItemTextEditorBounds
        {
            get
            {
                var knowledgeElementBounds = CoreStatementEditorBounds;
                // Starts ScaleY(1) above the bottom of the core statement bounds.
                // PageRangeEditorBounds is empty and adds 0, so the width is the cell's less
                // ScaleX(1); the height is fixed at ScaleY(100).
                return new Rectangle(knowledgeElementBounds.X, knowledgeElementBounds.Bottom - Control2.ScaleY(1), knowledgeElementBounds.Width + PageRangeEditorBounds.Width - Control2.ScaleX(1), Control2.ScaleY(100));
            }
        }

        /// <summary>
        /// Grid.Left and Grid.Bottom are in the parent's coordinates, so the point is converted
        /// through Grid.Parent to get the grid's bottom edge on screen.
        /// </summary>
        public int MaxBottom => Grid.Parent.PointToScreen(new Point(Grid.Left, Grid.Bottom)).Y;

        public int MaxHeight => -1;

        public Rectangle PageRangeEditorBounds => Rectangle.Empty;

        public ProjectShellForm ProjectShellForm { get; private set; }

        public UltraGridRow Row { get; private set; }

        public Point ScreenLocation
        {
            get
            {
                var rowElement = Row.GetUIElement();
                var screenLocation = Grid.PointToScreen(rowElement.Rect.Location);
                // Moves up by ScaleY(5), the same amount the row-relative Y values above add.
                return new Point(screenLocation.X, screenLocation.Y - Control2.ScaleY(5));
            }
        }
        #endregion


        public int Width => Row.GetUIElement().Rect.Width;

        #region Methods

        public void SetInitialFocusInfo(Control control, MouseEventArgs e)
        {
        }
        #endregion
    }
}
