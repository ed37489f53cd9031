using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// The remote inserts of one entity type during a cloud sync, with what is needed to match
	/// them against local pending changes: how a JSON property name finds its descriptor, and
	/// which local values the entity wants to keep.
	/// </summary>
	internal struct EntityTypeChanges<T> where T : CitaviEntity
	{
		public IEnumerable<(Guid id, JToken token)> inserts;
		public Func<string, CitaviPropertyDescriptor<T>> propertyDescriptorExtractor;
		public Func<T, List<PropertyValuePair<T>>, IEnumerable<(PropertyValuePair<T> item, bool include)>> willUpdateMultiUserChanges;
	}
}
