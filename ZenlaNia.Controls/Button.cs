using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>Push button of the program's dialogs: a standard button that uses the system look.</summary>
	public class Button : System.Windows.Forms.Button
	{
		public Button()
		{
			UseVisualStyleBackColor = true;
		}
	}
}
