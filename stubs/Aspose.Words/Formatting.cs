// Stands in for the formatting classes of Aspose.Words (Font, ParagraphFormat, Style, StyleCollection,
// TabStops, Borders, Shading and their enums): values set directly win, unset values come from the
// style (and its base styles), then from the library's defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Aspose.Words.Lists;

namespace Aspose.Words
{
	public enum StyleType { Paragraph = 1, Character = 2, Table = 3, List = 4 }
	public enum Underline { None = 0, Single = 1, Words = 2, Double = 3, Dotted = 4 }
	public enum LineStyle { None = 0, Single = 1, Thick = 2, Double = 3, Hairline = 5, Dot = 6 }
	public enum ParagraphAlignment { Left = 0, Center = 1, Right = 2, Justify = 3 }
	public enum LineSpacingRule { AtLeast = 3, Exactly = 4, Multiple = 5 }
	public enum TabAlignment { Left = 0, Center = 1, Right = 2, Decimal = 3, Bar = 4, Clear = 7 }
	public enum TabLeader { None = 0, Dots = 1, Dashes = 2, Line = 3 }
	public enum OutlineLevel { Level1 = 0, Level2 = 1, Level3 = 2, BodyText = 9 }
	public enum TextOrientation { Horizontal = 0, Downward = 1, Upward = 2 }
	public enum CellVerticalAlignment { Top = 0, Center = 1, Bottom = 2 }

	public enum StyleIdentifier
	{
		Normal = 0, Heading1 = 1, Heading2 = 2, Heading3 = 3, Heading4 = 4, Heading5 = 5, Heading6 = 6, Heading7 = 7, Heading8 = 8, Heading9 = 9,
		Toc1 = 19, Toc2 = 20, Toc3 = 21, Toc4 = 22, Toc5 = 23, Toc6 = 24, Toc7 = 25, Toc8 = 26, Toc9 = 27,
		FootnoteText = 29, Caption = 34, FootnoteReference = 38, Title = 62, DefaultParagraphFont = 65, Subtitle = 74,
		Hyperlink = 85, Quote = 180, IntenseQuote = 181, User = 4094, Nil = 4095
	}

	/// <summary>Attributes that are set here or inherited from a parent formatting.</summary>
	public abstract class InheritedAttributes
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		internal Func<InheritedAttributes> Parent;

		internal T Get<T>(string name, T defaultValue)
		{
			for (var attributes = this; attributes != null; attributes = attributes.Parent?.Invoke())
				if (attributes._values.TryGetValue(name, out var value))
					return (T)value;
			return defaultValue;
		}

		internal void Set(string name, object value) => _values[name] = value;
		internal void ClearDirect() => _values.Clear();
		internal void CopyDirectFrom(InheritedAttributes other)
		{
			_values.Clear();
			foreach (var pair in other._values)
				_values[pair.Key] = pair.Value;
		}
	}

	public class Font : InheritedAttributes
	{
		readonly DocumentBase _doc;
		internal Func<InheritedAttributes> ParagraphStyleFont;

		internal Font(DocumentBase doc)
		{
			_doc = doc;
			Parent = () => (InheritedAttributes)Style?.Font ?? ParagraphStyleFont?.Invoke() ?? _doc?.Styles.DefaultFont;
		}

		public string Name { get => Get("Name", "Times New Roman"); set => Set("Name", value); }
		public string NameBi { get => Get("NameBi", Name); set => Set("NameBi", value); }
		public double Size { get => Get("Size", 12.0); set => Set("Size", value); }
		public double SizeBi { get => Get("SizeBi", Size); set => Set("SizeBi", value); }
		public bool Bold { get => Get("Bold", false); set => Set("Bold", value); }
		public bool BoldBi { get => Get("BoldBi", Bold); set => Set("BoldBi", value); }
		public bool Italic { get => Get("Italic", false); set => Set("Italic", value); }
		public bool ItalicBi { get => Get("ItalicBi", Italic); set => Set("ItalicBi", value); }
		public bool Bidi { get => Get("Bidi", false); set => Set("Bidi", value); }
		public Underline Underline { get => Get("Underline", Underline.None); set => Set("Underline", value); }
		public bool StrikeThrough { get => Get("StrikeThrough", false); set => Set("StrikeThrough", value); }
		public bool Superscript { get => Get("Superscript", false); set { Set("Superscript", value); if (value) Set("Subscript", false); } }
		public bool Subscript { get => Get("Subscript", false); set { Set("Subscript", value); if (value) Set("Superscript", false); } }
		public bool SmallCaps { get => Get("SmallCaps", false); set => Set("SmallCaps", value); }
		public bool AllCaps { get => Get("AllCaps", false); set => Set("AllCaps", value); }
		public bool Hidden { get => Get("Hidden", false); set => Set("Hidden", value); }
		public bool NoProofing { get => Get("NoProofing", false); set => Set("NoProofing", value); }
		public Color Color { get => Get("Color", Color.Empty); set => Set("Color", value); }
		public Color HighlightColor { get => Get("HighlightColor", Color.Empty); set => Set("HighlightColor", value); }

		/// <summary>The character style applied to the text.</summary>
		public Style Style { get; set; }

		internal void CopyFrom(Font other)
		{
			CopyDirectFrom(other);
			Style = other.Style;
		}

		public string StyleName { get => Style?.Name ?? "Default Paragraph Font"; set => Style = _doc.Styles[value]; }
		public StyleIdentifier StyleIdentifier { get => Style?.StyleIdentifier ?? StyleIdentifier.DefaultParagraphFont; set => Style = value == StyleIdentifier.DefaultParagraphFont ? null : _doc.Styles[value]; }

		public void ClearFormatting()
		{
			ClearDirect();
			Style = null;
		}
	}

	public class ParagraphFormat : InheritedAttributes
	{
		readonly DocumentBase _doc;

		internal ParagraphFormat(DocumentBase doc, Style owner = null)
		{
			_doc = doc;
			Parent = () => owner != null ? owner.BaseStyle?.ParagraphFormat : (InheritedAttributes)Style?.ParagraphFormat;
		}

		public ParagraphAlignment Alignment { get => Get("Alignment", ParagraphAlignment.Left); set => Set("Alignment", value); }
		public double LeftIndent { get => Get("LeftIndent", 0.0); set => Set("LeftIndent", value); }
		public double RightIndent { get => Get("RightIndent", 0.0); set => Set("RightIndent", value); }
		public double FirstLineIndent { get => Get("FirstLineIndent", 0.0); set => Set("FirstLineIndent", value); }
		public double SpaceBefore { get => Get("SpaceBefore", 0.0); set => Set("SpaceBefore", value); }
		public double SpaceAfter { get => Get("SpaceAfter", 0.0); set => Set("SpaceAfter", value); }
		public double LineSpacing { get => Get("LineSpacing", 12.0); set => Set("LineSpacing", value); }
		public LineSpacingRule LineSpacingRule { get => Get("LineSpacingRule", LineSpacingRule.Multiple); set => Set("LineSpacingRule", value); }
		public bool KeepWithNext { get => Get("KeepWithNext", false); set => Set("KeepWithNext", value); }
		public bool KeepTogether { get => Get("KeepTogether", false); set => Set("KeepTogether", value); }
		public bool PageBreakBefore { get => Get("PageBreakBefore", false); set => Set("PageBreakBefore", value); }
		public bool SuppressAutoHyphens { get => Get("SuppressAutoHyphens", false); set => Set("SuppressAutoHyphens", value); }
		public bool Bidi { get => Get("Bidi", false); set => Set("Bidi", value); }
		public OutlineLevel OutlineLevel { get => Get("OutlineLevel", OutlineLevel.BodyText); set => Set("OutlineLevel", value); }
		public TabStopCollection TabStops { get; } = new TabStopCollection();

		Style _style;

		/// <summary>The paragraph style (Normal when none was set).</summary>
		public Style Style
		{
			get => _style ?? _doc?.Styles[StyleIdentifier.Normal];
			set => _style = value;
		}

		internal void CopyFrom(ParagraphFormat other)
		{
			CopyDirectFrom(other);
			_style = other._style;
			TabStops.Clear();
			foreach (var tab in other.TabStops)
				TabStops.Add(new TabStop(tab.Position, tab.Alignment, tab.Leader));
		}

		public string StyleName { get => Style?.Name; set => Style = _doc.Styles[value] ?? throw new ArgumentException("There is no style named '" + value + "'."); }
		public StyleIdentifier StyleIdentifier { get => Style?.StyleIdentifier ?? StyleIdentifier.Normal; set => Style = _doc.Styles[value]; }

		public void ClearFormatting()
		{
			ClearDirect();
			_style = null;
			TabStops.Clear();
		}
	}

	public class TabStop
	{
		public TabStop(double position, TabAlignment alignment = TabAlignment.Left, TabLeader leader = TabLeader.None) { Position = position; Alignment = alignment; Leader = leader; }
		public double Position { get; }
		public TabAlignment Alignment { get; set; }
		public TabLeader Leader { get; set; }
	}

	public class TabStopCollection : IEnumerable<TabStop>
	{
		readonly List<TabStop> _items = new List<TabStop>();
		public int Count => _items.Count;
		public TabStop this[int index] => _items[index];
		public void Add(TabStop tabStop) { _items.RemoveAll(t => Math.Abs(t.Position - tabStop.Position) < 0.01); _items.Add(tabStop); _items.Sort((a, b) => a.Position.CompareTo(b.Position)); }
		public void RemoveByIndex(int index) => _items.RemoveAt(index);
		public void Clear() => _items.Clear();
		public IEnumerator<TabStop> GetEnumerator() => _items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class Border
	{
		public LineStyle LineStyle { get; set; }
		public double LineWidth { get; set; }
		public Color Color { get; set; } = Color.Empty;
		public bool IsVisible => LineStyle != LineStyle.None;
	}

	/// <summary>The four borders of a cell, paragraph or image; the setters here apply to all four.</summary>
	public class BorderCollection : IEnumerable<Border>
	{
		public Border Left { get; } = new Border();
		public Border Right { get; } = new Border();
		public Border Top { get; } = new Border();
		public Border Bottom { get; } = new Border();
		IEnumerable<Border> All => new[] { Left, Right, Top, Bottom };
		public LineStyle LineStyle { get => Left.LineStyle; set { foreach (var b in All) b.LineStyle = value; } }
		public double LineWidth { get => Left.LineWidth; set { foreach (var b in All) b.LineWidth = value; } }
		public Color Color { get => Left.Color; set { foreach (var b in All) b.Color = value; } }
		public void ClearFormatting() => LineStyle = LineStyle.None;
		public IEnumerator<Border> GetEnumerator() => All.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class Shading
	{
		public Color BackgroundPatternColor { get; set; } = Color.Empty;
		public Color ForegroundPatternColor { get; set; } = Color.Empty;
		public void ClearFormatting() { BackgroundPatternColor = Color.Empty; ForegroundPatternColor = Color.Empty; }
	}

	public class Style
	{
		readonly StyleCollection _styles;
		string _baseStyleName = string.Empty;

		internal Style(StyleCollection styles, StyleType type, string name, StyleIdentifier identifier)
		{
			_styles = styles;
			Type = type;
			Name = name;
			StyleIdentifier = identifier;
			Font = new Font(styles.Document);
			Font.Parent = () => (InheritedAttributes)BaseStyle?.Font ?? styles.DefaultFont;
			ParagraphFormat = new ParagraphFormat(styles.Document, this);
			ListFormat = new ListFormat();
		}

		public string Name { get; set; }
		public StyleIdentifier StyleIdentifier { get; }
		public StyleType Type { get; }
		public bool BuiltIn => StyleIdentifier != StyleIdentifier.User;
		public bool IsHeading => StyleIdentifier >= StyleIdentifier.Heading1 && StyleIdentifier <= StyleIdentifier.Heading9;
		public Font Font { get; }
		public ParagraphFormat ParagraphFormat { get; }
		public ListFormat ListFormat { get; }
		public StyleCollection Styles => _styles;
		public string NextParagraphStyleName { get; set; } = string.Empty;

		public string BaseStyleName
		{
			get => _baseStyleName;
			set
			{
				if (value == Name)
					throw new ArgumentException("A style cannot be based on itself.");
				_baseStyleName = value ?? string.Empty;
			}
		}

		internal Style BaseStyle => string.IsNullOrEmpty(_baseStyleName) ? null : _styles[_baseStyleName];
		public void Remove() => _styles.Remove(this);
		public override string ToString() => Name;
	}

	public class StyleCollection : IEnumerable<Style>
	{
		readonly List<Style> _styles = new List<Style>();

		internal StyleCollection(DocumentBase doc)
		{
			Document = doc;
			DefaultFont = new Font(doc) { Parent = null };
			// A new collection holds only Normal, and other built-in styles are added only when
			// first asked for, while Aspose.Words starts a blank document with several built-in
			// styles already present, such as Default Paragraph Font, Table Normal and No List.
			_ = this[StyleIdentifier.Normal];
		}

		public DocumentBase Document { get; }

		/// <summary>The document's default run formatting, beneath every style.</summary>
		public Font DefaultFont { get; }
		public int Count => _styles.Count;
		public Style this[int index] => _styles[index];
		public Style this[string name] => name == null ? null : _styles.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

		/// <summary>A built-in style; it is added to the document the first time it is asked for.</summary>
		public Style this[StyleIdentifier sti]
		{
			get
			{
				var style = _styles.FirstOrDefault(s => s.StyleIdentifier == sti);
				if (style != null || sti == StyleIdentifier.User || sti == StyleIdentifier.Nil)
					return style;
				var type = sti == StyleIdentifier.DefaultParagraphFont || sti == StyleIdentifier.Hyperlink || sti == StyleIdentifier.FootnoteReference ? StyleType.Character : StyleType.Paragraph;
				style = new Style(this, type, BuiltInName(sti), sti);
				if (type == StyleType.Paragraph && sti != StyleIdentifier.Normal)
					style.BaseStyleName = "Normal";
				// Built-in styles get only these few settings here, whereas in Aspose.Words the
				// heading styles also carry their own font size and paragraph spacing.
				if (style.IsHeading)
				{
					style.Font.Bold = true;
					style.ParagraphFormat.KeepWithNext = true;
					style.ParagraphFormat.OutlineLevel = (OutlineLevel)(sti - StyleIdentifier.Heading1);
				}
				else if (sti == StyleIdentifier.Hyperlink)
				{
					style.Font.Underline = Underline.Single;
					style.Font.Color = Color.Blue;
				}
				else if (sti == StyleIdentifier.FootnoteReference)
					style.Font.Superscript = true;
				else if (sti == StyleIdentifier.FootnoteText)
					style.Font.Size = 10;
				_styles.Add(style);
				return style;
			}
		}

		static string BuiltInName(StyleIdentifier sti)
		{
			if (sti >= StyleIdentifier.Toc1 && sti <= StyleIdentifier.Toc9)
				return "TOC " + (sti - StyleIdentifier.Toc1 + 1);
			return Regex.Replace(sti.ToString(), @"(?<=[a-z])(?=[A-Z0-9])", " ");
		}

		public Style Add(StyleType type, string name)
		{
			if (this[name] != null)
				throw new ArgumentException("A style with the name '" + name + "' already exists.");
			var style = new Style(this, type, name, StyleIdentifier.User);
			_styles.Add(style);
			return style;
		}

		internal void Remove(Style style) => _styles.Remove(style);
		public IEnumerator<Style> GetEnumerator() => _styles.ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
