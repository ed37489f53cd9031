using System.Drawing;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl
    {
        /// <summary>
        /// An image of the preview as it is shown now (see <see cref="CanTakeScreenshot"/>).
        /// </summary>
        public Bitmap TakeScreenshot()
        {
            var bitmap = new Bitmap(Width, Height);
            DrawToBitmap(bitmap, new Rectangle(0, 0, Width, Height));
            return bitmap;
        }
    }
}
