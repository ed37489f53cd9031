/*
 * Holds two citation containers: a read-only list tied to the CitationManager that owns it, and a
 * keyed collection that indexes citations by Reference.Id, so it holds at most one citation per
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Citations
{
	public abstract class CitationCollection<T> : System.Collections.ObjectModel.ReadOnlyCollection<T> where T : Citation
	{
		#region Properties

		public CitationManager CitationManager { get; private set; }

		#endregion

		#region Constructor
		internal CitationCollection(IList<T> list, CitationManager citationManager)
			: base(list)
		{
			CitationManager = citationManager;
		}
		#endregion
	}

	internal class CitationKeyedCollection<TItem> : System.Collections.ObjectModel.KeyedCollection<Guid, TItem> where TItem : Citation
	{
		#region Properties

		internal IList<TItem> Items { get { return base.Items; } }

		#endregion

		#region Constructor
		public CitationKeyedCollection() { }

		#endregion

		#region Methods
		/// <summary>
		/// Removes any citation stored under the same Reference.Id before adding, so the new item
		/// ends up last and Add never throws for a duplicate key.
		/// </summary>
		public void Replace(TItem item) 
		{
			var key = GetKeyForItem(item);
			Remove(key);
			base.Add(item);
		}

		protected override Guid GetKeyForItem(TItem item)
		{
			return item.Reference.Id;
		}

		public TItem GetItem(Guid key)
		{
			// Returns null instead of throwing KeyNotFoundException when no citation has this key.
			if (Contains(key))
				return this[key];
			return null;
		}
		#endregion
	}
}
