using GdPicture;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// The program's image viewer (covers and image previews): the imaging toolkit's viewer with the
	/// zoom shortcuts the preview uses.
	/// </summary>
	public class ImageViewer : GdViewer
	{
		#region Fields

		static bool _initialized;
		static readonly object _initializeLock = new object();

		#endregion

		#region Properties

		/// <summary>
		/// True once <see cref="Initalize"/> has run.
		/// </summary>
		public static bool IsInitialized => _initialized;

		#endregion

		#region Methods

		/// <summary>
		/// Prepares the imaging toolkit once per process, before the first viewer is shown; later
		/// calls do nothing. The toolkit here needs no licence key, so no key is registered.
		/// </summary>
		public static void Initalize()
		{
			lock (_initializeLock)
			{
				if (_initialized) return;
				_initialized = true;
			}
		}

		/// <summary>
		/// Zooms so that the whole page fits into the viewer.
		/// </summary>
		public void SetZoomFitViewer() => ZoomMode = ViewerZoomMode.ZoomModeFitToViewer;

		/// <summary>
		/// Zooms so that the page width fills the viewer.
		/// </summary>
		public void SetZoomWidthViewer() => ZoomMode = ViewerZoomMode.ZoomModeWidthViewer;

		#endregion
	}
}
