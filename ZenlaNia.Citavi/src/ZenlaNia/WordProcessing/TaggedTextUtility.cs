using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Words;

namespace ZenlaNia.WordProcessing
{
	/// <summary>
	/// Tagged text is plain text with inline formatting tags, as kept for titles and affixes:
	/// &lt;b&gt;, &lt;i&gt;, &lt;u&gt;, &lt;s&gt; (strikethrough), &lt;sub&gt;, &lt;super&gt;,
	/// &lt;sc&gt; (small caps), &lt;caps&gt;, &lt;font family="…"&gt; and &lt;font size="…"&gt;, or
	/// the same as &lt;span style="…"&gt; with CSS properties. Line breaks separate paragraphs;
	/// &amp;lt; &amp;gt; &amp;amp; stand for the characters themselves.
	/// </summary>
	public static class TaggedTextUtility
	{
		#region Fields

		static readonly Regex _tagRegex = new Regex(@"</?(b|i|u|s|sub|sup|super|sc|caps|font|span)\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		static readonly Regex _fontFamilyTagRegex = new Regex(@"<(font\s[^>]*\bfamily\s*=|span\s[^>]*font-family\s*:)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		static readonly Regex _fontSizeTagRegex = new Regex(@"<(font\s[^>]*\bsize\s*=|span\s[^>]*font-size\s*:)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		static readonly Regex _attributeRegex = new Regex(@"(\w[\w-]*)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.Compiled);

		#endregion

		#region Methods

		public static bool HasTags(this string text) => !string.IsNullOrEmpty(text) && _tagRegex.IsMatch(text);

		public static bool HasFontFamilyTags(this string text) => !string.IsNullOrEmpty(text) && _fontFamilyTagRegex.IsMatch(text);

		public static bool HasFontSizeTags(this string text) => !string.IsNullOrEmpty(text) && _fontSizeTagRegex.IsMatch(text);

		/// <summary>
		/// The text without its tags; the escaped characters are restored.
		/// </summary>
		public static string TaggedTextToPlainText(this string taggedText)
		{
			if (string.IsNullOrEmpty(taggedText))
				return taggedText;

			return WebUtility.HtmlDecode(_tagRegex.Replace(taggedText, string.Empty));
		}

		/// <summary>
		/// One paragraph per line of the text, each tag turned into the font formatting of the runs
		/// it encloses. An unknown or unclosed tag formats up to the end of the text.
		/// </summary>
		public static Document TaggedTextToDocument(this string taggedText)
		{
			var document = new Document();
			var builder = new DocumentBuilder(document);

			if (string.IsNullOrEmpty(taggedText))
				return document;

			var lines = taggedText.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');

			// Formatting opened on one line carries on into the next, as the tags do not care
			// about line breaks.
			var open = new List<(string Name, Action<Font> Apply)>();

			for (var lineIndex = 0; lineIndex < lines.Length; lineIndex++)
			{
				if (lineIndex > 0)
					builder.InsertParagraph();

				var line = lines[lineIndex];
				var position = 0;

				foreach (Match match in _tagRegex.Matches(line))
				{
					WriteRun(builder, line.Substring(position, match.Index - position), open);
					position = match.Index + match.Length;

					var name = match.Groups[1].Value.ToLowerInvariant();

					if (match.Value.StartsWith("</", StringComparison.Ordinal))
					{
						var index = open.FindLastIndex(tag => tag.Name == name);
						if (index >= 0)
							open.RemoveAt(index);
					}
					else
					{
						open.Add((name, GetFormatting(name, match.Value)));
					}
				}

				WriteRun(builder, line.Substring(position), open);
			}

			return document;
		}

		static void WriteRun(DocumentBuilder builder, string text, List<(string Name, Action<Font> Apply)> open)
		{
			if (string.IsNullOrEmpty(text))
				return;

			builder.Font.ClearFormatting();

			foreach (var tag in open)
				tag.Apply(builder.Font);

			builder.Write(WebUtility.HtmlDecode(text));
		}

		static Action<Font> GetFormatting(string name, string tag)
		{
			switch (name)
			{
				case "b": return font => font.Bold = true;
				case "i": return font => font.Italic = true;
				case "u": return font => font.Underline = Underline.Single;
				case "s": return font => font.StrikeThrough = true;
				case "sub": return font => font.Subscript = true;
				case "sup":
				case "super": return font => font.Superscript = true;
				case "sc": return font => font.SmallCaps = true;
				case "caps": return font => font.AllCaps = true;
			}

			// font and span tags carry their formatting in attributes
			var attributes = _attributeRegex.Matches(tag).Cast<Match>()
				.ToDictionary(m => m.Groups[1].Value.ToLowerInvariant(), m => m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value);

			var properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

			if (attributes.TryGetValue("style", out var style))
			{
				foreach (var declaration in style.Split(';'))
				{
					var parts = declaration.Split(new[] { ':' }, 2);
					if (parts.Length == 2)
						properties[parts[0].Trim()] = parts[1].Trim();
				}
			}

			if (attributes.TryGetValue("family", out var family))
				properties["font-family"] = family;

			if (attributes.TryGetValue("size", out var size))
				properties["font-size"] = size;

			return font =>
			{
				foreach (var property in properties)
				{
					var value = property.Value.ToLowerInvariant();

					switch (property.Key.ToLowerInvariant())
					{
						case "font-weight": font.Bold = value == "bold" || value == "700"; break;
						case "font-style": font.Italic = value == "italic"; break;
						case "text-decoration": font.Underline = value.Contains("underline") ? Underline.Single : font.Underline; font.StrikeThrough = value.Contains("line-through"); break;
						case "vertical-align": font.Superscript = value == "super"; font.Subscript = value == "sub"; break;
						case "font-variant": font.SmallCaps = value == "small-caps"; break;
						case "text-transform": font.AllCaps = value == "uppercase"; break;
						case "font-family": font.Name = property.Value.Trim('\'', '"'); break;
						case "font-size":
							if (double.TryParse(Regex.Replace(value, "pt$", string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out var points))
								font.Size = points;
							break;
					}
				}
			};
		}

		/// <summary>
		/// Writes the document back as tagged text: one line per paragraph, each run in the tags of
		/// its formatting. The settings decide whether font family and size are kept and whether
		/// the formatting is written as span tags with CSS.
		/// </summary>
		public static string ToTaggedText(this Document document, TaggedTextConversionSettings settings)
		{
			if (document == null)
				return string.Empty;

			settings = settings ?? new TaggedTextConversionSettings();

			var result = new StringBuilder();
			var first = true;

			foreach (Paragraph paragraph in document.GetChildNodes(NodeType.Paragraph, true))
			{
				if (!first)
					result.Append("\r\n");

				first = false;

				foreach (var run in paragraph.Runs)
				{
					var text = WebUtility.HtmlEncode(run.Text ?? string.Empty);

					if (text.Length == 0)
						continue;

					result.Append(settings.UseCssStyleTags ? ToCssTagged(run.Font, text, settings) : ToTagged(run.Font, text, settings));
				}
			}

			return result.ToString();
		}

		static string ToTagged(Font font, string text, TaggedTextConversionSettings settings)
		{
			var tags = new List<string>();

			if (settings.TagFontFamily && !string.IsNullOrEmpty(font.Name))
				tags.Add($"font family=\"{font.Name}\"");
			if (settings.TagFontSize)
				tags.Add($"font size=\"{font.Size.ToString(CultureInfo.InvariantCulture)}\"");
			if (font.Bold) tags.Add("b");
			if (font.Italic) tags.Add("i");
			if (font.Underline != Underline.None) tags.Add("u");
			if (font.StrikeThrough) tags.Add("s");
			if (font.Superscript) tags.Add("super");
			if (font.Subscript) tags.Add("sub");
			if (font.SmallCaps) tags.Add("sc");
			if (font.AllCaps) tags.Add("caps");

			var builder = new StringBuilder();
			foreach (var tag in tags)
				builder.Append('<').Append(tag).Append('>');

			builder.Append(text);

			for (var i = tags.Count - 1; i >= 0; i--)
				builder.Append("</").Append(tags[i].Split(' ')[0]).Append('>');

			return builder.ToString();
		}

		static string ToCssTagged(Font font, string text, TaggedTextConversionSettings settings)
		{
			var styles = new List<string>();

			if (settings.TagFontFamily && !string.IsNullOrEmpty(font.Name))
				styles.Add($"font-family:{font.Name}");
			if (settings.TagFontSize)
				styles.Add($"font-size:{font.Size.ToString(CultureInfo.InvariantCulture)}pt");
			if (font.Bold) styles.Add("font-weight:bold");
			if (font.Italic) styles.Add("font-style:italic");

			var decorations = new List<string>();
			if (font.Underline != Underline.None) decorations.Add("underline");
			if (font.StrikeThrough) decorations.Add("line-through");
			if (decorations.Count > 0) styles.Add("text-decoration:" + string.Join(" ", decorations));

			if (font.Superscript) styles.Add("vertical-align:super");
			if (font.Subscript) styles.Add("vertical-align:sub");
			if (font.SmallCaps) styles.Add("font-variant:small-caps");
			if (font.AllCaps) styles.Add("text-transform:uppercase");

			return styles.Count == 0 ? text : $"<span style=\"{string.Join(";", styles)}\">{text}</span>";
		}

		/// <summary>
		/// Replaces each hyperlink field by its shown text.
		/// </summary>
		public static void StripHyperlinks(this Document document)
		{
			foreach (FieldStart fieldStart in document.GetChildNodes(NodeType.FieldStart, true).Cast<Node>().ToList())
			{
				if (!(fieldStart.FieldCode ?? string.Empty).TrimStart().StartsWith("HYPERLINK", StringComparison.OrdinalIgnoreCase))
					continue;

				var run = new Run(document, fieldStart.Result ?? string.Empty);
				fieldStart.ParentNode.InsertBefore(run, fieldStart);
				fieldStart.Remove();
			}
		}

		#endregion
	}
}
