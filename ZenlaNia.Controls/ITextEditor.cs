namespace ZenlaNia.Controls
{
	/// <summary>
	/// What the edit commands of a form (copy, paste, undo, text case, special characters…) need from the
	/// focused editor, whatever kind of editor it is.
	/// </summary>
	public interface ITextEditor
	{
		bool Enabled { get; set; }
		bool ReadOnly { get; set; }
		SelectionMode SelectionMode { get; set; }

		bool CanCopy { get; }
		bool CanCut { get; }
		bool CanUndo { get; }
		bool CanRedo { get; }
		bool CanPaste();

		void Copy();
		void Cut();
		void Paste();
		void Delete();
		void Undo();
		void Redo();
		void SelectAll();
		void Select(int start, int length);

		/// <summary>Runs an edit command given by its tool key, e.g. one of the "SpecialChars…" keys.</summary>
		void PerformCommand(string key);

		void ChangeSelectionTextCase(TextCaseType textCaseType);
	}

	/// <summary>Case conversions of selected text.</summary>
	public enum TextCaseType
	{
		UpperCase, LowerCase, Initials
	}
}
