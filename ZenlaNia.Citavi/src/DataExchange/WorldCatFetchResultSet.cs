/*
 * Pages through a JSON bibliographic search service ten records per request, sending a Bearer
 * access token, and renders each record as lines of MARC tagged fields. LoadAsync has to run
 * first: it fetches the first page and sets Count from the total the service reports.
 * GetRecordAsync fetches a new page whenever the index reaches a multiple of ten, then converts
 * the record at that position in the page through ConvertBibToUsMarc, which hands each field group
 * to a per-tag helper. Only the latest page is kept in ResultSet, so correct results need indexes
 * read in ascending order from zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange.WorldCatModel;

namespace ZenlaNia.Citavi.DataExchange
{
	public class WorldCatFetchResultSet : IFetchResultSet
	{
		#region Constructors

		public WorldCatFetchResultSet(string requestUrl, string accessToken)
		{
			_requestString = requestUrl;
			_accessToken   = accessToken;
		}

		#endregion

		#region Properties

		private readonly string                              _requestString;
		private readonly string                              _accessToken;
		public int                                           Count { get; set; }
		public WorldCatModel.BibResultSet?                   ResultSet { get; private set; }
		private const int                                    _maximumRecords = 10;

		#endregion

		#region Methods

		#region ExportMethods

		private string ConvertBibToUsMarc(BibRecord record)
		{
			var usmarcString = new StringBuilder();

			// Identifier and Title have to be present. The OCLC number line is followed by one
			// blank line.
			usmarcString.AppendLine("001  $a" + record.Identifier!.OclcNumber);
			usmarcString.AppendLine();

			// Each optional list adds nothing when null and one line per entry otherwise, so two
			// ISBNs give two 020 lines.
			record.Identifier.Isbns?.ForEach(isbn => usmarcString.AppendLine("020  $a" + isbn));
			record.Identifier.Issns?.ForEach(issn => usmarcString.AppendLine("022  $a" + issn));
			record.Contributor?.Creators?.ForEach(creator => usmarcString.AppendLine(CreatorToUsMarcString(creator)));
			record.Title!.MainTitles?.ForEach(title => usmarcString.AppendLine("245  $a" + title.Text));
			record.Title.SeriesTitles?.ForEach(title => usmarcString.AppendLine(SeriesTitleToUsMarcString(title)));
			// Every publisher line gets the same record-level publication date.
			record.Publishers?.ForEach(p => usmarcString.AppendLine(PublisherToUsMarcString(p, record.Date?.PublicationDate)));
			record.Subjects?.ForEach(s => usmarcString.AppendLine(SubjectToUsMarcString(s)));
			record.Note?.GeneralNotes?.ForEach(note => usmarcString.AppendLine("500  $a" + note.Text));
			record.Description?.Abstracts?.ForEach(a => usmarcString.AppendLine("520  $a" + a.Text));
			record.Description?.Summaries?.ForEach(a => usmarcString.AppendLine("520  $a" + a.Text));
			record.DigitalAccessAndLocations?.ForEach(d => usmarcString.AppendLine(DigitalAccessToUsMarcString(d)));
			record.Source?.ForEach(s => usmarcString.AppendLine(SourceToUsMarcString(s)));

			// These single-value fields are appended after all list-derived lines, so the output
			// is not ordered by tag.
			if (record.Edition?.Statement != null)
			{
				usmarcString.AppendLine("250  $a" + record.Edition.Statement);
			}
			if (record.Description?.PhysicalDescription != null)
			{
				usmarcString.AppendLine("300  $a" + record.Description.PhysicalDescription);
			}
			if (record.Format != null)
			{
				var format = FormatToUsMarcString(record.Format);
				if (format != null)
				{
					usmarcString.AppendLine(format);
				}
			}

			return usmarcString.ToString();
		}

		private string SourceToUsMarcString(Source source)
		{
			var usmarc = new StringBuilder();
			if (source.SourceTitle != null)
			{
				usmarc.Append("773  $t").Append(source.SourceTitle);
			}
			if (source.SourceAuthor != null)
			{
				usmarc.Append("$a").Append(source.SourceAuthor);
			}
			if (source.PublicationInformation != null)
			{
				usmarc.Append("$d").Append(source.PublicationInformation);
			}
			return usmarc.ToString();
		}

		/// <summary>
		/// A title "X" with volume "3" gives "490  $aX$v3"; an empty volume drops the $v part.
		/// </summary>
		private string SeriesTitleToUsMarcString(WorldCatModel.SeriesTitle title)
		{
			var usmarc = new StringBuilder();

			usmarc.Append("490  $a").Append(title.VarSeriesTitle);

			if (!string.IsNullOrEmpty(title.Volume))
			{
				usmarc.Append("$v").Append(title.Volume);
			}
			return usmarc.ToString();
		}

		private string DigitalAccessToUsMarcString(DigitalAccessAndLocation dal)
		{
			var usmarc = new StringBuilder();

			// With neither a URI nor a material note, the line is just the 856 tag.
			usmarc.Append("856  ");
			if (!string.IsNullOrEmpty(dal.Uri))
			{
				usmarc.Append("$u" + dal.Uri);
			}
			if (!string.IsNullOrEmpty(dal.MaterialSpecified))
			{
				usmarc.Append("$3" + dal.MaterialSpecified);
			}

			return usmarc.ToString();
		}

		private string? FormatToUsMarcString(Format format)
		{
			var marc856 = "336  $a";
			// Only journal and music formats produce a 336 line. Any other format returns null,
			// and the caller then writes nothing.
			switch (format.GeneralFormat)
			{
				case GeneralFormat.Jrnl:
					return marc856 + "Jrnl";
				case GeneralFormat.Music:
					return marc856 + "Music";
				default:
					return null;
			}
		}

		private string CreatorToUsMarcString(Creator creator)
		{
			// The creator counts as a corporate name when its type is "corporation" or it has
			// non-person name text. Otherwise the non-empty first and second names are joined by
			// one space, so "Ada" with no second name gives "100  $aAda".
			if (creator.Type == "corporation" || !string.IsNullOrEmpty(creator.NonPersonName?.Text))
			{
				return "110  $a" + creator.NonPersonName!.Text;
			}
			else
			{
				var names = new List<string?>()
				{
					creator.FirstName?.Text,
					creator.SecondName?.Text
				}.Where(n => !string.IsNullOrEmpty(n));
				var name = string.Join(" ", names);
				return "100  $a" + name;
			}
		}

		/// <summary>
		/// Place, publisher name and date go into $a, $b and $c only when present; with none of
		/// them the line is just "264  ".
		/// </summary>
		private string PublisherToUsMarcString(WorldCatModel.Publisher p, string? publicationDate)
		{
			var usmarc = new StringBuilder();
			usmarc.Append("264  ");
			if (p.PublicationPlace != null)
			{
				usmarc.Append("$a").Append(p.PublicationPlace);
			}

			var publisherNonPersonName = p.PublisherName?.Text;
			if (publisherNonPersonName != null)
			{
				usmarc.Append("$b").Append(publisherNonPersonName);
			}
			if (publicationDate != null)
			{
				usmarc.Append("$c").Append(publicationDate);
			}

			return usmarc.ToString();
		}

		private string SubjectToUsMarcString(Subject subject)
		{
			// A subject with no name text yields an empty string, which the caller still appends
			// as a blank line.
			if (subject.SubjectName?.Text == null)
			{
				return string.Empty;
			}
			var usmarc = new StringBuilder();

			// Geographical terms map to 651, genre or form terms to 655, and all other types to
			// 650.
			switch (subject.SubjectType)
			{
				case "geographicalTerm":
					usmarc.Append("651");
					break;
				case "genreFormTerm":
					usmarc.Append("655");
					break;
				default:
					usmarc.Append("650");
					break;
			}

			usmarc.Append("  ").Append("$a" + subject.SubjectName.Text);
			if (subject.Vocabulary != null)
			{
				usmarc.Append("$2" + subject.Vocabulary);
			}
			
			return usmarc.ToString();
		}
		#endregion

		private async Task RetrieveNextRecordsAsync(int index, CancellationToken token)
		{			
			try
			{
				var client  = new HttpClient();
				// The service offset is one-based: index 0 requests offset=1 and index 10 requests
				// offset=11, each with limit=10.
				var request = _requestString + "&offset=" + (index + 1) + "&limit=" + _maximumRecords;

				var message = new HttpRequestMessage(HttpMethod.Get, request);
				message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _accessToken);
				var cacheControl = new CacheControlHeaderValue
				{
					NoCache = true
				};

				var response = await client.SendAsync(message);
				response.EnsureSuccessStatusCode();
				var content = await response.Content.ReadAsStringAsync();
				ResultSet = JsonConvert.DeserializeObject<BibResultSet>(content);

				// Count is set only while it is still zero, so the first page fixes it from the
				// reported total. Failures are logged as expected and rethrown.
				if (Count == 0)
				{
					Count = ResultSet!.NumberOfRecords;
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, flow: ExceptionFlow.Expected);
				throw;
			}
		}

		public string GetRecord(int index)
		{
			return AsyncHelper.RunSync(() => GetRecordAsync(index, CancellationToken.None));
		}

		public async Task<string> GetRecordAsync(int index, CancellationToken token)
		{
			// Pages are fetched only at indexes 10, 20 and so on, while index 0 relies on
			// LoadAsync. Index 23 reads position 3 of the page fetched at index 20.
			if (index > 0 && (index % _maximumRecords) == 0)
			{
				await RetrieveNextRecordsAsync(index, token);
			}
			var indexInCollection = index % _maximumRecords;
			return ConvertBibToUsMarc(ResultSet!.BibRecords[indexInCollection]);
		}

		public Task LoadAsync(CancellationToken cancellationToken)
		{
			return RetrieveNextRecordsAsync(0, cancellationToken);
		}
		#endregion
	}
}
