namespace ZenlaNia.Controls
{
	public interface IObserveChildControls
	{
	}
}
