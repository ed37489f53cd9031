namespace ZenlaNia.Controls
{
	/// <summary>
	/// Marks a control whose child controls belong to its own surface: its form takes focus and mouse events of
	/// the children as the control's own.
	/// </summary>
	public interface IObserveChildControls
	{
		/// <summary>True while the form is to follow the child controls.</summary>
		bool ObserveChildControls { get; }
	}
}
