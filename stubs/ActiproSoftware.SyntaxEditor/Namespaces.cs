// Stands in for types of the Actipro namespaces ActiproSoftware.Text and ActiproSoftware.Win32.Input,
// which the program imports without calling their members.
namespace ActiproSoftware.Text
{
	/// <summary>The direction of a text range.</summary>
	public enum TextRangeDirection { Forward = 0, Backward = 1 }
}

namespace ActiproSoftware.Win32.Input
{
	/// <summary>Modifier keys held with a key.</summary>
	[System.Flags]
	public enum KeyboardModifiers { None = 0, Alt = 1, Control = 2, Shift = 4, Windows = 8 }
}
