using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// One extra detail of a reference offered for import: the reference and the property to show.
  /// </summary>
  internal class ReferenceImportAdditionalInformation
  {
    public ReferenceImportAdditionalInformation(Reference reference, ReferencePropertyDescriptor property)
    {
      Reference = reference;
      Property = property;
    }

    #region Properties

    public ReferencePropertyDescriptor Property { get; }

    public Reference Reference { get; }

    #endregion
  }

  /// <summary>
  /// The extra details of one reference offered for import, as grid rows.
  /// </summary>
  internal class ReferenceImportAdditionalInformationDisplayCollection : BindingCollectionWrapper<ReferenceImportAdditionalInformation, ReferenceImportAdditionalInformationDisplayItem>
  {
    public ReferenceImportAdditionalInformationDisplayCollection(UltraGrid ultraGrid, NotificationCollection<ReferenceImportAdditionalInformation> additionalInformation)
      : base(ultraGrid, additionalInformation)
    {
    }
  }

  /// <summary>
  /// The references offered for import, as rows of the import grid.
  /// </summary>
  internal class ReferenceImportDisplayCollection : BindingCollectionWrapper<Reference, ReferenceImportDisplayItem>
  {
    public ReferenceImportDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Reference> references)
      : base(ultraGrid, references)
    {
    }

    /// <summary>
    /// The display items hold event hooks of their lazily built child collections; they are released with the collection.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        foreach (var item in this) item.Dispose();
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The references of the project that duplicate a reference offered for import, shown below it.
  /// </summary>
  internal class ReferenceImportProjectDuplicateDisplayCollection : BindingCollectionWrapper<Reference, ReferenceImportDisplayItem>
  {
    public ReferenceImportProjectDuplicateDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Reference> projectDuplicates)
      : base(ultraGrid, projectDuplicates)
    {
    }
  }
}
