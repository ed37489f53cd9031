using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Drawing;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Base of the program's user controls: it carries the colour scheme of its form, which hands it down when
	/// its own scheme changes.
	/// </summary>
	public class CitaviUserControl : UserControl
	{
		ColorScheme _colorScheme = ColorSchemes.Default;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme
		{
			get { return _colorScheme; }
			set
			{
				if (value == null) return;
				_colorScheme = value;
				ChangeColorScheme(value);
			}
		}

		/// <summary>Applies the colours of the scheme; subclasses colour their own parts and call the base.</summary>
		protected virtual void ChangeColorScheme(ColorScheme colorScheme)
		{
			FormBase.ApplyColorScheme(this, colorScheme);
		}

		/// <summary>True while the mouse is over the control or one of its children.</summary>
		[Browsable(false)]
		public virtual bool ContainsCursor
		{
			get { return IsHandleCreated && Visible && RectangleToScreen(ClientRectangle).Contains(Cursor.Position); }
		}

		/// <summary>Sets the texts of the control for the current culture.</summary>
		public virtual void Localize()
		{
		}
	}
}
