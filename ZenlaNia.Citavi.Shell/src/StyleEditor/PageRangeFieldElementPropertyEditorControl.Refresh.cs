/*
 * Attaches or detaches the main layout panel's cell-paint handler on request, and makes Refresh
 * run the control's own refresh before repainting.
 */
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal partial class PageRangeFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {
        #region Methods

        private void ObserveMainTableLayoutPanel(bool start)
        {
            if (start)
            {
                // The flag stops the handler from being attached twice, which would make it run
                // twice per cell.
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

        #endregion

        #region Overrides

        public override void Refresh()
        {
            // This runs before base.Refresh so the repaint shows whatever it changes.
            RefreshInternal();
            base.Refresh();
        }
        #endregion
    }
}
