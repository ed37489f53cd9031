using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// Tells that the references or knowledge items cited in a Word publication have changed.
	/// </summary>
	public class PublicationCitaviEntitiesChanged : EventArgs
	{
		#region Constructors

		public PublicationCitaviEntitiesChanged(string projectConnectionIdentifier, IEnumerable<Guid> citaviEntityIds)
		{
			ProjectConnectionIdentifier = projectConnectionIdentifier;
			CitaviEntityIds = new List<Guid>(citaviEntityIds ?? new Guid[0]);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The ids of the references or knowledge items the publication now cites.
		/// </summary>
		public IReadOnlyList<Guid> CitaviEntityIds { get; }

		/// <summary>
		/// The connection identifier of the project the publication is assigned to.
		/// </summary>
		public string ProjectConnectionIdentifier { get; }

		#endregion
	}
}
