/*
 * Shows a drop-down whose owner-drawn list box lists Uri items, each row drawn as a LinkedResource
 * label followed by a shortened location. InitializeComponent wires the DrawItem handler. Project
 * must be set before rows draw, because the selected-row brush comes from its color scheme.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Drawing;
using System.IO;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	partial class BrowserAddressEditorDropDownForm : ZenlaNia.Controls.DropDownForm
	{
		#region Constructors

		public BrowserAddressEditorDropDownForm()
			: base(null as Form)
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		public Project Project { get; set; }

		#endregion

		#region Methods

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			// Row height follows the scale factor: 18 at factor 1.5 becomes 27.
			mainListBox.ItemHeight = Convert.ToInt32(18 * factor.Height);
		}

		void mainListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// An index of -1 means there is no item to draw, for example in an empty list.
			if (e.Index == -1)
				return;

			Brush selectBrush;

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				selectBrush = KnownBrushes.GetBrush(Project.ProjectSettings.ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.Selected));
				e.Graphics.FillRectangle(selectBrush, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
			}
			else
			{
				e.DrawBackground();
			}

			var uri = mainListBox.Items[e.Index] as Uri;
			var eAddress = new LinkedResource(uri.ToString());

			//This draws the label
			e.Graphics.DrawString(eAddress.GetLabel(), e.Font, KnownBrushes.FontGray, e.Bounds.Left, e.Bounds.Top);

			//This one draws the link
			string location;

			// File-type resources show only the file name, e.g. C:\docs\a.pdf shows "a.pdf".
			// Remote URIs and all other kinds show the full URI string.
			switch (eAddress.LinkedResourceType)
			{
				default:
					location = uri.ToString();
					break;
				case LinkedResourceType.AbsoluteFileUri:
				case LinkedResourceType.RelativeFileUri:
				case LinkedResourceType.AttachmentFile:
					location = Path.GetFileName(uri.LocalPath);
					break;
				case LinkedResourceType.RemoteUri:
					location = uri.ToString(UriFormatStyle.Default);
					break;
				
			}
			
			// The location starts 65 scaled pixels right of the row's left edge, leaving room for
			// the label.
			e.Graphics.DrawString(location, e.Font, Brushes.Black, e.Bounds.Left + ScalePositionValueX(65), e.Bounds.Top);
		}

		#endregion
	}
}
