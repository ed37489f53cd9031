using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Appearance = Infragistics.Win.Appearance;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Text editor for numbers: it takes digits, a sign and the decimal separator only, keeps the value between
	/// <see cref="Minimum"/> and <see cref="Maximum"/> and reads back <see cref="NumericValue"/>.
	/// </summary>
	public class NumericEditor : TextEditor, ISupportInitialize
	{
		/// <summary>The designer brackets its settings with these; the control applies each setting at once.</summary>
		public void BeginInit() { }

		public void EndInit() { }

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

		float _lastValue = float.NaN;

		public Appearance Appearance { get; set; } = new Appearance();

		/// <summary>Spin buttons on the right: with them (and with the arrow keys) the value goes up and down by <see cref="IncrementBy"/>.</summary>
		public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();

		/// <summary>The unit the shown number is in; <see cref="TwipsValue"/> converts from it.</summary>
		public MeasurementUnitType DefaultMeasurementUnitType { get; set; }

		public float IncrementBy { get; set; } = 1;

		/// <summary>The <see cref="TwipsValue"/> of an indeterminate (empty) editor.</summary>
		public int IndeterminateTwipsValue => int.MinValue;

		/// <summary>True when the editor holds no single value: it is empty.</summary>
		[Browsable(false)]
		public bool IsIndeterminate => TextLength == 0;

		public float MaxValue
		{
			get { return (float)Maximum; }
			set { Maximum = value; }
		}

		public float MinValue
		{
			get { return (float)Minimum; }
			set { Minimum = value; }
		}

		/// <summary>The value in twips (1/20 point), converted from <see cref="DefaultMeasurementUnitType"/>.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int TwipsValue
		{
			get
			{
				if (IsIndeterminate) return IndeterminateTwipsValue;
				var unit = GetMeasurementUnit(DefaultMeasurementUnitType);
				return (int)Math.Round(unit == null ? NumericValue : unit.ConvertValue(NumericValue, MeasurementUnitType.Twips));
			}
			set
			{
				var unit = GetMeasurementUnit(DefaultMeasurementUnitType);
				NumericValue = (float)(unit == null ? value : MeasurementUnit.Twips.ConvertValue(value, DefaultMeasurementUnitType));
			}
		}

		/// <summary>Raised when the text turns into another number.</summary>
		public event EventHandler ValueChanged;

		static MeasurementUnit GetMeasurementUnit(MeasurementUnitType type)
		{
			switch (type)
			{
				case MeasurementUnitType.Points:
				case MeasurementUnitType.FontSize:
					return MeasurementUnit.Points;
				case MeasurementUnitType.Twips:
					return MeasurementUnit.Twips;
				case MeasurementUnitType.inch:
					return MeasurementUnit.Inches;
				case MeasurementUnitType.Centimeters:
					return MeasurementUnit.Centimeters;
				case MeasurementUnitType.Millimeters:
					return MeasurementUnit.Millimeters;
				case MeasurementUnitType.ScreenPixels:
					return MeasurementUnit.ScreenPixels;
				default:
					return null;
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				NumericValue += e.KeyCode == Keys.Up ? IncrementBy : -IncrementBy;
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			var value = IsIndeterminate ? float.NaN : NumericValue;
			if (value.Equals(_lastValue)) return;
			_lastValue = value;
			ValueChanged?.Invoke(this, EventArgs.Empty);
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

		public Infragistics.Win.UltraWinEditors.ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }

		/// <summary>Image of the button that opens the date picker.</summary>
		public System.Drawing.Image DropDownIcon { get; set; }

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
