/*
 * Orders entities that are about to be saved, handing each comparison to the entity itself
 * together with the entity state the comparer was made for. One shared instance per state and per
 * T is created lazily on first use of Added or Modified.
 */
using Breeze.ContextProvider;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ZenlaNia.Citavi.Persistence
{
	internal class SaveToDbComparer<T> : IComparer<ISaveToDbComparable<T>>
	{
		private EntityState _entityState;

		#region Variables

		private static SaveToDbComparer<T> _added;
		private static SaveToDbComparer<T> _modified;

		#endregion

		#region Constructors

		private SaveToDbComparer(EntityState entityState)
		{
			_entityState = entityState;
		}

		#endregion

		#region Properties

		/// <summary>
		/// A comparer for added entities.
		/// </summary>
		public static SaveToDbComparer<T> Added => LazyInitializer.EnsureInitialized(ref _added, () => new SaveToDbComparer<T>(EntityState.Added));
		/// <summary>
		/// A comparer for modified entities.
		/// </summary>
		public static SaveToDbComparer<T> Modified => LazyInitializer.EnsureInitialized(ref _modified, () => new SaveToDbComparer<T>(EntityState.Modified));

		#endregion

		#region Methods

		public int Compare(ISaveToDbComparable<T> x, ISaveToDbComparable<T> y)
		{
			// y must actually be a T, or the cast throws InvalidCastException.
			return x.CompareTo((T)y, _entityState);
		}

		#endregion
	}
}
