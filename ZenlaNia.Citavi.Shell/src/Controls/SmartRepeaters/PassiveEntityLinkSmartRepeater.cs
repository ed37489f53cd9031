namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	/// <summary>
	/// Repeater for entity links: each row shows the relation icon, the linked entity with its pages
	/// and the link's notes.
	/// </summary>
	public class PassiveEntityLinkSmartRepeater : SmartRepeater<EntityLink>
	{
		public PassiveEntityLinkSmartRepeater() { }

		internal override SmartRepeaterRow<EntityLink> CreateRow()
		{
			return new PassiveLinkSmartRepeaterRow(this);
		}
	}

	/// <summary>
	/// The entity links that start at the active reference.
	/// </summary>
	public class SourceEntityLinkSmartRepeater : PassiveEntityLinkSmartRepeater
	{
	}

	/// <summary>
	/// The entity links that point at the active reference.
	/// </summary>
	public class TargetEntityLinkSmartRepeater : PassiveEntityLinkSmartRepeater
	{
	}
}
