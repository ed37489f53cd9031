/*
 * An Infragistics button that registers itself as its own draw filter and paints the button
 * element itself, centering an image and its text as one block. Outside design time, the
 * constructor installs the filter and sets a scaled image size. OnHandleCreated replaces a Bitmap
 * appearance image with a scaled copy before the base handle logic runs. GetPhasesToFilter chooses
 * which draw phases reach DrawElement. DrawElement suppresses the background and after-elements
 * phases and, in the element phase, hands off to DrawWithImage or DrawWithoutImage.
 */
using System;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.Misc;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;
using ZenlaNia.Drawing;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
  public class ImageButton2 : UltraButton, IUIElementDrawFilter
  {
    private const int TextToImageDistance = 0;
    private const int ImageVOffset = 0;

    /// <summary>
    /// Initializes a new instance of the <see cref="ImageButton2" /> class.
    /// </summary>
    public ImageButton2()
    {
      ShowImage = true;
      if (!Environment.DesignTime)
      {
        // Setting the control as its own DrawFilter routes painting through GetPhasesToFilter and
        // DrawElement. It is skipped at design time, so the designer paints the stock button.
        DrawFilter = this;
        // The 16 is the base image edge passed to Control2.GetSize, before whatever scaling that
        // call applies.
        ImageSize = Control2.GetSize(16, true);
      }
    }

    /// <summary>
    /// Override for upscaling
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
      // Only a Bitmap image is rescaled, and only when Control2 reports that scaling is needed.
      // HasAppearance is checked first, so Appearance is read only when one is set.
      if (Control2.NeedsScaling && HasAppearance)
      {
        var bitmap = Appearance.Image as Bitmap;
        if (bitmap is not null)
        {
          Appearance.Image = Control2.ScaleBitmap(bitmap);
        }
      }
      base.OnHandleCreated(e);
    }
    /// <summary>
    /// When false, DrawElement takes the text-only path even if an image is set.
    /// </summary>
    public bool ShowImage { get; set; }

    #region [IUIElementDrawFilter Members]

    /// <summary>
    /// Returning true tells the drawing pipeline that the filter handled the phase, so default
    /// drawing for it is skipped. The back-color and after-elements phases are suppressed. The
    /// element phase is painted here once an owning UltraButton is found. Returning false leaves
    /// default drawing in place.
    /// </summary>
    public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
    {
      switch (drawPhase)
      {
      case DrawPhase.BeforeDrawBackColor:
      case DrawPhase.AfterDrawElements:
        return true;
      case DrawPhase.BeforeDrawElement:
        var button = drawParams.Element.GetContext(typeof(UltraButton)) as UltraButton;
        if (button is null) return false;

        if (button.Appearance.Image is null || !ShowImage)
          DrawWithoutImage(button, ref drawParams);
        else
          DrawWithImage(button, ref drawParams);
        return true;
      }
      return false;
    }

    private void DrawWithImage(UltraButton button, ref UIElementDrawParams drawParams)
    {
      // Text is measured with the draw font so the image and text can be centered together. For a
      // 100-pixel element, a 16-pixel image and 44-pixel text, left = (100 - 60) / 2 = 20.
      var textWidth = Convert.ToInt32(drawParams.Graphics.MeasureString(button.Text, drawParams.Font).Width);
      var image = button.Appearance.Image as Bitmap;
      var left = (drawParams.Element.Rect.Width - (image.Width + textWidth)) / 2;
      // With a right-aligned image, the text starts at left and the image follows at left +
      // textWidth. Otherwise the image sits at left and the text fills the rest of the element
      // from the image's right edge.
      if (button.Appearance.ImageHAlign == HAlign.Right)
      {
        var rect = new Rectangle(left, 0, drawParams.Element.Rect.Width - left, drawParams.Element.Rect.Height);
        using (var sf = new StringFormat { LineAlignment = StringAlignment.Center })
        {
          drawParams.Graphics.DrawString(button.Text, drawParams.Font, drawParams.TextBrush, rect, sf);
        }
        rect = new Rectangle(left + textWidth, 0, image.Width, drawParams.Element.Rect.Height);
        drawParams.DrawImage(image, rect, false, null);
      }
      else
      {
        var rect = new Rectangle(left, 0, image.Width, drawParams.Element.Rect.Height);
        drawParams.DrawImage(image, rect, false, null);
        rect = new Rectangle(rect.Right, 0, drawParams.Element.Rect.Width - rect.Right, drawParams.Element.Rect.Height);
        using (var sf = new StringFormat { LineAlignment = StringAlignment.Center })
        {
          drawParams.Graphics.DrawString(button.Text, drawParams.Font, drawParams.TextBrush, rect, sf);
        }
      }
    }

    private void DrawWithoutImage(UltraButton button, ref UIElementDrawParams drawParams)
    {
      using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
      {
        drawParams.DrawString(drawParams.Element.Rect, button.Text, false, false);
      }
    }

    /// <summary>
    /// Only the button element itself gets BeforeDrawElement, so the custom painting happens once
    /// per button. Child elements get only the two phases that DrawElement suppresses.
    /// </summary>
    public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
    {
      if (drawParams.Element is UltraButtonUIElement)
      {
        return DrawPhase.BeforeDrawBackColor |
          DrawPhase.BeforeDrawElement |
          DrawPhase.AfterDrawElements;
      }

      return DrawPhase.BeforeDrawBackColor | DrawPhase.AfterDrawElements;
    }

    #endregion
  }
}
