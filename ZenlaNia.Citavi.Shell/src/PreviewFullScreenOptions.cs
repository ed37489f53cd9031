/*
 * Holds the settings for a full-screen preview: whether it opens in a new window, and an optional
 * page view mode.
 */
using pdftron.PDF.PDFViewWPF;

namespace ZenlaNia.Citavi.Shell
{
    public class PreviewFullScreenOptions
    {
        public bool NewWindow { get; set; }
        public PageViewMode? PageViewMode { get; set; }

        public PreviewFullScreenOptions()
        {

        }
    }
}
