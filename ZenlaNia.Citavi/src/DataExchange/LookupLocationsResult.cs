/*
 * Carries the locations one lookup returned for a reference, together with the name of the
 * transformer that produced them. LookupLocationsItem uses that name for dummy entries when
 * Locations is null or empty.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange
{
	public class LookupLocationsResult
	{
		#region Constructor

		public LookupLocationsResult(IList<Location> locations, string retrievalDefinitionName)
		{
			_locations = locations;
			_transformerName = retrievalDefinitionName;
		}

		#endregion

		#region Variables

		private IList<Location> _locations;
		private string _transformerName = string.Empty;
		private bool _onlyDuplicates = true;
		#endregion

		#region Properties

		public IList<Location> Locations { get => _locations; set => _locations = value; }
		public bool OnlyDuplicates { get => _onlyDuplicates; set => _onlyDuplicates = value; }
		public string TransformerName { get => _transformerName; set => _transformerName = value; }

		#endregion
	}

}
