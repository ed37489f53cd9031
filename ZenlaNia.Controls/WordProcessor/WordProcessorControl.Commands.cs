/*
 * Maps numeric command ids to editing, view and formatting actions of the word processor. Setting
 * Command stores the id and runs PerformCommand, which first handles the view toggles, select-all
 * and delete, then applies a format only when the editor is not read-only and TerMenuEnable2
 * allows the id. TerMenuSelect2 reads back the on/off state of the same ids from the caret font,
 * the alignment and RTF flags, so toolbar buttons can show it. Numbering adds or strips "n. "
 * prefixes on the lines the selection touches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZenlaNia.Controls.WordProcessor
{
	public partial class WordProcessorControl
	{
		#region Command ids

		// The numbers the formatting toolbars of the text forms send through Command (see ToolbarsManager.StandardCommands).
		internal const int IdDelete = 622;
		internal const int IdSelectAll = 623;
		internal const int IdBold = 648;
		internal const int IdUnderline = 649;
		internal const int IdItalic = 650;
		internal const int IdParaCenter = 657;
		internal const int IdParaRight = 658;
		internal const int IdIncreaseIndent = 659;
		internal const int IdParaJustify = 663;
		internal const int IdShowRuler = 680;
		internal const int IdShowHiddenText = 686;
		internal const int IdHidden = 687;
		internal const int IdDoubleUnderline = 688;
		internal const int IdShowParagraphs = 692;
		internal const int IdTableSetup = 694;
		internal const int IdSplitCell = 696;
		internal const int IdMergeCells = 697;
		internal const int IdShowGridLines = 699;
		internal const int IdListBullet = 747;
		internal const int IdListNumber = 748;
		internal const int IdParaLeft = 772;
		internal const int IdAllCaps = 774;
		internal const int IdSmallCaps = 775;
		internal const int IdDecreaseIndent = 785;

		#endregion

		#region Command

		/// <summary>Carries out the command with the given id; reading gives the id of the command last carried out.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Command
		{
			get { return _command; }
			set
			{
				// Stored before running, so the getter returns the id even when PerformCommand
				// does nothing with it.
				_command = value;
				PerformCommand(value);
			}
		}
		int _command;

		void PerformCommand(int id)
		{
			switch (id)
			{
				// These run before the read-only check below, so they also work on a read-only
				// editor.
				case IdShowRuler: ShowRuler = !ShowRuler; break;
				case IdShowHiddenText: ShowHiddenText = !ShowHiddenText; break;
				case IdShowParagraphs: ShowParagraphMarker = !ShowParagraphMarker; break;
				case IdShowGridLines: ShowGridLines = !ShowGridLines; break;
				case IdSelectAll: SelectAll(); break;
				case IdDelete: Delete(); break;
			}
			// When this check passes, the ids handled above fall through to the default case of
			// the next switch and return there without OnModified or OnUpdateToolbar.
			if (ReadOnly || !TerMenuEnable2(id))
			{
				OnUpdateToolbar();
				return;
			}
			// Style bits are flipped by XOR against the caret font: Bold|Italic ^ Bold gives
			// Italic, and Italic ^ Bold gives Bold|Italic.
			var font = CaretFont;
			switch (id)
			{
				case IdBold: SelectionFont = new Font(font, font.Style ^ FontStyle.Bold); break;
				case IdItalic: SelectionFont = new Font(font, font.Style ^ FontStyle.Italic); break;
				case IdUnderline: SelectionFont = new Font(font, font.Style ^ FontStyle.Underline); break;
				// Formats that have no FontStyle bit are RTF control words, switched to the
				// opposite of their state at the caret.
				case IdDoubleUnderline: SetRtfFlag("uldb", !HasRtfFlag("uldb")); break;
				case IdAllCaps: SetRtfFlag("caps", !HasRtfFlag("caps")); break;
				case IdSmallCaps: SetRtfFlag("scaps", !HasRtfFlag("scaps")); break;
				case IdHidden: SetRtfFlag("v", !HasRtfFlag("v")); break;
				// Justify is kept as the qj flag over Left alignment, so Left has to clear the
				// flag, and TerMenuSelect2 treats Left as on only without it.
				case IdParaLeft: SelectionAlignment = HorizontalAlignment.Left; SetRtfFlag("qj", false); break;
				case IdParaCenter: SelectionAlignment = HorizontalAlignment.Center; break;
				case IdParaRight: SelectionAlignment = HorizontalAlignment.Right; break;
				case IdParaJustify: SelectionAlignment = HorizontalAlignment.Left; SetRtfFlag("qj", true); break;
				// 720 twips is half an inch, added or removed on each step.
				case IdIncreaseIndent: SelectionIndent += TwipsToPixels(720); break;
				// Clamped at 0, so the indent never goes negative.
				case IdDecreaseIndent: SelectionIndent = Math.Max(0, SelectionIndent - TwipsToPixels(720)); break;
				case IdListBullet: SelectionBullet = !SelectionBullet; break;
				case IdListNumber: ToggleNumbering(); break;
				case IdMergeCells: MergeCells(); break;
				case IdSplitCell: SplitCell(); break;
				case IdTableSetup: ShowInsertTableDialog(); break;
				// Returns without OnModified, so an id not listed here does not mark the document
				// modified.
				default: return;
			}
			OnModified();
			OnUpdateToolbar();
		}

		/// <summary>Whether the state command <paramref name="id"/> is on at the caret or for the selection.</summary>
		public bool TerMenuSelect2(int id)
		{
			var font = CaretFont;
			switch (id)
			{
				case IdBold: return font.Bold;
				case IdItalic: return font.Italic;
				case IdUnderline: return font.Underline;
				case IdDoubleUnderline: return HasRtfFlag("uldb");
				case IdAllCaps: return HasRtfFlag("caps");
				case IdSmallCaps: return HasRtfFlag("scaps");
				case IdHidden: return HasRtfFlag("v");
				case IdParaLeft: return SelectionAlignment == HorizontalAlignment.Left && !HasRtfFlag("qj");
				case IdParaCenter: return SelectionAlignment == HorizontalAlignment.Center;
				case IdParaRight: return SelectionAlignment == HorizontalAlignment.Right;
				case IdParaJustify: return HasRtfFlag("qj");
				case IdListBullet: return SelectionBullet;
				// On only when every selected line already has a number, the same test
				// ToggleNumbering uses to decide whether to remove numbers.
				case IdListNumber: return SelectedLines().All(line => NumberPrefix(line.Text) > 0);
				case IdShowRuler: return ShowRuler;
				case IdShowHiddenText: return ShowHiddenText;
				case IdShowParagraphs: return ShowParagraphMarker;
				case IdShowGridLines: return ShowGridLines;
			}
			return false;
		}

		public bool TerMenuSelect2(uint id)
		{
			return TerMenuSelect2((int)id);
		}

		/// <summary>Whether command <paramref name="id"/> can be carried out now.</summary>
		public bool TerMenuEnable2(int id)
		{
			switch (id)
			{
				// Select-all needs text; delete needs a selection.
				case IdSelectAll: return TextLength > 0;
				case IdDelete: return !ReadOnly && Enabled && SelectionLength > 0;
				case IdShowRuler:
				case IdShowHiddenText:
				case IdShowParagraphs:
				case IdShowGridLines:
					return true;
				case IdMergeCells: return !ReadOnly && IsInTable() && SelectedText.Contains('\t');
				case IdSplitCell: return !ReadOnly && IsInTable();
				case IdTableSetup: return !ReadOnly;
				// Off at indent 0, the floor PerformCommand clamps to.
				case IdDecreaseIndent: return !ReadOnly && SelectionIndent > 0;
			}
			// Any other id, unknown ones included, is enabled whenever the editor is editable and
			// enabled.
			return !ReadOnly && Enabled;
		}

		public bool TerMenuEnable2(uint id)
		{
			return TerMenuEnable2((int)id);
		}

		#endregion

		#region Numbering

		struct Line
		{
			public int Start;
			public string Text;
		}

		/// <summary>The lines the selection touches.</summary>
		List<Line> SelectedLines()
		{
			var lines = new List<Line>();
			var first = GetLineFromCharIndex(SelectionStart);
			// The line holding the selection end is included, so an empty selection still yields
			// its own line.
			var last = GetLineFromCharIndex(SelectionStart + SelectionLength);
			var all = Lines;
			// The i < all.Length bound keeps the loop within Lines even when the end index maps
			// past its last entry.
			for (var i = first; i <= last && i < all.Length; i++) lines.Add(new Line { Start = GetFirstCharIndexFromLine(i), Text = all[i] });
			return lines;
		}

		/// <summary>Length of a leading "1. " number of the line, else 0.</summary>
		static int NumberPrefix(string line)
		{
			var i = 0;
			while (i < line.Length && char.IsDigit(line[i])) i++;
			// Example: "12. x" stops at i = 2, finds '.' and ' ', and returns 4; "12." returns 0
			// because no space follows.
			return i > 0 && i + 1 < line.Length && line[i] == '.' && line[i + 1] == ' ' ? i + 2 : 0;
		}

		/// <summary>Numbers the selected lines 1., 2., … or takes their numbers off when all have one.</summary>
		void ToggleNumbering()
		{
			var lines = SelectedLines();
			// Numbers are removed only when all lines have one; any other selection is numbered.
			var remove = lines.All(line => NumberPrefix(line.Text) > 0);
			BeginUpdate();
			try
			{
				// From the last line up, so the start of the lines above stays valid.
				for (var i = lines.Count - 1; i >= 0; i--)
				{
					// Removing selects the prefix and replaces it with nothing; adding selects
					// nothing at the line start and inserts the number. The number is the line's
					// position in the selection, so the first selected line gets "1. ".
					Select(lines[i].Start, remove ? NumberPrefix(lines[i].Text) : 0);
					SelectedText = remove ? string.Empty : (i + 1).ToString(CultureInfo.InvariantCulture) + ". ";
				}
			}
			finally
			{
				// In finally, so EndUpdate runs even if an edit throws.
				EndUpdate();
			}
			var lastLine = Math.Min(Lines.Length - 1, GetLineFromCharIndex(lines[0].Start) + lines.Count - 1);
			var end = GetFirstCharIndexFromLine(lastLine) + Lines[lastLine].Length;
			Select(lines[0].Start, Math.Max(0, end - lines[0].Start));
		}

		#endregion
	}
}
