using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Borderless popup that a control (its <see cref="DropDownHost"/>, usually a <see cref="TextEditor"/>) shows
	/// below itself. It paints a one-pixel frame, and it closes as soon as it loses the focus; a subclass sets
	/// DialogResult before closing to report a choice.
	/// </summary>
	public class DropDownForm : FormBase
	{
		#region Constructors

		public DropDownForm(Form dialogOwner) : base(dialogOwner)
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			KeyPreview = true;
			BackColor = SystemColors.Window;
			Padding = new Padding(1);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		#endregion

		#region Properties

		/// <summary>The control that dropped this form down.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control DropDownHost { get; set; }

		/// <summary>Size the form takes when shown; Size.Empty keeps the designer size.</summary>
		[Browsable(false)]
		public Size InitialSize { get; set; } = Size.Empty;

		protected override bool ShowWithoutActivation
		{
			get { return false; }
		}

		#endregion

		#region Methods

		/// <summary>Shows the form below <paramref name="host"/>, or above it where the screen ends.</summary>
		public void ShowBelow(Control host)
		{
			DropDownHost = host;
			if (InitialSize != Size.Empty) Size = InitialSize;
			var hostBounds = host.RectangleToScreen(host.ClientRectangle);
			var screen = Screen.FromControl(host).WorkingArea;
			var location = new Point(hostBounds.Left, hostBounds.Bottom);
			if (location.Y + Height > screen.Bottom) location.Y = Math.Max(screen.Top, hostBounds.Top - Height);
			if (location.X + Width > screen.Right) location.X = Math.Max(screen.Left, screen.Right - Width);
			Location = location;
			Show(host.FindForm());
		}

		protected override void SetStartLocationAndSize(bool ignoreOriginalStartPosition = false)
		{
			// The host places the form.
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (InitialSize != Size.Empty) Size = InitialSize;
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if (!IsDisposed && Visible) BeginInvoke(new MethodInvoker(Close));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (var pen = new Pen(SystemColors.ControlDark)) e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}

		#endregion
	}
}
