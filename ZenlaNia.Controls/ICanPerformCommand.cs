using System.Collections.ObjectModel;

namespace ZenlaNia.Controls
{
	/// <summary>A form or control whose commands (tool keys) can be listed and run from outside, e.g. by the help box.</summary>
	public interface ICanPerformCommand
	{
		ReadOnlyCollection<string> GetCommands();

		void PerformCommand(string key, object tag);
	}
}
