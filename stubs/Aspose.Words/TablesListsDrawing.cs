// Stands in for Aspose.Words.Tables (Table, Row, Cell, CellFormat, RowFormat, CellMerge),
// Aspose.Words.Lists (List, ListLevel, ListTemplate, ListFormat), Aspose.Words.Drawing (Shape, ImageData)
// and one type each of the namespaces the program only imports (.Replacing, .Layout, .Themes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Words.Lists;
using Aspose.Words.Tables;

namespace Aspose.Words.Tables
{
	public enum CellMerge { None = 0, First = 1, Previous = 2 }
	public enum HeightRule { AtLeast = 0, Exactly = 1, Auto = 2 }

	public class RowCollection : NodeCollection<Row> { internal RowCollection(CompositeNode parent) : base(parent, NodeType.Row) { } }
	public class CellCollection : NodeCollection<Cell> { internal CellCollection(CompositeNode parent) : base(parent, NodeType.Cell) { } }

	public class Table : CompositeNode
	{
		public Table(DocumentBase doc) : base(doc) { }
		public override NodeType NodeType => NodeType.Table;
		public RowCollection Rows => new RowCollection(this);
		public Row FirstRow => (Row)Children.FirstOrDefault(c => c is Row);
		public bool AllowAutoFit { get; set; } = true;
		public double LeftPadding { get; set; } = 5.4;
		public double RightPadding { get; set; } = 5.4;
		public double TopPadding { get; set; }
		public double BottomPadding { get; set; }
	}

	public class Row : CompositeNode
	{
		public Row(DocumentBase doc) : base(doc) { }
		public override NodeType NodeType => NodeType.Row;
		public CellCollection Cells => new CellCollection(this);
		public RowFormat RowFormat { get; } = new RowFormat();
		public override string GetText() => base.GetText() + "\a";
	}

	public class Cell : CompositeNode
	{
		public Cell(DocumentBase doc) : base(doc) { }
		public override NodeType NodeType => NodeType.Cell;
		public CellFormat CellFormat { get; } = new CellFormat();
		public ParagraphCollection Paragraphs => new ParagraphCollection(this);
		public Paragraph FirstParagraph => (Paragraph)Children.FirstOrDefault(c => c is Paragraph);
		public Paragraph LastParagraph => (Paragraph)Children.LastOrDefault(c => c is Paragraph);
		public Row ParentRow => ParentNode as Row;
		public override string GetText() => base.GetText() + "\a";
	}

	public class CellFormat
	{
		public double Width { get; set; }
		public CellMerge HorizontalMerge { get; set; }
		public CellMerge VerticalMerge { get; set; }
		public CellVerticalAlignment VerticalAlignment { get; set; }
		public TextOrientation Orientation { get; set; }
		public BorderCollection Borders { get; } = new BorderCollection();
		public Shading Shading { get; } = new Shading();
		public bool WrapText { get; set; } = true;

		public void ClearFormatting()
		{
			Width = 0;
			HorizontalMerge = VerticalMerge = CellMerge.None;
			VerticalAlignment = CellVerticalAlignment.Top;
			Orientation = TextOrientation.Horizontal;
			Borders.ClearFormatting();
			Shading.ClearFormatting();
		}

		internal void CopyFrom(CellFormat other)
		{
			Width = other.Width; HorizontalMerge = other.HorizontalMerge; VerticalMerge = other.VerticalMerge;
			VerticalAlignment = other.VerticalAlignment; Orientation = other.Orientation; WrapText = other.WrapText;
			Borders.LineStyle = other.Borders.LineStyle; Borders.LineWidth = other.Borders.LineWidth; Borders.Color = other.Borders.Color;
			Shading.BackgroundPatternColor = other.Shading.BackgroundPatternColor; Shading.ForegroundPatternColor = other.Shading.ForegroundPatternColor;
		}
	}

	public class RowFormat
	{
		public bool HeadingFormat { get; set; }
		public bool AllowBreakAcrossPages { get; set; } = true;
		public double Height { get; set; }
		public HeightRule HeightRule { get; set; } = HeightRule.Auto;
		public BorderCollection Borders { get; } = new BorderCollection();

		public void ClearFormatting()
		{
			HeadingFormat = false; AllowBreakAcrossPages = true; Height = 0; HeightRule = HeightRule.Auto;
			Borders.ClearFormatting();
		}

		internal void CopyFrom(RowFormat other)
		{
			HeadingFormat = other.HeadingFormat; AllowBreakAcrossPages = other.AllowBreakAcrossPages; Height = other.Height; HeightRule = other.HeightRule;
			Borders.LineStyle = other.Borders.LineStyle; Borders.LineWidth = other.Borders.LineWidth; Borders.Color = other.Borders.Color;
		}
	}
}

namespace Aspose.Words.Lists
{
	public enum ListTemplate { BulletDefault = 0, NumberDefault = 8, NumberArabicDot = 9, OutlineNumbers = 22 }
	public enum NumberStyle { Arabic = 0, UppercaseRoman = 1, LowercaseRoman = 2, UppercaseLetter = 3, LowercaseLetter = 4, Bullet = 23, None = 255 }

	public class ListLevel
	{
		internal ListLevel(int level, bool bullet)
		{
			NumberStyle = bullet ? NumberStyle.Bullet : NumberStyle.Arabic;
			NumberFormat = bullet ? "\u2022" : ((char)level).ToString() + ".";
			NumberPosition = 18 * level;
			TextPosition = TabPosition = 18 * (level + 1);
		}

		public NumberStyle NumberStyle { get; set; }
		/// <summary>The number text; the characters \u0000 to \u0008 stand for the numbers of levels 1 to 9.</summary>
		public string NumberFormat { get; set; }
		public int StartAt { get; set; } = 1;
		public double NumberPosition { get; set; }
		public double TextPosition { get; set; }
		public double TabPosition { get; set; }
		public Style LinkedStyle { get; set; }
		public Font Font { get; internal set; }
	}

	public class ListLevelCollection : IEnumerable<ListLevel>
	{
		readonly ListLevel[] _levels;
		internal ListLevelCollection(ListLevel[] levels) { _levels = levels; }
		public int Count => _levels.Length;
		public ListLevel this[int index] => _levels[index];
		public IEnumerator<ListLevel> GetEnumerator() => ((IEnumerable<ListLevel>)_levels).GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class List
	{
		internal List(DocumentBase doc, int id, ListTemplate template)
		{
			Document = doc;
			ListId = id;
			// Every template except BulletDefault gives plain Arabic numbering. Each level shows
			// only its own number and a dot, so the second level reads "1." where the
			// OutlineNumbers template of Aspose.Words reads "1.1.".
			ListLevels = new ListLevelCollection(Enumerable.Range(0, 9).Select(i => new ListLevel(i, template == ListTemplate.BulletDefault) { Font = new Font(doc) }).ToArray());
		}

		public DocumentBase Document { get; }
		public int ListId { get; }
		public ListLevelCollection ListLevels { get; }
	}

	public class ListCollection : IEnumerable<List>
	{
		readonly List<List> _lists = new List<List>();
		internal ListCollection(DocumentBase doc) { Document = doc; }
		public DocumentBase Document { get; }
		public int Count => _lists.Count;
		public List this[int index] => _lists[index];

		public List Add(ListTemplate listTemplate)
		{
			var list = new List(Document, _lists.Count + 1, listTemplate);
			_lists.Add(list);
			return list;
		}

		public IEnumerator<List> GetEnumerator() => _lists.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

namespace Aspose.Words
{
	/// <summary>The list a paragraph (or paragraph style) belongs to, and its level there.</summary>
	public class ListFormat
	{
		public List List { get; set; }
		public int ListLevelNumber { get; set; }
		public bool IsListItem => List != null;
		public ListLevel ListLevel => List?.ListLevels[ListLevelNumber];
	}
}

namespace Aspose.Words.Drawing
{
	public enum ShapeType { Image = 75, TextBox = 202 }

	public class Shape : CompositeNode
	{
		public Shape(DocumentBase doc, ShapeType shapeType) : base(doc) { ShapeType = shapeType; ImageData = new ImageData(); }
		public override NodeType NodeType => NodeType.Shape;
		public ShapeType ShapeType { get; }
		public double Width { get; set; }
		public double Height { get; set; }
		public ImageData ImageData { get; }
		public bool HasImage => ImageData.HasImage;
	}

	public class ImageData
	{
		public byte[] ImageBytes { get; set; }
		public bool HasImage => ImageBytes != null && ImageBytes.Length > 0;
		public BorderCollection Borders { get; } = new BorderCollection();
		public string SourceFullName { get; set; }
		public void SetImage(string fileName) { ImageBytes = File.ReadAllBytes(fileName); SourceFullName = fileName; }
		public Image ToImage() => Image.FromStream(new MemoryStream(ImageBytes));
		public void Save(string fileName) => File.WriteAllBytes(fileName, ImageBytes);
	}
}

namespace Aspose.Words.Replacing
{
	/// <summary>The direction of a find-and-replace pass (the program imports this namespace only).</summary>
	public enum FindReplaceDirection { Forward = 0, Backward = 1 }
}

namespace Aspose.Words.Layout
{
	/// <summary>How revisions are shown in the page layout (the program imports this namespace only).</summary>
	public enum RevisionColor { Auto = 0, Black = 1 }
}

namespace Aspose.Words.Themes
{
	/// <summary>The theme colours (the program imports this namespace only).</summary>
	public enum ThemeColor { None = -1, Dark1 = 0, Light1 = 1, Dark2 = 2, Light2 = 3 }
}
