// Stands in for Aspose.Words.DocumentBuilder: writes text, paragraphs, breaks, tables, fields,
// hyperlinks, footnotes and images into the document tree at the builder's cursor.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Lists;
using Aspose.Words.Tables;

namespace Aspose.Words
{
	public class DocumentBuilder
	{
		Paragraph _paragraph;
		Node _insertAfter;
		Table _table;
		Row _row;

		public DocumentBuilder() : this(new Document()) { }

		public DocumentBuilder(Document doc)
		{
			Document = doc;
			Font = new Font(doc);
			Font.ParagraphStyleFont = () => _paragraph?.ParagraphFormat.Style?.Font;
			CellFormat = new CellFormat();
			RowFormat = new RowFormat();
			MoveToDocumentEnd();
		}

		public Document Document { get; set; }
		public Font Font { get; }
		public ParagraphFormat ParagraphFormat => _paragraph.ParagraphFormat;
		public ListFormat ListFormat => _paragraph.ListFormat;
		public CellFormat CellFormat { get; }
		public RowFormat RowFormat { get; }
		public Paragraph CurrentParagraph => _paragraph;

		public bool Bold { get => Font.Bold; set => Font.Bold = value; }
		public bool Italic { get => Font.Italic; set => Font.Italic = value; }
		public Underline Underline { get => Font.Underline; set => Font.Underline = value; }

		public void MoveToDocumentEnd()
		{
			Document.EnsureMinimum();
			_paragraph = Document.LastSection.Body.LastParagraph;
			_insertAfter = _paragraph.LastChild;
		}

		/// <summary>Moves the cursor behind the given inline node, or to the end of the given paragraph.</summary>
		public void MoveTo(Node node)
		{
			if (node is Paragraph paragraph)
			{
				_paragraph = paragraph;
				_insertAfter = paragraph.LastChild;
				return;
			}
			_paragraph = node.GetAncestor(NodeType.Paragraph) as Paragraph ?? throw new ArgumentException("The node is not inside a paragraph.");
			_insertAfter = node;
		}

		Node Insert(Node node)
		{
			_paragraph.InsertAfter(node, _insertAfter);
			_insertAfter = node;
			return node;
		}

		Run NewRun(string text)
		{
			var run = new Run(Document, text);
			run.Font.CopyFrom(Font);
			return run;
		}

		/// <summary>Writes text in the builder's font; a paragraph break in the text starts a new paragraph.</summary>
		public void Write(string text)
		{
			var parts = (text ?? string.Empty).Replace("\r\n", "\r").Replace('\n', '\r').Split('\r');
			for (int i = 0; i < parts.Length; i++)
			{
				if (i > 0)
					InsertParagraph();
				if (parts[i].Length > 0)
					Insert(NewRun(parts[i]));
			}
		}

		public void Writeln(string text)
		{
			Write(text);
			InsertParagraph();
		}

		public void Writeln() => InsertParagraph();

		/// <summary>Ends the current paragraph; the new one takes over its formatting.</summary>
		public Paragraph InsertParagraph()
		{
			var paragraph = new Paragraph(Document);
			paragraph.ParagraphFormat.CopyFrom(_paragraph.ParagraphFormat);
			paragraph.ListFormat.List = _paragraph.ListFormat.List;
			paragraph.ListFormat.ListLevelNumber = _paragraph.ListFormat.ListLevelNumber;
			var style = _paragraph.ParagraphFormat.Style;
			if (!string.IsNullOrEmpty(style?.NextParagraphStyleName) && Document.Styles[style.NextParagraphStyleName] is Style next)
				paragraph.ParagraphFormat.Style = next;
			var moved = _insertAfter == null ? _paragraph.Children.ToList() : _paragraph.Children.SkipWhile(c => c != _insertAfter).Skip(1).ToList();
			_paragraph.ParentNode.InsertAfter(paragraph, _paragraph);
			foreach (var node in moved)
				paragraph.AppendChild(node);
			var old = _paragraph;
			_paragraph = paragraph;
			_insertAfter = null;
			return old;
		}

		/// <summary>
		/// Only paragraph, line and page breaks are handled. Section and column breaks throw
		/// ArgumentException here, whereas Aspose.Words inserts them.
		/// </summary>
		public void InsertBreak(BreakType breakType)
		{
			switch (breakType)
			{
				case BreakType.ParagraphBreak:
					InsertParagraph();
					break;
				case BreakType.LineBreak:
					Insert(NewRun(ControlChar.LineBreak));
					break;
				case BreakType.PageBreak:
					Insert(NewRun(ControlChar.PageBreak));
					break;
				default:
					throw new ArgumentException("This break type is not supported: " + breakType);
			}
		}

		public Field InsertField(string fieldCode) => InsertField(fieldCode, string.Empty);

		/// <summary>
		/// The stub inserts one FieldStart node holding the code and the given result, and never
		/// updates the field. Aspose.Words inserts start, code, separator, result and end nodes,
		/// and InsertField(fieldCode) updates the field to compute its result.
		/// </summary>
		public Field InsertField(string fieldCode, string fieldValue)
		{
			var start = new FieldStart(Document) { FieldCode = fieldCode, Result = fieldValue };
			start.Font.CopyFrom(Font);
			Insert(start);
			return new Field(start);
		}

		public Field InsertHyperlink(string displayText, string urlOrBookmark, bool isBookmark)
		{
			var code = isBookmark ? "HYPERLINK \\l \"" + urlOrBookmark + "\"" : "HYPERLINK \"" + urlOrBookmark + "\"";
			return InsertField(code, displayText);
		}

		public Field InsertTableOfContents(string switches) => InsertField("TOC " + switches, string.Empty);

		public Footnote InsertFootnote(FootnoteType footnoteType, string footnoteText)
		{
			var footnote = new Footnote(Document, footnoteType);
			footnote.Font.CopyFrom(Font);
			var paragraph = new Paragraph(Document);
			paragraph.ParagraphFormat.Style = Document.Styles[footnoteType == FootnoteType.Footnote ? StyleIdentifier.FootnoteText : StyleIdentifier.FootnoteText];
			paragraph.AppendChild(new Run(Document, footnoteText ?? string.Empty));
			footnote.AppendChild(paragraph);
			Insert(footnote);
			return footnote;
		}

		public Shape InsertImage(string fileName, double width, double height)
		{
			var shape = new Shape(Document, ShapeType.Image);
			shape.ImageData.SetImage(fileName);
			SetSize(shape, width, height);
			Insert(shape);
			return shape;
		}

		static void SetSize(Shape shape, double width, double height)
		{
			if (width < 0 || height < 0)
				using (var image = shape.ImageData.ToImage())
				{
					width = width < 0 ? image.Width * 72.0 / image.HorizontalResolution : width;
					height = height < 0 ? image.Height * 72.0 / image.VerticalResolution : height;
				}
			shape.Width = width;
			shape.Height = height;
		}

		#region Tables

		public Table StartTable()
		{
			_table = new Table(Document);
			_paragraph.ParentNode.InsertBefore(_table, _paragraph);
			_row = null;
			return _table;
		}

		/// <summary>Starts a new cell (and row) with the builder's cell and row formatting.</summary>
		public Cell InsertCell()
		{
			if (_table == null)
				StartTable();
			if (_row == null)
			{
				_row = new Row(Document);
				_row.RowFormat.CopyFrom(RowFormat);
				_table.AppendChild(_row);
			}
			var cell = new Cell(Document);
			cell.CellFormat.CopyFrom(CellFormat);
			var paragraph = new Paragraph(Document);
			paragraph.ParagraphFormat.CopyFrom(_paragraph.ParagraphFormat);
			cell.AppendChild(paragraph);
			_row.AppendChild(cell);
			_paragraph = paragraph;
			_insertAfter = null;
			return cell;
		}

		public Row EndRow()
		{
			var row = _row ?? throw new InvalidOperationException("There is no row to end.");
			_row = null;
			return row;
		}

		public Table EndTable()
		{
			var table = _table ?? throw new InvalidOperationException("There is no table to end.");
			_table = null;
			_row = null;
			_paragraph = (Paragraph)table.NextSibling;
			_insertAfter = _paragraph.LastChild;
			return table;
		}

		#endregion
	}
}
