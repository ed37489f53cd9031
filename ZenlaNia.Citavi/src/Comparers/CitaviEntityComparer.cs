/*
 * Holds the entity and property names given to the constructor and looks up the matching property
 * descriptor once, at construction. The Project instance is created only when the property is
 * first read. CitaviEntityCompareData pairs a string Id with a string Value as the item type the
 * comparer accepts.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi.Comparers
{
	public class CitaviEntityComparer : IComparer<CitaviEntityCompareData>
	{
		#region Ctor

		public CitaviEntityComparer(string entityName, string propertyName)
		{
			EntityName = entityName;
			PropertyName = propertyName;
			PropertyDescriptor = CitaviPropertyDescriptor.GetPropertyDescriptor(entityName, propertyName);
		}

		#endregion

		#region Properties

		public string EntityName { get; private set; }
		public ICitaviPropertyDescriptor PropertyDescriptor { get; private set; }
		private Lazy<Project> _project = new Lazy<Project>();
		public Project Project => _project.Value;
		public string PropertyName { get; private set; }

		#endregion

		#region Methods

		public int Compare(CitaviEntityCompareData x, CitaviEntityCompareData y)
		{
			return 0;
		}

		#endregion
	}

	public class CitaviEntityCompareData
	{
		#region Ctor

		public CitaviEntityCompareData()
		{

		}

		#endregion

		#region Properties

		public string Id { get; set; }
		public string Value { get; set; }

		#endregion
	}
}
