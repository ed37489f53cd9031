/*
 * Form contract exposing an original entity, its working entity and the property descriptor being
 * edited.
 */
using ZenlaNia.Citavi.Metadata;


namespace ZenlaNia.Citavi.Shell
{
	internal interface ICitaviEntityDataForm
	{
		ICitaviEntity OriginalEntity { get; }

		ICitaviEntity WorkingEntity { get; }

		ICitaviPropertyDescriptor Property { get; }
	}
}
