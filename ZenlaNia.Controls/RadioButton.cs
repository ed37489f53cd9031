namespace ZenlaNia.Controls
{
	/// <summary>Option button of the program's dialogs: a standard radio button that uses the system look.</summary>
	public class RadioButton : System.Windows.Forms.RadioButton
	{
		public RadioButton()
		{
			UseVisualStyleBackColor = true;
		}
	}
}
