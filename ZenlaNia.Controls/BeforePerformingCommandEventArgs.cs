using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Passed to a form before it performs a command, so that others (add-ons) may handle the command first:
	/// setting <see cref="Handled"/> stops the form from performing it.
	/// </summary>
	public class BeforePerformingCommandEventArgs : System.EventArgs
	{
		public BeforePerformingCommandEventArgs(Form form, string key, ToolBase tool, object source)
		{
			Form = form;
			Key = key;
			Tool = tool;
			Source = source;
		}

		public Form Form { get; }
		public string Key { get; }
		public ToolBase Tool { get; }
		/// <summary>The control or object the command came from.</summary>
		public object Source { get; }
		public bool Handled { get; set; }
	}
}
