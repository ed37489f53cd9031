/*
 * Converts one Semantic Scholar paper into a new Reference in the given project, copying only the
 * fields that are present. Author names are split on whitespace into first, middle and last parts
 * and gathered in a person collection that becomes the reference's author list. Journal pages fill
 * the page range and, when it can be counted, the page count.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.HelperClasses
{
	public class SemanticPaperConverter
	{
		public static Reference MapToReference(SemanticPaper.Paper paper, Project project)
		{

			if (paper == null)
				throw new ArgumentNullException("paper");

			if (project == null)
				throw new ArgumentNullException("project");

			var reference = new Reference(project);

			if (!string.IsNullOrEmpty(paper.Title))
			{
				reference.Title = paper.Title;
			}

			if (!string.IsNullOrEmpty(paper.Year))
			{
				reference.Year = paper.Year;
			}

			reference.OnlineAddress = paper.OpenAccessPdf?.Url;

			if (paper.Authors != null && paper.Authors.Count > 0)
			{
				ReferencePersonCollection referencePersonCollection = new ReferencePersonCollection(reference, ReferencePropertyDescriptor.Authors);

				foreach (var author in paper.Authors)
				{
					if (string.IsNullOrWhiteSpace(author.Name))
					{
						continue;
					}

					string textToExtract = author.Name.Trim();

					// Splitting on runs of whitespace after the trim gives no empty pieces, e.g.
					// "Ada  Byron King" yields three pieces.
					var namePieces = Regex.Split(textToExtract, @"\s+");

					switch (namePieces.Length)
					{
						case 1:
							referencePersonCollection.Add(author.Name);
							break;
						// With two pieces the second is passed first, so "Ada King" is added as
						// ("King", "Ada").
						case 2:
							referencePersonCollection.Add(namePieces[1], namePieces[0]);
							break;
						// With three or more pieces, "Ada Byron King" becomes last "King", first
						// "Ada" and middle "Byron"; every piece between the first and the last
						// joins the middle name.
						default:
							var last = namePieces.Last();
							var middle = string.Join(" ", namePieces.Skip(1).Take(namePieces.Length - 2));
							referencePersonCollection.Add(last, namePieces.First(), middle, string.Empty, string.Empty);
							break;
					}

				}

				reference._authors = referencePersonCollection;

			}

			if (!string.IsNullOrEmpty(paper.Abstract))
			{
				reference.Abstract.Text = paper.Abstract;
			}

			if (!string.IsNullOrEmpty(paper.Tldr?.Text))
			{
				reference.Evaluation.Text = paper.Tldr.Text;
			}

			if (!string.IsNullOrEmpty(paper.PaperId))
			{
				if (string.IsNullOrEmpty(reference.SpecificField7))
				{
					reference.SpecificField7 = paper.PaperId;
				}
			}

			reference.Volume = paper.Journal?.Volume;
			reference.PageRange = (PageRange)paper.Journal?.Pages;
			// The page count is set only when the range reports a count.
			if (reference.PageRange.Count.HasValue)
				reference.PageCount = (PageCount)reference.PageRange.Count.ToString();
			reference.Date = paper.PublicationDate;

			reference.Doi = paper.ExternalIds?.Doi;
			reference.PubMedId = paper.ExternalIds?.PubMed;
			reference.ArxivId = paper.ExternalIds?.ArXiv;

			reference.SourceOfBibliographicInformation = "Semantic Scholar";
			return reference;
		}
	}
}
