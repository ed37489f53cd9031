/*
 * Contract for entities with a notifying collection of groups and a property descriptor.
 */
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi
{
	public interface IGroupable : ICitaviEntity
	{
		NotificationCollection<Group> Groups { get; }
		ICitaviPropertyDescriptor Property { get; }
	}
}
