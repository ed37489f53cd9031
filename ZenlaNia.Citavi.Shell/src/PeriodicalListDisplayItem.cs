/*
 * Wraps one periodical as a grid row. The binding collection sets the periodical through the
 * explicit SourceItem. The row shows the periodical's name and its notes, and it builds a
 * reference collection from the periodical's references on first read. Changing the periodical
 * drops that cached collection, and disposing the row disposes it.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Grid row for one periodical; its reference collection is built on first access.
  /// </summary>
  internal class PeriodicalListDisplayItem : IBindingCollectionWrapperItem<Periodical>, IDisplayItem<Periodical>, IDisposable
  {
    #region Variables
    private KeyedEntityListReferenceDisplayCollection _references;
    Periodical _periodical;
    #endregion

    public PeriodicalListDisplayItem()
    {
    }

    #region Interfaces

    Periodical IBindingCollectionWrapperItem<Periodical>.SourceItem
    {
      get { return Periodical; }
      set { Periodical = value; }
    }

    Periodical IDisplayItem<Periodical>.SourceItem
    {
      get { return Periodical; }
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
        var list = new List<string>(1);
        // No notes give an empty list; otherwise there is one entry, with each tab replaced by a
        // space.
        if (!string.IsNullOrEmpty(_periodical?.Notes))
          list.Add(_periodical.Notes.Replace("\t", " "));
        return list;
      }
    }

    public string Name
    {
      get
      {
        return Periodical?.Name;
      }
    }

    public KeyedEntityListReferenceDisplayCollection References
    {
      get
      {
        if (_references == null)
        {
          // While no periodical is set, this returns null and caches nothing, so a read after the
          // periodical is set still builds the collection.
          if (_periodical == null) return null;

          _references = new KeyedEntityListReferenceDisplayCollection(null, _periodical.References);
        }

        return _references;
      }
    }

    internal Periodical Periodical
    {
      get { return _periodical; }

      private set
      {
        // Setting the same periodical keeps the cached collection. A different one clears it, so
        // the next read of References builds one for the new periodical.
        if (value == _periodical) return;
        _references = null;
        _periodical = value;
      }
    }
    #endregion
  }
}
