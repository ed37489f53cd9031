namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// What a changeset row records for an entity. Stored by its number in the ChangeType column
	/// (the database scripts write 1 for an update and 3 for a delete).
	/// </summary>
	public enum DbOperation
	{
		Update = 1,
		Insert = 2,
		Delete = 3
	}
}
