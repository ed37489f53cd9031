namespace ZenlaNia.Controls
{
	/// <summary>Check box of the program's dialogs: a standard check box that uses the system look.</summary>
	public class CheckBox : System.Windows.Forms.CheckBox
	{
		public CheckBox()
		{
			UseVisualStyleBackColor = true;
		}
	}
}
