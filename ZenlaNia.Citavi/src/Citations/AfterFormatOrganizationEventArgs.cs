namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Passed after an organization name has been formatted; handlers can replace TextUnits to
    /// change the printed text.
    /// </summary>
    public class AfterFormatOrganizationEventArgs : System.EventArgs
    {
        public AfterFormatOrganizationEventArgs(Person organization, int index, PersonFieldGroup group)
        {
            Organization = organization;
            Index = index;
            Group = group;
        }

        #region Properties

        public Person Organization { get; private set; }
        /// <summary>
        /// Dirty has no public setter, so this class never sets it and it stays false.
        /// </summary>
        public bool Dirty { get; private set; }
        /// <summary>
        /// The <see cref="PersonFieldGroup"/> containing the <see cref="Organization"/>.
        /// </summary>
        public PersonFieldGroup Group { get; }
        /// <summary>
        /// The index of <see cref="Organization"/> in its <see cref="Group"/>.
        /// </summary>
        public int Index { get; }
        /// <summary>
        /// Gets or sets the text representing the organization.
        /// </summary>
        public TextUnitCollection TextUnits { get; set; }
        #endregion
    }
}
