using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// A request from the desktop program to the Word add-in: insert placeholders (references) or
	/// knowledge items of a project at the cursor of the document assigned to that project.
	/// </summary>
	public class InsertCitaviEntityEventsArgs : EventArgs
	{
		#region Properties

		/// <summary>
		/// As footnotes instead of in the text.
		/// </summary>
		public bool AsFootnote { get; set; }

		/// <summary>
		/// The ids of the references or knowledge items to insert, in order.
		/// </summary>
		public List<Guid> CitaviEntitiesIds { get; set; } = new List<Guid>();

		/// <summary>
		/// For knowledge items: with their core statement as a subheading.
		/// </summary>
		public bool IncludeSubheading { get; set; }

		/// <summary>
		/// The connection identifier of the project the entities belong to.
		/// </summary>
		public string ProjectConnectionIdentifier { get; set; }

		#endregion
	}
}
