using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using pdftron.SDF;
using ZenlaNia.Pdf.Analysis;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// Reading and changing the document's object structure: trailer and catalog, removing
	/// annotations, adding Citavi's highlights, writing metadata. Changes are kept in memory and
	/// written by Save as an incremental update (the original file content stays unchanged in front).
	/// </summary>
	public partial class Document
	{
		#region Fields

		PdfFileStructure _structure;

		#endregion

		#region Properties

		PdfFileStructure Structure => _structure ?? (_structure = new PdfFileStructure(base.Save(SDFDoc.SaveOptions.e_compatibility)));

		#endregion

		#region Methods

		/// <summary>
		/// The trailer dictionary (Root, Info, ID…).
		/// </summary>
		public PdfObject GetTrailer() => Structure.Trailer;

		/// <summary>
		/// The document catalog.
		/// </summary>
		public PdfObject GetRoot() => Structure.Root ?? PdfObject.CreateDictionary();

		/// <summary>
		/// Removes the highlights Citavi wrote earlier (their id starts with "Citavi-").
		/// </summary>
		public void RemoveCitaviAnnots()
		{
			RemoveAnnots(annot => (annot.FindObj("NM")?.GetAsPDFText() ?? string.Empty).StartsWith("Citavi-", StringComparison.Ordinal));
		}

		/// <summary>
		/// Removes all annotations of the given types from all pages.
		/// </summary>
		public void RemoveAnnots(IEnumerable<AnnotType> types)
		{
			if (types == null)
				return;

			var subtypes = new HashSet<string>(types.Select(type => type.ToString()), StringComparer.Ordinal);
			RemoveAnnots(annot => subtypes.Contains(annot.FindObj("Subtype")?.GetName() ?? string.Empty));
		}

		void RemoveAnnots(Func<PdfObject, bool> predicate)
		{
			if (IsEncrypted())
				throw new InvalidOperationException("Annotations of an encrypted PDF are not changed.");

			foreach (var pageNumber in Structure.GetPageNumbers())
			{
				var page = Structure.GetObject(pageNumber);
				var annots = page?.FindObj("Annots");
				if (annots == null || !annots.IsArray())
					continue;

				var removed = annots.Items.RemoveAll(item =>
				{
					var annot = item.Kind == PdfObjectKind.Reference ? Structure.GetObject(item.ObjectNumber) : item;
					return annot != null && annot.IsDict() && predicate(annot);
				});

				if (removed > 0)
					annots.MarkChanged();
			}
		}

		/// <summary>
		/// Adds each markup as a highlight annotation on the pages its quads lie on (one highlight per
		/// page), with its color, id and author. Quads have the page number in PageIndex (1 = first
		/// page) and PDF page coordinates.
		/// </summary>
		public void SetMarkups(IEnumerable<Markup> markups)
		{
			if (markups == null)
				return;

			if (IsEncrypted())
				throw new InvalidOperationException("Annotations of an encrypted PDF are not changed.");

			var pages = Structure.GetPageNumbers();
			foreach (var markup in markups)
			{
				if (markup?.Quads == null)
					continue;

				var quads = markup.Quads.Where(quad => !quad.IsContainer).ToList();
				if (quads.Count == 0)
					quads = markup.Quads.ToList();

				foreach (var pageQuads in quads.GroupBy(quad => Math.Max(1, quad.PageIndex)))
				{
					if (pageQuads.Key > pages.Count)
						continue;

					var pageNumber = pages[pageQuads.Key - 1];
					var page = Structure.GetObject(pageNumber);
					if (page == null)
						continue;

					var annotReference = Structure.Add(CreateHighlight(markup, pageQuads.ToList(), pageNumber));
					AddToPage(page, annotReference);
				}
			}
		}

		void AddToPage(PdfObject page, PdfObject annotReference)
		{
			var annots = page.FindObj("Annots");
			if (annots != null && annots.IsArray())
			{
				annots.Items.Add(annotReference);
				annots.MarkChanged();
			}
			else
			{
				page.Put("Annots", PdfObject.CreateArray(new[] { annotReference }));
			}
		}

		PdfObject CreateHighlight(Markup markup, List<Quad> quads, int pageObjectNumber)
		{
			var minX = quads.Min(quad => quad.MinX);
			var minY = quads.Min(quad => quad.MinY);
			var maxX = quads.Max(quad => quad.MaxX);
			var maxY = quads.Max(quad => quad.MaxY);

			// QuadPoints per quad: upper left, upper right, lower left, lower right.
			var points = quads.SelectMany(quad => new[] { quad.MinX, quad.MaxY, quad.MaxX, quad.MaxY, quad.MinX, quad.MinY, quad.MaxX, quad.MinY }).Select(PdfObject.CreateNumber);

			var color = markup.Color.IsEmpty ? Color.Yellow : markup.Color;
			var rgb = new[] { color.R / 255.0, color.G / 255.0, color.B / 255.0 };

			var annot = PdfObject.CreateDictionary();
			annot.Put("Type", PdfObject.CreateName("Annot"));
			annot.Put("Subtype", PdfObject.CreateName("Highlight"));
			annot.Put("Rect", PdfObject.CreateArray(new[] { minX, minY, maxX, maxY }.Select(PdfObject.CreateNumber)));
			annot.Put("QuadPoints", PdfObject.CreateArray(points));
			annot.Put("C", PdfObject.CreateArray(rgb.Select(PdfObject.CreateNumber)));
			annot.Put("F", PdfObject.CreateNumber(4));
			annot.Put("P", PdfObject.CreateReference(pageObjectNumber));
			annot.Put("M", PdfObject.CreateString(DateTime.UtcNow.ToString("'D:'yyyyMMddHHmmss'Z'", CultureInfo.InvariantCulture)));
			if (!string.IsNullOrEmpty(markup.Id))
				annot.Put("NM", PdfObject.CreateString(markup.Id));
			if (!string.IsNullOrEmpty(markup.Author))
				annot.Put("T", PdfObject.CreateString(markup.Author));

			annot.Put("AP", CreateAppearance(quads, rgb, minX, minY, maxX, maxY));
			return annot;
		}

		/// <summary>
		/// The normal appearance: the quads filled in the color, multiplied with the page.
		/// </summary>
		PdfObject CreateAppearance(List<Quad> quads, double[] rgb, double minX, double minY, double maxX, double maxY)
		{
			string Number(double value) => value.ToString("0.####", CultureInfo.InvariantCulture);

			var content = new StringBuilder("/GS0 gs ");
			content.Append(string.Join(" ", rgb.Select(Number))).Append(" rg\n");
			foreach (var quad in quads)
				content.Append(Number(quad.MinX)).Append(' ').Append(Number(quad.MinY)).Append(' ').Append(Number(quad.MaxX - quad.MinX)).Append(' ').Append(Number(quad.MaxY - quad.MinY)).Append(" re\n");
			content.Append("f\n");

			var graphicsState = PdfObject.CreateDictionary();
			graphicsState.Put("Type", PdfObject.CreateName("ExtGState"));
			graphicsState.Put("BM", PdfObject.CreateName("Multiply"));

			var extGStates = PdfObject.CreateDictionary();
			extGStates.Put("GS0", graphicsState);
			var resources = PdfObject.CreateDictionary();
			resources.Put("ExtGState", extGStates);

			var form = PdfObject.CreateDictionary();
			form.Put("Type", PdfObject.CreateName("XObject"));
			form.Put("Subtype", PdfObject.CreateName("Form"));
			form.Put("BBox", PdfObject.CreateArray(new[] { minX, minY, maxX, maxY }.Select(PdfObject.CreateNumber)));
			form.Put("Resources", resources);
			form.StreamData = Encoding.ASCII.GetBytes(content.ToString());

			var appearance = PdfObject.CreateDictionary();
			appearance.Put("N", Structure.Add(form));
			return appearance;
		}

		/// <summary>
		/// Writes the metadata: as the catalog's XMP stream and into the document information
		/// (Title, Author, Keywords, Subject; other entries kept).
		/// </summary>
		public void SetMetadata(Metadata metadata)
		{
			if (metadata == null)
				return;

			if (IsEncrypted())
				throw new InvalidOperationException("The metadata of an encrypted PDF is not changed.");

			var xmp = PdfObject.CreateDictionary();
			xmp.Put("Type", PdfObject.CreateName("Metadata"));
			xmp.Put("Subtype", PdfObject.CreateName("XML"));
			xmp.StreamData = new UTF8Encoding(false).GetBytes(metadata.ToXmp());
			var root = Structure.Root;
			if (root != null)
				root.Put("Metadata", Structure.Add(xmp));

			var info = PdfObject.CreateDictionary();
			var oldInfo = Structure.Trailer.FindObj("Info");
			if (oldInfo != null && oldInfo.IsDict())
			{
				foreach (var entry in oldInfo.Entries)
					info.Entries.Add(entry);
			}

			if (!string.IsNullOrEmpty(metadata.Title))
				info.Put("Title", PdfObject.CreateString(metadata.Title));
			if (metadata.Authors.Count > 0)
				info.Put("Author", PdfObject.CreateString(string.Join("; ", metadata.Authors)));
			if (metadata.Keywords.Count > 0)
				info.Put("Keywords", PdfObject.CreateString(string.Join("; ", metadata.Keywords)));
			if (!string.IsNullOrEmpty(metadata.Subject))
				info.Put("Subject", PdfObject.CreateString(metadata.Subject));
			info.Put("ModDate", PdfObject.CreateString(DateTime.UtcNow.ToString("'D:'yyyyMMddHHmmss'Z'", CultureInfo.InvariantCulture)));

			Structure.InfoOverride = Structure.Add(info);
		}

		/// <summary>
		/// Makes the next Save write the document anew, smaller: objects no longer used are left
		/// out and streams stored uncompressed are compressed. Encrypted documents stay as they are.
		/// </summary>
		public void Optimize(OptimizerSettings settings)
		{
			if (IsEncrypted())
				return;

			_optimizerSettings = settings ?? new OptimizerSettings();
		}

		OptimizerSettings _optimizerSettings;

		/// <summary>
		/// The document's bytes with the changes made here: written anew after Optimize or with
		/// e_remove_unused, else as an incremental update (or unchanged when nothing was changed).
		/// Linearization is not done.
		/// </summary>
		public new byte[] Save(SDFDoc.SaveOptions flags)
		{
			var removeUnused = (flags & SDFDoc.SaveOptions.e_remove_unused) == SDFDoc.SaveOptions.e_remove_unused && !IsEncrypted();
			if (_optimizerSettings != null || removeUnused)
				return Structure.WriteFullRewrite(_optimizerSettings?.CompressStreams ?? false);

			return _structure != null && _structure.HasChanges ? _structure.WriteIncrementalUpdate() : base.Save(flags);
		}

		public new void Save(Stream stream, SDFDoc.SaveOptions flags)
		{
			var bytes = Save(flags);
			stream.Write(bytes, 0, bytes.Length);
		}

		public new void Save(string path, SDFDoc.SaveOptions flags)
		{
			File.WriteAllBytes(path, Save(flags));
		}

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
