/*
 * Chooses whether a batch operation applies a value or removes it.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum BatchApplyAction
	{
		Apply,
		Remove
	}
}
