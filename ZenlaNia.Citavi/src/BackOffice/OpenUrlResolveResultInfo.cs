/*
 * Holds the outcome of resolving a full-text link: the source, the found URLs, the timing and any
 * error text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	public class OpenUrlResolveResultInfo
	{
		public bool AllowParallelism { get; set; }
		public string DownloadLinkPattern { get; set; }
		public long Duration { get; set; }
		public bool EmbeddedPdf { get; set; }
		public string ExceptionMessage { get; set; }

		public FullTextProvider Source
		{
			get => (FullTextProvider)SourceInt;
			set => SourceInt = (int)value;
		}

		/// <summary>
		/// Backing integer for Source; the enum property only casts to and from it.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public int SourceInt { get; set; }
		/// <summary>
		/// Derived from URL alone: a non-empty URL counts as success even if ExceptionMessage is
		/// set.
		/// </summary>
		public bool Success => !string.IsNullOrEmpty(URL);
		public bool IsDirectPDFLink { get; set; }
		[IgnoreDataMember]
		public bool IsLocalFile { get; set; }
		/// <summary>
		/// Defaults to true; like IsLocalFile, it is excluded from serialization.
		/// </summary>
		[IgnoreDataMember]
		public bool CopyLocalFile { get; set; } = true;
		public string Query { get; set; }
		public string Title { get; set; }
		public string URL { get; set; }
		public List<string> URLs { get; set; }
	}
}
