/*
 * Redraws the progress bar used by ConsolidatedBackgroundTasksControl as an Infragistics draw
 * filter, filtering the before and after phases. It sets the bar elements to fixed scaled sizes,
 * paints the fill itself in light blue and adjusts the percentage text. Returning true skips the
 * element's default drawing, and returning false lets it draw normally. Any exception is sent to
 * Telemetry, and the element is then treated as handled.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using UltraProgressbar = Infragistics.Win.UltraWinProgressBar;

namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks
{
    internal class ProgressBarDrawFilter : IUIElementDrawFilter
    {
        /// <summary>
        /// When true, the outer element is pushed down by ScaleY(4); the control sets it to false.
        /// </summary>
        public bool PullDown { get; set; } = true;

        bool IUIElementDrawFilter.DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            try
            {
                // The outer element is fixed at ScaleX(100) by ScaleY(18), placed at its parent's
                // origin.
                if (drawParams.Element is UltraProgressbar.ProgressBarEmbeddableUIElement)
                {
                    var embeddableUIElement = drawParams.Element as UltraProgressbar.ProgressBarEmbeddableUIElement;
                    var pullDown = PullDown ? Control2.ScaleY(4) : 0;
                    embeddableUIElement.Rect = new Rectangle(embeddableUIElement.Parent.Rect.X, embeddableUIElement.Parent.Rect.Y + pullDown, Control2.ScaleX(100), Control2.ScaleY(18));
                    return true;
                }
                else
                if (drawParams.Element is UltraProgressbar.ProgressBarUIElement)
                {
                    var progressBarUIElement = drawParams.Element as UltraProgressbar.ProgressBarUIElement;
                    progressBarUIElement.Rect = new Rectangle(progressBarUIElement.Parent.Rect.X + Control2.ScaleX(1), progressBarUIElement.Parent.Rect.Y, Control2.ScaleX(99), Control2.ScaleY(18));
                    progressBarUIElement.ChildElements[0].Rect = new Rectangle(progressBarUIElement.Parent.Rect.X + Control2.ScaleY(1), progressBarUIElement.Parent.Rect.Y, Control2.ScaleX(99), Control2.ScaleY(18));

                    // A Percent of -1 shows no text; otherwise any "-1" in the text is shown as
                    // "0".
                    if (progressBarUIElement.Percent == -1)
                        (progressBarUIElement.ChildElements[0] as Infragistics.Win.TextUIElement).Text = string.Empty;
                    else
                    if (!((progressBarUIElement.ChildElements[0] as Infragistics.Win.TextUIElement).Text.IndexOf("-1") == -1))
                        (progressBarUIElement.ChildElements[0] as Infragistics.Win.TextUIElement).Text = (progressBarUIElement.ChildElements[0] as Infragistics.Win.TextUIElement).Text.Replace("-1", "0");

                    return true;
                }
                else
                if (drawParams.Element is UltraProgressbar.ProgressBarFillUIElement)
                {

                    var progressBarFillUIElement = drawParams.Element as UltraProgressbar.ProgressBarFillUIElement;
                    var progressBarUIElement = progressBarFillUIElement.Parent as UltraProgressbar.ProgressBarUIElement;

                    // At 0 percent nothing is filled, and the default fill drawing is still
                    // skipped.
                    if (progressBarUIElement.Percent == 0)
                        return true;

                    // Divides the inner width (parent width less ScaleX(2)) by 100/Percent, which
                    // equals width × Percent / 100; an inner width of 98 at Percent 25 gives 98 /
                    // 4 = 24.5, truncated to 24 below. The clamp keeps values above 100 from
                    // overrunning the bar.
                    var width = (float)(progressBarFillUIElement.Parent.Rect.Width - Control2.ScaleX(2)) / ((float)100 / (float)progressBarUIElement.Percent);

                    if (width > progressBarFillUIElement.Parent.Rect.Width - Control2.ScaleX(2))
                    {
                        width = progressBarFillUIElement.Parent.Rect.Width - Control2.ScaleX(2);
                    }

                    progressBarFillUIElement.Rect = new Rectangle(progressBarFillUIElement.Parent.Rect.X + Control2.ScaleX(1), progressBarFillUIElement.Parent.Rect.Y + Control2.ScaleX(2), (int)width, Control2.ScaleY(15));
                    drawParams.Graphics.FillRectangle(KnownBrushes.LightBlue, progressBarFillUIElement.Rect);
                    // The text child is drawn after the fill so the percentage stays visible on
                    // top of it.
                    progressBarFillUIElement.Parent.ChildElements[0].DrawElement(ref drawParams);

                    return true;
                }
                else
                if (drawParams.Element is UltraProgressbar.ProgressFillTextUIElement)
                {
                    // This element is suppressed in both phases.
                    return true;
                }

                // Any other element draws normally in the before phase, and nothing is added after
                // it.
                if (drawPhase == DrawPhase.AfterDrawElement)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            return true;
        }

        DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            return DrawPhase.BeforeDrawElement | DrawPhase.AfterDrawElement;
        }
    }
}
