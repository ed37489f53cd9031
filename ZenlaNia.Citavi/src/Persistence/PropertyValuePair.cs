/*
 * Holds a Citavi property descriptor for type T together with a value that can be replaced later.
 */
namespace ZenlaNia.Citavi.Persistence
{
	internal class PropertyValuePair<T>
	{
		public PropertyValuePair(Metadata.CitaviPropertyDescriptor<T> property, object value)
		{
			Property = property;
			Value = value;
		}

		public Metadata.CitaviPropertyDescriptor<T> Property { get; }
		public object Value  { get; set; }
	}
}
