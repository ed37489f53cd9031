/*
 * Base row that holds its content in a ContentPanel inset from the row edges. Subclasses bracket
 * their layout with StartLayout, which sets the panel width, and EndLayout, which sizes the row
 * height to the panel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	[ToolboxItem(false)]
	[DesignerCategory("code")]
	public abstract class SmartRepeaterRowWithControls<T> : SmartRepeaterRow<T> where T : class
	{
		internal SmartRepeaterRowWithControls(SmartRepeater<T> smartRepeater) : base(smartRepeater)
		{
			// At design time no panel is created, so ContentPanel stays null.
			if (ZenlaNia.Environment.DesignTime) return;
			ContentPanel = new Panel();
			// Left inset is RowPaddingLeft and top inset is RowSpacingBefore, each scaled and kept
			// at no less than one pixel.
			ContentPanel.Location = new Point(Math.Max(this.SmartRepeater.RowPaddingLeft.ScaleX(), 1), Math.Max(this.SmartRepeater.RowSpacingBefore.ScaleY(), 1));
			Controls.Add(ContentPanel);
			ObserveControl(ContentPanel, true);
			ObserveControl(this, true);
		}
		protected internal Panel ContentPanel { get; private set; }

		protected void EndLayout()
		{
			// For example, a panel bottom of 120 with RowSpacingAfter 0 gives a height of 121.
			Height = ContentPanel.Bottom + Math.Max(SmartRepeater.RowSpacingAfter, 1);
			if (IsActiveListItem) Invalidate();
		}

		internal virtual void LocalizeLabel(ZenlaNia.Controls.Label label, PropertyDescriptor<T> property)
		{
			// Citavi descriptors localize the name against this row's ListItem, while others
			// localize without an item; a colon is appended either way.
			label.Text = (property is Metadata.CitaviPropertyDescriptor<T> citaviProperty ? citaviProperty.GetNameLocalized(ListItem, true) : property.GetNameLocalized(true)) + ":";
		}

		protected void StartLayout()
		{
			// Available width is the client width minus the left inset, the right padding (at
			// least 1) and 20 scaled pixels, clamped by MaxWidth and then MinWidth, so MinWidth
			// wins. At scale 1, 400 − 5 − 5 − 20 = 370; with MaxWidth 300 and MinWidth 100 the
			// result is 300.
			ContentPanel.Width = Math.Max(SmartRepeater.MinWidth.ScaleX(), Math.Min(SmartRepeater.MaxWidth.ScaleX(), ClientSize.Width - ContentPanel.Left - Math.Max(this.SmartRepeater.RowPaddingRight.ScaleX(), 1) - 20.ScaleX()));
		}
	}
}
