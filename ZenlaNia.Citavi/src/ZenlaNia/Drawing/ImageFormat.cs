namespace ZenlaNia.Drawing;

/// <summary>
/// The file formats <see cref="ImageUtility.SaveAs"/> writes an image in.
/// </summary>
public enum ImageFormat
{
	JPG,
	BMP,
	GIF,
	PDF,
	PNG,
	TIF
}
