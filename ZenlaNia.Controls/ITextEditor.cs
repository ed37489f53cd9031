namespace ZenlaNia.Controls
{
	public interface ITextEditor
	{
	}
}
