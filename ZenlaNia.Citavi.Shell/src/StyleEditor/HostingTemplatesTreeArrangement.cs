namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    /// <summary>
    /// Defines how the hosting templates (templates that contain other templates, but do not have their own content) are arranged in the tree view.
    /// </summary>
    internal enum HostingTemplatesTreeArrangement
    {
        /// <summary>
        /// ByUseCase is 0, so it is the default arrangement.
        /// </summary>
        ByUseCase,
        ByRuleSet
    }
}
