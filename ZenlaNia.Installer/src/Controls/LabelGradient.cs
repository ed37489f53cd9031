/*
 * Panel that paints its background as a linear gradient between two colours along GradientMode,
 * then a 3D border around the client area. Each property setter invalidates so the change is
 * repainted.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls
{
	/// <summary>
	/// Container whose background runs from GradientColorOne to GradientColorTwo, framed by a 3D
	/// border of BorderStyle.
	/// </summary>
	public class LabelGradient : Panel
	{
		#region Constructors

		public LabelGradient()
		{
			// ResizeRedraw repaints on every resize so the gradient stretches; double buffering
			// avoids flicker.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Hides Panel's own BorderStyle with a Border3DStyle used by the paint code.
		/// </summary>
		[DefaultValue(Border3DStyle.Flat)]
		public new Border3DStyle BorderStyle
		{
			get { return _borderStyle; }
			set { _borderStyle = value; Invalidate(); }
		}

		public Color GradientColorOne
		{
			get { return _gradientColorOne; }
			set { _gradientColorOne = value; Invalidate(); }
		}

		public Color GradientColorTwo
		{
			get { return _gradientColorTwo; }
			set { _gradientColorTwo = value; Invalidate(); }
		}

		[DefaultValue(LinearGradientMode.Horizontal)]
		public LinearGradientMode GradientMode
		{
			get { return _gradientMode; }
			set { _gradientMode = value; Invalidate(); }
		}

		#endregion

		#region Methods

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// LinearGradientBrush throws on a zero-width or zero-height rectangle, so nothing is
			// painted then.
			if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
				return;

			using (var brush = new LinearGradientBrush(ClientRectangle, _gradientColorOne, _gradientColorTwo, _gradientMode))
				e.Graphics.FillRectangle(brush, ClientRectangle);

			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, _borderStyle);
		}

		#endregion

		#region Fields

		private Border3DStyle _borderStyle = Border3DStyle.Flat;
		private Color _gradientColorOne = Color.White;
		private Color _gradientColorTwo = Color.White;
		private LinearGradientMode _gradientMode = LinearGradientMode.Horizontal;

		#endregion
	}
}
