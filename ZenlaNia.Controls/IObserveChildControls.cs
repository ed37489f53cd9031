namespace ZenlaNia.Controls
{
	/// <summary>
	/// Marks a control whose child controls belong to its own surface: its form takes focus and mouse events of
	/// the children as the control's own.
	/// </summary>
	public interface IObserveChildControls
	{
	}
}
