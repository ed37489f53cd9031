using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Text;
using pdftron.PDF;
using pdftron.PDF.Annots;
using pdftron.SDF;
using ZenlaNia.Pdf.Analysis;
using Point = pdftron.PDF.Point;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// Changing the document for an export or upload: removing annotations, adding Citavi's
	/// highlights, writing metadata, making it smaller. The changes are written by Save.
	/// </summary>
	public partial class Document
	{
		#region Methods

		/// <summary>
		/// Removes the highlights Citavi wrote earlier (their id starts with "Citavi-").
		/// </summary>
		public void RemoveCitaviAnnots()
		{
			RemoveAnnots(annot => (annot.GetUniqueID() ?? string.Empty).StartsWith("Citavi-", StringComparison.Ordinal));
		}

		/// <summary>
		/// Removes all annotations of the given types from all pages.
		/// </summary>
		public void RemoveAnnots(IEnumerable<AnnotType> types)
		{
			if (types == null)
				return;

			var subtypes = new HashSet<string>(types.Select(type => type.ToString()), StringComparer.Ordinal);
			RemoveAnnots(annot => subtypes.Contains(annot.GetSDFObj().FindObj("Subtype")?.GetName() ?? string.Empty));
		}

		void RemoveAnnots(Func<Annot, bool> predicate)
		{
			for (var pageNumber = 1; pageNumber <= GetPageCount(); pageNumber++)
			{
				var page = GetPage(pageNumber);
				if (page == null || !page.IsValid())
					continue;

				// From the end, so removing does not shift the annotations still to be looked at.
				for (var index = page.GetNumAnnots() - 1; index >= 0; index--)
				{
					var annot = page.GetAnnot(index);
					if (annot.IsValid() && predicate(annot))
						page.AnnotRemove(index);
				}
			}
		}

		/// <summary>
		/// Adds each markup as a highlight annotation on the pages its quads lie on (one highlight per
		/// page), with its color, id and author. Quads have the page number in PageIndex (1 = first
		/// page; 0 is read as the first page) and PDF page coordinates.
		/// </summary>
		public void SetMarkups(IEnumerable<Markup> markups)
		{
			if (markups == null)
				return;

			foreach (var markup in markups)
			{
				if (markup?.Quads == null)
					continue;

				var quads = markup.Quads.Where(quad => !quad.IsContainer).ToList();
				if (quads.Count == 0)
					quads = markup.Quads.ToList();

				foreach (var pageQuads in quads.GroupBy(quad => Math.Max(1, quad.PageIndex)))
				{
					var page = GetPage(pageQuads.Key);
					if (page == null || !page.IsValid())
						continue;

					var rect = new Rect(pageQuads.Min(quad => quad.MinX), pageQuads.Min(quad => quad.MinY), pageQuads.Max(quad => quad.MaxX), pageQuads.Max(quad => quad.MaxY));
					var highlight = Highlight.Create(GetSDFDoc(), rect);

					var index = 0;
					foreach (var quad in pageQuads)
						highlight.SetQuadPoint(index++, new QuadPoint(new Point(quad.MinX, quad.MinY), new Point(quad.MaxX, quad.MinY), new Point(quad.MaxX, quad.MaxY), new Point(quad.MinX, quad.MaxY)));

					var color = markup.Color.IsEmpty ? Color.Yellow : markup.Color;
					highlight.SetColor(new ColorPt(color.R / 255.0, color.G / 255.0, color.B / 255.0), 3);
					if (!string.IsNullOrEmpty(markup.Id))
						highlight.SetUniqueID(markup.Id);
					if (!string.IsNullOrEmpty(markup.Author))
						highlight.SetTitle(markup.Author);

					highlight.RefreshAppearance();
					page.AnnotPushBack(highlight);
				}
			}
		}

		/// <summary>
		/// Writes the metadata: as the catalog's XMP stream and into the document information
		/// (Title, Author, Keywords, Subject; other entries kept).
		/// </summary>
		public void SetMetadata(Metadata metadata)
		{
			if (metadata == null)
				return;

			var xmp = CreateIndirectStream(new UTF8Encoding(false).GetBytes(metadata.ToXmp()));
			xmp.PutName("Type", "Metadata");
			xmp.PutName("Subtype", "XML");
			GetRoot().Put("Metadata", xmp);

			var trailer = GetTrailer();
			var info = trailer.FindObj("Info");
			if (info == null || !info.IsDict())
			{
				info = CreateIndirectDict();
				trailer.Put("Info", info);
			}

			if (!string.IsNullOrEmpty(metadata.Title))
				info.PutText("Title", metadata.Title);
			if (metadata.Authors.Count > 0)
				info.PutText("Author", string.Join("; ", metadata.Authors));
			if (metadata.Keywords.Count > 0)
				info.PutText("Keywords", string.Join("; ", metadata.Keywords));
			if (!string.IsNullOrEmpty(metadata.Subject))
				info.PutText("Subject", metadata.Subject);
		}

		/// <summary>
		/// Makes the next Save write the document anew and smaller: objects no longer used are left
		/// out and streams stored uncompressed are compressed. Encrypted documents stay as they are.
		/// </summary>
		public void Optimize(OptimizerSettings settings)
		{
			if (IsEncrypted())
				return;

			_optimizerSettings = settings ?? new OptimizerSettings();
		}

		/// <summary>
		/// The document's bytes with the changes made: written anew (see <see cref="Optimize"/>) after
		/// Optimize or with e_remove_unused, else as the PDF library writes them.
		/// </summary>
		public new byte[] Save(SDFDoc.SaveOptions flags)
		{
			var removeUnused = (flags & SDFDoc.SaveOptions.e_remove_unused) == SDFDoc.SaveOptions.e_remove_unused && !IsEncrypted();
			if (_optimizerSettings == null && !removeUnused)
				return base.Save(flags);

			return new PdfFileStructure(base.Save(flags)).WriteFullRewrite(_optimizerSettings?.CompressStreams ?? false);
		}

		public new void Save(Stream stream, SDFDoc.SaveOptions flags)
		{
			var bytes = Save(flags);
			stream.Write(bytes, 0, bytes.Length);
		}

		public new void Save(string path, SDFDoc.SaveOptions flags)
		{
			System.IO.File.WriteAllBytes(path, Save(flags));
		}

		#endregion

		#region Fields

		OptimizerSettings _optimizerSettings;

		#endregion
	}

	/// <summary>
	/// What <see cref="Document.Optimize"/> does besides leaving out unused objects.
	/// </summary>
	public class OptimizerSettings
	{
		/// <summary>
		/// Streams stored without compression are compressed (Flate). Default: true.
		/// </summary>
		public bool CompressStreams { get; set; } = true;
	}
}
