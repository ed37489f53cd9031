namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    /// <summary>
    /// Outcome of showing a file in the <see cref="WindowsPreviewControl"/>.
    /// </summary>
    public enum WindowsPreviewResult
    {
        Success,
        Failure,
        PreviewHandlerNotInstalled
    }
}
