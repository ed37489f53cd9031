using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	/// <summary>
	/// Row control context for location rows: the property a control shows, or the flags for the
	/// edit link label (the prefix label) and the row icon.
	/// </summary>
	public class LocationSmartRepeaterRowControlContext : SmartRepeaterRowControlContext<Location>
	{
		public LocationSmartRepeaterRowControlContext(Control control, LocationPropertyDescriptor property, bool isEditLinkLabel = false, bool isRowIcon = false) : base(control, property, isEditLinkLabel, isRowIcon) { }
	}
}
