namespace ZenlaNia.Citavi.DataExchange.RightFind
{
    /// <summary>
    /// How a library document is kept in the library. The service sends it as a number; the engine stores it with the item and reads no
    /// particular value, so no member is named here.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum LibraryDocumentPersistance
    {
    }
}
