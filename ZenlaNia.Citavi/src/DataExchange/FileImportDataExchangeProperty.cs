/*
 * Holds the settings for importing records from a file, clipboard content or an open stream. These
 * cover the file name, record format, attachment handling, code page and person name parsing. The
 * Encoding property derives the text encoding from CodePage, or, while CodePage is zero, from the
 * transformer's record layout. Clone copies the settings into a new instance, and ToString builds
 * a display label.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using System.Linq;
using System.Xml;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.DataExchange
{
  public class FileImportDataExchangeProperty : DataExchangeProperty
  {
    #region Constructors
    [JsonConstructor]
    public FileImportDataExchangeProperty()
    {
      // Starts with no person name sequence. ImportFileFormatResult replaces this when it has
      // detected one.
      this.PersonTextParserSettings = new PersonTextParserSettings() { Sequence = PersonNameSequence.None };
    }
    #endregion
    #region Public Properties

    [JsonIgnore]
    public object[] Args { get; set; }
    public AttachmentAction AttachmentAction { get; set; }
    public AttachmentNaming AttachmentNaming { get; set; }
    [JsonIgnore]
    public string Content { get; set; }
    public string FileName { get; set; }
    public ImportRecordFormat Format { get; set; }
    public int CodePage { get; set; } = 0;
    public Encoding Encoding
    {
      // Reading Encoding can write CodePage. For example, CodePage 0 and a layout encoding of
      // "1252" set CodePage to 1252, and later reads skip the lookup. Convert.ToInt32 throws on
      // text that is not a number.
      get
      {
        // Retrieve the code page from the transformer, if CodePage is zero.
        if (this.CodePage == 0 && Transformer != null && !String.IsNullOrEmpty(Transformer.RecordLayout.Encoding) && Transformer.RecordLayout.Encoding != "?")
          this.CodePage = Convert.ToInt32(Transformer.RecordLayout.Encoding);

        if (CodePage > 0)
          return Encoding.GetEncoding(CodePage);

        // Reached when CodePage is zero or negative and the layout gives no usable code page.
        return Encoding.UTF8;
      }
    }
    [JsonIgnore]
    public bool IsArchiveStream { get; set; }

    [JsonIgnore]
    public Stream Stream { get; set; }

    public PersonTextParserSettings PersonTextParserSettings { get; set; }
    #endregion
    #region Public Methods

    /// <summary>
    /// Args, Stream and Transformer are shared with the copy, not duplicated.
    /// PersonTextParserSettings is cloned when present.
    /// </summary>
    public override DataExchangeProperty Clone()
    {
      var r = new FileImportDataExchangeProperty();

      r.FileName = FileName;
      r.Content = Content;
      r.ProjectName = ProjectName;
      r.Args = Args;
      r.Stream = Stream;
      r.AttachmentAction = AttachmentAction;
      r.CodePage = CodePage;
      r.Format = Format;
      if (PersonTextParserSettings != null) r.PersonTextParserSettings = PersonTextParserSettings.Clone();
      r.Transformer = Transformer;
      r.AttachmentNaming = AttachmentNaming;

      return r;
    }

    public override string ToString()
    {
      if (!string.IsNullOrEmpty(Name))
        return Name;
      // Only the part after the last backslash is shown, so "C:\data\refs.ris" becomes "refs.ris".
      // A name without a backslash gives index -1 + 1 = 0 and is shown whole.
      if (string.IsNullOrEmpty(FileName))
        return string.Format(Resources.Strings.Clipboard);
      else
        return String.Format(Resources.Strings.ImportQuery_DisplayName_File, FileName.Substring(FileName.LastIndexOf("\\") + 1));
    }

    protected override void LoadDetails(XmlReader r)
    {
    }
    #endregion
  }
}
