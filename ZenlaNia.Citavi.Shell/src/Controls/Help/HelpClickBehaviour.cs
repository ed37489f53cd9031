namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    /// <summary>
    /// Defines the behaviour when help content for a ribbon item is selected by a user.
    /// </summary>
    public enum HelpClickBehaviour
    {
        /// <summary>
        /// Render help content in the ribbon.
        /// </summary>
        OpenHere,
        /// <summary>
        /// Render help content in the help window.
        /// </summary>
        OpenHelpWindow
    }
}
