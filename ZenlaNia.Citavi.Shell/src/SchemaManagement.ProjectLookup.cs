/*
 * Wraps a property descriptor for display and supplies its localized name. A
 * CitaviPropertyDescriptor is localized with DummyItemForNameLocalized as the item, and other
 * descriptors are localized without one.
 */
namespace ZenlaNia.Citavi.Shell
{
	internal class PropertyDescriptorDisplayItem<T>
	{
		ZenlaNia.Collections.PropertyDescriptor<T> _property;

		internal PropertyDescriptorDisplayItem(ZenlaNia.Collections.PropertyDescriptor<T> property)
		{
			this._property = property;
		}

		internal T DummyItemForNameLocalized { get; set; }

		internal ZenlaNia.Collections.PropertyDescriptor<T> Property
		{
			get { return this._property; }
		}

		public string Name
		{
			get
			{
				return _property is ZenlaNia.Citavi.Metadata.CitaviPropertyDescriptor<T> citaviProperty ? citaviProperty.GetNameLocalized(DummyItemForNameLocalized, false) : _property.GetNameLocalized(false);
			}
		}
	}
}
