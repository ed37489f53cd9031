/*
 * Display row for one keyword that lazily builds nested display collections of the keyword's
 * references and knowledge items. The collections are created on first read, cached, and dropped
 * when a different keyword is assigned through SourceItem. Dispose releases whichever collections
 * are still cached.
 */
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
	internal class KeywordListDisplayItem : IBindingCollectionWrapperItem<Keyword>, IDisplayItem<Keyword>, IDisposable
	{
		#region Properties

		#region Public

		/// <summary>
		/// Builds a new list on each read with at most one entry, the keyword's notes with tabs
		/// replaced by spaces, e.g. "a\tb" becomes "a b"; empty or null notes give an empty list.
		/// </summary>
		public List<string> AdditionalInformation
		{
			get
			{
				var list = new List<string>(1);

				if(!string.IsNullOrEmpty(_keyword.Notes))
					list.Add(_keyword.Notes.Replace("\t", " "));

				return list;
			}
		}

		public KeywordListKnowledgeItemDisplayCollection KnowledgeItems
		{
			get
			{
				if(_knowledgeItems == null)
				{
					if(_keyword == null)
						return null;
					// Created without a grid, since it only serves as nested data for this row.
					_knowledgeItems = new KeywordListKnowledgeItemDisplayCollection(null, _keyword.KnowledgeItems);
				}
				return _knowledgeItems;
			}
		}

		/// <summary>
		/// Uses the full name rather than a short name.
		/// </summary>
		public string Name => Keyword.FullName;

		public KeyedEntityListReferenceDisplayCollection References
		{
			get
			{
				if(_references == null)
				{
					if(_keyword == null)
						return null;
					_references = new KeyedEntityListReferenceDisplayCollection(null, _keyword.References);
				}

				return _references;
			}
		}

		#endregion

		#region Internal

		internal Keyword Keyword
		{
			get => _keyword;
			private set
			{
				// Reassigning the same keyword keeps the cached collections.
				if(value == _keyword)
					return;

				// Dropped so the next read rebuilds the references and knowledge items for the new keyword.
				_references = null;
				_knowledgeItems = null;
				_keyword = value;
			}
		}

		#endregion

		#endregion

		#region Fields

		KeywordListKnowledgeItemDisplayCollection _knowledgeItems;
		KeyedEntityListReferenceDisplayCollection _references;
		Keyword _keyword;

		#endregion

		#region Methods

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only collections still cached are disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				_knowledgeItems?.Dispose();
				_references?.Dispose();
			}
		}

		#endregion

		#region Interface Implementations

		#region IBindingCollectionWrapperItem<Keyword>

		Keyword IBindingCollectionWrapperItem<Keyword>.SourceItem
		{
			get => Keyword;
			set => Keyword = value;
		}

		#endregion

		#region IDisplayItem

		Keyword IDisplayItem<Keyword>.SourceItem => Keyword;

		#endregion

		#endregion
	}
}
