namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    /// <summary>
    /// Defines the context in which the BibliographyCompositionEditor is used.
    /// </summary>
    public enum BibliographyCompositionEditorContext
    {
        /// <summary>
        /// AnnotatedBibliography is 0, so it is the default context.
        /// </summary>
        AnnotatedBibliography,
        Overview
    }
}
