/*
 * Wraps one additional-information entry of an imported reference (a property paired with that
 * reference) as a grid row, showing the property's localized name and its value as text. The
 * wrapper collection assigns the entry through the explicit SourceItem setter, while the display
 * interface only reads it back through Info.
 */
using System;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class ReferenceImportAdditionalInformationDisplayItem : IBindingCollectionWrapperItem<ReferenceImportAdditionalInformation>, IDisplayItem<ReferenceImportAdditionalInformation>
  {
    public ReferenceImportAdditionalInformationDisplayItem()
    {

    }

    #region Interfaces

    #region IBindingCollectionWrapperItem<ReferenceImportAdditionalInformation> Members

    ReferenceImportAdditionalInformation IBindingCollectionWrapperItem<ReferenceImportAdditionalInformation>.SourceItem
    {
      get { return Info; }
      set { Info = value; }
    }

    #endregion

    #region IDisplayItem<ReferenceImportAdditionalInformation> Members

    ReferenceImportAdditionalInformation IDisplayItem<ReferenceImportAdditionalInformation>.SourceItem
    {
      get { return Info; }
    }

    #endregion

    #endregion

    #region Properties

    internal ReferenceImportAdditionalInformation Info { get; private set; }

    public string PropertyName
    {
      get { return Info.Property.GetNameLocalized(Info.Reference); }
    }

    public string Text
    {
      get
      {
        // Only the abstract property gets extra preparation before its value is formatted.
        if (Info.Property.PropertyId == ReferencePropertyId.Abstract)
        {
          // When the reference's project has no citation style id (Guid.Empty), the active project
          // shell's citation style is copied onto it first, so the abstract is formatted with that
          // style instead of none.
          if (((CitaviEntity)Info.Reference).Project.ProjectUserSettings.CitationStyleId == Guid.Empty)
          {
            ((CitaviEntity)Info.Reference).Project.ProjectUserSettings.CitationStyle = Program.ActiveProjectShell.Project.ProjectUserSettings.CitationStyle;
          }
        }

        // Each tab in the formatted value is replaced by one space; for example "a\tb" is shown as
        // "a b".
        return Info.Property.GetValueAsString(Info.Reference).Replace("\t", " ");
      }
    }

    #endregion
  }
}
