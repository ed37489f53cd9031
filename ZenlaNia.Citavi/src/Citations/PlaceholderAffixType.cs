namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Specifies whether a prefix or suffix is formatting a sub range or cluster.
	/// </summary>
	public enum PlaceholderAffixType
	{
		/// <summary>
		/// Prefix is the default value 0.
		/// </summary>
		Prefix,

		Suffix
	}
}
