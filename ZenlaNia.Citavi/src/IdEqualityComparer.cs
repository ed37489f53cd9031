/*
 * Compares Citavi entities by Id alone, not by object identity. There is a non-generic form for
 * ICitaviEntity and a generic form for any T that implements it. Each form hands out one lazily
 * created instance through Default. Two nulls are equal, and a null never equals a non-null.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
	public class IdEqualityComparer : IEqualityComparer<ICitaviEntity>
	{
		static IdEqualityComparer _default;

		IdEqualityComparer()
		{
		}

		public static IdEqualityComparer Default
		{
			get
			{
				if (_default == null)
					_default = new IdEqualityComparer();

				return _default;
			}
		}

		#region Overrides

		public bool Equals(ICitaviEntity x, ICitaviEntity y)
		{
			if (x is null)
			{
				if (y is null)
					return true;

				return false;
			}

			if (y is null)
				return false;

			// Two distinct objects with the same Id count as equal, so a set built with this
			// comparer keeps only one of them.
			return x.Id == y.Id;
		}

		public int GetHashCode(ICitaviEntity obj)
		{
			if (obj is null)
				throw new ArgumentNullException(nameof(obj));

			// The hash comes from Id alone, so it agrees with Equals.
			return obj.Id.GetHashCode();
		}

		#endregion
	}

	public class IdEqualityComparer<T> : IEqualityComparer<T>
		where T : ICitaviEntity
	{
		/// <summary>
		/// A static field of a generic class exists once per closed type, so each T gets its own
		/// Default instance.
		/// </summary>
		static IdEqualityComparer<T> _default;

		IdEqualityComparer()
		{
		}

		public static IdEqualityComparer<T> Default
		{
			get
			{
				if (_default == null)
					_default = new IdEqualityComparer<T>();

				return _default;
			}
		}

		#region Overrides

		public bool Equals(T x, T y)
		{
			if (x is null)
			{
				if (y is null)
					return true;

				return false;
			}

			if (y is null)
				return false;

			return x.Id == y.Id;
		}

		public int GetHashCode(T obj)
		{
			if (obj is null)
				throw new ArgumentNullException(nameof(obj));

			return obj.Id.GetHashCode();
		}

		#endregion
	}
}
