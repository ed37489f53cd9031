/*
 * Filters locations by their LocationType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi
{
	public static class LocationCollectionExtension
	{

		#region Methods

		#region Public Methods

		public static IEnumerable<Location> GetLocationsOfType(this IEnumerable<Location> collection, LocationType locationType)
		{
			// The null check runs at call time, while the filter itself runs lazily on
			// enumeration.
			if (collection == null) throw new ArgumentNullException(nameof(collection));

			return collection.Where(item => item.LocationType == locationType);
		}

		#endregion

		#endregion

	}
}
