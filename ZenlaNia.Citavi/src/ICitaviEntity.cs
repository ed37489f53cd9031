/*
 * Declares entity contracts: identity, creator and modifier data, entity links and a change event,
 * then typed comparison and replacement from an edit item, a detach check, and a string key for
 * keyed entities.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi
{
	public interface ICitaviEntity : IComparable
	{
		event EventHandler PropertyChanged;
		string CreatedBy { get; }
		ContactInfo Created { get; }
		ContactInfo Modified { get; }
		DateTime CreatedOn { get; }
		IEnumerable<EntityLink> EntityLinks { get; }
		string FullName { get; }
		Guid Id { get; }
		bool IsBound { get; }
		string ModifiedBy { get; }
		DateTime ModifiedOn { get; }
		Project Project { get; }

		void EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger);
	}

	public interface ICitaviEntity<T> : ICitaviEntity, IResortAfterItemChange<T>, IComparable<T> where T : CitaviEntity
	{
		void ReplaceContentByEditItem(T editItem, out bool change);
	}

	internal interface IDetachable
	{
		bool IsDetached();
	}

	/// <summary>
	/// T must implement this interface itself, so each keyed entity type names itself as T.
	/// </summary>
	public interface ICitaviKeyedEntity<T> : IProjectEntity<T>, ICitaviEntity<T> where T : CitaviEntity, ICitaviKeyedEntity<T>
	{
		string Key { get; }
	}
}
