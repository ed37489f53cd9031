using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.Help
{
	/// <summary>
	/// Help contexts for the controls inside a container (see <see cref="IHasCitaviHelpProvider"/>):
	/// the help box asks it for a control that is not registered on the box itself. The reference type
	/// makes the help text specific to the entry type being edited.
	/// </summary>
	public class CitaviHelpProvider : ICitaviHelpProvider
	{
		#region Fields

		readonly ControlHelpContextCollection _controlHelpContexts = new ControlHelpContextCollection();

		#endregion

		#region Properties

		public ReferenceType ReferenceType { get; set; }

		#endregion

		#region Methods

		public HelpContext GetHelpContextForControl(Control control)
		{
			return _controlHelpContexts.Exists(control) ? _controlHelpContexts[control].HelpContext : HelpContext.None;
		}

		public bool IsDefined(Control control)
		{
			return _controlHelpContexts.Exists(control);
		}

		/// <summary>
		/// None removes the control's entry.
		/// </summary>
		public void SetHelpContext(Control control, HelpContext helpContext)
		{
			if (_controlHelpContexts.Exists(control))
			{
				if (helpContext == HelpContext.None) _controlHelpContexts.Remove(control);
				else _controlHelpContexts[control].HelpContext = helpContext;
			}
			else if (helpContext != HelpContext.None)
			{
				_controlHelpContexts.Add(control, helpContext);
			}
		}

		#endregion
	}
}
