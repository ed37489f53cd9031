namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    /// <summary>
    /// FitHeight is 0, so it is the default zoom.
    /// </summary>
    public enum PageZoom
    {
        FitHeight,
        FitWidth,
        /// <summary>
        /// The whole page fits the viewer: the same as FitHeight.
        /// </summary>
        FitPage = FitHeight
    }
}
