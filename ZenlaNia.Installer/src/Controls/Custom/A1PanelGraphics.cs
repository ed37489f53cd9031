/*
 * Builds a closed rounded-rectangle GraphicsPath with a depth-by-depth corner arc at each corner
 * of r, traced clockwise from top-left and joined by implicit lines, then a line up the left edge;
 * the caller disposes it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls.Custom
{
  public class A1PanelGraphics
  {
    public static GraphicsPath GetRoundPath(Rectangle r, int depth)
    {
      GraphicsPath gp = new GraphicsPath();
      gp.AddArc(r.X, r.Y, depth, depth, 180, 90);
      gp.AddArc(r.X + r.Width - (depth), r.Y, depth, depth, 270, 90);
      gp.AddArc(r.X + r.Width - (depth), r.Y + r.Height - (depth), depth, depth, 0, 90);
      gp.AddArc(r.X, r.Y + r.Height - (depth), depth, depth, 90, 90);
      gp.AddLine(r.X, r.Y + r.Height - (depth), r.X, r.Y + (depth / 2));
      return gp;
    }
  }
}
