
/*
 * Template panel mouse handler, plus template change kinds reported through
 * TemplateChangedEventHandler: Enter, Leave, part, structure or condition changes, and add, remove
 * or move.
 */
namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal delegate void TemplatePanelMouseEventHandler( object sender, TemplatePanelMouseEventArgs e );

    /// <summary>
    /// Defines available types for the Chnaged event.
    /// </summary>
    public enum TemplateChangedEventType
    {
        /// <summary>
        /// None is 0, the default for an unset change type.
        /// </summary>
        None,
        Enter,
        Leave,
        ActiveComponentPartChanged,
        TemplateStructureChanged,
        TemplateConditionChanged,
        TemplateAdded,
        TemplateRemoved,
        TemplateMoved

    }

    public delegate void TemplateChangedEventHandler( object sender, TemplateChangedEventArgs e );
}
