namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Specifies project query options.
    /// </summary>
    public class CloudProjectQueryOptions
    {
        #region Properties

        /// <summary>
        /// Gets or sets the OData query compatible order string.
        /// </summary>
        public string OrderBy { get; set; }

        /// <summary>
        /// Gets or sets the range skipping value.
        /// </summary>
        public int Skip { get; set; } = 0;

        /// <summary>
        /// Gets or sets the upper boundary of the result range.
        /// </summary>
        public int Top { get; set; } = 0;

        #endregion
    }
}
