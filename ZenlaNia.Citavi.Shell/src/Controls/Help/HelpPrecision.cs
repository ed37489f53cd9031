namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    /// <summary>
    /// Defines how precisely a provided context should be to be still valid.
    /// </summary>
    internal enum HelpPrecision
    {
        /// <summary>
        /// HelpContextType.ReferenceTypeId + HelpCultureType.CurrentUI
        /// </summary>
        HelpContextReferenceTypeCurrentUICulture,

        /// <summary>
        /// HelpContextType.ReferenceTypeId + HelpCultureType.Invariant
        /// </summary>
        HelpContextReferenceTypeInvariantCulture,

        /// <summary>
        /// HelpContextType.ReferenceTypeId
        /// </summary>
        HelpContextReferenceType,

        /// <summary>
        /// HelpContextType.None + HelpCultureType.CurrentUI
        /// </summary>
        HelpContextCurrentUICulture,

        /// <summary>
        /// HelpContextType.None + HelpCultureType.Invariant
        /// </summary>
        HelpContextInvariantCulture,

        /// <summary>
        /// HelpContextType.None + HelpCultureType.None
        /// </summary>
        HelpContext
    }
}
