namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Passed after a person name has been formatted; handlers can replace TextUnits to change the
    /// printed text.
    /// </summary>
    public class AfterFormatPersonEventArgs : System.EventArgs
    {
        public AfterFormatPersonEventArgs(Person person, int index, PersonFieldGroup group, bool resolveAmbiguity)
        {
            Person = person;
            Index = index;
            Group = group;
            ResolveAmbiguity = resolveAmbiguity;
        }

        #region Properties

        public Person Person { get; private set; }
        public bool Dirty { get; private set; }
        /// <summary>
        /// The <see cref="PersonFieldGroup"/> containing the <see cref="Person"/>.
        /// </summary>
        public PersonFieldGroup Group { get; }
        /// <summary>
        /// The index of <see cref="Person"/> in its <see cref="Group"/>.
        /// </summary>
        public int Index { get; }
        /// <summary>
        /// True when this person is formatted to tell apart otherwise ambiguous citations.
        /// </summary>
        public bool ResolveAmbiguity { get; }
        /// <summary>
        /// Gets or sets the text representing the person.
        /// </summary>
        public TextUnitCollection TextUnits { get; set; }
        #endregion
    }
}
