using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// A caption with an arrow in front that shows or hides further options: clicking it (or pressing
	/// space or enter while it has the focus) toggles <see cref="Expanded"/>; the form shows or hides the
	/// options in <see cref="ExpandedChanged"/>.
	/// </summary>
	public class ProgressiveDisclosureControl : Control
	{
		bool _expanded;

		public ProgressiveDisclosureControl(string text)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable, true);
			Text = text;
			Cursor = Cursors.Hand;
		}

		[DefaultValue(false)]
		public bool Expanded
		{
			get { return _expanded; }
			set
			{
				if (_expanded == value) return;
				_expanded = value;
				Invalidate();
				ExpandedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public event EventHandler ExpandedChanged;

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			Focus();
			Expanded = !Expanded;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode != Keys.Space && e.KeyCode != Keys.Enter) return;
			Expanded = !Expanded;
			e.Handled = true;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// A triangle pointing right when collapsed and down when expanded.
			var size = Math.Max(4, Math.Min(Height, Font.Height) / 2);
			var top = (Height - size) / 2;
			var points = _expanded
				? new[] { new Point(2, top), new Point(2 + size, top), new Point(2 + size / 2, top + size) }
				: new[] { new Point(2, top), new Point(2 + size, top + size / 2), new Point(2, top + size) };
			using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText)) e.Graphics.FillPolygon(brush, points);

			var textBounds = new Rectangle(size + 8, 0, Math.Max(0, Width - size - 8), Height);
			TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			if (Focused && ShowFocusCues) ControlPaint.DrawFocusRectangle(e.Graphics, textBounds);
		}
	}
}
