using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.Help
{
	/// <summary>
	/// The help context of a control, as set in a form's designer.
	/// </summary>
	internal class ControlHelpContext
	{
		public ControlHelpContext(Control control, HelpContext helpContext)
		{
			Control = control;
			HelpContext = helpContext;
		}

		public Control Control { get; }

		public HelpContext HelpContext { get; set; }
	}

	/// <summary>
	/// The help contexts of controls, one entry per control. A control leaves the collection when it
	/// is disposed, so the collection holds no disposed forms alive.
	/// </summary>
	internal class ControlHelpContextCollection
	{
		#region Fields

		readonly Dictionary<Control, ControlHelpContext> _items = new Dictionary<Control, ControlHelpContext>();

		#endregion

		#region Properties

		public ControlHelpContext this[Control control] => _items[control];

		public int Count => _items.Count;

		#endregion

		#region Methods

		public void Add(Control control, HelpContext helpContext)
		{
			_items.Add(control, new ControlHelpContext(control, helpContext));
			control.Disposed += control_Disposed;
		}

		public bool Exists(Control control)
		{
			return control != null && _items.ContainsKey(control);
		}

		public bool Remove(Control control)
		{
			if (control == null || !_items.Remove(control)) return false;
			control.Disposed -= control_Disposed;
			return true;
		}

		void control_Disposed(object sender, System.EventArgs e)
		{
			Remove((Control)sender);
		}

		#endregion
	}
}
