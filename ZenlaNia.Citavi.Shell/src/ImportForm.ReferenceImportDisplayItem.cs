/*
 * Presents one reference in the import dialog's grid: a check state, a joined title, authors or
 * editors, the year, a duplicate status and child collections for additional information,
 * locations and project duplicates. The wrapper collection sets Reference through the explicit
 * SourceItem setter, and every derived property reads it without a null check, so it must be
 * assigned before any getter runs. Child collections and duplicate lists are built on first access
 * and then cached for the item's lifetime. Duplicate lookups go through the two comparers held by
 * ImportForm, one for the import cache and one for the project.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
  internal class ReferenceImportDisplayItem : IBindingCollectionWrapperItem<Reference>, IDisplayItem<Reference>, IDisposable
  {
    #region Variables

    private ReferenceImportAdditionalInformationDisplayCollection _additionalInformationDisplayCollection;
    /// <summary>
    /// Backing list for AdditionalInformation; it is filled once, so later edits to the reference
    /// do not add or remove rows.
    /// </summary>
    private NotificationCollection<ReferenceImportAdditionalInformation> _additionalInformation;
    private ReferenceImportLocationDisplayCollection _locations;

    /// <summary>
    /// Cached result of the import-side duplicate lookup; null means it has not been queried yet.
    /// </summary>
    private System.Collections.Generic.List<Reference> _importDuplicates;
    /// <summary>
    /// Project duplicates wrapped as a notification collection; it and its display collection are
    /// created together in ProjectDuplicates.
    /// </summary>
    private NotificationCollection<Reference> _projectDuplicates;
    private ReferenceImportProjectDuplicateDisplayCollection _projectDuplicatesDisplayCollection;


    #endregion

    public ReferenceImportDisplayItem()
    {

    }

    #region Interfaces

    #region IBindingCollectionWrapperItem<Reference> Members

    Reference IBindingCollectionWrapperItem<Reference>.SourceItem
    {
      get { return Reference; }
      set { Reference = value; }
    }

    #endregion

    #region IDisplayItem<Reference> Members

    Reference IDisplayItem<Reference>.SourceItem
    {
      get { return Reference; }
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
    /// Each member is checked for null because its lazy getter may never have been called. Nothing
    /// is released when disposing is false.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (_additionalInformation != null)
          _additionalInformation.ReleaseEvents();

        if (_additionalInformationDisplayCollection != null)
          _additionalInformationDisplayCollection.Dispose();

        if (_locations != null)
          _locations.Dispose();
      }
    }

    #endregion

    #region Properties

    public ReferenceImportAdditionalInformationDisplayCollection AdditionalInformation
    {
      get
      {
        if (_additionalInformation == null)
        {
          _additionalInformation = new NotificationCollection<ReferenceImportAdditionalInformation>(false, true, false, true);
          // The formatted reference row always comes first; the other rows follow in this fixed
          // order and only when the reference has a value for them.
          _additionalInformation.Add(new ReferenceImportAdditionalInformation(Reference, ReferencePropertyDescriptor.FormattedReference));
          if (Reference.Periodical != null)
            _additionalInformation.Add(new ReferenceImportAdditionalInformation(Reference, ReferencePropertyDescriptor.Periodical));
          if (!string.IsNullOrEmpty(Reference.Isbn))
            _additionalInformation.Add(new ReferenceImportAdditionalInformation(Reference, ReferencePropertyDescriptor.Isbn));
          if (!string.IsNullOrEmpty(Reference.Abstract.Text))
            _additionalInformation.Add(new ReferenceImportAdditionalInformation(Reference, ReferencePropertyDescriptor.Abstract));
          if (!string.IsNullOrEmpty(Reference.SourceOfBibliographicInformation))
            _additionalInformation.Add(new ReferenceImportAdditionalInformation(Reference, ReferencePropertyDescriptor.SourceOfBibliographicInformation));

          // The display collection is created with no grid (null) and wraps the list built above.
          _additionalInformationDisplayCollection = new ReferenceImportAdditionalInformationDisplayCollection(null, _additionalInformation);
        }
        return _additionalInformationDisplayCollection;
      }
    }

    public string AuthorsOrEditors
    {
      get
      {
        // Authors are used when the reference type has an authors core field and at least one
        // author; otherwise editors are used if the type has that field.
        if (Reference.HasCoreField(ReferenceTypeCoreFieldId.Authors) && Reference.Authors.Any())
        {
          // Example: with 60 authors, the first 50 are joined with "; " and " et al." is appended.
          if (Reference.Authors.Count > 50)
            return Reference.Authors.Take(50).ToString("; ") + " et al.";
          else
            return Reference.Authors.ToString();
        }
        else if (Reference.HasCoreField(ReferenceTypeCoreFieldId.Editors))
        {
          // One editor gets the singular suffix and more than one the plural; with zero editors no
          // branch matches and the dash below is returned.
          if (Reference.Editors.Count == 1)
            return Reference.Editors + " (" + Strings.Ed + ")";
          else if (Reference.Editors.Count > 50)
          {
            return Reference.Editors.Take(50).ToString("; ") + " et al." + " (" + Strings.Eds + ")";
          }
          else if (Reference.Editors.Count > 1)
          {
            return Reference.Editors + " (" + Strings.Eds + ")";
          }
        }
        // En dash shown when neither authors nor editors yield text.
        return "–";
      }
    }

    public bool Checked { get; set; }

    public string DuplicateInfo
    {
      get 
      {
        // Four outcomes: no duplicates gives an empty string, import only gives ImportDuplicate,
        // project only gives ProjectDuplicate, and both give ImportAndProjectDuplicate. Reading
        // ProjectDuplicates here triggers its lazy build.
        if (!ProjectDuplicates.Any())
        {
          return ImportDuplicates.Any() ? Strings.ImportDuplicate : string.Empty;
        }

        return ImportDuplicates.Any() ? Strings.ImportAndProjectDuplicate : Strings.ProjectDuplicate;
      }
    }
    
    public ReferenceImportLocationDisplayCollection Locations
    {
      get
      {
        if (_locations == null)
          _locations = new ReferenceImportLocationDisplayCollection(null, Reference);
        return _locations;
      }
    }

    internal System.Collections.Generic.List<Reference> ImportDuplicates
    {
      get
      {
        if (_importDuplicates == null)
          _importDuplicates = ImportForm.ImportReferencesDuplicateComparer.GetDuplicatesInCache(Reference, true);
        return _importDuplicates;
      }

    }

    public ReferenceImportProjectDuplicateDisplayCollection ProjectDuplicates
    {
      get
      {
        if (_projectDuplicates == null)
        {
          // Only _projectDuplicates is tested because both collections are always created together
          // in this block.
          var projectduplicates = ImportForm.ProjectReferencesDuplicateComparer.GetDuplicatesInCache(Reference, false);
          _projectDuplicates = new NotificationCollection<Reference>(false, true, true, false, projectduplicates);
          _projectDuplicatesDisplayCollection = new ReferenceImportProjectDuplicateDisplayCollection(null, _projectDuplicates);
        }

        return _projectDuplicatesDisplayCollection;
      }
    }

    /// <summary>
    /// Must be set before any other getter of this item is read.
    /// </summary>
    internal Reference Reference { get; set; }
    
    public string Title
    {
      get
      {
        if(string.IsNullOrEmpty(Reference.Title))
        {
          if(string.IsNullOrEmpty(Reference.Subtitle))
            return "–";
          else
            return Reference.Subtitle;
        }
        else
        {
          if(string.IsNullOrEmpty(Reference.Subtitle))
            return Reference.Title;
          else
          {
            // Title is non-empty here, so reading its last character is in range.
            switch (Reference.Title[Reference.Title.Length - 1])
            {
              case '!':
              case ',':
              case '.':
              case ':':
              case ';':
              case '?':
                // Title already ends with an non-alphanumeric character
                return Reference.Title + " " + Reference.Subtitle;
            }

            // Example: "Foo" and "Bar" give "Foo. Bar".
            return Reference.Title + ". " + Reference.Subtitle;
          }
        }
      }
    }

    public string Year
    {
      get { return Reference.YearResolved; }
    }

    #endregion
  }
}
