namespace System.Xml
{
	/// <summary>
	/// Writer settings for XML fragments (no declaration, any number of top-level elements).
	/// </summary>
	public static class XmlWriterExtensions
	{
		public static XmlWriterSettings FragmentSettings => new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment, Indent = true };
	}

	/// <summary>
	/// Reader settings for XML fragments (any number of top-level elements, no DTD).
	/// </summary>
	public static class XmlReaderExtensions
	{
		public static XmlReaderSettings FragmentSettings => new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
	}
}
