/*
 * Attaches and detaches the main layout panel's cell-paint handler behind a flag, detaches it on
 * dispose, and runs the control's own refresh before the base redraw.
 */
using ZenlaNia.Citavi.Shell;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	partial class PersonFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ObserveMainTableLayoutPanel(false);
			}

			base.Dispose(disposing);
		}

		private void ObserveMainTableLayoutPanel(bool start)
		{
			if (start)
			{
				// The flag keeps the handler from being attached twice, so one removal always
				// detaches it.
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

		public override void Refresh()
		{
			// Runs first, so the base repaint follows it.
			RefreshInternal();
			base.Refresh();
		}
	}
}
