using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls
{
	/// <summary>
	/// Rich text box whose text may hold links. The link kinds follow the tagged links of
	/// CompiledRegex: href (a web address), fref (a file) and helpref (a help page).
	/// </summary>
	public class TextEditor : RichTextBox
	{
		public enum TextEditorLinkType
		{
			Url,
			File,
			Help
		}
	}
}
