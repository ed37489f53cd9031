namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Options applied when a project is opened.
    /// </summary>
    public class OpenProjectOptions
    {
        #region Fields

        /// <summary>
        /// Defaults to true, so a successfully opened project is added to the known projects unless
        /// a caller opts out.
        /// </summary>
        private bool _addToKnownProjects = true;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to add the opened project to the known projects on successful open.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the opened project should be added to the known projects; otherwise, <c>false</c>.
        /// </value>
        public bool AddToKnownProjects { get => _addToKnownProjects; set => _addToKnownProjects = value; }

        #endregion
    }
}
