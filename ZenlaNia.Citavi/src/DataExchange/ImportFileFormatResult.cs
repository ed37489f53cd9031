/*
 * Holds what was detected about an import file: its format id, encoding and person name order.
 * CreateDataExchangeProperty turns this into a FileImportDataExchangeProperty for that file.
 */
using System;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange
{
  public class ImportFileFormatResult
  {
    #region Public Properties
    public int FieldMatchesCount { get; set; }
    public string FileName { get; set; }
    public Encoding Encoding { get; set; }
    public Guid FormatId { get; set; }
    public Transformer Transformer { get; set; }
    public PersonNameSequence PersonNameSequence { get; set; }
    public Encoding ProposedEncoding { get; set; }

    #endregion
    #region Public Methodss
    public DataExchangeProperty CreateDataExchangeProperty(Project project)
    {
      var q = new FileImportDataExchangeProperty();
      q.FileName = FileName;
      q.TransformerId = FormatId;
      // Without a detected encoding the code page of UTF-8 is stored, so the property never looks
      // up the transformer's encoding.
      if (Encoding != null)
        q.CodePage = Encoding.CodePage;
      else
        q.CodePage = Encoding.UTF8.CodePage;
      // When no sequence was detected, the constructor's default settings with sequence None stay
      // in place.
      if (PersonNameSequence != PersonNameSequence.None)
      {
        q.PersonTextParserSettings = new PersonTextParserSettings();
        q.PersonTextParserSettings.Sequence = PersonNameSequence;
      }
      return q;
    }
    #endregion
  }
}
