using System.IO;
using System.Runtime.CompilerServices;

namespace System.Xml
{
	/// <summary>
	/// Reading helpers for <see cref="XmlReader"/> and <see cref="XmlDocument"/>.
	/// </summary>
	public static class XmlReaderUtility
	{
		#region Fields

		/// <summary>
		/// What <see cref="ReadToElement"/> returned last on a reader: the first element of the loop and the last one.
		/// </summary>
		class LoopState
		{
			public int StartDepth = -1;
			public object FirstNode;
			public object LastNode;
		}

		static readonly ConditionalWeakTable<XmlReader, LoopState> States = new ConditionalWeakTable<XmlReader, LoopState>();

		#endregion

		#region ReadToElement

		/// <summary>
		/// Moves to the next element to handle and returns true; false at the end of the element the loop started in.
		/// An element the caller has consumed (e.g. with ReadElementContentAsString) is followed by the next one without skipping it;
		/// an element left as it was is entered when it is the first one of the loop (the parent), else skipped.
		/// </summary>
		public static bool ReadToElement(this XmlReader reader)
		{
			var state = States.GetOrCreateValue(reader);

			if (reader.ReadState == System.Xml.ReadState.Initial)
			{
				// A new reader: its first element (the root, or the top of a subtree) is handed out first.
				if (!reader.Read()) return false;
			}
			else if (state.StartDepth < 0 && reader.NodeType == XmlNodeType.Element)
			{
				// The loop starts on an element: that element is the parent, its children are handed out.
				state.StartDepth = reader.Depth;
				state.FirstNode = state.LastNode = NodeKey(reader);
				if (reader.IsEmptyElement)
				{
					reader.Read();
					States.Remove(reader);
					return false;
				}
			}

			if (reader.NodeType == XmlNodeType.Element && state.LastNode != null && Equals(NodeKey(reader), state.LastNode))
			{
				if (Equals(state.LastNode, state.FirstNode))
				{
					if (!reader.Read()) return false;
				}
				else
				{
					reader.Skip();
				}
			}

			while (!reader.EOF)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (state.StartDepth < 0)
					{
						state.StartDepth = reader.Depth;
						state.FirstNode = NodeKey(reader);
					}
					state.LastNode = NodeKey(reader);
					return true;
				}
				if (reader.NodeType == XmlNodeType.EndElement && state.StartDepth >= 0 && reader.Depth <= state.StartDepth)
				{
					reader.Read();
					States.Remove(reader);
					return false;
				}
				if (!reader.Read()) break;
			}
			States.Remove(reader);
			return false;
		}

		static object NodeKey(XmlReader reader)
		{
			var lineInfo = reader as IXmlLineInfo;
			return lineInfo != null && lineInfo.HasLineInfo()
				? Tuple.Create(reader.Depth, reader.Name, lineInfo.LineNumber, lineInfo.LinePosition)
				: Tuple.Create(reader.Depth, reader.Name, 0, 0);
		}

		#endregion

		#region Values

		/// <summary>
		/// Reads the element's text as a <typeparamref name="T"/> value (name or number, case ignored); text that is no value gives default.
		/// </summary>
		public static T ReadEnum<T>(this XmlReader reader) where T : struct
		{
			var text = reader.ReadElementContentAsString();
			return StringUtility.TryParseEnum(text, out T value, true) || Enum.TryParse(text?.Trim(), true, out value) ? value : default(T);
		}

		/// <summary>
		/// Reads the element's text as a <typeparamref name="T"/> value (name or number, case ignored); false when it is none.
		/// </summary>
		public static bool TryReadEnum<T>(this XmlReader reader, out T value) where T : struct => StringUtility.TryParseEnum(reader.ReadElementContentAsString(), out value, true);

		#endregion

		#region XmlDocument

		/// <summary>
		/// Loads <paramref name="xml"/> into the document; null or empty text leaves the document empty.
		/// </summary>
		public static void LoadFromString(this XmlDocument document, string xml)
		{
			document.RemoveAll();
			if (string.IsNullOrWhiteSpace(xml)) return;
			LoadXmlSafe(document, xml);
		}

		/// <summary>
		/// Loads <paramref name="xml"/> without resolving external entities or a DTD.
		/// </summary>
		public static void LoadXmlSafe(this XmlDocument document, string xml)
		{
			using (var stringReader = new StringReader(xml ?? string.Empty))
			{
				LoadXmlSafe(document, stringReader);
			}
		}

		/// <summary>
		/// Loads the XML in <paramref name="stream"/> without resolving external entities or a DTD.
		/// </summary>
		public static void LoadXmlSafe(this XmlDocument document, Stream stream)
		{
			using (var streamReader = new StreamReader(stream, true))
			{
				LoadXmlSafe(document, streamReader);
			}
		}

		static void LoadXmlSafe(XmlDocument document, TextReader textReader)
		{
			document.XmlResolver = null;
			using (var reader = XmlReader.Create(textReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
			{
				document.Load(reader);
			}
		}

		/// <summary>
		/// The document as text; an empty document gives null.
		/// </summary>
		public static string SaveToString(this XmlDocument document) => document == null || !document.HasChildNodes ? null : document.OuterXml;

		#endregion
	}
}
