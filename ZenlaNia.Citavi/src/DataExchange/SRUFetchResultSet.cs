/*
 * Parses an SRU search response, reads the total hit count and the record elements, and returns
 * records one at a time as MARC text with one field per line. Records are held a page at a time.
 * GetRecordAsync maps a zero-based index onto the loaded page, and at each nonzero multiple of the
 * page size it loads the next page by repeating the request with startRecord and maximumRecords
 * appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenlaNia.Citavi;
using System.Xml;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	public class SRUFetchResultSet : IFetchResultSet
	{
		XmlDocument _resultDoc;
		string _requestString;
		/// <summary>
		/// Page size: 10 unless the response carries a maximumRecords element.
		/// </summary>
		int _maximumRecords = 10;
		List<XmlElement> _recordElements = new List<XmlElement>();

		public SRUFetchResultSet(string resultString, string requestString)
		{
			try
			{
				// An empty response leaves Count at 0 with no records, and _requestString stays
				// null.
				if (string.IsNullOrEmpty(resultString))
				{
					Count = 0;
					return;
				}
				_resultDoc = new XmlDocument();
				_resultDoc.LoadXmlSafe(resultString);

				// Count is the server's total number of hits, not the number of records on this
				// page.
				Count = System.Convert.ToInt32(_resultDoc.GetElementsByTagName("numberOfRecords", "*")[0].InnerText);

				foreach(XmlElement element in _resultDoc.GetElementsByTagName("records", "*"))
				{
					foreach(XmlElement ze in element.ChildNodes)
					{
						_recordElements.Add(ze);
					}
				}

				if (_resultDoc.GetElementsByTagName("maximumRecords", "*").Count > 0)
				{
					_maximumRecords = System.Convert.ToInt32(_resultDoc.GetElementsByTagName("maximumRecords", "*")[0].InnerText);
				}
				_requestString = requestString;
			}
			catch (Exception ex)
			{
				#region Telemetry

				// A parse failure is only reported, and the object keeps whatever state it had
				// reached.
				ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, parameter: ("resultString", resultString));

				#endregion
			}
		}
		
		string ConvertMARCXMLToUSMARC(XmlElement marcxmlNode)
		{
			StringBuilder record = new StringBuilder();
			foreach(XmlElement element in marcxmlNode.GetElementsByTagName("controlfield", "*"))
			{
				string datafieldTag = element.Attributes["tag"].Value;
				record.AppendLine(datafieldTag + "  $a" + element.InnerText);
			}

			// A blank line separates the control fields from the data fields.
			record.AppendLine();
			
			foreach(XmlElement element in marcxmlNode.GetElementsByTagName("datafield", "*"))
			{
				string datafieldTag = element.Attributes["tag"].Value;
				record.Append(datafieldTag + "  ");
				foreach(XmlElement subfieldNode in element.GetElementsByTagName("subfield", "*"))
				{
					string subfieldTag = subfieldNode.Attributes["code"].Value;
					record.Append("$" + subfieldTag);
					try
					{
						// Normalize can throw on invalid Unicode, in which case the raw text is
						// used instead.
						record.Append(subfieldNode.InnerText.Normalize());
					}
					catch
					{
						record.Append(subfieldNode.InnerText);
					}
				}
				record.AppendLine();
			}
			
			return record.ToString();
		}

		#region IFetchResultSet Members

		public int Count
		{
			get;
			set;
		}

		async System.Threading.Tasks.Task RetrieveNextRecordsAsync(int index, System.Threading.CancellationToken token)
		{
			_recordElements = new List<XmlElement>();
			// startRecord is one-based, so index 10 with page size 10 requests startRecord=11.
			string requestUrl = _requestString + "&startRecord=" + (index + 1).ToString() + "&maximumRecords=" + _maximumRecords.ToString();

			using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
			{
				System.Net.Http.HttpResponseMessage response = await client.GetAsync(requestUrl);
				_resultDoc = new XmlDocument();
				_resultDoc.LoadXmlSafe(await response.Content.ReadAsStringAsync());

				foreach (XmlElement element in _resultDoc.GetElementsByTagName("records", "*"))
				{
					foreach (XmlElement ze in element.ChildNodes)
					{
						_recordElements.Add(ze);
					}
				}
			}
		}

		public async System.Threading.Tasks.Task<string> GetRecordAsync(int index, System.Threading.CancellationToken token)
		{
			if (index > 0 && index % _maximumRecords == 0)
			{
				// get more records
				await RetrieveNextRecordsAsync(index, token);
			}
			// The page only changes at exact nonzero multiples, so index 13 reads element 3 of
			// whichever page is loaded.
			index = index % _maximumRecords;
			return ConvertMARCXMLToUSMARC(_recordElements[index]);
		}
		#endregion
	}
}
