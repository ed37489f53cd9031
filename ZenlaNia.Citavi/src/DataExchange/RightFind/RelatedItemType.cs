namespace ZenlaNia.Citavi.DataExchange.RightFind
{
    /// <summary>
    /// Kind of relation between two items. The service sends it as a number; the engine stores it with the item and reads no
    /// particular value, so no member is named here.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum RelatedItemType
    {
    }
}
