namespace ZenlaNia.Citavi.DataExchange.RightFind
{
    /// <summary>
    /// Outcome the service reports with every response; anything but Success means the request
    /// failed and the response carries an error message.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum APIResponseStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Success")]
        Success = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Error")]
        Error = 1,
    }
}
