using System.Linq;
using ZenlaNia.Citavi.HelperClasses;
using ZenlaNia.Desktop.Services.AI;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Turns a paper of the AI paper search into an unsaved reference of a project, through the
	/// same mapping as the papers of the scholarly search.
	/// </summary>
	internal static class PaperToReference
	{
		public static Reference MapToReference(AiPaperSearchPaper paper, Project project)
		{
			var semanticPaper = new SemanticPaper.Paper
			{
				PaperId = paper.PaperId,
				Title = paper.Title,
				Abstract = paper.Abstract,
				// A year of 0 or less is unknown and stays empty.
				Year = paper.Year > 0 ? paper.Year.ToString() : null,
				Authors = paper.Authors?.Select(name => new SemanticPaper.Author { Name = name }).ToList(),
				OpenAccessPdf = string.IsNullOrEmpty(paper.OpenAccessUrl) ? null : new SemanticPaper.OpenAccessPdf { Url = paper.OpenAccessUrl },
				Journal = string.IsNullOrEmpty(paper.Journal) ? null : new SemanticPaper.Journal { Name = paper.Journal },
				ExternalIds = new SemanticPaper.ExternalIds { Doi = paper.Doi, PubMed = paper.PubMedId, ArXiv = paper.ArxivId }
			};

			return SemanticPaperConverter.MapToReference(semanticPaper, project);
		}
	}
}
