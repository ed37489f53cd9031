/*
 * Writes the project's category tree as a FreeMind-style XML mind map. A single map element holds
 * one root node named after the project, and each category and its subcategories are nested
 * recursively as node elements beneath it. The document is held in a static field that
 * ExportCategories replaces on every call, so AppendChildCategories only works while called from
 * there.
 */
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
	public static class FreeMindExport
	{
		private static XmlDocument _doc;

		public static void ExportCategories(string path, Project project)
		{
			_doc = new XmlDocument();
			//doc -> map
			XmlElement mapElement = _doc.CreateElement("map");
			mapElement.SetAttribute("version", "0.9.0");
			_doc.AppendChild(mapElement);

			//map -> Root Category
			XmlElement rootCategory = _doc.CreateElement("node");
			rootCategory.SetAttribute("CREATED", "1161867812339");
			// The root has no category behind it, so it gets a fresh GUID-based ID; category nodes
			// reuse their own Id instead.
			rootCategory.SetAttribute("ID", "ID_" + System.Guid.NewGuid().ToString());
			rootCategory.SetAttribute("MODIFIED", "1161867812339");
			rootCategory.SetAttribute("TEXT", project.Name);
			mapElement.AppendChild(rootCategory);

			//Kategorien
			foreach (Category category in project.Categories)
				AppendChildCategories(rootCategory, category);

			System.IO.File.WriteAllText(path, _doc.InnerXml, System.Text.Encoding.UTF8);
		}

		/// <summary>
		/// Depth-first: each node is appended to its parent before its children are added, so the
		/// XML nesting mirrors the category hierarchy exactly.
		/// </summary>
		private static void AppendChildCategories(XmlNode parent, Category child)
		{
			XmlElement childCategory = _doc.CreateElement("node");
			childCategory.SetAttribute("CREATED", "1161867812339");
			childCategory.SetAttribute("ID", "ID_" + child.Id.ToString());
			childCategory.SetAttribute("MODIFIED", "1161867812339");
			childCategory.SetAttribute("TEXT", child.Name);
			parent.AppendChild(childCategory);

			foreach (Category childChildCategory in child.Categories)
				AppendChildCategories(childCategory, childChildCategory);
		}
	}
}
