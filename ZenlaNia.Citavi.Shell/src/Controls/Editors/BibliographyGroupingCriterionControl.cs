using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// One criterion row of the bibliography grouping form: the criterion's icon and name. A click
	/// focuses the row, and the form selects the row it is told of through Enter; the selected row is
	/// drawn in the selection colour of the project's colour scheme.
	/// </summary>
	internal class BibliographyGroupingCriterionControl : ZenlaNia.Citavi.Shell.Controls.CitaviUserControl
	{
		#region Fields

		readonly Bitmap _icon;
		readonly string _text;
		bool _selected;

		#endregion

		#region Constructors

		public BibliographyGroupingCriterionControl(Project project, BibliographyGroupingType groupingType, string text, Bitmap icon)
		{
			Project = project;
			GroupingType = groupingType;
			_text = text;
			_icon = icon;

			SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			TabStop = true;
			Cursor = Cursors.Hand;
		}

		#endregion

		#region Properties

		public BibliographyGroupingType GroupingType { get; }

		public bool Selected
		{
			get { return _selected; }
			set
			{
				if (value == _selected) return;
				_selected = value;
				// Color.Empty clears the explicit colour, so an unselected row shows its inherited background again.
				BackColor = value ? ZenlaNia.Drawing.KnownColors.GetColor(Project.ProjectSettings.ColorScheme.GetKnownColorIdentifier(ZenlaNia.Drawing.ColorSchemeMember.Selection)) : Color.Empty;
				Invalidate();
			}
		}

		#endregion

		#region Methods

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left) Focus();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			var x = Control2.ScaleX(4);
			if (_icon != null)
			{
				var iconSize = Control2.ScaleX(16);
				e.Graphics.DrawImage(_icon, new Rectangle(x, (Height - iconSize) / 2, iconSize, iconSize));
				x += iconSize + Control2.ScaleX(6);
			}

			// Selected text is white on the selection colour, except in the Yellow scheme where it stays black.
			var foreColor = !Enabled ? SystemColors.GrayText
				: _selected && Project.ProjectSettings.ColorScheme != ZenlaNia.Drawing.ColorSchemes.Yellow ? Color.White
				: Color.Black;
			TextRenderer.DrawText(e.Graphics, _text, Font, new Rectangle(x, 0, Width - x, Height), foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		}

		#endregion
	}
}
