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
		LastNameOnly
	}
}
