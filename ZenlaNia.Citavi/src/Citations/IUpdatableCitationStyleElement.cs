/*
 * A style element with an id, name and version that writes itself to XML; IXmlSaveable declares
 * only Save.
 */
using System;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
	public interface IUpdatableCitationStyleElement
	{
		string Id { get; }
		string Name { get; set; }
		Version Version { get; set; }
		void AssignNewIdAndRemoveVersion();
		void Save(XmlWriterSafe w);
	}

	internal interface IXmlSaveable
	{
		void Save(XmlWriterSafe w);
	}
}
