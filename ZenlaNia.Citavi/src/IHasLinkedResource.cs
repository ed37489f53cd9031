/*
 * Exposes a settable linked resource address; the internal extension adds owning folder and
 * entity, unique attachment file creation and change notification.
 */
namespace ZenlaNia.Citavi
{
	public interface IHasLinkedResource
	{
		LinkedResource Address { get; set; }
	}

	internal interface IHasLinkedResourceInternal : IHasLinkedResource
	{
		CitaviFolder CitaviFolder { get; }
		CitaviEntity CitaviEntity { get; }
		string CreateUniqueAttachmentFile(string fileNameOrExtension, AttachmentNaming naming);
		void NotifyChange(bool track = true, bool updateModificationInfo = true);
	}
}
