/*
 * Represents one section bibliography in a Word document. It is a content control whose first
 * field stores base64-encoded JSON with an Id and a Type, paired with a cross-reference bookmark.
 * The document text between the bookmark's end and the control's start decides which placeholders
 * belong to the section. Load reads the field code and Refresh validates both Word objects,
 * computing Start, End and the placeholder list; Emit then fills the control via a macro and Save
 * writes the field code back. An instance built by Empty has type None, and its Load, Refresh,
 * Save and Emit return early.
 */
namespace ZenlaNia.Citavi.Citations
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Text.RegularExpressions;
	using Newtonsoft.Json.Linq;
	using ZenlaNia.ApplicationInsights;
	using ZenlaNia.Citavi.WordAddIn.Interop;
	using Word = Microsoft.Office.Interop.Word;

	public class WordSectionBibliography : WordBibliographyBase
	{
		#region Fields

		/// <summary>
		/// Both arrays are built on first use by their properties and then reused.
		/// </summary>
		private WordPlaceholderCitation[] _crossRefDeletedCitation;

		private WordPlaceholderCitation[] _crossRefInvalidRangeCitation;

		/// <summary>
		/// Start and End are document positions set by Refresh. Start is the bookmark range's end
		/// and End is the content control range's start.
		/// </summary>
		public int End;

		public int Start;

		/// <summary>
		/// Stays Section unless Empty sets None.
		/// </summary>
		private WordBibliographyType _wordBibliographyType = WordBibliographyType.Section;

		/// <summary>
		/// Cleared and then replaced by the lookup result on each Refresh, so an invalid status
		/// leaves it empty.
		/// </summary>
		private List<WordPlaceholder> _wordPlaceholders = new List<WordPlaceholder>();

		#endregion

		#region Constructors

		/// <summary>
		/// Used only by Empty, so ContentControl and CrossRefBookmark stay null for such instances.
		/// </summary>
		private WordSectionBibliography(WordPublication publication) : base(publication)
		{

		}

		internal WordSectionBibliography(Word.ContentControl contentControl, WordPublication publication) : base(publication)
		{
			ContentControl = contentControl;
			Load();
		}

		/// <summary>
		/// Status is not set here and keeps its default value until Refresh runs.
		/// </summary>
		public WordSectionBibliography(WordSectionBibliographyType type, Word.Bookmark crossRefBookmark, Word.ContentControl contentControl, string id, WordPublication publication) : base(publication)
		{
			Type = type;

			CrossRefBookmark = crossRefBookmark;
			ContentControl = contentControl;

			Id = id;
		}

		#endregion

		#region Properties

		public override WordBibliographyType BibliographyType => _wordBibliographyType;

		public Word.Bookmark CrossRefBookmark { get; set; }

		public Word.ContentControl ContentControl { get; }

		public string ContentControlId
		{
			get
			{
				try
				{
					// Any exception from the control, such as one raised after it is deleted,
					// yields an empty string.
					return ContentControl.ID;
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// A single bold text unit carrying the resource message, built once and cached.
		/// </summary>
		private WordPlaceholderCitation[] CrossRefDeletedCitation
		{
			get
			{
				if (_crossRefDeletedCitation != null)
				{
					return _crossRefDeletedCitation;
				}

				var citationList = new List<WordPlaceholderCitation>();
				var wordPlaceholderCitation = new WordPlaceholderCitation();

				var textUnit = new WordTextUnit();
				textUnit.FontStyle.Bold = true;
				textUnit.Text = Resources.WordAddIn.SectionBibliography_CrossRefDeletedMsg;

				WordPlaceholderCitationUtility.Add(wordPlaceholderCitation, textUnit);

				citationList.Add(wordPlaceholderCitation);

				_crossRefDeletedCitation = citationList.ToArray();

				return _crossRefDeletedCitation;
			}
		}

		private WordPlaceholderCitation[] CrossRefInvalidRangeCitation
		{
			get
			{
				if (_crossRefInvalidRangeCitation != null)
				{
					return _crossRefInvalidRangeCitation;
				}

				var citationList = new List<WordPlaceholderCitation>();
				var wordPlaceholderCitation = new WordPlaceholderCitation();

				var textUnit = new WordTextUnit();
				textUnit.FontStyle.Bold = true;
				textUnit.Text = Resources.WordAddIn.SectionBibliography_CrossRefInvalidRangeMsg;

				WordPlaceholderCitationUtility.Add(wordPlaceholderCitation, textUnit);

				citationList.Add(wordPlaceholderCitation);

				_crossRefInvalidRangeCitation = citationList.ToArray();

				return _crossRefInvalidRangeCitation;
			}
		}

		public string Id { get; private set; }

		public WordSectionBibliographyStatus Status { get; set; }

		public WordSectionBibliographyType Type { get; private set; }

		public override IEnumerable<WordPlaceholder> WordPlaceholders => _wordPlaceholders;

		#endregion

		#region Methods

		public void Delete()
		{
			try
			{
				// Passing true deletes the control's contents too. If this throws, the bookmark is
				// not deleted; the exception is only tracked.
				ContentControl.Delete(true);
				CrossRefBookmark.Delete();
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// For type None a null range is handed to ExportRange.
		/// </summary>
		public override void Export(string path, Word.WdSaveFormat wdSaveFormat) => ExportRange(BibliographyType == WordBibliographyType.None ? null : ContentControl.Range, path, wdSaveFormat);

		internal override void Emit(WordBibliographyCitation citation)
		{
			if(BibliographyType == WordBibliographyType.None)
			{
				return;
			}

			// These statuses stop here, before the control's fields are touched.
			if (Status == WordSectionBibliographyStatus.Deleted || Status == WordSectionBibliographyStatus.UnknownException)
			{
				return;
			}

			// Word collections are 1-based, so this is the first field in the control's range.
			citation.Field = ContentControl.Range.Fields[1];

			// For a broken cross-reference, the citation's content is swapped for a bold error
			// message, and the citation is cached.
			switch (Status)
			{
				case WordSectionBibliographyStatus.CrossRefDeleted:
				case WordSectionBibliographyStatus.UnknownException:
					citation.PlaceholderCitations = CrossRefDeletedCitation;
					CachedWordBibliographyCitation = citation;
					break;
				case WordSectionBibliographyStatus.CrossRefInvalidRange:
					citation.PlaceholderCitations = CrossRefInvalidRangeCitation;
					CachedWordBibliographyCitation = citation;
					break;
			}

			if (citation.PlaceholderCitations == null)
			{
				return;
			}

			foreach(var wordPlaceholderCitation in citation.PlaceholderCitations)
			{
				foreach(var wordTextUnit in wordPlaceholderCitation.TextUnits)
				{
					if(!string.IsNullOrEmpty(wordTextUnit.HyperlinkId))
					{
						// Takes the 32 characters starting at offset 8 and rebuilds the id with
						// this section's Id, so each section gets its own hyperlink targets. Ids
						// shorter than 40 characters throw.
						var targetId = wordTextUnit.HyperlinkId.Substring(8, 32);
						wordTextUnit.HyperlinkId = RangeUtility.CreateHyperlinkBookmarkId(targetId, Id);
					}
				}
			}

			DocumentUtility.RunMacro(Document, WordMacro.InsertSectionBibliographyCitations, citation);
		}

		public override bool InRange(Word.Range range)
		{
			try
			{
				// Failures are logged as warnings and reported as not in range.
				return range.InRange(ContentControl.Range);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				return false;
			}
		}

		private void Load()
		{
			if (BibliographyType == WordBibliographyType.None)
			{
				Status = WordSectionBibliographyStatus.OK;
				return;
			}

			JObject json = null;

			try
			{
				// The lazy group captures the text up to the first closing brace after the ADDIN
				// prefix; it is then base64-decoded and parsed. Any failure sets UnknownException
				// and leaves Id and Type unset.
				json =
					JObject.Parse(
						Regex.Match(
							ContentControl.Range.Fields[1].Code.Text,
							@"ADDIN CitaviSectionBibliography\{(?<JSON>.+?)\}")
						.Groups["JSON"].Value
						.DecodeFrom64());
			}
			catch (Exception ex)
			{
				ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
				Status = WordSectionBibliographyStatus.UnknownException;
				return;
			}

			Id = json["Id"].Value<string>();
			Type = (WordSectionBibliographyType)json["Type"].Value<int>();

			Status = WordSectionBibliographyStatus.OK;
		}

		public void Refresh(Func<int, int, IEnumerable<WordPlaceholder>> lookup)
		{
			try
			{
				// None marks "no problem found yet". Only that status reaches the range
				// computation below.
				Status = WordSectionBibliographyStatus.None;

				if (BibliographyType == WordBibliographyType.None)
				{
					Status = WordSectionBibliographyStatus.OK;
					return;
				}

				_wordPlaceholders.Clear();

				if(!Publication.WordApplication.IsObjectValid(CrossRefBookmark))
				{
					Status = WordSectionBibliographyStatus.CrossRefDeleted;
				}

				try
				{
					// A deleted control overwrites a CrossRefDeleted status set just above.
					if (!Publication.WordApplication.IsObjectValid(ContentControl) ||
						!Publication.WordApplication.IsObjectValid(ContentControl.Range))
					{
						Status = WordSectionBibliographyStatus.Deleted;
					}
				}
				catch (COMException ex)
				{
					Telemetry.TrackTrace(ex.Message);
					Status = WordSectionBibliographyStatus.Deleted;
				}
				
				if (Status == WordSectionBibliographyStatus.None)
				{
					// Example: bookmark ending at 120 and control starting at 450 gives
					// lookup(120, 450). A bookmark ending at 500 gives Start greater than End and
					// CrossRefInvalidRange.
					Start = CrossRefBookmark.Range.End;
					End = ContentControl.Range.Start;

					if (Start > End)
					{
						Status = WordSectionBibliographyStatus.CrossRefInvalidRange;
						return;
					}

					_wordPlaceholders = lookup(Start, End).ToList();
					Status = WordSectionBibliographyStatus.OK;
					return;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				Status = WordSectionBibliographyStatus.UnknownException;
			}
		}

		internal void Save()
		{
			if (BibliographyType == WordBibliographyType.None)
			{
				return;
			}

			// Only OK sections are written, so a failed Load never overwrites the field code.
			if (Status != WordSectionBibliographyStatus.OK)
			{
				return;
			}

			var json = new JObject();
			json["Id"] = Id;
			json["Type"] = (int)Type;

			// Writes the same prefix, braces and base64 JSON that Load parses, so Load and Save
			// round-trip.
			ContentControl.Range.Fields[1].Code.Text = "ADDIN CitaviSectionBibliography{" +
				json.ToString().EncodeToBase64() + "}";
		}

		internal static WordSectionBibliography Empty(WordPublication publication, List<WordPlaceholder> placeholders)
		{
			// The given list is stored as the same object, not copied.
			var empty = new WordSectionBibliography(publication);
			empty._wordPlaceholders = placeholders;
			empty._wordBibliographyType = WordBibliographyType.None;
			return empty;
		}

		#endregion
	}
}
