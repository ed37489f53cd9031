/*
 * An entity that carries keywords and a property descriptor and is comparable.
 */
using System;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
	public interface ITaggable : ICitaviEntity, IComparable
	{
		#region Properties

		NotificationCollection<Keyword> Keywords { get; }

		ICitaviPropertyDescriptor Property { get; }

		#endregion
	}
}
