namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    /// <summary>
    /// Defines the source of help content.
    /// </summary>
    internal enum HelpSource
    {
        /// <summary>
        /// Online is 0, so it is the default source.
        /// </summary>
        Online,
        Custom
    }
}
