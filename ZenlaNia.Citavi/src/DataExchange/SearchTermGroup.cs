/*
 * A group of search terms that renders itself either as readable infix text or as a Z39.50 prefix
 * (PQF) query. Both renderers first resolve each term's SearchAttribute from the given attribute
 * set, overwriting the term's current value. Both ignore the operator of the first term they emit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	internal class SearchTermGroup : List<SearchTerm>
	{
		#region Variables

		/// <summary>
		/// The operator joining this group to the group before it in a SearchTermGroupCollection.
		/// </summary>
		private SearchTermOperator _operator = SearchTermOperator.None;
		private SearchTermGroupCollection _searchTermGroupCollection = new SearchTermGroupCollection();

		#endregion

		#region Constructors

		internal SearchTermGroup() { }

		#endregion

		#region Properties

		internal SearchTermOperator Operator { get => _operator; set => _operator = value; }

		internal SearchTermGroupCollection SearchTermGroupCollection { get => _searchTermGroupCollection; set => _searchTermGroupCollection = value; }

		#endregion

		#region Methods

		internal string ToPlainQueryString(SearchAttributeCollection searchAttributes)
		{
			var stringBuilder = new StringBuilder();
			var i = 0;
			foreach (var searchTerm in this)
			{
				searchTerm.SearchAttribute = searchAttributes[searchTerm.SearchAttributeType];

				// Parentheses follow each term's BeginGroup and EndGroup flags, e.g. "( a [Title]
				// AND b [Author] ) ".
				if (searchTerm.BeginGroup)
					stringBuilder.Append("( ");

				if (i > 0)
				{
					switch (searchTerm.Operator)
					{
						case SearchTermOperator.And:
							stringBuilder.Append("AND ");
							break;
						case SearchTermOperator.Not:
							stringBuilder.Append("NOT ");
							break;
						case SearchTermOperator.Or:
							stringBuilder.Append("OR ");
							break;
					}
				}

				stringBuilder.Append(searchTerm.Text);
				stringBuilder.Append(" [" + searchTerm.SearchAttribute.DisplayName + "] ");

				if (searchTerm.EndGroup)
					stringBuilder.Append(") ");

				i++;
			}

			return stringBuilder.ToString();
		}

		internal string ToZ3950QueryString(Transformer transformer)
		{
			StringBuilder str = new StringBuilder();
			var internalQueryOperator = new StringBuilder();

			int i = 0;
			foreach (SearchTerm searchTerm in this)
			{
				searchTerm.SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[searchTerm.SearchAttributeType];

				var query = searchTerm.ToZ3950QueryString(transformer);
				// Terms with an empty query are skipped without being counted, so the first
				// non-empty term gets no operator.
				if (string.IsNullOrEmpty(query))
					continue;

				str.Append(query);
				str.Append(" ");

				if (i > 0)
				{
					switch (searchTerm.Operator)
					{
						case SearchTermOperator.And:
							// Each operator goes in front of the earlier ones. Terms t1, AND t2,
							// OR t3 give "@or @and t1 t2 t3", meaning (t1 and t2) or t3.
							internalQueryOperator.Insert(0, "@and ");
							break;
						case SearchTermOperator.Not:
							internalQueryOperator.Insert(0, "@not ");
							break;
						case SearchTermOperator.Or:
							internalQueryOperator.Insert(0, "@or ");
							break;
					}
				}
				i++;
			}

			// prepend operators
			str.Insert(0, internalQueryOperator.ToString());

			Telemetry.TrackTrace("Z3950 Query", SeverityLevel.Information, ("z3950Query", str));

			return str.ToString();
		}
		#endregion
	}
}
