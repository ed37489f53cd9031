/*
 * Exposes a WordProcessorControl's selection through properties that read and write the editor
 * directly, keeping no state of their own. Font changes start from the editor's CaretFont and
 * replace one part. Superscript and subscript go through the character offset, and spell-check and
 * language through RTF flags on the selection.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ZenlaNia.Controls.WordProcessor
{
	/// <summary>The selection of a <see cref="WordProcessorControl"/> and the character formats on it; sizes in twips.</summary>
	public class WordProcessorSelection
	{
		readonly WordProcessorControl _editor;

		internal WordProcessorSelection(WordProcessorControl editor)
		{
			_editor = editor;
		}

		public int Start
		{
			get { return _editor.SelectionStart; }
			set { _editor.SelectionStart = value; }
		}

		public int Length
		{
			get { return _editor.SelectionLength; }
			set { _editor.SelectionLength = value; }
		}

		Font CurrentFont
		{
			get { return _editor.CaretFont; }
		}

		public string FontName
		{
			get { return CurrentFont.Name; }
			set
			{
				if (string.IsNullOrEmpty(value)) return;
				var font = CurrentFont;
				// Size and style come from the caret font, so only the family changes; null or
				// empty names are ignored.
				_editor.SelectionFont = new Font(value, font.SizeInPoints, font.Style, GraphicsUnit.Point);
			}
		}

		/// <summary>Font size in twips.</summary>
		public int FontSize
		{
			// Twips are points times 20: an 11.5 pt font reads as 230, and setting 230 gives 230 /
			// 20 = 11.5 pt.
			get { return (int)Math.Round(CurrentFont.SizeInPoints * 20); }
			set
			{
				if (value <= 0) return;
				var font = CurrentFont;
				_editor.SelectionFont = new Font(font.FontFamily, value / 20f, font.Style, GraphicsUnit.Point);
			}
		}

		public bool Superscript
		{
			get { return _editor.SelectionCharOffset > 0; }
			// Setting false clears the offset only when it is raised, so turning superscript off
			// leaves lowered text alone; Subscript mirrors this.
			set { _editor.SelectionCharOffset = value ? CharOffset() : (Superscript ? 0 : _editor.SelectionCharOffset); }
		}

		public bool Subscript
		{
			get { return _editor.SelectionCharOffset < 0; }
			set { _editor.SelectionCharOffset = value ? -CharOffset() : (Subscript ? 0 : _editor.SelectionCharOffset); }
		}

		int CharOffset()
		{
			// A third of the font's line height in pixels, rounded, and at least 1: a Height of 16
			// gives 5.
			return Math.Max(1, (int)Math.Round(CurrentFont.Height / 3.0));
		}

		/// <summary>Colours the selection with a known colour name (such as "Red").</summary>
		public void SetForeColorWithName(string name)
		{
			var color = Color.FromName(name ?? string.Empty);
			// Names that don't resolve to a known colour, null included, leave the colour
			// unchanged.
			if (!color.IsKnownColor) return;
			_editor.SelectionColor = color;
		}

		/// <summary>The selection is left out of the spell check.</summary>
		public bool NoSpellCheck
		{
			get { return _editor.HasRtfFlag("noproof"); }
			set { _editor.SetRtfFlag("noproof", value); }
		}

		/// <summary>Language of the selection, used by the spell check.</summary>
		public CultureInfo Culture
		{
			get
			{
				// Reads the first \lang number in the selected RTF; an empty selection gives no
				// match, and 1024 or an unknown LCID falls through to the default.
				var match = Regex.Match(_editor.SelectionLength > 0 ? _editor.SelectedRtf : string.Empty, @"\\lang(\d+)");
				int lcid;
				if (match.Success && int.TryParse(match.Groups[1].Value, out lcid) && lcid != 1024)
				{
					try
					{
						return CultureInfo.GetCultureInfo(lcid);
					}
					catch (CultureNotFoundException)
					{
					}
				}
				return _editor.DefaultCulture ?? CultureInfo.CurrentUICulture;
			}
			set
			{
				if (value == null) return;
				// With nothing selected, the culture becomes the editor's default instead of
				// tagging text.
				if (_editor.SelectionLength == 0) _editor.DefaultCulture = value;
				else _editor.SetRtfFlag("lang" + value.LCID.ToString(CultureInfo.InvariantCulture), true);
			}
		}
	}
}
