/*
 * These dialogs read the selection's current formatting, turning pixel measures into centimetres
 * for display, and show either a FontDialog or a ValuesForm of labelled inputs. On OK they write
 * the values back to the selection, then report a change and a toolbar update. A read-only editor
 * or a cancelled dialog returns early, so neither notification is raised.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Controls.WordProcessor
{
	public partial class WordProcessorControl
	{
		#region Dialogs

		/// <summary>Lets the user pick font, size, style and colour of the selection.</summary>
		public void ShowCharacterFormatDialog()
		{
			if (ReadOnly) return;
			using (var dialog = new FontDialog { Font = CaretFont, Color = SelectionColor, ShowColor = true, ShowEffects = true })
			{
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
				SelectionFont = dialog.Font;
				SelectionColor = dialog.Color;
			}
			OnModified();
			OnUpdateToolbar();
		}

		/// <summary>Lets the user set indents (in cm) and alignment of the selected paragraphs.</summary>
		public void ShowParagraphFormatDialog()
		{
			if (ReadOnly) return;
			using (var form = new ValuesForm("Paragraph"))
			{
				// Left is the body indent (first-line indent plus hanging indent), and the first
				// line is entered as the negated hanging indent. For example, left 2 and first
				// line −0.5 give an indent of 1.5 cm and a hanging indent of 0.5 cm. The minimum
				// of −20 lets a hanging indent be typed in.
				var left = form.AddNumber("Left (cm)", PixelsToCentimeters(SelectionIndent + SelectionHangingIndent));
				var right = form.AddNumber("Right (cm)", PixelsToCentimeters(SelectionRightIndent));
				var firstLine = form.AddNumber("First line (cm)", -PixelsToCentimeters(SelectionHangingIndent), -20);
				var alignment = form.AddChoice("Alignment", Enum.GetNames(typeof(HorizontalAlignment)), SelectionAlignment.ToString());
				if (form.ShowDialog(FindForm()) != DialogResult.OK) return;
				// Passing true limits the change to the selected paragraphs instead of selecting
				// all text.
				TerSetParaIndent(CentimetersToTwips(left.Value), CentimetersToTwips(right.Value), CentimetersToTwips(firstLine.Value), true);
				SelectionAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), (string)alignment.SelectedItem);
			}
			OnModified();
			OnUpdateToolbar();
		}

		/// <summary>Lets the user set the tab stops (in cm) of the selected paragraphs.</summary>
		public void ShowTabStopDialog()
		{
			if (ReadOnly) return;
			using (var form = new ValuesForm("Tabs"))
			{
				// Pixel tab positions are shown in centimetres with up to two decimals, separated
				// by "; ". With no tabs the field is empty.
				var positions = form.AddText("Positions (cm; …)", string.Join("; ", (SelectionTabs ?? new int[0]).Select(t => PixelsToCentimeters(t).ToString("0.##", CultureInfo.CurrentCulture))));
				if (form.ShowDialog(FindForm()) != DialogResult.OK) return;
				// Entries are split on semicolons and spaces. Unparsable entries become −1 and are
				// dropped with zero by p > 0, and duplicates are removed and the rest sorted. At
				// 96 dpi, "2; 1 x 1" gives 567 and 1134 twips, which become pixels [38, 76].
				var tabs = positions.Text.Split(new[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
					.Select(p => { decimal cm; return decimal.TryParse(p, NumberStyles.Number, CultureInfo.CurrentCulture, out cm) ? TwipsToPixels(CentimetersToTwips(cm)) : -1; })
					.Where(p => p > 0).Distinct().OrderBy(p => p).ToArray();
				SelectionTabs = tabs;
			}
			OnModified();
		}

		/// <summary>Asks for rows and columns and inserts an empty table of that size at the caret.</summary>
		public void ShowInsertTableDialog()
		{
			if (ReadOnly) return;
			using (var form = new ValuesForm("Table"))
			{
				var columns = form.AddNumber("Columns", 2, 1);
				var rows = form.AddNumber("Rows", 2, 1);
				if (form.ShowDialog(FindForm()) != DialogResult.OK) return;
				// Builds a grid of rows × columns empty cells. Each count is at least 1 and at
				// most 100, as set in AddNumber.
				var cells = Enumerable.Range(0, (int)rows.Value).Select(r => Enumerable.Repeat(string.Empty, (int)columns.Value).ToList()).ToList();
				SelectedRtf = BuildTableRtf(cells);
			}
			OnModified();
			OnUpdateToolbar();
		}

		decimal PixelsToCentimeters(int pixels)
		{
			// Goes through twips (1440 per inch) and 2.54 cm per inch. At 96 dpi, 96 px gives 1440
			// twips and 2.54 cm.
			return Math.Round(PixelsToTwips(pixels) * 2.54m / 1440m, 2);
		}

		static int CentimetersToTwips(decimal centimeters)
		{
			// 1 cm gives 1440 / 2.54 = 566.93, which rounds to 567 twips.
			return (int)Math.Round(centimeters * 1440m / 2.54m);
		}

		/// <summary>A small dialog of labelled values with OK and Cancel.</summary>
		sealed class ValuesForm : Form
		{
			/// <summary>
			/// Two columns, so each AddRow call fills one row with a label and its control.
			/// </summary>
			readonly TableLayoutPanel _panel = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoSize = true, Padding = new Padding(8) };

			public ValuesForm(string caption)
			{
				Text = caption;
				FormBorderStyle = FormBorderStyle.FixedDialog;
				MaximizeBox = MinimizeBox = ShowInTaskbar = false;
				StartPosition = FormStartPosition.CenterParent;
				AutoSize = true;
				AutoSizeMode = AutoSizeMode.GrowAndShrink;
				var ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK };
				var cancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
				// With right-to-left flow, Cancel is added first so it sits rightmost and OK sits
				// to its left.
				buttons.Controls.Add(cancel);
				buttons.Controls.Add(ok);
				// Enter confirms and Escape cancels.
				AcceptButton = ok;
				CancelButton = cancel;
				Controls.Add(_panel);
				Controls.Add(buttons);
			}

			void AddRow(string label, Control control)
			{
				_panel.Controls.Add(new System.Windows.Forms.Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
				_panel.Controls.Add(control);
			}

			public NumericUpDown AddNumber(string label, decimal value, decimal minimum = 0)
			{
				// A minimum of 1 or more gives whole-number counts stepping by 1. Otherwise the
				// control takes centimetres with two decimals, stepping by 0.1.
				var number = new NumericUpDown { Minimum = minimum, Maximum = 100, DecimalPlaces = minimum >= 1 ? 0 : 2, Increment = minimum >= 1 ? 1 : 0.1m };
				// NumericUpDown throws if Value lies outside Minimum..Maximum, so the value is
				// clamped first.
				number.Value = Math.Max(minimum, Math.Min(number.Maximum, value));
				AddRow(label, number);
				return number;
			}

			public ComboBox AddChoice(string label, string[] items, string selected)
			{
				var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
				combo.Items.AddRange(items);
				combo.SelectedItem = selected;
				AddRow(label, combo);
				return combo;
			}

			public System.Windows.Forms.TextBox AddText(string label, string text)
			{
				var box = new System.Windows.Forms.TextBox { Text = text, Width = 200 };
				AddRow(label, box);
				return box;
			}
		}

		#endregion
	}
}
