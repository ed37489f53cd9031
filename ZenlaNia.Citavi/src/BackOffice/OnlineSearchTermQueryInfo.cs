/*
 * Holds the settings of an online search request and renders its search terms as one readable
 * expression.
 */
using ZenlaNia.Citavi.DataExchange;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi.BackOffice
{
	public class OnlineSearchTermQueryInfo
	{
		#region Properties

		public string Argument { get; set; }
		public string Client { get; set; }
		public string ClientVersion { get; set; }
		public string Group { get; set; }
		public string TransformerId { get; set; }
		public string Password { get; set; }
		public OnlineSearchRecordFormat RecordFormat { get; set; }
		public List<OnlineSearchTermInfo> SearchTerms { get; set; }
		public string Username { get; set; }
		public List<ImportFieldType> Omit { get; } = new List<ImportFieldType>();

		#endregion

		#region Constructor

		public OnlineSearchTermQueryInfo()
			: base()
		{
			// Starts with an empty term list and identifies the client as Citavi with the running
			// version.
			this.SearchTerms = new List<OnlineSearchTermInfo>();
			this.Client = "Citavi";
			this.ClientVersion = ServiceManager.CitaviVersion;
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < this.SearchTerms.Count(); i++)
				{
					sb.Append(this.SearchTerms[i].ToString());
					// Each joiner is the next term's Operator, so the first term's operator is
					// never printed: terms A, B with B's operator And give "A And B".
					if (i < this.SearchTerms.Count() - 1)
						sb.Append(" " + this.SearchTerms[i + 1].Operator.ToString() + " ");
				}
				return sb.ToString();
			}
			catch (Exception ex)
			{
				// Any failure yields the exception message instead of throwing.
				return ex.Message;
			}
		}

		#endregion
	}
}
