/*
 * Holds one search hit: an entity, the property descriptor that was searched, an optional virtual
 * search field and the regex matches found in that property's value.
 */
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Search
{
	public class PropertyHit
	{
		#region Construction
		internal PropertyHit(ICitaviEntity item, ICitaviPropertyDescriptor property)
			: this(item, property, null)
		{
		}

		internal PropertyHit(ICitaviEntity item, ICitaviPropertyDescriptor property, VirtualSearchField virtualSearchField)
		{
			_item = item;
			_property = property;
			VirtualSearchField = virtualSearchField;
		}
		#endregion

		#region Properties
		public ICitaviEntity Item => _item;

		public RegexMatchCollection RegexMatches => _regexMatches;
		public ICitaviPropertyDescriptor Property => _property;
		public VirtualSearchField VirtualSearchField { get; private set; }

		#endregion

		#region Fields
		private ICitaviEntity _item;
		private ICitaviPropertyDescriptor _property;
		/// <summary>
		/// Starts empty. The collector adds matches through InnerItems, and it stores a hit only
		/// once at least one entry is present.
		/// </summary>
		private RegexMatchCollection _regexMatches = new RegexMatchCollection();
		#endregion
	}
}
