/*
 * Draws custom borders and drop-down buttons in the non-client area of handle-based controls, and
 * resizes that area to make room for them. The CalculateNonClientArea overloads answer
 * WM_NCCALCSIZE by shrinking the proposed client rectangle in place inside the message buffer.
 * DrawNonClientArea and DrawComboButton paint on the window DC, so their coordinates start at the
 * outer top-left corner. Painting failures are swallowed, and the Graphics and DC are released in
 * finally blocks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls
{
	internal static class BorderPaint
	{
		#region Methods

		/// <summary>
		/// A WParam of zero means LParam points to a plain RECT. Otherwise it points to
		/// NCCALCSIZE_PARAMS, whose first rectangle arrives as the proposed window rectangle and
		/// leaves as the client rectangle. Insetting it by _borderWidth on each side leaves a
		/// one-pixel frame.
		/// </summary>
		internal static void CalculateNonClientArea(ref Message m)
		{
			if (m.WParam == IntPtr.Zero)
			{
				var rect = (ApiRect)System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(ApiRect));

				rect.Left += _borderWidth;
				rect.Top += _borderWidth;
				rect.Right -= _borderWidth;
				rect.Bottom -= _borderWidth;

				// Copies the changed struct back into the message buffer; without this, Windows
				// sees the unchanged rectangle.
				System.Runtime.InteropServices.Marshal.StructureToPtr(rect, m.LParam, true);
			}
			else
			{
				var ncSize = (NcCalcSizeParams)System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(NcCalcSizeParams));
				ncSize.rgrc0.Left += _borderWidth;
				ncSize.rgrc0.Top += _borderWidth;
				ncSize.rgrc0.Right -= _borderWidth;
				ncSize.rgrc0.Bottom -= _borderWidth;

				System.Runtime.InteropServices.Marshal.StructureToPtr(ncSize, m.LParam, true);
			}
		}

		/// <summary>
		/// Uses the same protocol but insets by borderPadding, and reserves 18 more pixels on the
		/// right for styles with a button. Example: a window spanning 0 to 100 with padding 3 and
		/// DropDown gives a client area from 3 to 79.
		/// </summary>
		internal static void CalculateNonClientArea(ref Message m, int borderPadding, Definitions.DropDownStyle dropDownStyle)
		{
			if (m.WParam == IntPtr.Zero)
			{
				var rect = (ApiRect)System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(ApiRect));

				rect.Top += borderPadding;
				rect.Bottom -= borderPadding;
				rect.Left += borderPadding;
				rect.Right -= borderPadding;

				switch (dropDownStyle)
				{
					case Definitions.DropDownStyle.DropDown:
					case Definitions.DropDownStyle.DropDownList:
					case Definitions.DropDownStyle.EditorButton:
						rect.Right -= 18;
						break;
				}

				System.Runtime.InteropServices.Marshal.StructureToPtr(rect, m.LParam, true);
			}
			else
			{
				var ncSize = (NcCalcSizeParams)System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(NcCalcSizeParams));
				ncSize.rgrc0.Top += borderPadding;
				ncSize.rgrc0.Bottom -= borderPadding;
				ncSize.rgrc0.Left += borderPadding;
				ncSize.rgrc0.Right -= borderPadding;

				switch (dropDownStyle)
				{
					case Definitions.DropDownStyle.DropDown:
					case Definitions.DropDownStyle.DropDownList:
					case Definitions.DropDownStyle.EditorButton:
						ncSize.rgrc0.Right -= 18;
						break;
				}

				System.Runtime.InteropServices.Marshal.StructureToPtr(ncSize, m.LParam, true);
			}
		}

		/// <summary>
		/// Draws only the button image into rect, in window coordinates. It uses the editor-button
		/// art for EditorButton and the pull-down art otherwise; any state other than Hover or
		/// Pressed gets the normal image.
		/// </summary>
		internal static void DrawComboButton(IntPtr handle, Definitions.ButtonState buttonState, Definitions.DropDownStyle dropDownStyle, Rectangle rect)
		{

			var hdc = Native.GetWindowDC(handle);
			var graphics = Graphics.FromHdc(hdc);
			try
			{
				{
					Image img;
					switch (buttonState)
					{
						case Definitions.ButtonState.Hover:
							img = dropDownStyle == Definitions.DropDownStyle.EditorButton ? Properties.Icons.EditorButtonHover : Properties.Icons.PullDownButtonHover;
							break;
						case Definitions.ButtonState.Pressed:
							img = dropDownStyle == Definitions.DropDownStyle.EditorButton ? Properties.Icons.EditorButtonPressed : Properties.Icons.PullDownButtonPressed;
							break;
						default:
							img = dropDownStyle == Definitions.DropDownStyle.EditorButton ? Properties.Icons.EditorButtonNormal : Properties.Icons.PullDownButtonNormal;
							break;
					}

					graphics.DrawImage(img, rect);
				}
			}
			catch (Exception)
			{
				// ignored
			}
			finally
			{
				graphics.Dispose();
				Native.ReleaseDC(handle, hdc);
			}
		}

		internal static void DrawNonClientArea(ref Message m, Control control, bool focused)
		{
			// Obtain the display context for the text box.
			var hdc = Native.GetWindowDC(m.HWnd);

			// Get a .NET Graphics object from it.
			var graphics = Graphics.FromHdc(hdc);
			try
			{
				// The size is reduced by one because DrawRectangle covers one pixel beyond its
				// width and height. Focus picks the orange pen over the blue one.
				var windowRectangle = new Rectangle(0, 0, control.Width - 1, control.Height - 1);

				// Draw the border.
				if (focused)
					graphics.DrawRectangle(OrangeRedPen, windowRectangle);
				else
					graphics.DrawRectangle(BorderBluePen, windowRectangle);
			}
			catch (Exception)
			{
				// ignored
			}
			finally
			{

				graphics.Dispose();
				Native.ReleaseDC(m.HWnd, hdc);
			}
		}

		/// <summary>
		/// Performs the full non-client paint in this order: fill a 3-pixel frame plus a strip
		/// behind the button with the back color, draw the button image, then draw the border on
		/// top. The button rectangle and its inset hover rectangle are returned to the caller
		/// through ref.
		/// </summary>
		internal static void DrawNonClientArea(ref Message m, Control control, Definitions.DropDownStyle dropDownStyle, Definitions.ButtonState buttonState, Brush backColorBrush, ref Rectangle comboButtonRectangle, ref Rectangle comboButtonHoverRectangle, bool focused)
		{
			// Obtain the display context for the text box.
			try
			{
				// The outer handler also swallows failures from getting the DC or the Graphics,
				// which the inner try does not cover.
				var hdc = Native.GetWindowDC(m.HWnd);

				// Get a .NET Graphics object from it.
				var graphics = Graphics.FromHdc(hdc);
				try
				{
					var windowRectangle = new Rectangle(0, 0, control.Width, control.Height);

					// Fill the control's own rectangle.
					using (var rectangleRegion = new Region(windowRectangle))
					{
						// Reduce the region to the border.
						rectangleRegion.Xor(Rectangle.Inflate(windowRectangle, -3, -3));

						// Extend the region by the combo box button area.
						switch (dropDownStyle)
						{
							case Definitions.DropDownStyle.DropDown:
							case Definitions.DropDownStyle.DropDownList:
							case Definitions.DropDownStyle.EditorButton:
								// The button sits 3 pixels from the right and bottom edges. For a
								// 100x20 control it is (82, 2, 15, 15) and the hover rectangle is
								// (84, 4, 11, 11).
								comboButtonRectangle = new Rectangle(control.Width - 18, control.Height - 18, 15, 15);
								comboButtonHoverRectangle = Rectangle.Inflate(comboButtonRectangle, -2, -2);

								if (comboButtonRectangle == Rectangle.Empty)
									rectangleRegion.Union(new Rectangle(0, 0, control.Width, control.Height));
								else
									rectangleRegion.Union(new Rectangle(comboButtonRectangle.Left - 3, 0, control.Width - comboButtonRectangle.Left, control.Height));
								break;
						}

						graphics.FillRegion(backColorBrush, rectangleRegion);
					}


					// Draw Combo Box button.
					{
						switch (dropDownStyle)
						{
							case Definitions.DropDownStyle.DropDown:
							case Definitions.DropDownStyle.DropDownList:
							case Definitions.DropDownStyle.EditorButton:
								Image img;
								switch (buttonState)
								{
									case Definitions.ButtonState.Hover:
										img = dropDownStyle == Definitions.DropDownStyle.EditorButton ? Properties.Icons.EditorButtonHover : Properties.Icons.PullDownButtonHover;
										break;
									case Definitions.ButtonState.Pressed:
										img = dropDownStyle == Definitions.DropDownStyle.EditorButton ? Properties.Icons.EditorButtonPressed : Properties.Icons.PullDownButtonPressed;
										break;
									default:
										img = dropDownStyle == Definitions.DropDownStyle.EditorButton ? Properties.Icons.EditorButtonNormal : Properties.Icons.PullDownButtonNormal;
										break;
								}

								// The image is drawn after the fill so the background does not
								// cover it.
								graphics.DrawImage(img, comboButtonRectangle);
								break;
						}

					}
					// Draw the border
					{
						// The border goes last so it stays above the fill and the button, and it
						// is shrunk by one pixel as in the simpler overload.
						windowRectangle = new Rectangle(0, 0, control.Width - 1, control.Height - 1);
						if (focused)
							graphics.DrawRectangle(OrangeRedPen, windowRectangle);
						else
							graphics.DrawRectangle(BorderBluePen, windowRectangle);
					}
				}
				catch (Exception)
				{
					// ignored
				}
				finally
				{
					graphics.Dispose();
					Native.ReleaseDC(m.HWnd, hdc);
				}
			}
			catch (Exception)
			{
				// ignored
			}
		}

		/// <summary>
		/// Calls SetWindowPos with zero position and size plus FlagsForNCCalcSize. DropDownForm
		/// calls this from OnResize outside design mode.
		/// </summary>
		internal static void InvalidateNC(IntPtr handle)
		{
			Native.SetWindowPos(handle, IntPtr.Zero, 0, 0, 0, 0, FlagsForNCCalcSize);
		}

		#endregion



		#region Fields

		/// <summary>
		/// Inset applied on every side by the single-argument CalculateNonClientArea.
		/// </summary>
		private const int _borderWidth = 1;
		private const uint FlagsForNCCalcSize = 0x0037;
		/// <summary>
		/// Static pens shared by every control drawn through this class: orange when focused, blue
		/// otherwise.
		/// </summary>
		private static readonly Pen OrangeRedPen = new Pen(System.Drawing.Color.FromArgb(248, 136, 16));
		private static readonly Pen BorderBluePen = new Pen(System.Drawing.Color.FromArgb(120, 156, 184));

		/// <summary>
		/// The field order mirrors the Win32 RECT, so Marshal can copy it to and from the message
		/// buffer.
		/// </summary>
		internal struct ApiRect
		{
			internal int Left;
			internal int Top;
			internal int Right;
			internal int Bottom;
		}

		/// <summary>
		/// Mirrors NCCALCSIZE_PARAMS. Only rgrc0 is changed; the other fields are written back as
		/// read.
		/// </summary>
		internal struct NcCalcSizeParams
		{
			internal ApiRect rgrc0;
			internal ApiRect rgrc1;
			internal ApiRect rgrc2;
			internal IntPtr lppos;
		}

		#endregion
	}
}
