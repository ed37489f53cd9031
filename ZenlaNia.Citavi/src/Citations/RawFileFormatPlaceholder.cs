using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Aspose.Words;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// A placeholder typed into a manuscript, such as "{Smith 2010 #12: 45; Miller 2012 #3}", with
	/// one entry per cited reference. It knows the paragraph and offset it was found at, and the
	/// text around it for the preview.
	/// </summary>
	public class RawFileFormatPlaceholder : Placeholder
	{
		#region Fields

		readonly string _textAfter;
		readonly string _textBefore;

		#endregion

		#region Constructors

		internal RawFileFormatPlaceholder(RawFileFormatCitationDocument document, Paragraph paragraph, int paragraphIndex, int start, string text, string paragraphText, List<Reference> references)
		{
			RawFileFormatCitationDocument = document;
			ParagraphIndex = paragraphIndex;
			ParagraphRangeStart = paragraphIndex;
			PageInPublication = -1;
			Start = start;
			Text = text;
			_textBefore = paragraphText.Substring(0, start);
			_textAfter = paragraphText.Substring(start + text.Length);
			IsPartOfCaption = paragraph.ParagraphFormat.Style?.StyleIdentifier == StyleIdentifier.Caption;

			// Text in footnotes and endnotes is cited with the footnote rules; only footnotes are
			// numbered.
			StoryRangeType = StoryRangeType.BodyText;
			FootnoteIndex = -1;
			if (paragraph.GetAncestor(NodeType.Footnote) is Footnote footnote)
			{
				StoryRangeType = StoryRangeType.Footnote;
				if (footnote.FootnoteType == FootnoteType.Footnote)
					FootnoteIndex = footnote.Document.GetChildNodes(NodeType.Footnote, true).Cast<Footnote>().Where(item => item.FootnoteType == FootnoteType.Footnote).ToList().IndexOf(footnote) + 1;
				IsEndOfFootnote = paragraph == footnote.LastChild && _textAfter.Trim().TrimEnd('.').Length == 0;
			}
			FootnoteReference = FootnoteIndex.ToString();

			RawFileFormatEntries = new List<RawFileFormatPlaceholderEntry>();
			foreach (var entryText in text.Substring(1, text.Length - 2).Split(';'))
			{
				if (!string.IsNullOrWhiteSpace(entryText))
					RawFileFormatEntries.Add(new RawFileFormatPlaceholderEntry(this, entryText, references));
			}
		}

		#endregion

		#region Properties

		internal DocumentBuilder DocumentBuilder { get; set; }

		public override int FootnoteIndex { get; set; }

		public override string FootnoteReference { get; set; }

		public override bool IsEndOfFootnote { get; set; }

		public override bool IsInsideBrackets => _textBefore.TrimEnd().EndsWith("[") && _textAfter.TrimStart().StartsWith("]");

		public override bool IsInsideParentheses => _textBefore.TrimEnd().EndsWith("(") && _textAfter.TrimStart().StartsWith(")");

		public override bool IsInsideSlashes => _textBefore.TrimEnd().EndsWith("/") && _textAfter.TrimStart().StartsWith("/");

		public override bool IsPartOfCaption { get; }

		/// <summary>
		/// Ready when it has entries and each of them has its reference.
		/// </summary>
		public override bool IsReady => RawFileFormatEntries.Count > 0 && RawFileFormatEntries.All(entry => entry.Reference != null);

		public override int PageInPublication { get; set; }

		internal Paragraph Paragraph { get; set; }

		internal int ParagraphIndex { get; private set; }

		public override int ParagraphRangeStart { get; set; }

		public override Publication Publication => RawFileFormatCitationDocument.Publication;

		public RawFileFormatCitationDocument RawFileFormatCitationDocument { get; private set; }

		public List<RawFileFormatPlaceholderEntry> RawFileFormatEntries { get; private set; }

		internal int Start { get; private set; }

		public override StoryRangeType StoryRangeType { get; }

		/// <summary>
		/// The placeholder as it stands in the manuscript, braces included.
		/// </summary>
		public string Text { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Adds an entry for a reference the user chose for a placeholder none of whose text could
		/// be read as an entry.
		/// </summary>
		public RawFileFormatPlaceholderEntry AssignEntry(Reference reference)
		{
			var entry = new RawFileFormatPlaceholderEntry(this, reference);
			RawFileFormatEntries.Add(entry);
			return entry;
		}

		/// <summary>
		/// Takes the placeholder's characters out of the paragraph and writes the citations of its
		/// printing entries in their place. A placeholder that is not ready stays as typed.
		/// </summary>
		internal override void Emit()
		{
			if (!IsReady) return;

			var textUnits = new TextUnitCollection();
			foreach (var entry in GetPrintingEntries())
			{
				var citation = entry.GetCitation();
				if (citation != null) textUnits.AddRange(citation.GetTextUnits());
			}

			// The citation follows the run that ends right before the placeholder; the run holding
			// the placeholder's end is split so its rest follows the citation.
			Run anchor = null;
			Run firstCut = null;
			var offset = 0;
			var end = Start + Text.Length;
			foreach (var run in Paragraph.Runs.ToArray())
			{
				var text = run.Text ?? string.Empty;
				var runStart = offset;
				offset += text.Length;
				if (offset <= Start)
				{
					anchor = run;
					continue;
				}
				if (runStart >= end) break;

				var cutTo = Math.Min(end, offset) - runStart;
				if (runStart < Start)
				{
					if (offset > end)
					{
						var rest = (Run)run.Clone(true);
						rest.Text = text.Substring(cutTo);
						Paragraph.InsertAfter(rest, run);
					}
					run.Text = text.Substring(0, Start - runStart);
					anchor = run;
				}
				else
				{
					firstCut = firstCut ?? run;
					run.Text = text.Substring(cutTo);
				}
			}

			if (anchor == null)
			{
				anchor = new Run(Paragraph.Document);
				Paragraph.InsertBefore(anchor, firstCut);
			}

			DocumentBuilder.MoveTo(anchor);
			DocumentBuilder.Font.ClearFormatting();
			DocumentBuilder.Font.Name = anchor.Font.Name;
			DocumentBuilder.Font.Size = anchor.Font.Size;
			DocumentBuilder.Emit(textUnits);
		}

		public override IEnumerable<PlaceholderEntry> GetEntries() => RawFileFormatEntries.Cast<PlaceholderEntry>();

		/// <summary>
		/// The text around the placeholder, about <paramref name="size"/> characters, with the
		/// placeholder shaded and the given entry marked. Entries show their citation once the
		/// placeholder is ready, their text otherwise.
		/// </summary>
		public string GetPreviewRtf(RawFileFormatPlaceholderEntry entry, int size)
		{
			var builder = new DocumentBuilder();
			builder.Write(_textBefore.Length > size / 2 ? "…" + _textBefore.Substring(_textBefore.Length - size / 2) : _textBefore);

			if (RawFileFormatEntries.Count == 0)
			{
				builder.Font.HighlightColor = Color.LightGray;
				builder.Write(Text);
			}

			foreach (var item in RawFileFormatEntries)
			{
				builder.Font.HighlightColor = item == entry ? Color.Yellow : Color.LightGray;
				var citation = IsReady ? item.GetCitation() : null;
				if (citation != null)
					builder.Write(citation.GetTextUnits().ToString());
				else
					builder.Write((item.Index > 0 ? "; " : string.Empty) + item.Text);
			}

			builder.Font.HighlightColor = Color.Empty;
			builder.Write(_textAfter.Length > size / 2 ? _textAfter.Substring(0, size / 2) + "…" : _textAfter);
			return builder.Document.DocumentToRtf();
		}

		/// <summary>
		/// With "always", every footnote citation starts with a capital; with the start-of-text
		/// options, only one that opens its footnote.
		/// </summary>
		internal override bool NeedsCharacterCasingForFootnoteCitation(AutoFirstLetterCapitalization autoFirstLetterCapitalization)
		{
			switch (autoFirstLetterCapitalization)
			{
				case AutoFirstLetterCapitalization.Always:
					return true;

				case AutoFirstLetterCapitalization.StartTextInFootnotesForLiteralElements:
				case AutoFirstLetterCapitalization.StartTextInFootnotesForAllElements:
					return StoryRangeType == StoryRangeType.Footnote && _textBefore.Trim().Length == 0;

				default:
					return false;
			}
		}

		/// <summary>
		/// An in-text citation starting a paragraph or a sentence starts with a capital.
		/// </summary>
		internal override bool NeedsCharacterCasingForInTextCitation()
		{
			var before = _textBefore.TrimEnd();
			return before.Length == 0 || before.EndsWith(".") || before.EndsWith("!") || before.EndsWith("?");
		}

		/// <summary>
		/// Takes away the entries the user assigned by hand.
		/// </summary>
		public void RemoveAssignedEntry()
		{
			RawFileFormatEntries.RemoveAll(entry => entry.IsManuallyAssigned);
		}

		/// <summary>
		/// The entries keep the order of the manuscript; multiple citations sort them through the
		/// comparer overload.
		/// </summary>
		internal override void SortEntries(CitationStyle citationStyle)
		{
		}

		internal override void SortEntries(Comparer<PlaceholderEntry> comparer)
		{
			if (RawFileFormatEntries.Count < 2) return;

			RawFileFormatEntries.Sort(comparer);
		}

		#endregion
	}
}
