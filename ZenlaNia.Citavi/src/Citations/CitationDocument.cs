/*
 * Abstract base for citation documents that only this assembly can subclass; the citation manager
 * comes from the publication and is null without one.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Citations
{
	public abstract class CitationDocument
	{
		internal CitationDocument()
		{
		}

		internal abstract IEnumerable<Placeholder> GetPlaceholders();

		public CitationManager CitationManager
		{ get { return Publication != null ? Publication.CitationManager : null; } }

		public abstract DocumentFileFormat FileFormat { get; }

		public abstract Publication Publication { get; }
	}
}
