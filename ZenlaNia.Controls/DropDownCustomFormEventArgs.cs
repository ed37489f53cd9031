using System;
namespace ZenlaNia.Controls
{
	public class DropDownCustomFormInitializingEventArgs : EventArgs { }
	public class DropDownCustomFormClosingEventArgs : EventArgs { }
	public delegate void DropDownCustomFormInitializingEventHandler(object sender, DropDownCustomFormInitializingEventArgs e);
	public delegate void DropDownCustomFormClosingEventHandler(object sender, DropDownCustomFormClosingEventArgs e);
}
