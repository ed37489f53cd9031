using Infragistics.Win;

namespace ZenlaNia.Controls
{
	/// <summary>Turns a bool into the suite's three-state DefaultableBoolean.</summary>
	public static class DefaultableBooleanExtensions
	{
		/// <summary>True or False; never Default.</summary>
		public static DefaultableBoolean DefaultableValue(this bool value) => value ? DefaultableBoolean.True : DefaultableBoolean.False;
	}
}
