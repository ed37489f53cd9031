namespace ZenlaNia.Citavi
{
	public sealed partial class Reference
	{
		/// <summary>
		/// Proposes a free path in the project's attachments folder for a file of this reference; with
		/// recallPreselectionPreferences the name is built from the reference (short title) as the attachment
		/// naming options say, else from defaultExt alone (a file name or just an extension like ".pdf").
		/// </summary>
		public string ProposeLocalFilePath(string defaultExt, bool recallPreselectionPreferences)
		{
			return AttachmentNameUtility.ProposeLocalFilePath(this, defaultExt, recallPreselectionPreferences);
		}
	}
}
