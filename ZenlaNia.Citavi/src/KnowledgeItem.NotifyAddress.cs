namespace ZenlaNia.Citavi
{
	public sealed partial class KnowledgeItem
	{
		/// <summary>
		/// Raises a change of <see cref="Address"/> without changing it, so views showing the linked file (and its page)
		/// refresh, for instance while the file is still being attached. The change is neither tracked nor recorded as a
		/// modification.
		/// </summary>
		public void NotifyAddressChanged()
		{
			((IHasLinkedResourceInternal)this).NotifyChange(false, false);
		}
	}
}
