/*
 * Collects references and attachment locations across all export sets, then turns them into
 * counts.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	public class ExporterStatistics
	{
		public List<Reference>	References															{ get; } = new List<Reference>();
		public List<Location>	Locations															{ get; } = new List<Location>();

		public int ExportedReferenceCount																{ get; private set; }
		public int ExportedReferencesWithoutPdfCount													{ get; private set; }
		public int ExportedReferencesWithMoreThanOnePdfCount											{ get; private set; }
		
		/// <summary>
		/// Counts first and then clears both lists, so a second call with no new entries sets every
		/// count to zero. Locations whose Reference is null are left out of the more-than-one
		/// count.
		/// </summary>
		public void Evaluate()
		{
			ExportedReferenceCount = References.Count;
			ExportedReferencesWithoutPdfCount = References.Count(reference => !Locations.Any(location => location.Reference == reference));
			ExportedReferencesWithMoreThanOnePdfCount = Locations.GroupBy(location => location.Reference).Count(group => group.Key != null && group.Count() > 1);

			References.Clear();
			Locations.Clear();
		}
	}
}
