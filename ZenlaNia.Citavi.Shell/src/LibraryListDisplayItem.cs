/*
 * Presents one library as a grid row: its full name, its notes as additional text and a sorted,
 * lazily built collection of its locations. Assigning a different library through the wrapper
 * setter clears the cached locations collection so the next read builds one for the new library;
 * Dispose disposes whichever locations collection is cached at that time.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class LibraryListDisplayItem : IBindingCollectionWrapperItem<Library>, IDisplayItem<Library>, IDisposable
  {
    #region Variables
    Library _library;
    private LibraryListLocationDisplayCollection _locations;
    #endregion

    public LibraryListDisplayItem()
    {

    }

    #region Interfaces

    #region IBindingCollectionWrapperItem<Library> Members

    Library IBindingCollectionWrapperItem<Library>.SourceItem
    {
      get { return Library; }
      set { Library = value; }
    }

    #endregion

    #region IDisplayItem<Library> Members

    Library IDisplayItem<Library>.SourceItem
    {
      get { return Library; }
    }

    #endregion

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
        if (_locations != null)
          _locations.Dispose();
      }
    }

    #endregion

    #region Properties
    /// <summary>
    /// Gets additional information.
    /// </summary>
    /// <value>The additional information.</value>
    public List<string> AdditionalInformation
    {
      get
      {
        // Holds at most one entry, the notes with each tab replaced by a space; null or empty
        // notes give an empty list.
        var list = new List<string>(1);

        if (!string.IsNullOrEmpty(_library.Notes))
          list.Add(_library.Notes.Replace("\t", " "));

       return list;
      }
    }

    public string Name
    {
      get { return Library.FullName; }
    }

    internal Library Library
    {
      get { return _library; }

      private set
      {
        // Same library again keeps the cached locations collection.
        if (value == _library) return;
        _locations = null;
        _library = value;
      }
    }

    public LibraryListLocationDisplayCollection Locations
    {
      get
      {
        if (_locations == null)
        {
          // With no library, null is returned and nothing is cached, so a later read tries again.
          if (_library == null) return null;

          // AutoSort is switched on with notifications suspended around the change; once set it
          // stays true, so later reads skip this.
          if (!_library.Locations.AutoSort)
          {
            _library.Locations.SuspendNotification();
            _library.Locations.AutoSort = true;
            _library.Locations.ResumeNotification();
          }

          _locations = new LibraryListLocationDisplayCollection(null, _library.Locations);
        }
        return _locations;
      }
    }

    #endregion
  }
}
