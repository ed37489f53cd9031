/*
 * Looks up a property's value in a list of property-value pairs, returning the first match, or
 * null when the property is absent.
 */
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
	internal static class PropertyValuesExtensions
	{
		public static object GetValue<T>(this List<PropertyValuePair<T>> propertyValues, CitaviPropertyDescriptor<T> property)
		{
			return propertyValues.Where(pair => pair.Property == property).Select(pair => pair.Value).FirstOrDefault();
		}
	}
}
