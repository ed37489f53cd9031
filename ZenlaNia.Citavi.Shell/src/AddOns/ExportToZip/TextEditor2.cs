using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
  /// <summary>
  /// Text editor framed by a one-pixel line in <see cref="BorderColor"/> instead of the system border.
  /// </summary>
  internal class TextEditor2 : TextEditor
  {
    private const int WM_PAINT = 0x000F;
    private Color _borderColor = SystemColors.ControlDark;

    public TextEditor2()
      => BorderStyle = ZenlaNia.Controls.BorderStyle.None;

    public Color BorderColor
    {
      get => _borderColor;
      set { _borderColor = value; Invalidate(); }
    }

    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
      if (m.Msg != WM_PAINT) return;
      using (var graphics = CreateGraphics())
      using (var pen = new Pen(_borderColor))
        graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
    }
  }
}
