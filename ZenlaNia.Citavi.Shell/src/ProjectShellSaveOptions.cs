/*
 * Groups the flags that control a project save and offers a shared default that turns off user
 * interface and BibTeX key generation but shows error messages.
 */
namespace ZenlaNia.Citavi.Shell
{
    public class ProjectShellSaveOptions
    {
        #region Properties
        public bool AllowUserInterface { get; set; }
        public bool GenerateMissingBibTeXCitationKeys { get; set; }
        public bool ShowErrorMessages { get; set; }
        public bool AwaitSaving { get; set; }
        public bool RethrowExceptionsFromBackgroundTask { get; set; }
        #endregion

        #region Static Properties

        public static ProjectShellSaveOptions Default
        {
            get
            {
                return _default;
            }
        }
        #endregion

        #region Static Fields

        /// <summary>
        /// Default returns this one instance on every read, so a property set through it changes
        /// the defaults for every later caller; AwaitSaving and RethrowExceptionsFromBackgroundTask
        /// stay false.
        /// </summary>
        private static ProjectShellSaveOptions _default = new ProjectShellSaveOptions()
        {
            AllowUserInterface = false,
            GenerateMissingBibTeXCitationKeys = false,
            ShowErrorMessages = true,
        };
        #endregion Static Fields
    }
}
