/*
 * Holds one group of references to export, together with its bibliography id, cross-reference text
 * and display caption.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	public class ExporterReferenceSet
	{
		/// <summary>
		/// The id is the empty Guid string and Caption stays null, so StartAsync logs an empty
		/// caption line for this set.
		/// </summary>
		public ExporterReferenceSet(IEnumerable<Reference> references)
		{
			BibliographyId      = Guid.Empty.ToString();
			CrossReferenceText  = string.Empty;
			References          = references;
			Caption             = null;
		}

		/// <summary>
		/// id must not be null. An id equal to the empty Guid string, ignoring case, gets the total
		/// caption; any other id gets the part caption formatted with index.
		/// </summary>
		public ExporterReferenceSet(int index, string id, string crossReferenceText, IEnumerable<Reference> references)
		{
			BibliographyId      = id;
			CrossReferenceText  = crossReferenceText;
			References          = references;
			Caption             = id.Equals(Guid.Empty.ToString(), StringComparison.OrdinalIgnoreCase) ? Properties.ExportToZip.ExporterReferences_Captions_Total : StringUtility.FormatString(Properties.ExportToZip.ExporterReferences_Captions_Part, index);
        }

		public IEnumerable<Reference>   References          { get; }
		public string                   BibliographyId      { get; }
		public string                   Caption             { get; }
		public string                   CrossReferenceText  { get; }
	}
}
