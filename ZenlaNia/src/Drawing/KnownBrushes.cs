/*
 * Creates one SolidBrush per known color on first request and keeps it in a thread-safe cache,
 * from which brushes are never removed; the named properties are shortcuts into GetBrush.
 */
using System.Collections.Concurrent;
using System.Drawing;

namespace ZenlaNia.Drawing
{
	/// <summary>
	/// One shared brush for each known color. The brushes are shared: callers must not dispose them.
	/// </summary>
	public static class KnownBrushes
	{
		static readonly ConcurrentDictionary<KnownColorIdentifier, Brush> Cache = new ConcurrentDictionary<KnownColorIdentifier, Brush>();

		/// <summary>
		/// Under concurrent first requests the factory can run more than once, but only one brush
		/// is stored and handed to every caller; an identifier without a color gives a brush of
		/// Color.Empty.
		/// </summary>
		public static Brush GetBrush(KnownColorIdentifier identifier) => Cache.GetOrAdd(identifier, id => new SolidBrush(KnownColors.GetColor(id)));

		public static Brush FontBlack => GetBrush(KnownColorIdentifier.FontBlack);
		public static Brush DarkLineGray => GetBrush(KnownColorIdentifier.DarkLineGray);
		public static Brush HighlightYellow => GetBrush(KnownColorIdentifier.HighlightYellow);
		public static Brush MenuIconPressed => GetBrush(KnownColorIdentifier.MenuIconPressed);
		public static Brush MenuIconBackground => GetBrush(KnownColorIdentifier.MenuIconBackground);
		public static Brush LinkBlue => GetBrush(KnownColorIdentifier.LinkBlue);
		public static Brush LightBlue => GetBrush(KnownColorIdentifier.LightBlue);
		public static Brush FontGray => GetBrush(KnownColorIdentifier.FontGray);
		public static Brush DarkDarkGray => GetBrush(KnownColorIdentifier.DarkDarkGray);
		public static Brush TitleBlue => GetBrush(KnownColorIdentifier.TitleBlue);
		public static Brush White => GetBrush(KnownColorIdentifier.White);
	}
}
