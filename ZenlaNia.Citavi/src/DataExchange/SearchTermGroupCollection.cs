/*
 * Splits a flat term list into SearchTermGroups and renders the groups as one query. CreateGroup
 * must run first to fill the collection. The two renderers then join the groups with each group's
 * own operator, using infix words for the plain text and prefix @-operators for Z39.50, and
 * delegate each group's body to SearchTermGroup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	internal class SearchTermGroupCollection : List<SearchTermGroup>
	{
		#region Constrcutors

		internal SearchTermGroupCollection() { }

		#endregion

		#region Methods

		internal void CreateGroup(List<SearchTerm> parentList)
		{
			var searchTermGroup = new SearchTermGroup();

			// Example: a, b(BeginGroup), c(EndGroup), d gives groups {a}, {b, c}, {d}, and each
			// group's operator comes from its first term. New groups are appended, and existing
			// ones are kept.
			for (var i = 0; i < parentList.Count; i++)
			{
				var searchTerm = parentList[i];

				if (searchTerm.BeginGroup)
				{
					// A BeginGroup flushes any open ungrouped terms so that the bracketed group
					// starts fresh.
					if (searchTermGroup.Count > 0)
					{
						Add(searchTermGroup);
						searchTermGroup = new SearchTermGroup();
					}

					searchTermGroup.Operator = searchTerm.Operator;
					searchTermGroup.Add(searchTerm);
					continue;
				}
				if (searchTerm.EndGroup)
				{
					searchTermGroup.Add(searchTerm);
					Add(searchTermGroup);
					searchTermGroup = new SearchTermGroup();
					continue;
				}

				if (!searchTermGroup.Any())
					searchTermGroup.Operator = searchTerm.Operator;

				searchTermGroup.Add(searchTerm);
			}

			if (searchTermGroup.Count > 0)
				Add(searchTermGroup);
		}

		internal string ToPlainQueryString(SearchAttributeCollection searchAttributes)
		{
			var stringBuilder = new StringBuilder();
			var i = 0;
			foreach (SearchTermGroup searchTermGroup in this)
			{
				// The first group's operator is never written.
				if (i > 0)
				{
					switch (searchTermGroup.Operator)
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
				i++;
				stringBuilder.Append(searchTermGroup.ToPlainQueryString(searchAttributes));
			}

			return stringBuilder.ToString();
		}

		internal string ToZ3950QueryString(Transformer transformer)
		{
			StringBuilder internalQueryOperator = new StringBuilder();
			StringBuilder plainQuery = new StringBuilder();
			StringBuilder str = new StringBuilder();

			int i = 0;
			foreach (SearchTermGroup searchTermGroup in this)
			{
				if (i > 0)
				{
					switch (searchTermGroup.Operator)
					{
						case SearchTermOperator.And:
							internalQueryOperator.Insert(0, "@and ");
							plainQuery.Append("AND ");
							break;
						case SearchTermOperator.Not:
							internalQueryOperator.Insert(0, "@not ");
							plainQuery.Append("NOT ");
							break;
						case SearchTermOperator.Or:
							internalQueryOperator.Insert(0, "@or ");
							plainQuery.Append("OR ");
							break;
					}
				}
				i++;
				str.Append(searchTermGroup.ToZ3950QueryString(transformer));
				plainQuery.Append(searchTermGroup.ToPlainQueryString(transformer.OnlineImportSettings.QuerySettings.SearchAttributes));
			}

			// options
			foreach (SearchAttribute searchAttribute in transformer.OnlineImportSettings.QuerySettings.SearchAttributes)
			{
				// Each attribute with a fixed SetValue adds one more clause AND-ed with the whole
				// query. Attribute types 1 to 6 are written only when their field is non-empty.
				if (string.IsNullOrEmpty(searchAttribute.SetValue))
					continue;

				internalQueryOperator.Insert(0, "@and ");
				str.AppendFormat("@attr 1={0} ", searchAttribute.Value);

				if (searchAttribute.Rel.Length > 0)
				{
					str.AppendFormat("@attr 2={0} ", searchAttribute.Rel);
				}
				if (searchAttribute.Pos.Length > 0)
				{
					str.AppendFormat("@attr 3={0} ", searchAttribute.Pos);
				}
				if (searchAttribute.Str.Length > 0)
				{
					str.AppendFormat("@attr 4={0} ", searchAttribute.Str);
				}
				if (searchAttribute.Tru.Length > 0)
				{
					str.AppendFormat("@attr 5={0} ", searchAttribute.Tru);
				}
				if (searchAttribute.Com.Length > 0)
				{
					str.AppendFormat("@attr 6={0} ", searchAttribute.Com);
				}
				str.AppendFormat("\"{0}\" ", searchAttribute.SetValue);
			}

			// Example: groups G1, OR G2 plus one fixed attribute give "@and @or G1 G2 @attr
			// 1=<Value> "<SetValue>"", meaning (G1 or G2) and the fixed value.
			str.Insert(0, internalQueryOperator.ToString());

			Telemetry.TrackTrace("Z39.50 Query", SeverityLevel.Information, ("z3950Query", str));

			// The plain text is built only for this trace and is not returned.
			Telemetry.TrackTrace("Plain Query", SeverityLevel.Information, ("plainQuery", plainQuery));


			return str.ToString();
		}

		#endregion
	}
}
