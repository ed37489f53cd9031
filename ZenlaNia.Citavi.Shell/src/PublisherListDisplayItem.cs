/*
 * Wraps one publisher as a grid row. Both SourceItem views read the internal Publisher property,
 * and the binding wrapper sets it through the explicit setter. The references collection is built
 * from the publisher's references on the first read of References, cleared when a different
 * publisher is assigned, and disposed together with the item. Notes are shown as a list with at
 * most one entry, with tabs turned into spaces.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Grid row for one publisher; its reference collection is built on first access.
  /// </summary>
  internal class PublisherListDisplayItem : IBindingCollectionWrapperItem<Publisher>, IDisplayItem<Publisher>, IDisposable
  {
    #region Variables
    private KeyedEntityListReferenceDisplayCollection _references;
    Publisher _publisher;
    #endregion

    public PublisherListDisplayItem()
    {
    }

    #region Interfaces

    Publisher IBindingCollectionWrapperItem<Publisher>.SourceItem
    {
      get { return Publisher; }
      set { Publisher = value; }
    }

    Publisher IDisplayItem<Publisher>.SourceItem
    {
      get { return Publisher; }
    }

    #endregion

    #region Methods

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (_references != null)
          _references.Dispose();
      }
    }

    #endregion

    #region Properties

    public List<string> AdditionalInformation
    {
      get
      {
        // Null or empty notes give an empty list; "a\tb" becomes "a b".
        var list = new List<string>(1);
        if (!string.IsNullOrEmpty(_publisher?.Notes))
          list.Add(_publisher.Notes.Replace("\t", " "));
        return list;
      }
    }

    public string Name
    {
      get
      {
        return Publisher?.Name;
      }
    }

    public KeyedEntityListReferenceDisplayCollection References
    {
      get
      {
        if (_references == null)
        {
          // With no publisher yet, this returns null and keeps the cache empty, so a read after
          // the publisher is set still builds the collection.
          if (_publisher == null) return null;

          _references = new KeyedEntityListReferenceDisplayCollection(null, _publisher.References);
        }

        return _references;
      }
    }

    internal Publisher Publisher
    {
      get { return _publisher; }

      private set
      {
        // Assigning the same publisher keeps the cached collection. A different one clears it, so
        // References rebuilds from the new publisher's references.
        if (value == _publisher) return;
        _references = null;
        _publisher = value;
      }
    }
    #endregion
  }
}
