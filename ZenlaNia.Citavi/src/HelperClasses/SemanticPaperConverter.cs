/*
 * Plain data classes mirroring the paper records from Semantic Scholar, nested under
 * SemanticPaper. MapToReference reads them to fill a Reference, and PaperApiResponse wraps a list
 * of papers with total, token and next values.
 */
using ZenlaNia.Citavi.Metadata;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.HelperClasses
{
	public class SemanticPaper
	{
		public class Paper
		{
			public string PaperId { get; set; }
			public string Url { get; set; }
			public string Title { get; set; }
			public string Abstract { get; set; }
			/// <summary>
			/// Kept as a string; MapToReference copies it to Reference.Year only when non-empty.
			/// </summary>
			public string Year { get; set; }
			public int CitationCount { get; set; }
			public OpenAccessPdf OpenAccessPdf { get; set; }
			public List<string> PublicationTypes { get; set; }
			public string PublicationDate { get; set; }
			public List<Author> Authors { get; set; }
			public Tldr Tldr { get; set; }
			public Journal Journal { get; set; }
			public ExternalIds ExternalIds { get; set; }
		}

		public class OpenAccessPdf
		{
			public string Url { get; set; }
			public string Status { get; set; }
		}
		public class Author
		{
			public string AuthorId { get; set; }
			public string Name { get; set; }
		}
		public class Tldr
		{
			public string Model { get; set; }
			public string Text { get; set; }
		}
		public class Journal
		{
			public string Volume { get; set; }
			/// <summary>
			/// MapToReference casts this to PageRange and may derive a page count from it.
			/// </summary>
			public string Pages { get; set; }
			public string Name { get; set; }
		}

		public class ExternalIds
		{
			public string Doi { get; set; }
			public string PubMed { get; set; }
			public string ArXiv { get; set; }
		}

	}

	public class PaperApiResponse
	{
		public int Total { get; set; }
		public string Token { get; set; }
		public List<SemanticPaper.Paper> Data { get; set; }
		/// <summary>
		/// Nullable, so a missing value stays distinct from zero.
		/// </summary>
		public int? Next { get; set; }
	}
}
