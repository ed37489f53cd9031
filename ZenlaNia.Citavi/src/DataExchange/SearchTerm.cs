/*
 * Represents one search condition, made of text, a search attribute, a boolean operator to the
 * previous term and group markers, and renders it for several query syntaxes. The PICA, Z39.50 and
 * extended HTTP renderers take a Transformer whose OnlineImportSettings.QuerySettings supply a
 * clean-up step, an encoding mode and an optional format. ConvertHighBitChars turns non-ASCII text
 * into the form the chosen encoding mode asks for. Save and the XmlReader constructor write and
 * read the same element names, so a saved term can be loaded back.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using ZenlaNia.Citavi;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	[XmlRoot(ElementName = "SearchTerm", Namespace = "http://www.garvetro.com/")]
	public class SearchTerm
	{
		private bool _beginGroup;
		private bool _endGroup;

		private SearchTermOperator _operator = SearchTermOperator.None;

		private SearchAttribute _searchAttribute;
		private SearchAttributeType _searchAttributeType;

		private string _text = string.Empty;

		#region Constructors

		public SearchTerm()
		{
		}

		public SearchTerm(string text, SearchAttributeType type)
		{
			Text = text;
			SearchAttributeType = type;
		}

		#endregion

		/// <summary>
		/// Values are stored directly into the fields, so unlike the Text setter the text is not
		/// trimmed here. Convert.ToBoolean accepts the lowercase "true"/"false" that Save writes.
		/// </summary>
		internal SearchTerm(XmlReader r)
		{
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "BeginGroup":
						_beginGroup = Convert.ToBoolean(r.ReadString());
						break;
					case "EndGroup":
						_endGroup = Convert.ToBoolean(r.ReadString());
						break;
					case "Operator":
						_operator = StringUtility.ParseEnum<SearchTermOperator>(r.ReadString());
						break;
					case "SearchAttributeType":
						_searchAttributeType = StringUtility.ParseEnum<SearchAttributeType>(r.ReadString());
						break;
					case "SearchAttribute":
						_searchAttribute = new SearchAttribute(r);
						break;
					case "Text":
						_text = r.ReadString();
						break;
				}
			}
		}

		#region Properties

		public bool BeginGroup
		{
			get => _beginGroup;
			set => _beginGroup = value;
		}

		public bool EndGroup
		{
			get => _endGroup;
			set => _endGroup = value;
		}

		public SearchTermOperator Operator
		{
			get => _operator;
			set => _operator = value;
		}

		public virtual string Text
		{
			get => _text;
			// Null is ignored and the old text is kept. Any other value is stored trimmed, so " x
			// " becomes "x".
			set
			{
				if (value == null)
					return;

				_text = value.Trim();
			}
		}

		/// <summary>
		/// Gets an instance of <see cref="SearchAttribute"/>
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public SearchAttribute SearchAttribute
		{
			get => _searchAttribute;
			// The value must not be null, because its SearchAttributeType is copied into the
			// term's own type.
			set
			{
				_searchAttribute = value;
				_searchAttributeType = value.SearchAttributeType;
			}
		}

		/// <summary>
		/// Gets an instance of <see cref="DataExchange.SearchAttributeType"/> that can be assigned to the corresponding filters
		/// </summary>
		public virtual SearchAttributeType SearchAttributeType
		{
			get => _searchAttributeType;
			set => _searchAttributeType = value;
		}

		#endregion

		/// <summary>
		/// Fields are copied directly and bypass the setters. The SearchAttribute is cloned, so
		/// changing the copy does not affect the original.
		/// </summary>
		public SearchTerm Clone()
		{
			SearchTerm searchTerm = new SearchTerm();

			searchTerm._beginGroup = _beginGroup;
			searchTerm._endGroup = _endGroup;
			searchTerm._operator = _operator;

			if (_searchAttribute != null)
				searchTerm._searchAttribute = _searchAttribute.Clone();
			searchTerm._searchAttributeType = _searchAttributeType;
			searchTerm._text = _text;

			return searchTerm;
		}

		/// <summary>
		/// Codes 0 to 4 select special conversions and are not treated as code pages. Any other
		/// value is looked up as a .NET code page.
		/// </summary>
		private string ConvertHighBitChars(int codePage, string query)
		{
			StringBuilder sb = new StringBuilder();

			char[] queryChars = query.ToCharArray();

			switch (codePage)
			{
				case 0:
					return CharSetConverter.ConvertToAnselHexString(query);

				case 1:
					return CharSetConverter.ConvertToMab2HexString(query);

				case 2:
					return CharSetConverter.ConvertToHTMLString(query);

				case 3:
					// Decomposing splits accented letters into base letter plus combining mark,
					// and dropping marks strips diacritics, so "é" becomes "e".
					string normalizedString = query.Normalize(NormalizationForm.FormD);

					StringBuilder stringBuilder = new StringBuilder();
					foreach (char c in normalizedString)
					{
						if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
							stringBuilder.Append(c);
					}

					return stringBuilder.ToString().Normalize(NormalizationForm.FormC);

				case 4:
					return CharSetConverter.ConvertUnicodeToHexString(query);

				default:
					System.Text.Encoding encoding;

					// An unknown code page falls back to UTF-8 and does not fail.
					try
					{
						encoding = Encoding.GetEncoding(codePage);
					}
					catch (Exception)
					{
						encoding = Encoding.UTF8;
					}

					// Each character above 127 is URL-encoded on its own and every "%" becomes
					// "\x". In UTF-8, "é" gives "%c3%a9", which becomes "\xc3\xa9", while ASCII
					// characters pass through unchanged.
					for (int i = 0; i < queryChars.Length; i++)
					{
						if (queryChars[i] > 127)
							sb.Append(HttpUtility.UrlEncode(queryChars[i].ToString(), encoding).Replace("%", "\\x"));
						else
							sb.Append(queryChars[i]);
					}

					return sb.ToString();
			}
		}

		/// <summary>
		/// The term is empty if its text is empty after the transformer's clean-up, when settings
		/// exist, or its raw text when they do not.
		/// </summary>
		internal bool IsEmptySearchTerm(Transformer transformer)
		{
			var term = this._text;
			if (transformer.OnlineImportSettings is object && transformer.OnlineImportSettings.QuerySettings is object)
				term = transformer.OnlineImportSettings.QuerySettings.CleanUpQuery(this._text);

			return String.IsNullOrEmpty(term);
		}


		internal string ToPICAQueryString(Transformer transformer, int index)
		{
			string logic = "*";

			// The first term always starts the search with SRCH and ignores its operator. A later
			// term with operator None keeps the "*" default.
			if (index == 0)
				logic = "SRCH";
			else
			{
				switch (Operator)
				{
					case SearchTermOperator.And:
						logic = "*";
						break;

					case SearchTermOperator.Not:
						logic = "-";
						break;

					case SearchTermOperator.Or:
						logic = "+";
						break;
				}
			}

			// A publication-date term bypasses quoting, clean-up and encoding and returns only its
			// own parameter.
			if (_searchAttribute.SearchAttributeType == SearchAttributeType.DateOfPublication)
				return "&ADI_JVU=" + _text;

			// The text is quoted and spaces become "+" before clean-up, so the clean-up step sees
			// the quoted form.
			string term = $"\"{_text}\"";
			term = term.Replace(" ", "+");

			if (transformer.OnlineImportSettings.QuerySettings != null)
				term = transformer.OnlineImportSettings.QuerySettings.CleanUpQuery(term);

			// An encoding of -1 means no character conversion.
			if (transformer.OnlineImportSettings.QuerySettings.Encoding != -1)
				term = ConvertHighBitChars(transformer.OnlineImportSettings.QuerySettings.Encoding, term);

			// For example, index 1 with Or, attribute value "4" and text "open access" gives
			// &ACT1=+&IKT1=4&TRM1="open+access", if clean-up leaves it unchanged and encoding is
			// -1.
			return string.Format("&ACT{0}={3}&IKT{0}={1}&TRM{0}={2}",
								 index.ToString(),
								 _searchAttribute.Value,
								 term, logic);
		}

		internal string ToHttpQueryStringEx(Transformer transformer)
		{
			var term = _text;
			string format = transformer.OnlineImportSettings.QuerySettings.Format;

			if (transformer.OnlineImportSettings.QuerySettings != null)
				term = transformer.OnlineImportSettings.QuerySettings.CleanUpQuery(term);

			if (transformer.OnlineImportSettings.QuerySettings.Encoding != -1)
				term = ConvertHighBitChars(transformer.OnlineImportSettings.QuerySettings.Encoding, term);

			// A custom format uses {SearchAttribute} and {Term} placeholders, which are mapped to
			// the positional {0} and {1}. For example, "{SearchAttribute}:{Term}" with value "ti"
			// and term "x" gives "ti:x".
			if (String.IsNullOrEmpty(format))
				format = "{0}=\"{1}\"";
			else
			{
				format = format.Replace("{Term}", "{1}");
				format = format.Replace("{SearchAttribute}", "{0}");
			}

			// Without an attribute value the format is ignored and only the quoted term is
			// returned.
			if (_searchAttribute.Value.Length > 0)
				return string.Format(format, _searchAttribute.Value, term);

			return string.Format("\"{0}\"", term);
		}
		/// <summary>
		/// Unlike the other renderers, this one uses the raw text with no clean-up or character
		/// conversion.
		/// </summary>
		public string ToHttpQueryString()
		{
			StringBuilder sb = new StringBuilder();

			switch (_searchAttribute.SearchAttributeType)
			{
				case SearchAttributeType.AnyField:
					sb.AppendFormat("\"{0}\"", _text);
					break;

				case SearchAttributeType.Title:
					sb.AppendFormat("t:\"{0}\"", _text);
					break;

				case SearchAttributeType.Author:
					sb.AppendFormat("a:\"{0}\"", _text);
					break;

				default:
					if (_searchAttribute.Value.Length > 0)
						sb.AppendFormat("{0}:\"{1}\"", _searchAttribute.Value, _text);
					else
						sb.AppendFormat("\"{0}\"", _text);
					break;
			}

			return sb.ToString();
		}

		internal virtual string ToZ3950QueryString(Transformer transformer)
		{
			StringBuilder sb = new StringBuilder();
			var term = _text;

			if (transformer.OnlineImportSettings.QuerySettings != null)
				term = transformer.OnlineImportSettings.QuerySettings.CleanUpQuery(_text);

			// These are Z39.50 type-1 query attributes: 1 use, 2 relation, 3 position, 4
			// structure, 5 truncation and 6 completeness. Use is always written, and the others
			// only when set. Value "4" with relation "3" and text "x" gives @attr 1=4 @attr 2=3
			// "x".
			sb.AppendFormat("@attr 1={0} ", _searchAttribute.Value);

			if (_searchAttribute.Rel.Length > 0)
				sb.AppendFormat("@attr 2={0} ", _searchAttribute.Rel);

			if (_searchAttribute.Pos.Length > 0)
				sb.AppendFormat("@attr 3={0} ", _searchAttribute.Pos);

			if (_searchAttribute.Str.Length > 0)
				sb.AppendFormat("@attr 4={0} ", _searchAttribute.Str);

			if (_searchAttribute.Tru.Length > 0)
				sb.AppendFormat("@attr 5={0} ", _searchAttribute.Tru);

			if (_searchAttribute.Com.Length > 0)
				sb.AppendFormat("@attr 6={0} ", _searchAttribute.Com);

			// The converted or raw term is always quoted after the attributes.
			if (transformer.OnlineImportSettings.QuerySettings.Encoding == -1)
				sb.AppendFormat("\"{0}\"", term);
			else
				sb.AppendFormat(
					"\"{0}\"",
					ConvertHighBitChars(transformer.OnlineImportSettings.QuerySettings.Encoding, term));

			// The finished query is logged as an information trace before it is returned.
			Telemetry.TrackTrace("Z3950 Query", ApplicationInsights.SeverityLevel.Information, ("SearchTerm", sb));

			return sb.ToString();
		}

		/// <summary>
		/// The caller chooses the element name, and the reader constructor does not check it.
		/// SearchAttribute is written only when it is set.
		/// </summary>
		internal void Save(XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);
			{
				w.WriteElementString("BeginGroup", _beginGroup.ToString().ToLowerInvariant());
				w.WriteElementString("EndGroup", _endGroup.ToString().ToLowerInvariant());
				w.WriteElementString("Operator", _operator.ToString());
				w.WriteElementString("Text", _text);
				w.WriteElementString("SearchAttributeType", _searchAttributeType.ToString());
				if (this.SearchAttribute != null)
					this.SearchAttribute.Save(w, "SearchAttribute");
			}
			w.WriteEndElement();
		}
	}
}
