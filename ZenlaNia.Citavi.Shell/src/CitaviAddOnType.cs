/*
 * Marks a Citavi add-on as private or public.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum CitaviAddOnType
	{
		Private,
		Public
	}
}
