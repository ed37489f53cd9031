/*
 * Splits the HTML into tokens with one regex and writes XAML through an XmlWriter in a single
 * pass. Two pieces of state are shared: whether a Paragraph is open, and a stack of the inline
 * elements open inside it. Text, line breaks and inline tags open a paragraph lazily. Block tags
 * close it together with any inline elements still open, so the output stays well-formed even for
 * unbalanced HTML.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	/// <summary>
	/// Converts the small HTML fragments the setup pages show into flow-document XAML: paragraphs,
	/// line breaks, list items, bold, italic, underline and hyperlinks. Other tags are dropped and
	/// their text kept.
	/// </summary>
	internal static class HtmlToXamlConverter
	{
		const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

		/// <summary>
		/// The alternatives in order are a comment, then a tag, then a run of text, then a lone
		/// '&lt;' that starts no tag and so comes out as text. In a tag, group 1 is the closing
		/// slash, group 2 the name, group 3 the attributes and group 4 a self-closing slash.
		/// </summary>
		static readonly Regex TokenRegex = new Regex(@"<!--.*?-->|<(/?)([a-zA-Z0-9]+)([^>]*?)(/?)>|[^<]+|<", RegexOptions.Singleline | RegexOptions.Compiled);
		/// <summary>
		/// The value lands in group 1, 2 or 3 depending on its quoting, and only one of them
		/// matches.
		/// </summary>
		static readonly Regex HrefRegex = new Regex(@"href\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		static readonly HashSet<string> BlockTags = new HashSet<string> { "p", "div", "li", "ul", "ol", "h1", "h2", "h3", "h4", "h5", "h6", "table", "tr", "body", "html" };
		static readonly Dictionary<string, string> InlineTags = new Dictionary<string, string> { { "b", "Bold" }, { "strong", "Bold" }, { "i", "Italic" }, { "em", "Italic" }, { "u", "Underline" }, { "a", "Hyperlink" } };

		public static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
		{
			var builder = new StringBuilder();
			using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				writer.WriteStartElement(asFlowDocument ? "FlowDocument" : "Section", XamlNamespace);
				var inParagraph = false;
				var openInlines = new List<string>();

				foreach (Match match in TokenRegex.Matches(htmlString ?? string.Empty))
				{
					var type = GetTokenType(match);
					var tag = match.Groups[2].Value.ToLowerInvariant();

					if (type == HtmlTokenType.Comment)
						continue;

					if (type == HtmlTokenType.Text)
					{
						// Runs of whitespace collapse to one space before entities are decoded, so
						// a decoded &nbsp; survives as its own character.
						var text = WebUtility.HtmlDecode(Regex.Replace(match.Value, @"\s+", " "));
						// Whitespace between blocks does not open an empty paragraph.
						if (!inParagraph && string.IsNullOrWhiteSpace(text))
							continue;
						EnsureParagraph(writer, ref inParagraph, openInlines);
						writer.WriteElementString("Run", XamlNamespace, text);
					}
					else if (tag == "br")
					{
						EnsureParagraph(writer, ref inParagraph, openInlines);
						writer.WriteElementString("LineBreak", XamlNamespace, string.Empty);
					}
					else if (BlockTags.Contains(tag))
					{
						CloseParagraph(writer, ref inParagraph, openInlines);
						// Only the opening li starts a bulleted paragraph; its closing tag just
						// ends it.
						if (tag == "li" && type == HtmlTokenType.OpeningTagStart)
						{
							EnsureParagraph(writer, ref inParagraph, openInlines);
							writer.WriteElementString("Run", XamlNamespace, "\u2022 ");
						}
					}
					else if (InlineTags.TryGetValue(tag, out var element))
					{
						if (type == HtmlTokenType.OpeningTagStart)
						{
							EnsureParagraph(writer, ref inParagraph, openInlines);
							writer.WriteStartElement(element, XamlNamespace);
							var href = HrefRegex.Match(match.Groups[3].Value);
							// The three href groups are joined because only one of them ever holds
							// the value.
							if (element == "Hyperlink" && href.Success)
								writer.WriteAttributeString("NavigateUri", WebUtility.HtmlDecode(href.Groups[1].Value + href.Groups[2].Value + href.Groups[3].Value));
							openInlines.Add(element);
						}
						else if (type == HtmlTokenType.ClosingTagStart && openInlines.Contains(element))
						{
							// Closes the inline elements opened inside this one as well.
							while (openInlines.Count > 0)
							{
								// Pops until the matching element, so for <b><i>x</b> both Italic
								// and Bold are ended. A closing tag with no open match is ignored.
								var last = openInlines[openInlines.Count - 1];
								openInlines.RemoveAt(openInlines.Count - 1);
								writer.WriteEndElement();
								if (last == element) break;
							}
						}
					}
				}

				CloseParagraph(writer, ref inParagraph, openInlines);
				writer.WriteEndElement();
			}
			return builder.ToString();
		}

		static HtmlTokenType GetTokenType(Match match)
		{
			if (match.Value.StartsWith("<!--"))
				return HtmlTokenType.Comment;
			if (!match.Groups[2].Success)
				return HtmlTokenType.Text;
			if (match.Groups[1].Value == "/")
				return HtmlTokenType.ClosingTagStart;
			// A trailing slash makes the tag empty, as in <br/>; an empty inline tag such as <b/>
			// opens nothing.
			return match.Groups[4].Value == "/" ? HtmlTokenType.EmptyTagEnd : HtmlTokenType.OpeningTagStart;
		}

		static void EnsureParagraph(XmlWriter writer, ref bool inParagraph, List<string> openInlines)
		{
			if (inParagraph)
				return;
			writer.WriteStartElement("Paragraph", XamlNamespace);
			inParagraph = true;
		}

		static void CloseParagraph(XmlWriter writer, ref bool inParagraph, List<string> openInlines)
		{
			if (!inParagraph)
				return;
			// The inline elements are children of the Paragraph, so they must end before it.
			for (var i = 0; i < openInlines.Count; i++)
				writer.WriteEndElement();
			openInlines.Clear();
			writer.WriteEndElement();
			inParagraph = false;
		}
	}
}
