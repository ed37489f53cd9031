/*
 * Options for saving a project as XML, one flag per kind of data. The constructor sets every flag
 * to true, so a fresh instance saves everything and callers switch off what to leave out.
 */
namespace ZenlaNia.Citavi;

public class SaveAsXmlSettings
{
	#region Constructors

	public SaveAsXmlSettings()
	{
		SaveCategories = true;
		SaveCreationAndModificationInfo = true;
		SaveEntityLinks = true;
		SaveKeywords = true;
		SaveNotes = true;
		SaveProjectSettings = true;
		SaveProjectTasks = true;
		SaveReferenceBibTeXKey = true;
		SaveReferenceCitationKey = true;
		SaveReferenceContent = true;
		SaveReferenceCover = true;
		SaveReferenceCustomFields = true;
		SaveReferenceLabels = true;
		SaveReferenceLocations = true;
		SaveReferenceQuotations = true;
		SaveReferenceTasks = true;
		SaveScratchData = true;
		SaveThoughts = true;
	}

	#endregion Constructors

	#region Properties

	public bool SaveCategories { get; set; }
	public bool SaveCreationAndModificationInfo { get; set; }
	public bool SaveEntityLinks { get; set; }
	public bool SaveKeywords { get; set; }
	public bool SaveNotes { get; set; }
	public bool SaveProjectSettings { get; set; }
	public bool SaveProjectTasks { get; set; }
	public bool SaveReferenceBibTeXKey { get; set; }
	public bool SaveReferenceCitationKey { get; set; }
	public bool SaveReferenceContent { get; set; }
	public bool SaveReferenceCover { get; set; }
	public bool SaveReferenceCustomFields { get; set; }
	public bool SaveReferenceLabels { get; set; }
	public bool SaveReferenceLocations { get; set; }
	public bool SaveReferenceQuotations { get; set; }
	public bool SaveReferenceTasks { get; set; }
	/// <summary>
	/// Internal, so only code in this assembly can turn scratch data off; it starts true like the
	/// rest.
	/// </summary>
	internal bool SaveScratchData { get; set; }
	public bool SaveThoughts { get; set; }

	#endregion Properties
}
