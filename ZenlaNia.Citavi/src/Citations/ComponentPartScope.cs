/*
 * Two scopes for a component part: the reference, or its parent reference.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum ComponentPartScope
	{
		Reference,
		ParentReference
	}
}
