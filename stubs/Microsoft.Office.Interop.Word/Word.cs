// Stands in for the Word object model of Microsoft.Office.Interop.Word. Word is a host program these
// machines lack: as in the real interop assembly the objects are interfaces that only a running Word
// supplies; without Word the program's own lookup of a running or new Word finds none.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>Word's application object; only a running Word supplies it.</summary>
	public interface Application
	{
		/// <summary>
		/// Only some of Word's application members are declared here, and no events, so a member or
		/// event handler that the real interop type offers may be missing.
		/// </summary>
		Documents Documents { get; }
		Document ActiveDocument { get; }
		Selection Selection { get; }
		bool Visible { get; set; }
		bool ScreenUpdating { get; set; }
		WdAlertLevel DisplayAlerts { get; set; }
		WdWindowState WindowState { get; set; }
		string Version { get; }
		bool IsObjectValid(object @object);
		void ScreenRefresh();
		object Run(string macroName, params object[] args);
		void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument);
	}

	public interface Documents : IEnumerable
	{
		int Count { get; }
		/// <summary>
		/// The real Open takes further optional arguments after these four, such as passwords,
		/// format and visibility. This stub accepts only the first four, and all of them are
		/// required.
		/// </summary>
		Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles);
		Document Add(ref object template, ref object newTemplate, ref object documentType, ref object visible);
	}

	public interface _Document
	{
		void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument);
	}

	public interface Document : _Document
	{
		Application Application { get; }
		string Name { get; }
		string FullName { get; }
		string Path { get; }
		bool Saved { get; set; }
		int SaveFormat { get; }
		bool IsMasterDocument { get; }
		Window ActiveWindow { get; }
		Bookmarks Bookmarks { get; }
		ContentControls ContentControls { get; }
		Paragraphs Paragraphs { get; }
		StoryRanges StoryRanges { get; }
		Styles Styles { get; }
		Fields Fields { get; }
		Subdocuments Subdocuments { get; }
		Footnotes Footnotes { get; }
		/// <summary>Office DocumentProperties collection (late-bound, as in the interop assembly).</summary>
		object BuiltInDocumentProperties { get; }
		/// <summary>Office DocumentProperties collection (late-bound, as in the interop assembly).</summary>
		object CustomDocumentProperties { get; }
		/// <summary>
		/// In the real interop both positions are optional. Here both must be passed.
		/// </summary>
		Range Range(ref object start, ref object end);
		Range GoTo(object What = null, object Which = null, object Count = null, object Name = null);
		int ComputeStatistics(WdStatistic Statistic, object IncludeFootnotesAndEndnotes = null);
		ContentControls SelectContentControlsByTag(string tag);
		/// <summary>
		/// The real SaveAs2 accepts many more optional arguments after the file name and format.
		/// This stub declares only these two.
		/// </summary>
		void SaveAs2(ref object fileName, ref object fileFormat);
	}

	public interface Window
	{
		View View { get; }
		WdWindowState WindowState { get; set; }
	}

	public interface View
	{
		WdViewType Type { get; set; }
	}

	public interface Selection
	{
		Range Range { get; }
		string Text { get; set; }
		int Start { get; set; }
		int End { get; set; }
		WdStoryType StoryType { get; }
		void Paste();
	}

	public interface Range
	{
		int Start { get; set; }
		int End { get; set; }
		string Text { get; set; }
		Document Document { get; }
		WdStoryType StoryType { get; }
		Bookmarks Bookmarks { get; }
		ContentControls ContentControls { get; }
		Fields Fields { get; }
		Subdocuments Subdocuments { get; }
		ListFormat ListFormat { get; }
		ParagraphFormat ParagraphFormat { get; set; }
		Paragraphs Paragraphs { get; }
		Font Font { get; set; }
		ContentControl ParentContentControl { get; }
		Range Duplicate { get; }
		Range FormattedText { get; set; }
		Hyperlinks Hyperlinks { get; }
		bool InRange(Range range);
		void SetRange(int start, int end);
		void Collapse(ref object direction);
		void InsertAfter(string text);
		void InsertBefore(string text);
		Range Previous(object unit, object count);
		Footnotes Footnotes { get; }
		int Move(ref object unit, ref object count);
		void Select();
		void Delete();
	}

	public interface ListFormat
	{
		object List { get; }
	}

	public interface Font
	{
		string Name { get; set; }
		float Size { get; set; }
		int Bold { get; set; }
		int Italic { get; set; }
		WdColor Color { get; set; }
	}

	public interface ParagraphFormat
	{
		WdParagraphAlignment Alignment { get; set; }
		WdReadingOrder ReadingOrder { get; set; }
		float LeftIndent { get; set; }
		float RightIndent { get; set; }
		float FirstLineIndent { get; set; }
		float SpaceBefore { get; set; }
		float SpaceAfter { get; set; }
		TabStops TabStops { get; }
	}

	public interface TabStops : IEnumerable
	{
		int Count { get; }
		void ClearAll();
		object Add(float Position, object Alignment = null, object Leader = null);
	}

	public interface Paragraphs : IEnumerable
	{
		Paragraph this[int index] { get; }
		int Count { get; }
		Paragraph First { get; }
		Paragraph Last { get; }
	}

	public interface Paragraph
	{
		Range Range { get; }
		WdReadingOrder ReadingOrder { get; set; }
	}

	public interface StoryRanges : IEnumerable { }

	public interface Bookmarks : IEnumerable
	{
		Bookmark this[object index] { get; }
		int Count { get; }
		bool ShowHidden { get; set; }
		bool Exists(string name);
		Bookmark Add(string Name, object Range = null);
	}

	public interface Bookmark
	{
		string Name { get; }
		Range Range { get; }
		void Delete();
	}

	public interface ContentControls : IEnumerable
	{
		ContentControl this[object index] { get; }
		int Count { get; }
		ContentControl Add(WdContentControlType type, ref object range);
	}

	public interface ContentControl
	{
		string ID { get; }
		string Tag { get; set; }
		string Title { get; set; }
		bool LockContents { get; set; }
		ContentControl ParentContentControl { get; }
		Range Range { get; }
		void Delete(bool deleteContents = false);
	}

	public interface Fields : IEnumerable
	{
		Field this[int index] { get; }
		int Count { get; }
		Field Add(Range range, ref object type, ref object text, ref object preserveFormatting);
	}

	public interface Field
	{
		Range Result { get; set; }
		Range Code { get; }
		Field Previous { get; }
		Field Next { get; }
		bool Update();
		void Delete();
	}

	public interface Hyperlinks : IEnumerable
	{
		int Count { get; }
	}

	public interface Footnotes : IEnumerable
	{
		int Count { get; }
		Footnote this[int index] { get; }
	}

	public interface Footnote
	{
		Range Range { get; }
		Range Reference { get; }
		int Index { get; }
	}

	public interface Styles : IEnumerable
	{
		Style this[object index] { get; }
		int Count { get; }
		Style Add(string name, object type);
	}

	public interface Style
	{
		string NameLocal { get; set; }
		int Priority { get; set; }
		bool NoSpaceBetweenParagraphsOfSameStyle { get; set; }
		WdStyleType Type { get; }
		ParagraphFormat ParagraphFormat { get; set; }
		Font Font { get; set; }
	}

	public interface Subdocuments : IEnumerable
	{
		Subdocument this[int index] { get; }
		int Count { get; }
	}

	public interface Subdocument
	{
		string Name { get; }
		bool Locked { get; set; }
		object Creator { get; }
		Range Range { get; }
	}

	/// <summary>
	/// Each enum below holds only some members of the real interop enum, with the same numeric
	/// values, so a member the program does not use is missing here.
	/// </summary>
	public enum WdAlertLevel { wdAlertsNone = 0, wdAlertsMessageBox = -2, wdAlertsAll = -1 }
	public enum WdBuiltinStyle { wdStyleNormal = -1, wdStyleCaption = -35, wdStyleFootnoteText = -30, wdStyleHyperlink = -86 }
	public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
	public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0, wdColorWhite = 16777215 }
	public enum WdContentControlType { wdContentControlRichText = 0, wdContentControlText = 1 }
	public enum WdFieldType { wdFieldEmpty = -1, wdFieldQuote = 35, wdFieldAddin = 81, wdFieldHyperlink = 88 }
	public enum WdGoToDirection { wdGoToFirst = 1, wdGoToLast = -1, wdGoToNext = 2, wdGoToPrevious = 3, wdGoToAbsolute = 1, wdGoToRelative = 2 }
	public enum WdGoToItem { wdGoToBookmark = -1, wdGoToSection = 0, wdGoToPage = 1, wdGoToLine = 3, wdGoToFootnote = 4 }
	public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3 }
	public enum WdReadingOrder { wdReadingOrderRtl = 0, wdReadingOrderLtr = 1 }
	public enum WdSaveFormat { wdFormatDocument = 0, wdFormatRTF = 6, wdFormatXMLDocument = 12, wdFormatPDF = 17 }
	public enum WdStatistic { wdStatisticWords = 0, wdStatisticLines = 1, wdStatisticPages = 2, wdStatisticCharacters = 3, wdStatisticParagraphs = 4 }
	public enum WdStoryType { wdMainTextStory = 1, wdFootnotesStory = 2, wdEndnotesStory = 3, wdCommentsStory = 4, wdTextFrameStory = 5, wdFootnoteStory = 2, wdEndnoteStory = 3 }
	public enum WdStyleType { wdStyleTypeParagraph = 1, wdStyleTypeCharacter = 2, wdStyleTypeTable = 3, wdStyleTypeList = 4 }
	public enum WdTabAlignment { wdAlignTabLeft = 0, wdAlignTabCenter = 1, wdAlignTabRight = 2 }
	public enum WdTabLeader { wdTabLeaderSpaces = 0, wdTabLeaderDots = 1 }
	public enum WdUnits { wdCharacter = 1, wdWord = 2, wdSentence = 3, wdParagraph = 4, wdLine = 5, wdStory = 6 }
	public enum WdViewType { wdNormalView = 1, wdOutlineView = 2, wdPrintView = 3, wdPrintPreview = 4, wdWebView = 6, wdReadingView = 7 }
	public enum WdWindowState { wdWindowStateNormal = 0, wdWindowStateMaximize = 1, wdWindowStateMinimize = 2 }
}
