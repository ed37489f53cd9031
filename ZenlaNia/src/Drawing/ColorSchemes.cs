/*
 * Builds every color scheme once in the static constructor, stores it in a lookup keyed by
 * identifier, and exposes the main ones as properties. Nine schemes get their own four shades. Six
 * further identifiers are aliases that map to the very same ColorScheme instance as their target,
 * so reference comparison treats them as equal. The only identifier left out is None, which
 * GetColorScheme maps to the default.
 */
using System.Collections.Generic;

namespace ZenlaNia.Drawing
{
	/// <summary>
	/// The color schemes of the program.
	/// </summary>
	public static class ColorSchemes
	{
		#region Fields

		/// <summary>
		/// Written only in the static constructor; afterwards GetColorScheme only reads it.
		/// </summary>
		static readonly Dictionary<ColorSchemeIdentifier, ColorScheme> All = new Dictionary<ColorSchemeIdentifier, ColorScheme>();

		#endregion

		#region Constructors

		static ColorSchemes()
		{
			// Every Add must come before the Alias calls, since Alias reads the target entry and
			// throws KeyNotFoundException when it is absent.
			Blue = Add(ColorSchemeIdentifier.Blue, KnownColorIdentifier.BlueLight, KnownColorIdentifier.BlueMiddle, KnownColorIdentifier.BlueDark, KnownColorIdentifier.BlueDarkDark);
			Gray = Add(ColorSchemeIdentifier.Gray, KnownColorIdentifier.GrayLight, KnownColorIdentifier.GrayMiddle, KnownColorIdentifier.GrayDark, KnownColorIdentifier.GrayDarkDark);
			Grape = Add(ColorSchemeIdentifier.Grape, KnownColorIdentifier.GrapeLight, KnownColorIdentifier.GrapeMiddle, KnownColorIdentifier.GrapeDark, KnownColorIdentifier.GrapeDarkDark);
			Brown = Add(ColorSchemeIdentifier.Brown, KnownColorIdentifier.BrownLight, KnownColorIdentifier.BrownMiddle, KnownColorIdentifier.BrownDark, KnownColorIdentifier.BrownDarkDark);
			Yellow = Add(ColorSchemeIdentifier.Yellow, KnownColorIdentifier.YellowLight, KnownColorIdentifier.YellowMiddle, KnownColorIdentifier.YellowDark, KnownColorIdentifier.YellowDarkDark);
			Red = Add(ColorSchemeIdentifier.Red, KnownColorIdentifier.RedLight, KnownColorIdentifier.RedMiddle, KnownColorIdentifier.RedDark, KnownColorIdentifier.RedDarkDark);
			Green = Add(ColorSchemeIdentifier.Green, KnownColorIdentifier.GreenLight, KnownColorIdentifier.GreenMiddle, KnownColorIdentifier.GreenDark, KnownColorIdentifier.GreenDarkDark);
			Graphite = Add(ColorSchemeIdentifier.Graphite, KnownColorIdentifier.GraphiteLight, KnownColorIdentifier.GraphiteMiddle, KnownColorIdentifier.GraphiteDark, KnownColorIdentifier.GraphiteDarkDark);
			Light = Add(ColorSchemeIdentifier.Light, KnownColorIdentifier.LightLight, KnownColorIdentifier.LightMiddle, KnownColorIdentifier.LightDark, KnownColorIdentifier.LightDarkDark);

			// Older and alternative names show the scheme they grew into.
			Alias(ColorSchemeIdentifier.Default, ColorSchemeIdentifier.Blue);
			// An alias returns the target's instance, whose Identifier stays the target's:
			// GetColorScheme(ClassicBlue).Identifier is Blue.
			Alias(ColorSchemeIdentifier.ClassicBlue, ColorSchemeIdentifier.Blue);
			Alias(ColorSchemeIdentifier.DarkGray, ColorSchemeIdentifier.Gray);
			Alias(ColorSchemeIdentifier.Dark, ColorSchemeIdentifier.Graphite);
			Alias(ColorSchemeIdentifier.Black, ColorSchemeIdentifier.Graphite);
			Alias(ColorSchemeIdentifier.ClassicLight, ColorSchemeIdentifier.Light);
			// Default is set after the aliases but is the same object as Blue and as the
			// dictionary's Default entry.
			Default = Blue;
		}

		#endregion

		#region Properties

		public static ColorScheme Default { get; }
		public static ColorScheme Blue { get; }
		public static ColorScheme Gray { get; }
		public static ColorScheme Grape { get; }
		public static ColorScheme Brown { get; }
		public static ColorScheme Yellow { get; }
		public static ColorScheme Red { get; }
		public static ColorScheme Green { get; }
		public static ColorScheme Graphite { get; }
		public static ColorScheme Light { get; }

		#endregion

		#region Methods

		/// <summary>
		/// The scheme for <paramref name="identifier"/>; <see cref="ColorSchemeIdentifier.None"/> gives the default scheme.
		/// </summary>
		public static ColorScheme GetColorScheme(ColorSchemeIdentifier identifier) => All.TryGetValue(identifier, out var scheme) ? scheme : Default;

		static ColorScheme Add(ColorSchemeIdentifier identifier, KnownColorIdentifier light, KnownColorIdentifier middle, KnownColorIdentifier dark, KnownColorIdentifier darkDark)
		{
			var scheme = new ColorScheme(identifier, light, middle, dark, darkDark);
			// The indexer set, not Add, so registering an identifier twice keeps the later scheme
			// rather than throwing.
			All[identifier] = scheme;
			return scheme;
		}

		/// <summary>
		/// All[target] throws when target was not added first; setting All[alias] replaces an
		/// existing entry instead of failing.
		/// </summary>
		static void Alias(ColorSchemeIdentifier alias, ColorSchemeIdentifier target) => All[alias] = All[target];

		#endregion
	}
}
