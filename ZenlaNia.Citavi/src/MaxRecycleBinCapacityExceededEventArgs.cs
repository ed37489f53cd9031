/*
 * Event data reporting an item count, the allowed maximum and an opaque owner object, with an
 * Ignore flag that handlers set for the raiser to read.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class MaxRecycleBinCapacityExceededEventArgs : EventArgs
	{
		#region Properties
		public int ItemsCount { get; private set; }
		public bool Ignore { get; set; }
		public int MaxItemsAllowed { get; private set; }
		public object WindowOwner { get; private set; }
		#endregion

		#region Constructor
		public MaxRecycleBinCapacityExceededEventArgs(int itemsCount, int maxCount, object windowOwner)
		{
			ItemsCount = itemsCount;
			// The maxCount argument is stored as MaxItemsAllowed.
			MaxItemsAllowed = maxCount;
			WindowOwner = windowOwner;
		}
		#endregion
	}
}
