/*
 * A grid row for one series title, bound through the wrapper collection that assigns its title by
 * the explicit SourceItem setter. Its References and Editors row collections are built on first
 * read from the current title and kept. Setting a different title drops both cached collections so
 * they are built again for the new title; Dispose releases any that were built.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Grid row for one series title; its reference and editor collections are built on first access.
  /// </summary>
  internal class SeriesTitleListDisplayItem : IBindingCollectionWrapperItem<SeriesTitle>, IDisplayItem<SeriesTitle>, IDisposable
  {
    #region Variables
    private KeyedEntityListReferenceDisplayCollection _references;
    private SeriesTitleListEditorDisplayCollection _editors;
    SeriesTitle _seriesTitle;
    #endregion

    public SeriesTitleListDisplayItem()
    {
    }

    #region Interfaces

    /// <summary>
    /// The setter is the way the wrapper collection assigns the title; it goes through SeriesTitle
    /// so the cached collections follow the change.
    /// </summary>
    SeriesTitle IBindingCollectionWrapperItem<SeriesTitle>.SourceItem
    {
      get { return SeriesTitle; }
      set { SeriesTitle = value; }
    }

    SeriesTitle IDisplayItem<SeriesTitle>.SourceItem
    {
      get { return SeriesTitle; }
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

        if (_editors != null)
          _editors.Dispose();
      }
    }

    #endregion

    #region Properties

    public List<string> AdditionalInformation
    {
      get
      {
        // Holds at most one entry, the notes; tabs become spaces, so "a\tb" is shown as "a b".
        // Empty when there are no notes.
        var list = new List<string>(1);
        if (!string.IsNullOrEmpty(_seriesTitle?.Notes))
          list.Add(_seriesTitle.Notes.Replace("\t", " "));
        return list;
      }
    }

    public SeriesTitleListEditorDisplayCollection Editors
    {
      get
      {
        if (_editors == null)
        {
          // Without a title nothing is cached, so a later read after a title is set still builds
          // the collection.
          if (_seriesTitle == null) return null;

          // No grid is passed; the collection only wraps the title's editors.
          _editors = new SeriesTitleListEditorDisplayCollection(null, _seriesTitle.Editors);
        }

        return _editors;
      }
    }

    public string Name
    {
      get
      {
        return SeriesTitle?.Name;
      }
    }

    public KeyedEntityListReferenceDisplayCollection References
    {
      get
      {
        if (_references == null)
        {
          if (_seriesTitle == null) return null;

          _references = new KeyedEntityListReferenceDisplayCollection(null, _seriesTitle.References);
        }

        return _references;
      }
    }

    internal SeriesTitle SeriesTitle
    {
      get { return _seriesTitle; }

      private set
      {
        // Setting the same title again keeps the cached collections.
        if (value == _seriesTitle) return;
        _references = null;
        _editors = null;
        _seriesTitle = value;
      }
    }
    #endregion
  }
}
