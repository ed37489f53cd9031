/*
 * Wraps another XmlWriter and forwards each call to it. The text of WriteString, WriteChars,
 * WriteComment and WriteCData first goes through RemoveInvalidCharacters, so characters XML 1.0
 * cannot hold never reach the inner writer; names, raw data, whitespace and processing
 * instructions pass through unchanged. Instances come only from the static Create methods, which
 * either build the inner writer with XmlWriter.Create or wrap an existing one. Disposing the
 * wrapper disposes the inner writer.
 */
using System.Globalization;
using System.IO;
using System.Text;

namespace System.Xml
{
	/// <summary>
	/// An <see cref="XmlWriter"/> that drops the characters XML cannot hold (control characters, lone surrogates)
	/// from all text it writes, so that user text never makes the document invalid.
	/// </summary>
	public class XmlWriterSafe : XmlWriter
	{
		#region Fields

		readonly XmlWriter _inner;

		#endregion

		#region Constructors

		XmlWriterSafe(XmlWriter inner) => _inner = inner;

		public static XmlWriterSafe Create(string outputFileName, XmlWriterSettings settings = null) => new XmlWriterSafe(XmlWriter.Create(outputFileName, settings));

		public static XmlWriterSafe Create(Stream output, XmlWriterSettings settings = null) => new XmlWriterSafe(XmlWriter.Create(output, settings));

		public static XmlWriterSafe Create(TextWriter output, XmlWriterSettings settings = null) => new XmlWriterSafe(XmlWriter.Create(output, settings));

		public static XmlWriterSafe Create(StringBuilder output, XmlWriterSettings settings = null) => new XmlWriterSafe(XmlWriter.Create(output, settings));

		/// <summary>
		/// A writer that is already an XmlWriterSafe is returned as it is, so text is never
		/// filtered twice.
		/// </summary>
		public static XmlWriterSafe Create(XmlWriter output) => output as XmlWriterSafe ?? new XmlWriterSafe(output);

		#endregion

		#region Methods

		/// <summary>
		/// The text without the characters XML 1.0 does not allow.
		/// </summary>
		public static string RemoveInvalidCharacters(string text)
		{
			if (string.IsNullOrEmpty(text)) return text;
			// sb stays null while every character is valid, so such text is returned as the same
			// string without copying.
			StringBuilder sb = null;
			for (var i = 0; i < text.Length; i++)
			{
				var c = text[i];
				// XmlConvert.IsXmlChar rejects every surrogate, so a high surrogate counts as
				// valid only when a low one follows it; a lone half of a pair fails both tests.
				var valid = XmlConvert.IsXmlChar(c) || (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]));
				if (valid && char.IsHighSurrogate(c))
				{
					sb?.Append(c).Append(text[i + 1]);
					// Skipping the low half keeps it from being tested alone as a lone surrogate.
					i++;
					continue;
				}
				if (!valid && sb == null) sb = new StringBuilder(text, 0, i, text.Length);
				if (valid) sb?.Append(c);
			}
			return sb?.ToString() ?? text;
		}

		/// <summary>
		/// An id as text in the form the XML import reads ("D", lower case); <see cref="XmlWriter.WriteValue(object)"/> has no conversion for it.
		/// </summary>
		public void WriteValue(Guid value) => WriteString(value.ToString("D"));

		public override void WriteValue(object value)
		{
			if (value is Guid guid) WriteValue(guid);
			else _inner.WriteValue(value);
		}

		/// <summary>
		/// Writes an element whose text is <paramref name="value"/> in XML form (invariant culture, dates round-trip).
		/// </summary>
		public void WriteElementValue(string localName, object value)
		{
			WriteStartElement(localName);
			// bool and DateTime come before IFormattable: DateTime is itself IFormattable, and
			// bool would fall to ToString and give "True", where XmlConvert gives "true" and keeps
			// a date's Kind.
			switch (value)
			{
				case null:
					break;
				case bool b:
					WriteString(XmlConvert.ToString(b));
					break;
				case DateTime d:
					WriteString(XmlConvert.ToString(d, XmlDateTimeSerializationMode.RoundtripKind));
					break;
				case IFormattable formattable:
					// Invariant culture keeps e.g. 1.5 as "1.5" whatever the current culture.
					WriteString(formattable.ToString(null, CultureInfo.InvariantCulture));
					break;
				default:
					WriteString(value.ToString());
					break;
			}
			WriteEndElement();
		}

		#endregion

		#region XmlWriter

		public override WriteState WriteState => _inner.WriteState;
		public override XmlWriterSettings Settings => _inner.Settings;
		public override void Flush() => _inner.Flush();
		public override string LookupPrefix(string ns) => _inner.LookupPrefix(ns);
		public override void WriteBase64(byte[] buffer, int index, int count) => _inner.WriteBase64(buffer, index, count);
		/// <summary>
		/// A "]]&gt;" inside would end the section early, so it is split over two sections:
		/// "a]]&gt;b" becomes a]]]]&gt;&lt;![CDATA[&gt;b, read back as "a]]" and "&gt;b".
		/// </summary>
		public override void WriteCData(string text) => _inner.WriteCData(RemoveInvalidCharacters(text)?.Replace("]]>", "]]]]><![CDATA[>"));
		/// <summary>
		/// A character XML cannot hold is dropped without a word instead of written as an entity.
		/// </summary>
		public override void WriteCharEntity(char ch) { if (XmlConvert.IsXmlChar(ch)) _inner.WriteCharEntity(ch); }
		public override void WriteChars(char[] buffer, int index, int count) => WriteString(new string(buffer, index, count));
		public override void WriteComment(string text) => _inner.WriteComment(RemoveInvalidCharacters(text));
		public override void WriteDocType(string name, string pubid, string sysid, string subset) => _inner.WriteDocType(name, pubid, sysid, subset);
		public override void WriteEndAttribute() => _inner.WriteEndAttribute();
		public override void WriteEndDocument() => _inner.WriteEndDocument();
		public override void WriteEndElement() => _inner.WriteEndElement();
		public override void WriteEntityRef(string name) => _inner.WriteEntityRef(name);
		public override void WriteFullEndElement() => _inner.WriteFullEndElement();
		public override void WriteProcessingInstruction(string name, string text) => _inner.WriteProcessingInstruction(name, text);
		public override void WriteRaw(char[] buffer, int index, int count) => _inner.WriteRaw(buffer, index, count);
		public override void WriteRaw(string data) => _inner.WriteRaw(data);
		public override void WriteStartAttribute(string prefix, string localName, string ns) => _inner.WriteStartAttribute(prefix, localName, ns);
		public override void WriteStartDocument() => _inner.WriteStartDocument();
		public override void WriteStartDocument(bool standalone) => _inner.WriteStartDocument(standalone);
		public override void WriteStartElement(string prefix, string localName, string ns) => _inner.WriteStartElement(prefix, localName, ns);
		public override void WriteString(string text) => _inner.WriteString(RemoveInvalidCharacters(text));
		public override void WriteSurrogateCharEntity(char lowChar, char highChar) => _inner.WriteSurrogateCharEntity(lowChar, highChar);
		public override void WriteWhitespace(string ws) => _inner.WriteWhitespace(ws);

		protected override void Dispose(bool disposing)
		{
			if (disposing) _inner.Dispose();
			base.Dispose(disposing);
		}

		#endregion
	}
}
