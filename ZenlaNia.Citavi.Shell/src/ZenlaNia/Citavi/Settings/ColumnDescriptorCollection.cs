/*
 * Describes grid columns and keeps them in an ordered list whose keys are compared ordinally and
 * without regard to case. ColumnDescriptor carries one column's key, width, layout origin and
 * span, sort state and grouping flag, and reads and writes itself as an XML element.
 * ColumnDescriptorCollection wraps a List and blocks the generic interface's Add and Insert, so
 * new columns go through its own overloads. The key-based Insert overloads reject empty or
 * duplicate keys and negative widths. The collection writes one ColumnDescriptor child element per
 * entry, and reads each one back through its own subtree reader.
 */
using System.ComponentModel;
using System.Linq;
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using System.Collections.Generic;
using ZenlaNia.Citavi;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// One column entry; a column built without a width is 100 wide, unsorted and not grouped.
	/// </summary>
	public class ColumnDescriptor
	{
		private bool _isGroupByColumn = false;
		private string _key = string.Empty;
		private int _sortIndex = 0;
		private ColumnSortIndicator _sortIndicator = ColumnSortIndicator.None;
		private int _width = 100;

		/// <summary>
		/// Used by the collection's LoadXml, which fills the fields from XML after construction.
		/// </summary>
		internal ColumnDescriptor()
		{
		}

		public ColumnDescriptor(string key)
		{
			_key = key;
		}

		public ColumnDescriptor(string key, int width) : this(key)
		{
			_width = width;
		}

		public bool Hidden { get; set; }

		public bool IsGroupByColumn
		{
			get
			{
				return _isGroupByColumn;
			}
			set
			{
				_isGroupByColumn = value;
			}
		}

		[JsonProperty]
		public string Key
		{
			get
			{
				return _key;
			}
			internal set
			{
				_key = value;
			}
		}

		public int OriginX { get; set; }

		public int SortIndex
		{
			get
			{
				return _sortIndex;
			}
			set
			{
				_sortIndex = value;
			}
		}

		public ColumnSortIndicator SortIndicator
		{
			get
			{
				return _sortIndicator;
			}
			set
			{
				if (_sortIndicator == value) return;
				_sortIndicator = value;
			}
		}

		public int SpanX { get; set; }

		public int Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void LoadXml(XmlReader r)
		{
			// Sets the field that matches each element name and skips names it does not know;
			// SortIndicator text that is not an enum name makes Enum.Parse throw.
			while (XmlReaderUtility.ReadToElement(r))
			{
				switch (r.Name)
				{
					case "IsGroupByColumn":
						_isGroupByColumn = r.ReadElementContentAsBoolean();
						break;

					case "Key":
						_key = r.ReadElementContentAsString();
						break;

					case "OriginX":
						OriginX = r.ReadElementContentAsInt();
						break;

					case "SpanX":
						SpanX = r.ReadElementContentAsInt();
						break;

					case "SortIndex":
						_sortIndex = r.ReadElementContentAsInt();
						break;

					case "SortIndicator":
						_sortIndicator = (ColumnSortIndicator)System.Enum.Parse(typeof(ColumnSortIndicator), r.ReadElementContentAsString());
						break;

					case "Width":
						_width = r.ReadElementContentAsInt();
						break;
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void SaveXml(XmlWriterSafe w, string localName)
		{
			// OriginX, SpanX, the sort pair and the group flag are written only when they differ
			// from their defaults, so LoadXml leaves them at those defaults when an element is
			// absent; SortIndex is written only together with a sort indicator.
			w.WriteStartElement(localName);
				w.WriteElementString("Key", _key);

				if (OriginX != 0) w.WriteElementString("OriginX", OriginX.ToString());
				if (SpanX != 0) w.WriteElementString("SpanX", SpanX.ToString());

				w.WriteElementString("Width", _width.ToString());
				if (SortIndicator != ColumnSortIndicator.None)
				{
					w.WriteElementString("SortIndicator", SortIndicator.ToString());
					w.WriteElementString("SortIndex", SortIndex.ToString());
				}
				// Written in lowercase because XML boolean parsing in LoadXml accepts true but not
				// the True produced by Boolean.ToString.
				if (IsGroupByColumn) w.WriteElementString("IsGroupByColumn", IsGroupByColumn.ToString().ToLowerInvariant());
			w.WriteEndElement();
		}
	}

	[JsonObjectAttribute]
	public sealed class ColumnDescriptorCollection : IList<ColumnDescriptor>
	{
		private List<ColumnDescriptor> _innerList;

		public ColumnDescriptorCollection()
		{
			_innerList = new List<ColumnDescriptor>();
		}

		public int Count
		{
			get
			{
				return _innerList.Count;
			}
		}

		/// <summary>
		/// Kept private so callers cannot swap the list; the JsonProperty mark still lets the JSON
		/// serializer read and replace it.
		/// </summary>
		[JsonProperty]
		private List<ColumnDescriptor> Items
		{
			get
			{
				return _innerList;
			}
			set
			{
				_innerList = value;
			}
		}

		public ColumnDescriptor this[int index]
		{
			get
			{
				return _innerList[index];
			}
			set
			{
				// Replacing an entry by index is refused; columns change through Insert, Add and
				// Remove.
				throw new System.NotSupportedException();
			}
		}

		public ColumnDescriptor this[string key]
		{
			get
			{
				// Returns null when no key matches.
				return _innerList.Find(item => System.StringComparer.OrdinalIgnoreCase.Compare(item.Key, key) == 0);
			}
		}

		void IList<ColumnDescriptor>.Insert(int index, ColumnDescriptor item)
		{
			throw new System.InvalidOperationException("Use Insert(string key) to insert a column.");
		}

		/// <summary>
		/// Reached only through an ICollection reference; the public Add overloads go through
		/// Insert instead.
		/// </summary>
		void ICollection<ColumnDescriptor>.Add(ColumnDescriptor item)
		{
			throw new System.InvalidOperationException("Use Add(string key) to insert a column.");
		}

		public void Add(ColumnDescriptor columnDescriptor)
		{
			// Appends by inserting at Count; unlike the key-based overloads, it adds the given
			// object with no key or width checks.
			Insert(Count, columnDescriptor);
		}

		public ColumnDescriptor Add(string key)
		{
			return Insert(Count, key);
		}

		public ColumnDescriptor Add(string key, int width)
		{
			return Insert(Count, key, width);
		}

		public ColumnDescriptor Add(string key, int width, bool isGroupByColumn)
		{
			return Insert(Count, key, width, isGroupByColumn);
		}

		public void Clear()
		{
			_innerList.Clear();
		}

		public bool Contains(string key)
		{
			return _innerList.Any(item => System.StringComparer.OrdinalIgnoreCase.Compare(item.Key, key) == 0);
		}

		public bool Contains(ColumnDescriptor columnDescriptor)
		{
			return _innerList.Contains(columnDescriptor);
		}

		void ICollection<ColumnDescriptor>.CopyTo(ColumnDescriptor[] array, int arrayIndex)
		{
			_innerList.CopyTo(array, arrayIndex);
		}

		bool ICollection<ColumnDescriptor>.IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public IEnumerator<ColumnDescriptor> GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int IndexOf(ColumnDescriptor columnDescriptor)
		{
			return _innerList.IndexOf(columnDescriptor);
		}

		public int IndexOf(string key)
		{
			return _innerList.FindIndex(item => System.StringComparer.OrdinalIgnoreCase.Compare(item.Key, key) == 0);
		}

		/// <summary>
		/// Lowest-level insert that every overload ends in; it checks neither key nor width.
		/// </summary>
		internal void Insert(int index, ColumnDescriptor item)
		{
			_innerList.Insert(index, item);
		}

		public ColumnDescriptor Insert(int index, string key)
		{
			return Insert(index, key, 100, false);
		}

		public ColumnDescriptor Insert(int index, string key, int width)
		{
			return Insert(index, key, width, false);
		}

		public ColumnDescriptor Insert(int index, string key, bool isGroupByColumn)
		{
			return Insert(index, key, 100, isGroupByColumn);
		}

		public ColumnDescriptor Insert(int index, string key, int width, bool isGroupByColumn)
		{
			// An empty key is reported as an ArgumentNullException too. Example: while a column
			// keyed Title exists, Insert(0, "title") throws because the key comparison ignores
			// case.
			if (string.IsNullOrEmpty(key)) throw new System.ArgumentNullException("key");
			if (width < 0) throw new System.ArgumentException();
			if (_innerList.Any(item => System.StringComparer.OrdinalIgnoreCase.Compare(item.Key, key) == 0)) throw new System.ArgumentException();

			var newColumn = new ColumnDescriptor(key, width);
			newColumn.IsGroupByColumn = isGroupByColumn;
			Insert(index, newColumn);
			return newColumn;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void LoadXml(XmlReader r)
		{
			// Each ColumnDescriptor element is read through a subtree reader, so the descriptor's
			// own loop stops at that element's end tag. Entries are appended after any already
			// present, without duplicate checks.
			while (r.ReadToFollowing("ColumnDescriptor"))
			{
				using (var elementReader = r.ReadSubtree())
				{
					var descriptor = new ColumnDescriptor();
					descriptor.LoadXml(elementReader);
					_innerList.Add(descriptor);
				}
			}
		}

		public void Remove(string key)
		{
			// Removes every entry with a matching key; an absent key leaves the list unchanged.
			_innerList.RemoveAll(item => System.StringComparer.OrdinalIgnoreCase.Compare(item.Key, key) == 0);
		}

		public bool Remove(ColumnDescriptor item)
		{
			return _innerList.Remove(item);
		}

		public void RemoveAt(int index)
		{
			_innerList.RemoveAt(index);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void SaveXml(XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);
			// Writes the entries in list order, which is the column order that LoadXml restores.
			foreach (var descriptor in this)
				descriptor.SaveXml(w, "ColumnDescriptor");
			w.WriteEndElement();
		}
	}
}
