/*
 * Contract for entities that carry a notifying collection of categories, with a change event and a
 * property descriptor.
 */
using System;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi
{
	public interface ICategorizable : ICitaviEntity
	{
		event EventHandler CategoriesChanged;
		NotificationCollection<Category> Categories { get; }
		ICitaviPropertyDescriptor Property { get; }
	}
}
