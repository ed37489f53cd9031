using System;

namespace ZenlaNia
{
	/// <summary>
	/// Units of lengths and sizes. Some are no length at all (a count, a line count): values in them are not converted.
	/// Several names stand for the same unit.
	/// </summary>
	public enum MeasurementUnitType
	{
		None,
		Integer,
		Line,
		Points,
		Point = Points,
		FontSize,
		Twips,
		TwentiethOfAnInch = Twips,
		inch,
		Centimeters,
		Millimeters,
		MillimetersHigh = Millimeters,
		ScreenPixels,
		Logical
	}

	/// <summary>
	/// A unit of length that converts its values into other units.
	/// </summary>
	public class MeasurementUnit
	{
		#region Constructors

		MeasurementUnit(MeasurementUnitType type) => Type = type;

		#endregion

		#region Properties

		public static MeasurementUnit Points { get; } = new MeasurementUnit(MeasurementUnitType.Points);
		public static MeasurementUnit Twips { get; } = new MeasurementUnit(MeasurementUnitType.Twips);
		public static MeasurementUnit Inches { get; } = new MeasurementUnit(MeasurementUnitType.inch);
		public static MeasurementUnit Centimeters { get; } = new MeasurementUnit(MeasurementUnitType.Centimeters);
		public static MeasurementUnit Millimeters { get; } = new MeasurementUnit(MeasurementUnitType.Millimeters);
		public static MeasurementUnit ScreenPixels { get; } = new MeasurementUnit(MeasurementUnitType.ScreenPixels);

		public MeasurementUnitType Type { get; }

		#endregion

		#region Methods

		/// <summary>
		/// <paramref name="value"/>, given in this unit, in <paramref name="targetType"/>. Between a length and a unit that is no length the value stays as it is.
		/// </summary>
		public float ConvertValue(double value, MeasurementUnitType targetType)
		{
			var from = PointsPerUnit(Type);
			var to = PointsPerUnit(targetType);
			if (from == null || to == null) return (float)value;
			return (float)(value * from.Value / to.Value);
		}

		/// <summary>
		/// How many typographic points (1/72 inch) one unit is; null for units that are no length. Pixels are taken at 96 per inch.
		/// </summary>
		static double? PointsPerUnit(MeasurementUnitType type)
		{
			switch (type)
			{
				case MeasurementUnitType.Points:
				case MeasurementUnitType.FontSize:
					return 1;
				case MeasurementUnitType.Twips:
					return 1.0 / 20;
				case MeasurementUnitType.inch:
					return 72;
				case MeasurementUnitType.Centimeters:
					return 72 / 2.54;
				case MeasurementUnitType.Millimeters:
					return 72 / 25.4;
				case MeasurementUnitType.ScreenPixels:
				case MeasurementUnitType.Logical:
					return 72.0 / 96;
				default:
					return null;
			}
		}

		public override string ToString() => Type.ToString();

		#endregion
	}
}
