using System;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	public partial class TextEditor : RichTextBox, ITextEditor
	{
	}
}
