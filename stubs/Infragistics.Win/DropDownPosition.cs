// Stand-in for the Infragistics WinForms suite (Infragistics.Win): where a drop-down opens relative to its origin.
namespace Infragistics.Win
{
	public enum DropDownPosition { BelowOrigin = 0, RightOfOrigin, AboveOrigin, LeftOfOrigin }
}
