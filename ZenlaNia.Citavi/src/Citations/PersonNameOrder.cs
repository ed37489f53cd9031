namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// LastNameFirstName is the default value 0.
	/// </summary>
	public enum PersonNameOrder
	{
		LastNameFirstName,
		LastNameFirstNameCompact,
		FirstNameLastName,
		LastNameOnly,
		/// <summary>
		/// Any order (a filter value, no order to format with).
		/// </summary>
		Any,
		/// <summary>
		/// The order the style sorts persons by.
		/// </summary>
		SortOrder
	}
}
