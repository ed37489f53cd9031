// Stands in for the namespaces of the NRtf and NRtfTree RTF libraries (NRtf.Core, NRtf.Core.Layout,
// NRtfTree.Core). The program imports them but calls none of their members (its RTF work goes through
// its own RtfUtility), so each namespace holds one small type of the library.
namespace NRtfTree.Core
{
	/// <summary>The kinds of node in an RTF tree.</summary>
	public enum RtfNodeType { None = 0, Root = 1, Keyword = 2, Control = 4, Text = 8, Group = 16 }
}

namespace NRtf.Core
{
	/// <summary>Paragraph alignment in an RTF document.</summary>
	public enum RtfTextAlignment { Left = 0, Center = 1, Right = 2, Justify = 3 }
}

namespace NRtf.Core.Layout
{
	/// <summary>Units of RTF layout measures.</summary>
	public enum LayoutUnit { Twip = 0, Point = 1 }
}
