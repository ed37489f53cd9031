/*
 * Copies content from an edit item into a target item: two overloads replace a whole sub-entity
 * collection, two replace a single referenced field. Each wraps its work in try/finally, so change
 * notifications that were suspended at the start are resumed even when a lookup throws. The
 * ReplaceContentByEditItemOption chooses the path: RequireAllSubEntitiesExist and
 * SyncBibliographicInformation resolve edit sub-items by Id to existing instances, and each
 * overload handles a missing one in its own way (throw, clone, skip or reject the option). Any
 * other option takes the edit item's content as it is.
 */
using ZenlaNia.Collections;
using System;
using System.Linq;

namespace ZenlaNia.Citavi
{
	internal static class ReplaceContentByEditItemUtility
	{
		/// <summary>
		/// The edit item's sub-entities are swapped for instances of the same Id from the
		/// project-wide collection of item.Project, so the target never refers to the edit item's
		/// own copies.
		/// </summary>
		internal static void ReplaceContentByEditItem<T, TParent>(this TParent item, TParent editItem, Func<TParent, CitaviEntityCollection<T>> subEntityCollectionExtractor, Func<Project, CitaviEntityCollection<T>> projectCollectionExtractor, ReplaceContentByEditItemOption replaceContentOption, Func<T, T> cloner, bool handleResorting = true)
			where T : CitaviEntity, ICitaviEntity<T>
			where TParent : CitaviEntity, ICitaviEntity<TParent>
		{
			var itemSubEntityCollection = subEntityCollectionExtractor(item);
			try
			{
				// Collection notifications stay suspended for the whole replacement, and the
				// finally block resumes them on the same condition.
				if (handleResorting)
					itemSubEntityCollection.SuspendNotification();

				switch (replaceContentOption)
				{
					case ReplaceContentByEditItemOption.RequireAllSubEntitiesExist:
					case ReplaceContentByEditItemOption.SyncBibliographicInformation:
						var projectCollection = projectCollectionExtractor(item.Project);
						// The Select is deferred, so lookups, the throw and any Add run only as
						// ReplaceBy enumerates the sequence, not on this line.
						var subentityCollection = subEntityCollectionExtractor(editItem)
							.Select(editSubItem =>
								{
									var subItem = projectCollection.FindId(editSubItem.Id);
									if (subItem is null)
									{
										switch (replaceContentOption)
										{
											case ReplaceContentByEditItemOption.RequireAllSubEntitiesExist:
												throw new ApplicationException("ReplaceContentByEditItem was called with parameter ReplaceContentByEditItemOption.RequireAllSubEntitiesExist, but a subitem of type {0} with the same ID as one the edit item's subitems could not be found in this project.".FormatString(typeof(T).Name));
											case ReplaceContentByEditItemOption.SyncBibliographicInformation:
												// A clone, not the edit sub-item itself, goes into
												// the project, and whatever Add returns becomes the
												// sub-item.
												subItem = projectCollection.Add(cloner(editSubItem));
												break;
										}
									}
									return subItem;
								});
						itemSubEntityCollection.ReplaceBy(subentityCollection);
						// Returning here skips the plain ReplaceBy below; the finally block still
						// resumes notifications.
						return;
				}
				// Any other option copies the edit item's sub-entities unchanged.
				itemSubEntityCollection.ReplaceBy(subEntityCollectionExtractor(editItem));
			}
			finally
			{
				if (handleResorting)
					itemSubEntityCollection.ResumeNotification(false, false);
			}
		}

		/// <summary>
		/// Works like the first overload without a project collection: RequireAllSubEntitiesExist
		/// resolves Ids in the item's own collection and clones missing ones instead of throwing,
		/// and SyncBibliographicInformation is rejected.
		/// </summary>
		internal static void ReplaceContentByEditItem<T, TParent>(this TParent item, TParent editItem, Func<TParent, CitaviEntityCollection<T>> subEntityCollectionExtractor, ReplaceContentByEditItemOption replaceContentOption, Func<T, T> cloner, bool handleResorting = true)
			where T : CitaviEntity, ICitaviEntity<T>
			where TParent : CitaviEntity, ICitaviEntity<TParent>
		{
			var itemSubEntityCollection = subEntityCollectionExtractor(item);
			try
			{
				if (handleResorting)
					itemSubEntityCollection.SuspendNotification();

				switch (replaceContentOption)
				{
					case ReplaceContentByEditItemOption.RequireAllSubEntitiesExist:
							// ToList runs every lookup before ReplaceBy is called, so FindId
							// searches the collection as it was before the replacement.
							var subentityCollection = subEntityCollectionExtractor(editItem)
								.Select(editSubItem =>
								{
									// Example: the edit item holds sub-items with Ids A and B and
									// the target holds A; the result is the target's own A
									// followed by a clone of B.
									var subItem = itemSubEntityCollection.FindId(editSubItem.Id);
									if (subItem is null)
										subItem = cloner(editSubItem);
									return subItem;
								}).ToList();
							itemSubEntityCollection.ReplaceBy(subentityCollection);
						return;
					case ReplaceContentByEditItemOption.SyncBibliographicInformation:
						throw new NotSupportedException("ReplaceContentByEditItemOption.SyncBibliographicInformation is not supported for type \"{0}\"".FormatString(typeof(T).Name));
				}
				itemSubEntityCollection.ReplaceBy(subEntityCollectionExtractor(editItem));
			}
			finally
			{
				if (handleResorting)
					itemSubEntityCollection.ResumeNotification(false, false);
			}
		}

		/// <summary>
		/// Single-field form: one sub-item is read from the edit item, resolved against the project
		/// collection and written to the target through the setter; handleResorting here suspends
		/// the target's property notifications.
		/// </summary>
		internal static void ReplaceContentByEditItem<T, TParent>(this TParent item, TParent editItem, Func<TParent, T> subItemFieldExtractor, Action<TParent, T> subItemSetter, Func<Project, CitaviEntityCollection<T>> projectCollectionExtractor, ReplaceContentByEditItemOption replaceContentOption, Func<T, T> cloner, bool handleResorting = true, bool skipWhenNotFound = false)
			where T : CitaviEntity, ICitaviEntity<T>
			where TParent : CitaviEntity, ICitaviEntity<TParent>
		{
			try
			{
				if (handleResorting)
					item.SuspendPropertyChangeNotification();

				switch (replaceContentOption)
				{
					case ReplaceContentByEditItemOption.RequireAllSubEntitiesExist:
					case ReplaceContentByEditItemOption.SyncBibliographicInformation:
						var projectCollection = projectCollectionExtractor(item.Project);
						var subItem = subItemFieldExtractor.Invoke(editItem);
						// A null field is copied as null without any lookup, so clearing the
						// reference works under both options.
						if (subItem is null)
						{
							subItemSetter(item, subItem);
							return;
						}
						var projectSubItem = projectCollection.FindId(subItem.Id);
						if (projectSubItem is null)
						{
							switch (replaceContentOption)
							{
								case ReplaceContentByEditItemOption.RequireAllSubEntitiesExist:
									// skipWhenNotFound: the field keeps its current value instead of failing.
									if (skipWhenNotFound)
										return;
									throw new ApplicationException("ReplaceContentByEditItem was called with parameter ReplaceContentByEditItemOption.RequireAllSubEntitiesExist, but a subitem of type {0} with the same ID as the edit item's subitem could not be found in this project.".FormatString(typeof(T).Name));
								case ReplaceContentByEditItemOption.SyncBibliographicInformation:
									projectSubItem = projectCollection.Add(cloner(subItem));
									break;
							}
						}
						subItemSetter(item, projectSubItem);
						return;
				}
				subItemSetter(item, subItemFieldExtractor(editItem));
			}
			finally
			{
				if (handleResorting)
					item.ResumePropertyChangeNotification();
			}
		}

		/// <summary>
		/// The field may hold any ICitaviEntity, so the lookup goes through item.Project.FindId
		/// across the whole project instead of a typed collection, and notifications are suspended
		/// unconditionally.
		/// </summary>
		internal static void ReplaceContentByEditItem(this EntityLink item, EntityLink editItem, Func<EntityLink, ICitaviEntity> subItemFieldExtractor, Action<EntityLink, ICitaviEntity> subItemSetter, ReplaceContentByEditItemOption replaceContentOption)
		{
			try
			{
				item.SuspendPropertyChangeNotification();
				switch (replaceContentOption)
				{
					case ReplaceContentByEditItemOption.RequireAllSubEntitiesExist:
						var subItem = subItemFieldExtractor.Invoke(editItem);
						if (subItem is null)
						{
							subItemSetter(item, subItem);
							return;
						}
						var projectItem = item.Project.FindId(subItem.Id);
						// With no type parameter, the message names the runtime type of the edit
						// item's sub-item.
						if (projectItem is null)
							throw new ApplicationException("ReplaceContentByEditItem was called with parameter ReplaceContentByEditItemOption.RequireAllSubEntitiesExist, but a subitem of type {0} with the same ID as the edit item's subitem could not be found in this project.".FormatString(subItem.GetType().Name));
						subItemSetter(item, projectItem);
						return;
					case ReplaceContentByEditItemOption.SyncBibliographicInformation:
						throw new NotSupportedException("ReplaceContentByEditItemOption.SyncBibliographicInformation is not supported for type \"EntityLink\"");
				}
				subItemSetter(item, subItemFieldExtractor(editItem));
			}
			finally
			{
				item.ResumePropertyChangeNotification();
			}
		}
	}
}
