/*
 * A two-way choice for identifier downloads, in which FillUp (0) is the default value.
 */
namespace ZenlaNia.Citavi.DataExchange
{
	public enum ReferenceIdentifierDownloadBehaviour
	{
		FillUp,
		Overwrite
	}
}
