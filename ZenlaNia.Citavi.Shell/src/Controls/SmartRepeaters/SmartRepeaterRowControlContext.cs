/*
 * Pairs a row control with the property it shows, and flags whether that control is the edit link
 * label or the row icon. The two-argument constructor sets both flags to false. Every value is
 * fixed at construction.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	public class SmartRepeaterRowControlContext<T> : ISmartRepeaterRowControlContext<T>
	{
		public SmartRepeaterRowControlContext(Control control, Collections.PropertyDescriptor<T> property) : this(control, property, false, false) { }
		public SmartRepeaterRowControlContext(Control control, Collections.PropertyDescriptor<T> property, bool isEditLinkLabel, bool isRowIcon)
		{
			Control = control;
      Property = property;
			IsEditLinkLabel = isEditLinkLabel;
			IsRowIcon = isRowIcon;
		}
		public Control Control { get; private set; }
		public bool IsEditLinkLabel { get; private set; }
		public bool IsRowIcon { get; private set; }
		public Collections.PropertyDescriptor<T> Property { get; private set; }
	}
}
