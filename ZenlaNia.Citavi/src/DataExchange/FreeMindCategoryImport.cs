using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Imports categories from a FreeMind map: the nodes below the central node become the top-level categories,
	/// their nodes the subcategories (the TEXT attribute gives the name).
	/// </summary>
	public class FreeMindCategoryImport : CategoryOutlineImport
	{
		public FreeMindCategoryImport(Project project) : base(project) { }

		protected override void Read(string path)
		{
			var document = new XmlDocument();
			document.Load(path);
			var rootNode = document.DocumentElement?.SelectSingleNode("node");
			if (rootNode == null) return;
			foreach (XmlElement node in rootNode.SelectNodes("node"))
				ReadNode(node, 0);
		}

		void ReadNode(XmlElement node, int level)
		{
			AddCategory(level, node.GetAttribute("TEXT"));
			foreach (XmlElement child in node.SelectNodes("node"))
				ReadNode(child, level + 1);
		}
	}
}
