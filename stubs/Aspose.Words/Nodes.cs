// Stands in for the document tree of Aspose.Words (Node, CompositeNode, Document, Section, PageSetup, PaperSize, Body,
// Paragraph, Run, Footnote, fields, License): an in-memory tree that the DocumentBuilder fills and the
// writers in Saving/ save. The stand-in has no licensing: License accepts a licence and unlocks nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Words.Drawing;
using Aspose.Words.Lists;
using Aspose.Words.Saving;
using Aspose.Words.Tables;

namespace Aspose.Words
{
	/// <summary>
	/// An in-memory node tree: each composite node keeps an ordered list of children, and each node
	/// keeps a link to its parent. InsertAt, RemoveChild and RemoveAllChildren keep these two in
	/// step. Node collections hold no nodes of their own; each access walks the children again,
	/// deep or shallow, and filters by node type. A Document built from bytes is filled by
	/// DocumentReader and then padded by EnsureMinimum so that its last section's body has a
	/// paragraph.
	/// </summary>
	public enum NodeType { Any = 0, Document = 1, Section = 2, Body = 3, Table = 5, Row = 6, Cell = 7, Paragraph = 8, Run = 21, FieldStart = 22, Footnote = 26, Shape = 18 }
	public enum FootnoteType { Footnote = 0, Endnote = 1 }
	public enum BreakType { ParagraphBreak = 0, PageBreak = 1, ColumnBreak = 2, SectionBreakContinuous = 3, LineBreak = 8 }

	public static class ControlChar
	{
		public const string LineBreak = "\v";
		public const string ParagraphBreak = "\r";
		public const string PageBreak = "\f";
		public const string Tab = "\t";
	}

	/// <summary>This stand-in has no licensing; a licence set here is neither read nor needed.</summary>
	public class License
	{
		public void SetLicense(Stream stream) { }
	}

	public abstract class Node
	{
		protected Node(DocumentBase doc) { Document = doc; }

		public abstract NodeType NodeType { get; }
		public DocumentBase Document { get; internal set; }
		public CompositeNode ParentNode { get; internal set; }
		public Node NextSibling => ParentNode == null ? null : ParentNode.Children.ElementAtOrDefault(ParentNode.Children.IndexOf(this) + 1);
		public virtual string GetText() => string.Empty;
		public void Remove() => ParentNode?.RemoveChild(this);

		public CompositeNode GetAncestor(NodeType ancestorType)
		{
			for (var node = ParentNode; node != null; node = node.ParentNode)
				if (node.NodeType == ancestorType)
					return node;
			return null;
		}

		public override string ToString() => GetText();

		/// <summary>The font of the style of the paragraph this node stands in.</summary>
		internal InheritedAttributes ParagraphStyleFont() => (GetAncestor(NodeType.Paragraph) as Paragraph)?.ParagraphFormat.Style?.Font;
	}

	public abstract class CompositeNode : Node, IEnumerable<Node>
	{
		internal readonly List<Node> Children = new List<Node>();

		protected CompositeNode(DocumentBase doc) : base(doc) { }

		public NodeCollection ChildNodes => new NodeCollection(this, NodeType.Any, false);
		public Node LastChild => Children.LastOrDefault();
		public bool HasChildNodes => Children.Count > 0;

		public Node AppendChild(Node newChild) => InsertAt(Children.Count, newChild);
		public Node InsertAfter(Node newChild, Node refChild) => InsertAt(refChild == null ? 0 : Children.IndexOf(refChild) + 1, newChild);
		public Node InsertBefore(Node newChild, Node refChild) => InsertAt(refChild == null ? Children.Count : Children.IndexOf(refChild), newChild);

		/// <summary>
		/// Any node goes under any composite node here, from any document. The library throws an
		/// ArgumentException when a node's type may not stand at that place or when the node was
		/// created in another document.
		/// </summary>
		internal Node InsertAt(int index, Node child)
		{
			child.ParentNode?.RemoveChild(child);
			child.ParentNode = this;
			Children.Insert(index, child);
			return child;
		}

		public Node RemoveChild(Node oldChild)
		{
			if (Children.Remove(oldChild))
				oldChild.ParentNode = null;
			return oldChild;
		}

		public void RemoveAllChildren()
		{
			foreach (var child in Children)
				child.ParentNode = null;
			Children.Clear();
		}

		public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep) => new NodeCollection(this, nodeType, isDeep);

		internal IEnumerable<Node> Descendants(bool deep)
		{
			foreach (var child in Children)
			{
				yield return child;
				if (deep && child is CompositeNode composite)
					foreach (var inner in composite.Descendants(true))
						yield return inner;
			}
		}

		public override string GetText() => string.Concat(Children.Select(c => c.GetText()));
		public IEnumerator<Node> GetEnumerator() => Children.ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>The nodes of one type below a node; it is read anew on every access, as in the library.</summary>
	public class NodeCollection : IEnumerable<Node>
	{
		readonly CompositeNode _parent;
		readonly NodeType _type;
		readonly bool _deep;

		internal NodeCollection(CompositeNode parent, NodeType type, bool deep) { _parent = parent; _type = type; _deep = deep; }

		IEnumerable<Node> Items => _parent.Descendants(_deep).Where(n => _type == NodeType.Any || n.NodeType == _type);
		public int Count => Items.Count();
		public Node this[int index] => index < 0 ? Items.Reverse().ElementAtOrDefault(-index - 1) : Items.ElementAtOrDefault(index);
		public void Add(Node node) => _parent.AppendChild(node);
		public void Insert(int index, Node node) => _parent.InsertBefore(node, this[index]);
		public void Remove(Node node) => node.Remove();
		public void Clear() { foreach (var node in Items.ToList()) node.Remove(); }
		public int IndexOf(Node node) => Items.ToList().IndexOf(node);
		public Node[] ToArray() => Items.ToArray();
		public IEnumerator<Node> GetEnumerator() => Items.ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>A node collection of one node class.</summary>
	public class NodeCollection<T> : NodeCollection, IEnumerable<T> where T : Node
	{
		internal NodeCollection(CompositeNode parent, NodeType type) : base(parent, type, false) { }
		public new T this[int index] => (T)base[index];
		public new T[] ToArray() => base.ToArray().Cast<T>().ToArray();
		public new IEnumerator<T> GetEnumerator() => base.ToArray().Cast<T>().ToList().GetEnumerator();
	}

	public class RunCollection : NodeCollection<Run> { internal RunCollection(CompositeNode parent) : base(parent, NodeType.Run) { } }
	public class ParagraphCollection : NodeCollection<Paragraph> { internal ParagraphCollection(CompositeNode parent) : base(parent, NodeType.Paragraph) { } }
	public class SectionCollection : NodeCollection<Section> { internal SectionCollection(CompositeNode parent) : base(parent, NodeType.Section) { } }

	public abstract class DocumentBase : CompositeNode
	{
		protected DocumentBase() : base(null)
		{
			Document = this;
			Styles = new StyleCollection(this);
			Lists = new ListCollection(this);
		}

		public StyleCollection Styles { get; }
		public ListCollection Lists { get; }
	}

	public class Document : DocumentBase
	{
		/// <summary>A blank document: one section with an empty body paragraph.</summary>
		public Document()
		{
			EnsureMinimum();
		}

		public Document(string fileName) : this(File.ReadAllBytes(fileName), Path.GetExtension(fileName)) { }

		public Document(Stream stream)
		{
			using (var memory = new MemoryStream())
			{
				stream.CopyTo(memory);
				DocumentReader.Read(this, memory.ToArray(), null);
			}
			EnsureMinimum();
		}

		Document(byte[] bytes, string extension)
		{
			DocumentReader.Read(this, bytes, extension);
			EnsureMinimum();
		}

		public override NodeType NodeType => NodeType.Document;
		public SectionCollection Sections => new SectionCollection(this);
		public Section FirstSection => (Section)Children.FirstOrDefault(c => c is Section);
		public Section LastSection => (Section)Children.LastOrDefault(c => c is Section);

		internal void EnsureMinimum()
		{
			if (FirstSection == null)
				AppendChild(new Section(this));
			if (LastSection.Body.LastParagraph == null)
				LastSection.Body.AppendChild(new Paragraph(this));
		}

		public void Save(string fileName) => Save(fileName, DocumentWriter.FormatFromExtension(Path.GetExtension(fileName)));

		public void Save(string fileName, SaveFormat saveFormat)
		{
			using (var stream = File.Create(fileName))
				Save(stream, saveFormat);
		}

		public void Save(Stream stream, SaveOptions saveOptions) => Save(stream, saveOptions.SaveFormat);
		public void Save(Stream stream, SaveFormat saveFormat) => DocumentWriter.Write(this, stream, saveFormat);

		public string ToString(SaveFormat saveFormat)
		{
			if (saveFormat == SaveFormat.Text)
				return DocumentWriter.TextOf(this);
			using (var stream = new MemoryStream())
			{
				Save(stream, saveFormat);
				return new UTF8Encoding(false).GetString(stream.ToArray());
			}
		}

		public override string GetText() => string.Concat(Children.Select(c => c.GetText()));

		/// <summary>
		/// Updates the fields whose result comes from the document itself: a TOC lists the headings of
		/// the levels its \o switch names (1-3 when none), one per line. Other fields keep their result.
		/// </summary>
		public void UpdateFields()
		{
			foreach (var field in GetChildNodes(NodeType.FieldStart, true).Cast<FieldStart>().Where(f => new Field(f).Type == FieldType.FieldTOC))
			{
				var levels = System.Text.RegularExpressions.Regex.Match(field.FieldCode ?? string.Empty, @"\\o\s+""(\d)-(\d)""");
				// The library's \o switch picks paragraphs by built-in heading style. Here the
				// outline level of the paragraph format decides, with the level's number plus one
				// compared to the range, so \o "2-3" lists the levels numbered 1 and 2.
				int from = levels.Success ? int.Parse(levels.Groups[1].Value) : 1, to = levels.Success ? int.Parse(levels.Groups[2].Value) : 3;
				var headings = GetChildNodes(NodeType.Paragraph, true).Cast<Paragraph>()
					.Where(p => p.ParagraphFormat.OutlineLevel != OutlineLevel.BodyText && (int)p.ParagraphFormat.OutlineLevel + 1 >= from && (int)p.ParagraphFormat.OutlineLevel + 1 <= to)
					.Select(p => p.GetText().TrimEnd('\r'));
				// The library rebuilds a TOC as entry paragraphs with page numbers. Here the
				// result is one text of heading lines joined by line breaks, with no page numbers.
				field.Result = string.Join(ControlChar.LineBreak, headings);
			}
		}
	}

	public class Section : CompositeNode
	{
		public Section(DocumentBase doc) : base(doc)
		{
			AppendChild(new Body(doc));
		}

		public override NodeType NodeType => NodeType.Section;
		public Body Body => (Body)Children.FirstOrDefault(c => c is Body);
		public PageSetup PageSetup { get; } = new PageSetup();
	}

	/// <summary>Page size and margins in points (Letter, as a new document of the library).</summary>
	public class PageSetup
	{
		public double PageWidth { get; set; } = 612;
		public double PageHeight { get; set; } = 792;
		public double RightMargin { get; set; } = 90;

		/// <summary>Setting a paper size sets the page's width and height; reading it names the size that
		/// matches the current width and height, or Custom.</summary>
		public PaperSize PaperSize
		{
			get
			{
				foreach (var pair in PaperSizes)
					if (Math.Abs(pair.Value.Width - PageWidth) < 0.5 && Math.Abs(pair.Value.Height - PageHeight) < 0.5)
						return pair.Key;
				return PaperSize.Custom;
			}
			set
			{
				if (!PaperSizes.TryGetValue(value, out var size))
					return;
				PageWidth = size.Width;
				PageHeight = size.Height;
			}
		}

		// Portrait width and height of each paper size in points.
		static readonly Dictionary<PaperSize, (double Width, double Height)> PaperSizes = new Dictionary<PaperSize, (double Width, double Height)>
		{
			[PaperSize.Letter] = (612, 792),
			[PaperSize.A4] = (ConvertUtil.MillimeterToPoint(210), ConvertUtil.MillimeterToPoint(297)),
			[PaperSize.A3] = (ConvertUtil.MillimeterToPoint(297), ConvertUtil.MillimeterToPoint(420)),
			[PaperSize.A5] = (ConvertUtil.MillimeterToPoint(148), ConvertUtil.MillimeterToPoint(210)),
			[PaperSize.B4] = (ConvertUtil.MillimeterToPoint(257), ConvertUtil.MillimeterToPoint(364)),
			[PaperSize.B5] = (ConvertUtil.MillimeterToPoint(182), ConvertUtil.MillimeterToPoint(257)),
			[PaperSize.Executive] = (522, 756),
			[PaperSize.Folio] = (612, 936),
			[PaperSize.Ledger] = (1224, 792),
			[PaperSize.Legal] = (612, 1008),
			[PaperSize.EnvelopeDL] = (ConvertUtil.MillimeterToPoint(110), ConvertUtil.MillimeterToPoint(220)),
			[PaperSize.Quarto] = (ConvertUtil.MillimeterToPoint(215), ConvertUtil.MillimeterToPoint(275)),
			[PaperSize.Statement] = (396, 612),
			[PaperSize.Tabloid] = (792, 1224),
			[PaperSize.Paper10x14] = (720, 1008),
			[PaperSize.Paper11x17] = (792, 1224),
			[PaperSize.Number10Envelope] = (297, 684),
		};
	}

	public enum PaperSize
	{
		A3, A4, A5, B4, B5, Executive, Folio, Ledger, Legal, Letter, EnvelopeDL, Quarto, Statement, Tabloid,
		Paper10x14, Paper11x17, Number10Envelope, Custom
	}

	public class Body : CompositeNode
	{
		public Body(DocumentBase doc) : base(doc) { }
		public override NodeType NodeType => NodeType.Body;
		public ParagraphCollection Paragraphs => new ParagraphCollection(this);
		public Paragraph FirstParagraph => (Paragraph)Children.FirstOrDefault(c => c is Paragraph);
		public Paragraph LastParagraph => (Paragraph)Children.LastOrDefault(c => c is Paragraph);
		public Table[] Tables => Children.OfType<Table>().ToArray();
	}

	public class Paragraph : CompositeNode
	{
		public Paragraph(DocumentBase doc) : base(doc)
		{
			ParagraphFormat = new ParagraphFormat(doc);
			ParagraphBreakFont = new Font(doc);
			ListFormat = new ListFormat();
		}

		public override NodeType NodeType => NodeType.Paragraph;
		public ParagraphFormat ParagraphFormat { get; }
		public Font ParagraphBreakFont { get; }
		public ListFormat ListFormat { get; }
		public RunCollection Runs => new RunCollection(this);
		public bool IsListItem => ListFormat.List != null;
		public override string GetText() => base.GetText() + ControlChar.ParagraphBreak;
	}

	public class Run : Node
	{
		public Run(DocumentBase doc) : this(doc, string.Empty) { }

		public Run(DocumentBase doc, string text) : base(doc)
		{
			Text = text;
			Font = new Font(doc) { ParagraphStyleFont = ParagraphStyleFont };
		}

		public override NodeType NodeType => NodeType.Run;

		/// <summary>A copy of the run, text and formatting, not yet in the tree.</summary>
		public Node Clone(bool isCloneChildren)
		{
			var run = new Run(Document, Text);
			run.Font.CopyFrom(Font);
			return run;
		}

		public string Text { get; set; }
		public Font Font { get; }
		public override string GetText() => Text ?? string.Empty;
	}

	public class Footnote : CompositeNode
	{
		public Footnote(DocumentBase doc, FootnoteType footnoteType) : base(doc)
		{
			FootnoteType = footnoteType;
			Font = new Font(doc) { ParagraphStyleFont = ParagraphStyleFont };
		}

		public override NodeType NodeType => NodeType.Footnote;
		public FootnoteType FootnoteType { get; set; }
		public Font Font { get; }
		public ParagraphCollection Paragraphs => new ParagraphCollection(this);
		public Paragraph FirstParagraph => (Paragraph)Children.FirstOrDefault(c => c is Paragraph);
	}

	public enum FieldType { FieldNone = 0, FieldHyperlink = 88, FieldTOC = 13, FieldIncludePicture = 67, FieldUnknown = 1000 }

	/// <summary>A field in the text: its code and the result shown until the field is updated.</summary>
	public class FieldStart : Node
	{
		public FieldStart(DocumentBase doc) : base(doc) { Font = new Font(doc) { ParagraphStyleFont = ParagraphStyleFont }; }
		public override NodeType NodeType => NodeType.FieldStart;
		public string FieldCode { get; set; }
		public string Result { get; set; }
		public Font Font { get; }
		/// <summary>
		/// The library's GetText also gives the field code, between field start, separator and end
		/// characters. Here only the result is returned, so paragraph and document text hold no
		/// field codes.
		/// </summary>
		public override string GetText() => Result ?? string.Empty;
	}

	public class Field
	{
		internal Field(FieldStart start) { Start = start; }
		public FieldStart Start { get; }

		public FieldType Type
		{
			get
			{
				// Only HYPERLINK, TOC and INCLUDEPICTURE are told apart, and every other code,
				// even a null or empty one, gives FieldUnknown. The library's FieldType names each
				// kind of Word field.
				var word = (Start.FieldCode ?? string.Empty).Trim().Split(' ')[0].ToUpperInvariant();
				return word == "HYPERLINK" ? FieldType.FieldHyperlink : word == "TOC" ? FieldType.FieldTOC : word == "INCLUDEPICTURE" ? FieldType.FieldIncludePicture : FieldType.FieldUnknown;
			}
		}

		public string Result { get => Start.Result; set => Start.Result = value; }
		public void Remove() => Start.Remove();
	}
}
