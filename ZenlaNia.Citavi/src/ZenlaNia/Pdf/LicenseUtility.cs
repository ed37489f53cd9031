using pdftron;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// Starts the PDF library once for the engine (CitaviEngine calls it when it loads the
	/// third-party libraries). The program's licence key for the PDF library is not part of this
	/// code base, so the library is started without one; the stand-in needs none.
	/// </summary>
	public static class LicenseUtility
	{
		static readonly object _lock = new object();
		static bool _initialized;

		/// <summary>
		/// Initializes the PDF library; later calls do nothing.
		/// </summary>
		public static void D214981Fae84Af489Aa7Bf3Dc17F500()
		{
			lock (_lock)
			{
				if (_initialized)
					return;

				PDFNet.Initialize();
				_initialized = true;
			}
		}
	}
}
