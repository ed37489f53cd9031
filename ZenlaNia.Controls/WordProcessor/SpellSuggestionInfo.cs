using System.Collections.Generic;
using System.Globalization;

namespace ZenlaNia.Controls.WordProcessor
{
	/// <summary>Checks the spelling for a <see cref="WordProcessorControl"/>.</summary>
	public interface ISpellEngine
	{
		bool IsCorrect(string word, CultureInfo culture);
		IList<string> GetSuggestions(string word, CultureInfo culture);
	}

	/// <summary>A misspelt word of a <see cref="WordProcessorControl"/> with the spell engine's suggestions.</summary>
	public class SpellSuggestionInfo
	{
		readonly WordProcessorControl _editor;
		readonly int _start;

		internal SpellSuggestionInfo(WordProcessorControl editor, int start, string word, IList<string> suggestions)
		{
			_editor = editor;
			_start = start;
			Word = word;
			Suggestions = suggestions == null ? new List<string>() : new List<string>(suggestions);
		}

		public string Word { get; }

		public List<string> Suggestions { get; }

		/// <summary>Replaces the word in the editor by <paramref name="replacement"/>, if it still stands there.</summary>
		public void Correct(string replacement)
		{
			if (_editor.IsDisposed || _editor.ReadOnly || replacement == null) return;
			var text = _editor.Text;
			if (_start + Word.Length > text.Length || string.CompareOrdinal(text, _start, Word, 0, Word.Length) != 0) return;
			if (replacement == Word) return;
			_editor.Select(_start, Word.Length);
			_editor.SelectedText = replacement;
		}
	}
}
