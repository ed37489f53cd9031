using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Text editor for numbers: it takes digits, a sign and the decimal separator only, keeps the value between
	/// <see cref="Minimum"/> and <see cref="Maximum"/> and reads back <see cref="NumericValue"/>.
	/// </summary>
	public class NumericEditor : TextEditor
	{
		/// <summary>The value when the text is empty or no number.</summary>
		public float FallbackValue { get; set; }

		public double Minimum { get; set; } = double.MinValue;

		public double Maximum { get; set; } = double.MaxValue;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float NumericValue
		{
			get
			{
				float value;
				if (!float.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)) return FallbackValue;
				return (float)Math.Max(Minimum, Math.Min(Maximum, value));
			}
			set { Text = ((float)Math.Max(Minimum, Math.Min(Maximum, value))).ToString(CultureInfo.CurrentCulture); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Value
		{
			get { return NumericValue; }
			set { NumericValue = (float)value; }
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !(e.KeyChar == '-' && SelectionStart == 0) && !separator.Contains(e.KeyChar.ToString())) e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (TextLength > 0) NumericValue = NumericValue;
			base.OnLeave(e);
		}
	}

	/// <summary>Text editor for a date and time: it shows <see cref="SelectedDateTime"/> and reads typed dates back.</summary>
	public class DateTimeEditor : TextEditor
	{
		DateTime? _selectedDateTime;

		/// <summary>The date shown, or null when the text is empty or no date.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime? SelectedDateTime
		{
			get { return _selectedDateTime; }
			set
			{
				_selectedDateTime = value;
				Text = value.HasValue ? value.Value.ToString(Format, CultureInfo.CurrentCulture) : string.Empty;
			}
		}

		/// <summary>Format of the date text; "d" is the short date.</summary>
		public string Format { get; set; } = "d";

		protected override void OnLeave(EventArgs e)
		{
			DateTime value;
			if (Text.Trim().Length == 0) _selectedDateTime = null;
			else if (DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value)) SelectedDateTime = value;
			else SelectedDateTime = _selectedDateTime;
			base.OnLeave(e);
		}
	}
}
