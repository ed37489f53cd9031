namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// What an entry of the change or live map stands for: a change of an entity, or an id
	/// reserved for an entity that is being created.
	/// </summary>
	public enum EntityChangeType
	{
		Entity,
		NewEntity
	}
}
