namespace ZenlaNia.WordProcessing
{
	/// <summary>
	/// The word processors and LaTeX editors the program can insert citations into. Several names stand for the same editor.
	/// </summary>
	public enum AddressableTextEditorType
	{
		None,
		NotSet = None,
		Unknown,
		Word,
		MicrosoftWord = Word,
		Microsoft = Word,
		AddressableTextEditorAAWord = Word,
		MicrosoftWordToolbarAddIn,
		OpenOfficeBasedEditor,
		LibreOffice = OpenOfficeBasedEditor,
		LyX,
		LaTeX_LyX = LyX,
		LEd,
		LaTeX_LEd = LEd,
		TeXMaker,
		LaTeX_TeXMaker = TeXMaker,
		TeXMaker2,
		LaTeX_TeXstudio = TeXMaker2,
		TeXnicCenter,
		LaTeX_TeXnicCenter = TeXnicCenter,
		TeXworks,
		LaTeX_TeXworks = TeXworks,
		WinEdt,
		LaTeX_WinEdt = WinEdt,
		WinShell,
		LaTeX_WinShell = WinShell
	}
}
