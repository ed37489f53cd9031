/*
 * Lets a type compare itself to another instance under the entity state of a save.
 */
using Breeze.ContextProvider;

namespace ZenlaNia.Citavi
{
	internal interface ISaveToDbComparable<T>
	{
		int CompareTo(T other, EntityState entityState);
	}
}
