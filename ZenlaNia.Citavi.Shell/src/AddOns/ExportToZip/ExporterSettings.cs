/*
 * Holds the export wizard's choices and persists them as one JSON string in a string dictionary
 * under a fixed key. LoadFrom returns a fresh default instance when the key is missing, the value
 * is empty or deserialization throws, so a bad stored value silently resets every choice.
 * Properties marked JsonIgnore are never persisted and must be set for each run. ToProgressCount
 * turns the chosen options into a number of progress steps.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	public class ExporterSettings
	{
		/// <summary>
		/// Json.NET builds the object through its initializers first, so properties absent from the
		/// stored JSON keep the defaults declared below instead of becoming zero or null.
		/// </summary>
		public static ExporterSettings LoadFrom(Dictionary<string, string> settings)
		{
			if (settings.ContainsKey(SettingsKey))
			{
				var json = settings[SettingsKey];

				if (!string.IsNullOrEmpty(json))
				{
					try
					{
						return JsonConvert.DeserializeObject<ExporterSettings>(json);
					}
					catch (Exception) { }
				}
			}

			return new ExporterSettings();
		}

		/// <summary>
		/// Changing this key orphans previously stored settings, and LoadFrom then returns
		/// defaults.
		/// </summary>
		private const string SettingsKey = "ZenlaNia.Citavi.Shell.AddOns.ExportToZip.SettingsKey";

		/// <summary>
		/// Overwrites any earlier value under the key, and JsonIgnore properties are left out.
		/// </summary>
		public void StoreIn(Dictionary<string, string> settings) => settings[SettingsKey] = JsonConvert.SerializeObject(this);

		/// <summary>
		/// Starts from 3 and adds steps per chosen option. With all flags off, a non-ZIP target
		/// gives 3 plus 1 from the cover rule, so 4, and a ZIP target gives 5. With Citavi file,
		/// attachments and cover on and a ZIP target, the count is 3, plus 2 from the block below,
		/// plus 3 for attachments, plus nothing from the cover rule, plus 1 for ZIP, plus 1 from
		/// the final rule, which gives 10.
		/// </summary>
		public int ToProgressCount()
		{
			var count = 3;
			if (SelectDataFormatPage_RisFile) count++;
			if (SelectDataFormatPage_ExcelFile) count++;
			if (SelectDataFormatPage_Bibliography) count++;
			// This attachment-or-Citavi-or-RIS condition adds a step here and again at the end,
			// and the Citavi flag adds one more step inside it.
			if (SelectAttachmentSchemaPage_ExportAttachments || SelectDataFormatPage_CitaviFile || SelectDataFormatPage_RisFile)
			{
				count++;
				if (SelectDataFormatPage_CitaviFile) count++;
			}

			if (SelectAttachmentSchemaPage_ExportAttachments) count += 3;
			// Adds a step unless the Citavi file, attachments and cover are all chosen together.
			if (!(SelectDataFormatPage_CitaviFile && SelectAttachmentSchemaPage_ExportAttachments) || !SelectMoreDataPage_AddCover) count++;
			if (SelectExportTargetPage_TargetOptions == SelectExportTargetPage_Options.ZIP) count++;
			if (SelectAttachmentSchemaPage_ExportAttachments || SelectDataFormatPage_CitaviFile || SelectDataFormatPage_RisFile) count++;

			return count;
		}

		/// <summary>
		/// Not persisted, so after LoadFrom it is default(DateTime) until the caller sets it.
		/// ExporterPathes formats it into the export folder name and the optional file-name suffix,
		/// so it must be set before the paths are built.
		/// </summary>
		[JsonIgnore]
		public DateTime CreationDate { get; set; }

		/// <summary>
		/// Also excluded from JSON, so it is false after every load.
		/// </summary>
		[JsonIgnore]
		public bool                                             ExportToSubdirectories                                      { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectAttachmentSchemaPage_ExportAttachments                { get; set; }
		[JsonProperty]
		public bool                                             SelectAttachmentSchemaPage_SaveAnnotationsInPdf             { get; set; }
		[JsonProperty]
		public bool                                             SelectAttachmentSchemaPage_UpdateMetadatainPdf              { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYearTitle   
																										                    { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectAttachmentSchemaPage_RenameAttachmentsByAuthorTitle   { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectAttachmentSchemaPage_RenameAttachmentsByAuthorYear    { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectAttachmentSchemaPage_RenameAttachmentsByTitle         { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectAttachmentSchemaPage_RenameAttachmentsViaTemplate     { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectAttachmentSchemaPage_RenameAttachmentsViaCustomTemplate   
																										                    { get; set; }
        [JsonProperty]
        public bool                                             SelectAttachmentSchemaPage_AddTocEntryNumber                { get; set; }
        /// <summary>
        /// StringEnumConverter stores enum values by name, so renaming an enum member makes stored
        /// JSON fail to deserialize, and LoadFrom then discards all stored settings.
        /// </summary>
        [JsonProperty]                                          
		[JsonConverter(typeof(StringEnumConverter))]
		public SelectAttachmentSchemaPage_AttachmentSelectionOptions
																SelectAttachmentSchemaPage_AttachmentSelectionOptions       { get; set; }                           = SelectAttachmentSchemaPage_AttachmentSelectionOptions.AllAttachments;
		[JsonProperty]
		public bool                                             SelectAttachmentSchemaPage_DontRename                       { get; set; }                           = true;
		[JsonProperty]                                          
		public string                                           SelectAttachmentSchemaPage_RenameTemplatePath               { get; set; }                           = string.Empty;
		[JsonProperty]
		public string											SelectAttachmentSchemaPage_BibliographyNumberSeparatorCharacters
                                                                                                                                { get; set; }                           = string.Empty;
		[JsonProperty]                                          
		public bool                                             SelectDataFormatPage_CitaviFile                             { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectDataFormatPage_RisFile                                { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectDataFormatPage_RisFile_ExcludeParentReferences        { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectDataFormatPage_ExcelFile                              { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectDataFormatPage_Bibliography                           { get; set; }
		[JsonProperty]
		public bool												SelectDataFormatPage_WordFile								{ get; set; }
		[JsonProperty]
		public bool												SelectDataFormatPage_PdfFile								{ get; set; }
		/// <summary>
		/// Has no initializer, so it starts at the enum's default value. ExporterPathes uses the
		/// project name, the free name, or for any other value the export folder name.
		/// </summary>
		[JsonProperty]                                          
		[JsonConverter(typeof(StringEnumConverter))]
		public SelectDataFormatPage_FileNameOptions             SelectDataFormatPage_FileNameOptions                        { get; set; }
		/// <summary>
		/// Read only when AddDateTimeToName is true. ExporterPathes appends a date for Date, date
		/// and time for DateAndTime, and nothing for other values.
		/// </summary>
		[JsonProperty]
		[JsonConverter(typeof(StringEnumConverter))]
		public SelectDataFormatPage_AddDateTimeOptions          SelectDataFormatPage_AddDateTimeOptions                     { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectDataFormatPage_AddDateTimeToName                      { get; set; }
		/// <summary>
		/// Used as the file name only when FreeName is the chosen file-name option, and with no
		/// initializer it is null unless stored.
		/// </summary>
		[JsonProperty]                                          
		public string                                           SelectDataFormatPage_FreeName                               { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_AddLocationsInWeb                        { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_AddNotices                               { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_AddAbstract                              { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_AddKeywords                              { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_AddToC                                   { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_AddRating                                { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_AddCategories                            { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_AddGroups                                { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_AddCitations                             { get; set; }
        [JsonProperty]
        public bool                                             SelectMoreDataPage_AddTasks                                 { get; set; }
        [JsonProperty]
        public bool                                             SelectMoreDataPage_AddCover                                 { get; set; }
		[JsonProperty]                                          
		public bool                                             SelectMoreDataPage_ShowFreeTextFields                       { get; set; }
		[JsonProperty]                                          
		public SelectMoreDataPage_FreeTextFields                SelectMoreDataPage_FreeTextFields                           { get; set; }
		[JsonProperty]                                          
		[JsonConverter(typeof(StringEnumConverter))]
		public SelectExportSourcePage_SourceType                SelectExportSourcePage_SourceType                           { get; set; }                           = SelectExportSourcePage_SourceType.CitaviReferenceSelection;
		/// <summary>
		/// Defaults to ZIP. In ZIP mode ExporterPathes puts the files under the temp folder and the
		/// archive under SelectExportTargetPage_TargetZip; otherwise everything goes under
		/// SelectExportTargetPage_TargetDirectory.
		/// </summary>
		[JsonProperty]                                          
		[JsonConverter(typeof(StringEnumConverter))]
		public SelectExportTargetPage_Options                   SelectExportTargetPage_TargetOptions                        { get; set; }                           = SelectExportTargetPage_Options.ZIP;
		/// <summary>
		/// Combined with the export folder name by ExporterPathes and ExporterProcess, and
		/// Path.Combine with this empty default yields a relative path.
		/// </summary>
		[JsonProperty]                                          
		public string                                           SelectExportTargetPage_TargetDirectory                      { get; set; }                           = string.Empty;
		[JsonProperty]                                          
		public string                                           SelectExportTargetPage_TargetZip                            { get; set; }                           = string.Empty;
		/// <summary>
		/// Stored under an explicit JSON name with a lowercase first letter, unlike the other
		/// properties, which use their C# names.
		/// </summary>
		[JsonProperty("welcomePage_ShowPage")]                  
		public bool                                             WelcomePage_ShowPage                                        { get; set; }                           = true;
	}
}
