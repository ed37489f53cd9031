/*
 * Reads and writes category editor settings as XML. The reading constructor delegates to Load,
 * which reads nothing, and Save writes an empty CategoryEditor element.
 */
using ZenlaNia.Drawing;
using System;
using System.Xml;
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Citavi.Settings
{
	internal class CategoryEditorSettings
	{
		#region Constructors

		public CategoryEditorSettings() { }
		internal CategoryEditorSettings(XmlReader reader, Version version)
		{
			Load(reader, version);
		}

		#endregion

		#region Methods

		internal void Load(XmlReader reader, Version version)
		{
			
		}

		internal void Save(XmlWriter writer)
		{
			writer.WriteStartElement("CategoryEditor");
			writer.WriteEndElement();
		}

		#endregion
	}
}
