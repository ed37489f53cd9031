/*
 * Presents one person as a grid row: full name, notes as additional text, and lazily built
 * collections of the person's series titles and references. Assigning a different person through
 * the wrapper setter clears both cached collections so the next reads build them for the new
 * person. Dispose disposes whichever of the two collections exist; the getters return null when no
 * person is set.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class PersonListDisplayItem : IBindingCollectionWrapperItem<Person>, IDisplayItem<Person>, IDisposable
  {
    #region Variables
    private PersonListSeriesTitleDisplayCollection _seriesTitles;
    private KeyedEntityListReferenceDisplayCollection _references;
    Person _person;
    #endregion

    public PersonListDisplayItem()
    {

    }

    #region Interfaces

    #region IBindingCollectionWrapperItem<Person> Members

    Person IBindingCollectionWrapperItem<Person>.SourceItem
    {
      get { return Person; }
      set { Person = value; }
    }

    #endregion

    #region IDisplayItem<Person> Members

    Person IDisplayItem<Person>.SourceItem
    {
      get { return Person; }
    }

    #endregion

    #endregion

    #region Methods


    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Each collection is checked for null since its getter may never have run; nothing is done
    /// when disposing is false.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (_references != null)
          _references.Dispose();

        if (_seriesTitles != null)
          _seriesTitles.Dispose();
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

          if (!string.IsNullOrEmpty(_person.Notes))
            list.Add(_person.Notes.Replace("\t", " "));

        return list;
      }
    }
    
    public PersonListSeriesTitleDisplayCollection SeriesTitles
    {
      get
      {
        if (_seriesTitles == null)
        {
          // With no person, null is returned and nothing is cached, so a later read can still
          // build the collection.
          if (_person == null) return null;

          _seriesTitles = new PersonListSeriesTitleDisplayCollection(null, _person.SeriesTitles);
        }
          
        return _seriesTitles;
      }
    }

    public string Name
    {
      get
      {
        // Reads Person directly, so a person must be assigned before this getter runs.
        return Person.FullName;
      }
    }
    public KeyedEntityListReferenceDisplayCollection References
    {
      get
      {
        if (_references == null)
        {
          // Same null handling as SeriesTitles: no person means null and nothing cached.
          if (_person == null) return null;

          // The collection is created with no grid (null) over the person's references.
          _references = new KeyedEntityListReferenceDisplayCollection(null, _person.References);
        }
        
        return _references; 
      }
    }

    internal Person Person
    {
      get { return _person; }

      private set
      {
        // Both cached collections are dropped here so they are rebuilt for the new person.
        if (value == _person) return;
        _references = null;
        _seriesTitles = null;
        _person = value;
      }
    }
    #endregion
  }
}
