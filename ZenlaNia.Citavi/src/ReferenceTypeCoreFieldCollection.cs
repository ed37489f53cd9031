/*
 * An ordered list of a reference type's core fields. Callers can read and enumerate it, but only
 * code in this assembly can add to it. Fields are found by position or by CoreFieldId. Lookups by
 * id scan in order and return the first match. When nothing matches, the indexer gives null and
 * TryGetCoreField returns false.
 */
using System.Linq;

namespace ZenlaNia.Citavi
{
	[System.Serializable]
	public sealed class ReferenceTypeCoreFieldCollection : System.Collections.Generic.IEnumerable<ReferenceTypeCoreField>
	{
		private System.Collections.Generic.List<ReferenceTypeCoreField> _innerList = new System.Collections.Generic.List<ReferenceTypeCoreField>();

		public int Count { get { return _innerList.Count; } }
		/// <summary>
		/// An index outside the list throws, as List&lt;T&gt; does.
		/// </summary>
		public ReferenceTypeCoreField this[int index] { get { return _innerList[index]; } }
		public ReferenceTypeCoreField this[ReferenceTypeCoreFieldId identifier] { get { return _innerList.Find(s => s.CoreFieldId == identifier); } }
		internal void Add(ReferenceTypeCoreField coreField)
		{
			_innerList.Add(coreField);
		}

		/// <summary>
		/// These overloads build the field, with a height of 1 by default, and store it. Nothing
		/// stops two fields from sharing an id; lookups by id then see only the earlier one.
		/// </summary>
		internal void Add(ReferenceType referenceType, ReferenceTypeCoreFieldId coreFieldId)
		{
			Add(referenceType, coreFieldId, 1);
		}

		internal void Add(ReferenceType referenceType, ReferenceTypeCoreFieldId coreFieldId, int height)
		{
			Add(new ReferenceTypeCoreField(referenceType, coreFieldId, height));
		}

		/// <summary>
		/// Matches by object reference, because ReferenceTypeCoreField does not override Equals.
		/// </summary>
		public bool Contains(ReferenceTypeCoreField item)
		{
			return _innerList.Contains(item);
		}

		public bool Contains(ReferenceTypeCoreFieldId coreFieldId)
		{
			return _innerList.Any(item => item.CoreFieldId == coreFieldId);
		}

		/// <summary>
		/// Returns -1 for a field not in this list. This is the value ReferenceTypeCoreField.Index
		/// reports in that case.
		/// </summary>
		public int IndexOf(ReferenceTypeCoreField coreFieldId) => _innerList.IndexOf(coreFieldId);

		System.Collections.Generic.IEnumerator<ReferenceTypeCoreField> System.Collections.Generic.IEnumerable<ReferenceTypeCoreField>.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}
		public bool TryGetCoreField(ReferenceTypeCoreFieldId coreFieldId, out ReferenceTypeCoreField coreField)
		{
			coreField = _innerList.Find(f => f.CoreFieldId == coreFieldId);
			return coreField != null;
		}
		/// <summary>
		/// This public Add(object) always throws NotSupportedException.
		/// </summary>
		public void Add(object o) { throw new System.NotSupportedException(); }
	}
}
