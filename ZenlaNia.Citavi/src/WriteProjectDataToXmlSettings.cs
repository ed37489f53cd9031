/*
 * Options for writing project data to XML. The constructor sets every flag to true except
 * WriteContactInfosAsPlainText and SaveAsCloudDbXml, which start false. IncludeLinkedFiles starts
 * at the enum's default value and ProjectName at null, so callers set those themselves.
 */
namespace ZenlaNia.Citavi;

public class WriteProjectDataToXmlSettings
{
	#region Constructors

	public WriteProjectDataToXmlSettings()
	{
		WriteAnnotations = true;
		WriteCategories = true;
		WriteCreationAndModificationInfo = true;
		WriteEntityLinks = true;
		WriteGroups = true;
		WriteImportGroups = true;
		WriteKeywords = true;
		WriteNotes = true;
		WriteProjectSettings = true;
		WriteProjectTasks = true;
		SaveReferenceBibTeXKey = true;
		SaveReferenceCitationKey = true;
		SaveReferenceContent = true;
		SaveReferenceCover = true;
		SaveReferenceCustomFields = true;
		SaveReferenceLabels = true;
		SaveReferenceLocations = true;
		SaveReferenceQuotations = true;
		SaveReferenceTasks = true;
		SaveThoughts = true;
		SaveReservedData = true;
	}

	#endregion Constructors

	#region Properties

	public IncludeLinkedFilesType IncludeLinkedFiles { get; set; }
	public string ProjectName { get; set; }
	public bool WriteAnnotations { get; set; }
	public bool WriteCategories { get; set; }
	public bool WriteCreationAndModificationInfo { get; set; }
	public bool WriteContactInfosAsPlainText { get; set; }
	public bool WriteEntityLinks { get; set; }
	public bool WriteGroups { get; set; }
	public bool WriteImportGroups { get; set; }
	public bool WriteKeywords { get; set; }
	public bool WriteNotes { get; set; }
	public bool WriteProjectSettings { get; set; }
	public bool WriteProjectTasks { get; set; }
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
	/// Internal, so only code in this assembly can switch reserved data off; it starts true.
	/// </summary>
	internal bool SaveReservedData { get; set; }
	public bool SaveThoughts { get; set; }
	/// <summary>
	/// Starts false, unlike most flags here.
	/// </summary>
	public bool SaveAsCloudDbXml { get; set; }

	#endregion Properties
}
