using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    internal static class IconExtensions
    {
        /// <summary>
        /// The icon as a WPF image, e.g. a system icon shown in a message window.
        /// </summary>
        public static ImageSource ToImageSource(this Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
