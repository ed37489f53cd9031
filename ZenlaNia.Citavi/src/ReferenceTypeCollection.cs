/*
 * A list of reference types that callers can read but not change. Every public IList or
 * ICollection member that would change it throws InvalidOperationException, and only the internal
 * Add can fill it. Types are found by position or by ReferenceTypeId.
 */
namespace ZenlaNia.Citavi
{
	[System.Serializable]
	public sealed class ReferenceTypeCollection : System.Collections.Generic.IList<ReferenceType>
	{
		private System.Collections.Generic.List<ReferenceType> _innerList = new System.Collections.Generic.List<ReferenceType>();

		public int Count { get { return _innerList.Count; } }
		/// <summary>
		/// The setter exists only to satisfy IList and always throws.
		/// </summary>
		public ReferenceType this[int index] { get { return _innerList[index]; } set { throw new System.InvalidOperationException("This collection is read only"); } }
		/// <summary>
		/// Scans the list in order and returns the first type with a matching id, or the default
		/// value if none matches.
		/// </summary>
		public ReferenceType this[ReferenceTypeId referenceTypeId] { get { return _innerList.Find(s => s.ReferenceTypeId == referenceTypeId); } }

		/// <summary>
		/// Only code in this assembly can grow the list. Duplicates are not checked.
		/// </summary>
		internal void Add(ReferenceType referenceType)
		{
			_innerList.Add(referenceType);
		}

		public bool Contains(ReferenceType item)
		{
			return _innerList.Contains(item);
		}

		public int IndexOf(ReferenceType referenceType) => _innerList.IndexOf(referenceType);
		
		System.Collections.Generic.IEnumerator<ReferenceType> System.Collections.Generic.IEnumerable<ReferenceType>.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		#region IList and ICollection not Supported
		void System.Collections.Generic.IList<ReferenceType>.Insert(int index, ReferenceType item) { throw new System.InvalidOperationException("This collection is read only"); }
		void System.Collections.Generic.IList<ReferenceType>.RemoveAt(int index) { throw new System.InvalidOperationException("This collection is read only"); }

		void System.Collections.Generic.ICollection<ReferenceType>.Add(ReferenceType item) { throw new System.InvalidOperationException("This collection is read only"); }
		void System.Collections.Generic.ICollection<ReferenceType>.Clear() { throw new System.InvalidOperationException("This collection is read only"); }
		/// <summary>
		/// CopyTo is the one blocked-interface member that works, since it only reads the list.
		/// </summary>
		void System.Collections.Generic.ICollection<ReferenceType>.CopyTo(ReferenceType[] array, int arrayIndex) { _innerList.CopyTo(array, arrayIndex); }
		/// <summary>
		/// ICollection reports the list as read-only, even though the internal Add can still grow
		/// it.
		/// </summary>
		bool System.Collections.Generic.ICollection<ReferenceType>.IsReadOnly { get { return true; } }
		bool System.Collections.Generic.ICollection<ReferenceType>.Remove(ReferenceType item) { throw new System.InvalidOperationException("This collection is read only"); }
		/// <summary>
		/// This public Add(object) throws NotSupportedException, unlike the other blocked members,
		/// which throw InvalidOperationException.
		/// </summary>
		public void Add(object o) { throw new System.NotSupportedException(); }
		#endregion
	}
}
