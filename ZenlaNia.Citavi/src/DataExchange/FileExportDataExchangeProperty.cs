/*
 * Holds the settings for exporting references to a file: the target file name, BibTeX settings,
 * attachment options, reference selection and TeX source file. Clone copies the persisted settings
 * into a new instance, and LoadDetails fills them in from an XML settings element. ToString gives
 * a display label, falling back to a clipboard label when no file name is set.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.DataExchange
{
  public class FileExportDataExchangeProperty : DataExchangeProperty, IExportDataExchangeProperty
  {
    #region Constructors

    [JsonConstructor]
    public FileExportDataExchangeProperty() { }

    #endregion
    #region Public Properties

    /// <summary>
    /// Gets or sets the settings related to the TransformerBibTeXExport.
    /// </summary>
    /// <value>The transformer bibte x export settings.</value>
    public TransformerBibTeXExportSettings BibTeXExportSettings { get; set; }
    /// <summary>
    /// The references to export are set at run time and left out of JSON.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<Reference> ExportReferences { get; set; }
    public string FileName { get; set; }
    public bool IncludeAttachments { get; set; }
    public string ExportAttachmentsFolderName { get; set; }
    public ReferenceSelection ReferenceSelection { get; set; }
    public string TeXSourceFileName { get; set; }

    #endregion
    #region Public Methods

    /// <summary>
    /// BibTeXExportSettings gets its own copy through its Clone, so changes to it do not reach the
    /// original. ExportReferences is not carried over.
    /// </summary>
    public override DataExchangeProperty Clone() => new FileExportDataExchangeProperty
    {
      FileName = this.FileName,
      BibTeXExportSettings = this.BibTeXExportSettings == null ? null : this.BibTeXExportSettings.Clone(),
      ProjectName = this.ProjectName,
      ReferenceSelection = this.ReferenceSelection,
      TeXSourceFileName = this.TeXSourceFileName,
      TransformerId = this.TransformerId,
      IncludeAttachments = this.IncludeAttachments,
    };

    /// <summary>
    /// Name wins when it is set. Otherwise an empty file name means the export goes to the
    /// clipboard.
    /// </summary>
    public override string ToString()
    {
      if (!string.IsNullOrEmpty(Name))
        return Name;
      if (String.IsNullOrEmpty(this.FileName))
        return Resources.Strings.Clipboard;
      return this.FileName;
    }


    protected override void LoadDetails(XmlReader r)
    {
      // Reads element after element until the reader is done. Elements with names not handled
      // below are passed over.
      while (r.ReadToElement())
      {
        switch (r.Name)
        {
          case "BibTeXExportSettings":
            // The subtree reader keeps the settings loader inside this element, and disposing it
            // returns control to the outer reader.
            using (var rr = r.ReadSubtree())
            {
              this.BibTeXExportSettings = new TransformerBibTeXExportSettings();
              this.BibTeXExportSettings.Load(rr);
            }
            break;
          case "FileName":
            this.FileName = r.ReadElementContentAsString();
            break;
          case "IncludeAttachments":
            // Only text equal to bool.TrueString ("True") gives true, so "true" or "1" read as
            // false.
            this.IncludeAttachments = r.ReadElementContentAsString() == bool.TrueString;
            break;
          case "ReferenceSelection":
            this.ReferenceSelection = r.ReadEnum<ReferenceSelection>();
            break;
          case "TransformerList":
            using (var rr = r.ReadSubtree())
            {
              // Only the first Id inside TransformerList is used.
              rr.ReadToFollowing("Id");
              this.TransformerId = new Guid(rr.ReadElementContentAsString());
            }
            break;
          case "TeXSourceFileName":
            this.TeXSourceFileName = r.ReadElementContentAsString();
            break;
        }
      }
    }

    #endregion
  }
}
