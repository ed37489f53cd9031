using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
	// What the desktop program's windows read from a project beside its own members.
	public sealed partial class Project
	{
		/// <summary>
		/// The project file of a local (SQLite) project; null for other kinds.
		/// </summary>
		public string FilePath => DesktopProjectConfiguration?.SQLiteProjectInfo?.FilePath;

		/// <summary>
		/// Where the project is kept: its file for a local project, its connection identifier for a DbServer
		/// project; null for other kinds.
		/// </summary>
		public string Location => FilePath ?? DesktopProjectConfiguration?.SqlServerProjectInfo?.ConnectionIdentifier;

		/// <summary>
		/// The knowledge items that belong to a reference (its quotations, comments, summaries …).
		/// </summary>
		public IEnumerable<KnowledgeItem> QuotationItems => AllKnowledgeItems.Where(knowledgeItem => knowledgeItem.Reference != null);

		/// <summary>
		/// Whether the reference detail window is shown for this project while it is open.
		/// </summary>
		public bool ReferenceDetailWindowIsVisible { get; set; }
	}
}
