namespace ZenlaNia.Citavi
{
	public sealed partial class KnowledgeItem
	{
		/// <summary>
		/// Proposes a free path in the project's attachments folder for a file of this knowledge item; with
		/// recallPreselectionPreferences the name is built from the item as the attachment naming options say,
		/// else from defaultExt alone (a file name or just an extension like ".pdf").
		/// </summary>
		public string ProposeLocalFilePath(string defaultExt, bool recallPreselectionPreferences)
		{
			return AttachmentNameUtility.ProposeLocalFilePath(this, defaultExt, recallPreselectionPreferences);
		}
	}
}
