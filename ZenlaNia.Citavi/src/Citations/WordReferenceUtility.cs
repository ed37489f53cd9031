/*
 * Strips, in place, data that a Word publication does not need from a reference, then does the
 * same for its parent reference, recursively. With a publication, Additions, Affiliation and Notes
 * are emptied when the style analysis reports them unused. Quotations, categories, keywords,
 * tasks, the abstract, evaluation and table-of-contents texts and location annotations are cleared
 * in every case. Only electronic-address locations not linked to attachment files, absolute file
 * URIs or remote attachments are kept.
 */
using System;
using System.Linq;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Citations
{
	internal static class WordReferenceUtility
	{
		#region Methods

		internal static void CleanUpForPublication(Reference reference, WordPublication publication)
		{
			if (publication != null)
			{
				if (publication.CitationStyleAnalysis == null)
				{
					// The style analysis is created once per publication and stored on it. If
					// creating it throws, the exception is sent to telemetry as a warning and the
					// code goes on without it.
					try
					{
						publication.CitationStyleAnalysis = new CitationStyleAnalysis(publication.CitationStyle);
					}
					catch (Exception exception)
					{
						Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
					}
				}

				// With no analysis the null-conditional gives null, which is not equal to false,
				// so the fields are kept.
				if (publication.CitationStyleAnalysis?.IsFieldUsed(Metadata.ReferencePropertyId.Additions) == false)
				{
					reference.Additions = string.Empty;
				}

				if (publication.CitationStyleAnalysis?.IsFieldUsed(Metadata.ReferencePropertyId.Affiliation) == false)
				{
					reference.Affiliation = string.Empty;
				}

				if (publication.CitationStyleAnalysis?.IsFieldUsed(Metadata.ReferencePropertyId.Notes) == false)
				{
					reference.Notes = string.Empty;
				}
			}

			reference._quotations.Clear();
			reference._categories.Clear();
			reference._keywords.Clear();
			reference._tasks.Clear();

			if (reference._abstract != null)
			{
				reference._abstract._valueData.TextRtf = string.Empty;
				reference._abstract._valueData.TextText = string.Empty;
				reference._abstract._valueData.TextHtml = string.Empty;
			}

			if (reference._evaluation != null)
			{
				reference._evaluation._valueData.TextText = string.Empty;
				reference._evaluation._valueData.TextRtf = string.Empty;
				reference._evaluation._valueData.TextHtml = string.Empty;
			}

			if (reference._tableOfContents != null)
			{
				reference._tableOfContents._valueData.TextRtf = string.Empty;
				reference._tableOfContents._valueData.TextText = string.Empty;
				reference._tableOfContents._valueData.TextHtml = string.Empty;
			}

			// ToList copies the collection so that locations can be removed while looping.
			foreach (var location in reference._locations.ToList())
			{
				location.Annotations.Clear();

				if (location.LocationType != LocationType.ElectronicAddress)
				{
					reference._locations.Remove(location);
				}

				if (location.Address != null)
				{
					if (location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile
						|| location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri
						|| location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)
					{
						reference._locations.Remove(location);
					}
				}
			}

			if (reference._parentReference != null)
			{
				CleanUpForPublication(reference._parentReference, publication);
			}
		}
		#endregion Methods
	}
}
