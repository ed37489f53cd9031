using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Drawing;

namespace ZenlaNia.Controls
{
	/// <summary>Colour scheme of a <see cref="FormBase"/>: set it, and the form and its controls take its colours.</summary>
	public partial class FormBase
	{
		ColorScheme _colorScheme = ColorSchemes.Default;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme
		{
			get { return _colorScheme; }
			set
			{
				if (value == null || value == _colorScheme) return;
				_colorScheme = value;
				if (IsLoaded) ChangeColorScheme(value);
			}
		}

		partial void OnColorSchemeLoad()
		{
			if (_dialogOwner is FormBase owner && _colorScheme == ColorSchemes.Default) _colorScheme = owner.ColorScheme;
			ChangeColorScheme(_colorScheme);
		}

		/// <summary>Applies the colours of the scheme; subclasses colour their own parts and call the base.</summary>
		protected virtual void ChangeColorScheme(ColorScheme colorScheme)
		{
			foreach (var manager in _toolbarsManagers)
				if (manager is ToolbarsManager toolbarsManager && toolbarsManager.InheritColorScheme) toolbarsManager.ColorScheme = colorScheme;
			ApplyColorScheme(this, colorScheme);
		}

		/// <summary>Hands the scheme to the child forms and user controls that take one.</summary>
		internal static void ApplyColorScheme(Control parent, ColorScheme colorScheme)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is CitaviUserControl userControl) userControl.ColorScheme = colorScheme;
				else if (control is FormBase form) form.ColorScheme = colorScheme;
				else ApplyColorScheme(control, colorScheme);
			}
		}
	}
}
