namespace ZenlaNia.Citavi.DataExchange
{
  /// <summary>
  /// Converts text between Unicode and LaTeX character sequences.
  /// </summary>
  public class TeXEncoding
  {
    #region Constructors

    public TeXEncoding()
    {
      _translator = new TeXTranslatorManager();
    }

    #endregion
    #region Fields

    private readonly TeXTranslatorManager _translator;

    #endregion
    #region Public Methods

    /// <summary>
    /// Replaces EncodingSequence with TeX compatible strings
    /// </summary>
    /// <param name="unicodeString"></param>
    /// <returns></returns>
    public string GetTeXString(string unicodeString)
    {
      return _translator.Translate(unicodeString, TranslationType.LaTeX);
    }

    /// <summary>
    /// Replaces TeX sequences with their respective unicode characters
    /// </summary>
    /// <param name="teXString"></param>
    /// <returns></returns>
    public string GetUnicodeString(string teXString)
    {
      return _translator.Translate(teXString, TranslationType.Unicode);
    }
    #endregion
  }
}
