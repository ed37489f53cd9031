/*
 * Lazily walks a PDF document's pages and yields a new visible project annotation for each valid,
 * unhidden highlight markup that the markup converter accepts, copying its color and quads.
 */
using System;
using System.Collections.Generic;
using pdftron;
using pdftron.PDF;
using ZenlaNia.Pdf;

namespace ZenlaNia.Citavi;

public static class DocumentExtensions
{
	#region Public methods
	public static IEnumerable<Annotation> ConvertAnnotations(this Document document, Project project)
	{
		// Pages are numbered from 1, while annotations on a page are indexed from 0.
		for (var i = 1; i <= document.GetPageCount(); i++)
		{
			var page = document.GetPage(i);
			if (page?.IsValid() is false)
				continue;

			for (var j = 0; j < page.GetNumAnnots(); j++)
			{
				var a = page.GetAnnot(j);

				//skip hidden annotations
				if (a.GetType() != Annot.Type.e_Highlight || !a.IsValid() || !a.IsMarkup() || a.GetFlag(Annot.Flag.e_hidden))
					continue;

				// Annotations for which the converter returns no Markup are skipped.
				if (ZenlaNia.Pdf.MarkupConverter.ToMarkup(a, page, i) is not Markup pdfAnnotation)
					continue;

				// Each enumeration creates fresh Guids, so enumerating twice yields annotations
				// with different ids.
				yield return new Annotation(project, Guid.NewGuid())
				{
					OriginalColor = pdfAnnotation.Color,
					Visible = true,
					Quads = pdfAnnotation.Quads,
				};
			}
		}
	}
	#endregion
}
