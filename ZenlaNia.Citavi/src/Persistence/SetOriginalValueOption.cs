namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// How TrackModified records the value a property had before the change.
	/// </summary>
	public enum SetOriginalValueOption
	{
		SetToNull,
		SetValue,
		SetValueIfNotExists,
		SetValueIfNotExistsOrNull
	}
}
