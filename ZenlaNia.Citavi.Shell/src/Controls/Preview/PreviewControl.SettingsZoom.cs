using PageViewMode = pdftron.PDF.PDFViewWPF.PageViewMode;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl
    {
        /// <summary>
        /// The zoom to remember for the shown item, as the knowledge item form stores it: -2 for the default
        /// (a PDF fitted to the page, or nothing shown that zooms), -1 for a PDF fitted to the width, otherwise
        /// the zoom in percent.
        /// </summary>
        public int GetSettingsZoom()
        {
            switch (ActivePreviewType)
            {
                case PreviewType.Pdf:
                    if (_pdfViewControl.PageViewMode == PageViewMode.e_fit_width) return -1;
                    if (_pdfViewControl.PageViewMode == PageViewMode.e_fit_page) return -2;
                    return _currentZoom;

                case PreviewType.Browser:
                case PreviewType.Epub:
                case PreviewType.TextFile:
                case PreviewType.ImageViewer:
                    return _currentZoom;

                default:
                    return -2;
            }
        }
    }
}
