// Stands in for Aspose.Words.ConvertUtil: conversions between points (1/72 inch), pixels, inches and
// millimetres. Pixels are at 96 dpi unless a resolution is given.
namespace Aspose.Words
{
	public static class ConvertUtil
	{
		const double PointsPerInch = 72;
		const double DefaultResolution = 96;
		const double MillimetersPerInch = 25.4;

		public static double PointToPixel(double points) => PointToPixel(points, DefaultResolution);
		public static double PointToPixel(double points, double resolution) => points / PointsPerInch * resolution;
		public static double PixelToPoint(double pixels) => PixelToPoint(pixels, DefaultResolution);
		public static double PixelToPoint(double pixels, double resolution) => pixels / resolution * PointsPerInch;
		public static double MillimeterToPoint(double millimeters) => millimeters / MillimetersPerInch * PointsPerInch;
	}
}
