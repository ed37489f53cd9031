using System.Collections.Concurrent;
using System.Drawing;

namespace ZenlaNia.Drawing
{
	/// <summary>
	/// One shared pen for each known color. The pens are shared: callers must not dispose them.
	/// </summary>
	public static class KnownPens
	{
		static readonly ConcurrentDictionary<KnownColorIdentifier, Pen> Cache = new ConcurrentDictionary<KnownColorIdentifier, Pen>();

		public static Pen GetPen(KnownColorIdentifier identifier) => Cache.GetOrAdd(identifier, id => new Pen(KnownColors.GetColor(id)));

		public static Pen LineGray => GetPen(KnownColorIdentifier.LineGray);
		public static Pen TitleBlue => GetPen(KnownColorIdentifier.TitleBlue);
		public static Pen FontGray => GetPen(KnownColorIdentifier.FontGray);
		public static Pen DarkLineGray => GetPen(KnownColorIdentifier.DarkLineGray);
		public static Pen DarkDarkBlue => GetPen(KnownColorIdentifier.DarkDarkBlue);
	}
}
