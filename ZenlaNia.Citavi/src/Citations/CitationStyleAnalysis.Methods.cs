/*
 * Turns a citation style analysis into tab-separated text, a vertical or single-row DataTable, or
 * a plain value array, and resets the cached analysis fields. It also analyses every .ccs style in
 * a folder into a tab-separated report. For the report, one CSV row is collected per loaded style
 * while two dictionaries track styles by id and by master id. A second pass over the finished rows
 * fills the duplicate, master and master/replica group columns from those dictionaries. The
 * exports here all read GetPropertyDescriptors(false), so their columns and values share one
 * order; the file also holds a quotation mark test, an identity model and a reference-type use
 * case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Serialization;

using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
	public partial class CitationStyleAnalysis
	{
		#region Private members
		/// <summary>
		/// The pattern has no anchors, so it finds matching tokens anywhere in a string. It matches
		/// three shapes: "#C", one digit, an underscore and 4 to 6 digits (e.g. "#C1_1234"); "#"
		/// and 4 to 6 digits (e.g. "#12345"); or three capital letters followed by three digits
		/// (e.g. "ABC123").
		/// </summary>
		private static readonly Regex ComponentPartScriptRegex = new Regex(@"#C\d_\d{4,6}|#\d{4,6}|[A-Z]{3}\d{3}"); // This is used for additonal analysis of 1) literal components, 2) component separators
		#endregion

		#region Public methods
		/// <param name="property">a ReferencePropertyId</param>		
		/// <returns>true if the style uses any of the templates which refer to the property</returns>
		public bool IsFieldUsed(ReferencePropertyId property) => AllUsedReferenceProperties.Contains(property); // This excludes the property via Sorting

		/// <param name="field">a FieldElement</param>
		/// <returns>true if the style uses any of the templates which refer to the property via the field element</returns>
		public bool IsFieldUsed(FieldElement field) => IsFieldUsed(field.PropertyId); // This excludes the property via Sorting
		#endregion

		#region Public methods CitationStyleExtensions
		/// <summary>
		/// Builds one line per descriptor from GetPropertyDescriptors(false), in that list's order;
		/// each line is the property id, its localized name and its value, separated by tabs and
		/// ended by AppendLine.
		/// </summary>
		public string GetText()
		{
			var builder = new StringBuilder();
			var pattern = "{0}\t{1}\t{2}";

			foreach (var property in CitationStyleAnalysisPropertyDescriptor.GetPropertyDescriptors(false))
			{
				builder.AppendFormat(pattern, property.PropertyId, property.GetNameLocalized(), GetValue(property.PropertyId)).AppendLine();
			}
			return builder.ToString();
		}

		/// <summary>
		/// Vertical layout: one row per property, with three string columns.
		/// </summary>
		public DataTable GetDataTable(string name = null)
		{
			// Instantiate empty DataTable with a name
			if (string.IsNullOrEmpty(name))
				name = "CitationStyleAnalysis";

			DataTable dt = new DataTable(name);

			// Define columns
			DataColumn nameColumn = new DataColumn("PropertyName", typeof(string));
			DataColumn idColumn = new DataColumn("PropertyId", typeof(string));
			DataColumn resultColumn = new DataColumn("Result", typeof(string));

			// Add columns to DataTable
			dt.Columns.AddRange(new DataColumn[] { nameColumn, idColumn, resultColumn });

			foreach (var property in CitationStyleAnalysisPropertyDescriptor.GetPropertyDescriptors(false))
			{
				var propertyName = property.GetNameLocalized();
				var propertyId = property.PropertyId.ToString();
				var propertyValue = GetValue(property.PropertyId);

				// Rows.Add fills cells by position, so the argument order must stay name, id,
				// value to match the column order added above.
				dt.Rows.Add(propertyName, propertyId, propertyValue);
			}
			return dt;
		}

		/// <summary>
		/// Horizontal layout: a single row with one column per property, headed by the property's
		/// localized name.
		/// </summary>
		public DataTable GetDataTable2(string name = null)
		{
			DataTable dt = GetEmptyDataTable(name);

			var properties  = CitationStyleAnalysisPropertyDescriptor.GetPropertyDescriptors(false);
			// Rows.Add fills cells by position. This only lines up because GetEmptyDataTable
			// builds its columns from the same GetPropertyDescriptors(false) list in the same
			// order; changing either call's argument would shift the values against the headers.
			dt.Rows.Add(properties.Select(property => GetValue(property.PropertyId)).ToArray());

			return dt;
		}

		/// <summary>
		/// Returns the same values, in the same order, as the single row of GetDataTable2. Callers
		/// can therefore add the rows of several styles to one table from GetEmptyDataTable.
		/// </summary>
		public object[] GetRowData()
		{
			return CitationStyleAnalysisPropertyDescriptor.GetPropertyDescriptors(false).Select(property => GetValue(property.PropertyId)).ToArray();
		}

		#region Reset of analyzed data
		/// <summary>
		/// Sets the cached use case, template, component part and derived property fields back to
		/// null, or to their Unknown value, so that no result from a previous analysis survives.
		/// </summary>
		public void ResetAnalysis()
		{
			// Use cases
			_analyzedTemplateUseCases = null;
			_analyzedInTextTemplateUseCases = null;
			_analyzedFootnoteTemplateUseCases = null;
			_analyzedInTextAndFootnoteTemplateUseCases = null;
			_analyzedBibliographyTemplateUseCases = null;

			// Templates
			_analyzedTemplates = null;
			_analyzedInTextTemplates = null;
			_analyzedInTextFallbackTemplates = null;
			_analyzedFootnoteTemplates = null;
			_analyzedFootnoteFallbackTemplates = null;
			_analyzedInTextAndFootnoteTemplates = null;
			_analyzedFootnoteAndInTextTemplates = null;
			_analyzedInTextAndFootnoteFallbackTemplates = null;
			_analyzedBibliographyTemplates = null;
			_analyzedShortCitationFallbackTemplate = null;

			// Component parts
			_analyzedShortCitationFallbackTemplateComponentParts = null;
			_analyzedShortCitationFallbackTemplateFlattenedElementsList = null;
			_analyzedShortCitationAuthorEditorOrOrganizationFieldElement = null;
			_analyzedShortCitationAuthorEditorOrOrganizationComponentPart = null;
			_analyzedShortCitationYearFieldElement = null;
			_analyzedShortCitationYearComponentPart = null;
			_analyzedShortCitationQuotationPageRangeFieldElement = null;
			_analyzedShortCitationQuotationPageRangeComponentPart = null;
 
			_analyzedComponentParts = null;
			_analyzedInTextComponentParts = null;
			_analyzedFootnoteComponentParts = null;
			_analyzedInTextAndFootnoteComponentParts = null;
			_analyzedBibliographyComponentParts = null;

			// Reset properties
			// Components
			_inTextBookTemplateUseCase = null;

			// Templates
			_inTextBookTemplates = null;
			_inTextBookFallbackTemplate = null;

			_inTextBookEditedFallbackTemplate = null;

			_inTextContributionInBookEditedFallbackTemplate = null;

			_inTextJournalArticleFallbackTemplate = null;

			_footnoteBookFallbackTemplate = null;

			_footnoteBookEditedFallbackTemplate = null;

			_footnoteContributionInBookEditedFallbackTemplate = null;

			_footnoteJournalArticleFallbackTemplate = null;

			_bibliographyBookFallbackTemplate = null;
			_bibliographyBookFallbackTemplateFlattenedElementList = null;

			_bibliographyBookEditedFallbackTemplate = null;
			_bibliographyBookEditedEditorsPersonFieldElement = null;

			_bibliographyContributionInBookEditedFallbackTemplate = null;

			_bibliographyJournalArticleFallbackTemplate = null;
			_bibliographyJournalArticlePeriodicalFieldElement = null;
			_bibliographyJournalArticleFallbackTemplateFlattenedElementList = null;

			// Properties
			_languageISOCode = string.Empty;

			_bibliographyBookAuthorsEnumeration = StyleFinderEnumeration.Unknown;
			_bibliographyBookAuthorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Unknown;
			_bibliographyBookAuthorsLastAuthorSeparator = StyleFinderEnumerationSeparator.Unknown;
			_bibliographyBookAuthorsLastNameFontStyle = StyleFinderBasicFontStyle.Unknown;
			_bibliographyBookAuthorsNameOrder = StyleFinderPersonNameOrder.Unknown;
			_bibliographyBookAuthorsSeparator = StyleFinderEnumerationSeparator.Unknown;
			_bibliographyBookEditedEditorsEnumeration = StyleFinderEnumeration.Unknown;
			_bibliographyBookEditedEditorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Unknown;
			_bibliographyBookEditedEditorsLastNameFontStyle = StyleFinderBasicFontStyle.Unknown;
			_bibliographyBookEditedEditorsNameOrder = StyleFinderPersonNameOrder.Unknown;
			_bibliographyBookEditionUsesSuperscript = StyleFinderStyleUsesProperty.Unknown;

			_bibliographyBookPlaceOfPublicationEnumeration = StyleFinderEnumeration.Unknown;
			_bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.Unknown;
			_bibliographyBookTitleFontStyle = StyleFinderBasicFontStyle.Unknown;
			_bibliographyBookTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyBookUsesEdition = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyBookUsesPublisher = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyBookUsesSeriesTitle = StyleFinderStyleUsesProperty.Unknown;

			_bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks = StyleFinderStyleUsesProperty.Unknown;

			_bibliographyInternetDocumentOnlineAddressUsesPrefix = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyInternetDocumentUsesAccessDate = StyleFinderStyleUsesProperty.Unknown;

			_bibliographyJournalArticleIssueNumberUsesPrefix = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyJournalArticlePageRangeUsesPrefix = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyJournalArticlePeriodicalNameFontStyle = StyleFinderBasicFontStyle.Unknown;
			_bibliographyJournalArticlePeriodicalNameUsesAbbreviation = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.Unknown;
			_bibliographyJournalArticleTitleFontStyle = StyleFinderBasicFontStyle.Unknown;
			_bibliographyJournalArticleTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyJournalArticleUsesIssueNumber = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyJournalArticleUsesPeriodicalName = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyJournalArticleVolumeUsesPrefix = StyleFinderStyleUsesProperty.Unknown;

			_bibliographyUsesDoi = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyUsesIssueNumber = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyUsesPublisher = StyleFinderStyleUsesProperty.Unknown;
			_bibliographyUsesPubMedId = StyleFinderStyleUsesProperty.Unknown;

			_generalAbbreviations = null;
			_generalBibliographySorting = StyleFinderBibliographySorting.Unknown;
			_generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage = StyleFinderStyleUsesProperty.Unknown;
			_generalKeywords = null;

			_languageISOCode = null;
			_generalPersonFieldElementHasOrganizationNameFormattingDiscrepancy = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesBibliography = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesCitationKey = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesFirstFootnoteCitationNumber = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesFullReferenceInBibliography = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesFullReferenceInFootnote = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesIndexInBibliography = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesLiteralElementIbid = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesOriginalPublication = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesQuotationPrefixVgl = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesRepeatedFootnoteCitationConditionalTemplates = StyleFinderStyleUsesProperty.Unknown;
			_generalUsesRepeatedInTextCitationConditionalTemplates = StyleFinderStyleUsesProperty.Unknown;

			_shortCitationAuthorsEditorsOrOrganizationsEnumeration = StyleFinderEnumeration.Unknown;
			_shortCitationAuthorsEditorsOrOrganizationsFontStyle = StyleFinderBasicFontStyle.Unknown;
			_shortCitationIndexInBibliographyFontStyle = StyleFinderBasicFontStyle.Unknown;
			_shortCitationIndexInBibliographyUsesSuperscript = StyleFinderStyleUsesProperty.Unknown;
			_shortCitationIsInSquareBrackets = StyleFinderStyleUsesProperty.Unknown;
			_shortCitationQuotationPageRangeHasFormattingError = StyleFinderStyleUsesProperty.Unknown;
			_shortCitationQuotationPageRangePunctuationBefore = StyleFinderPunctuationBefore.Unknown;
			_shortCitationQuotationPageRangeUsesPrefix = StyleFinderStyleUsesProperty.Unknown;
			_shortCitationUsesQuotationPageRange = StyleFinderStyleUsesProperty.Unknown;
			_shortCitationYearPunctuationBefore = StyleFinderPunctuationBefore.Unknown;
		}
		#endregion
		#endregion

		#region Static methods
		/// <summary>
		/// Analyses Citavi Citation Styles from .ccs files and writes the result to a report file.
		/// </summary>
		/// <param name="folderPath">The path to the folder that contains the .ccs files</param>
		/// <param name="reportActivity">if you want to receive info about the current activity pass an Action to this parameter</param>
		/// <param name="outputPathForReport">The output path for the file with the analyzed styles (CSV) </param>

		public static void AnalyseStylesInFolder(string folderPath,string outputPathForReport,Action<string> reportActivity = null)
		{
			// A missing folder ends the method silently: no message is reported and no report is
			// written.
			if (!Directory.Exists(folderPath))
				return; // Folder does not exist

			var folderInfo = new DirectoryInfo(folderPath);
			var fileInfos = folderInfo.GetFiles("*.ccs");
			// With no style files, nothing is reported and no report file is created, not even an
			// empty one.
			if (fileInfos == null || fileInfos.Count() == 0)
				return; // Folder does not have style files

			var csvExport  = new CsvExport();

			// Maps each style id to every model loaded with that id. A list longer than one later
			// marks all of those rows as duplicates.
			var idDictionary = new Dictionary<string, List<CitationStyleAnalyzedModel>>();
			// Keys are master ids named by some style. The lists stay empty during the file loop
			// and are filled afterwards with the models whose own id equals the key. Deferring the
			// fill means a master is still found when its file is read after its replicas.
			var idMasterDictionary = new Dictionary<string, List<CitationStyleAnalyzedModel>>();

			// Unlike the instance exports above, this passes true. The same list drives both the
			// cell values below and the column headers set after the post pass.
			var propertyDescriptors = CitationStyleAnalysisPropertyDescriptor.GetPropertyDescriptors(true);

			foreach (var fileInfo in fileInfos)
			{
				// The path is reported before loading, so any failure message for this file
				// follows its path.
				reportActivity?.Invoke(fileInfo.FullName);

				// Analyze template
				var citationStyle = CitationStyle.Load(fileInfo.FullName);
				if (citationStyle == null)
				{
					reportActivity?.Invoke($"Citation style could not be loaded. File name: {fileInfo.FullName}");
					continue;
				}

				// The analysis is constructed outside the try block, so an exception from the
				// constructor ends the whole run instead of skipping just this file.
				var analyzedStyle = new CitationStyleAnalysis(citationStyle);

				try
				{
					var idKey = analyzedStyle.GeneralId;

					// A style without an id gets no CSV row and no dictionary entry.
					if (string.IsNullOrEmpty(idKey))
						continue;

					var analyzedModel = new CitationStyleAnalyzedModel()
					{
						Id = analyzedStyle.GeneralId,
						MasterId = analyzedStyle.GeneralMasterId,
						FileName = analyzedStyle.GeneralFileName,
						InternalName = analyzedStyle.GeneralInternalName,
						LastModifiedBy = analyzedStyle.GeneralModifiedBy,
						LastModifiedOn = analyzedStyle.GeneralModifiedOn,
						ContentVersion = analyzedStyle.GeneralContentVersion
					};

					// A second style with the same id logs a warning trace and is appended to the
					// existing list. That list then holds two models, which marks both rows "Yes"
					// for duplicate.
					if (idDictionary.ContainsKey(idKey))
						ApplicationInsights.Telemetry.TrackTrace("Style has been analyzed before. Is this a duplicate?",
								ApplicationInsights.SeverityLevel.Warning,
								("StyleId", idKey),
								("StyleName", citationStyle.Name));
					else
						idDictionary[idKey] = new List<CitationStyleAnalyzedModel>();

					idDictionary[idKey].Add(analyzedModel);

					var masterIdKey = analyzedStyle.GeneralMasterId;

					// Only the key is registered here; the list is filled in the pass after the
					// file loop.
					if (!string.IsNullOrEmpty(masterIdKey) && !idMasterDictionary.ContainsKey(masterIdKey))
						idMasterDictionary[masterIdKey] = new List<CitationStyleAnalyzedModel>();

					// Add analyzed data to table
					csvExport.AddRow();

					foreach (var property in propertyDescriptors)
					{
						var propertyName = property.PropertyId.ToString();
						var propertyValue = property.GetValue(analyzedStyle);

						// Cells are keyed by the PropertyId name and hold strings, with null
						// stored as "". The as string casts in the post pass rely on this.
						csvExport[propertyName] = propertyValue == null ? "" : propertyValue.ToString();
					}
				}
				catch (Exception exc)
				{
					reportActivity?.Invoke($"Error when analyzing citation style. File name: {fileInfo.FullName}; Error: {exc.Message}");
				}
			}

			string tmpCSVFilePath = "";

			// in any case create a temporary CSV-file and save the analyzed results
			tmpCSVFilePath = Path2.GetTempFileName("csv");

			reportActivity?.Invoke($"Writing raw analysis to temporary file '{tmpCSVFilePath}'");

			// Export to CSV
			csvExport.Separator = "\t"; //Do not use commas that can appear in raw values
			csvExport.ExportToFile(tmpCSVFilePath);

			// For each master id, copies in the models whose own id equals it. Example: replica R
			// has MasterId "M" and a style with id "M" was loaded, so the "M" list becomes [that
			// style's model]. If no style has id "M", the list stays empty.
			foreach (var masterKey in idMasterDictionary.Keys.ToList())
			{
				if (masterKey == null)
				{
					reportActivity?.Invoke("Add master style names to master id dictionary: NULL key found in idMasterDictionary.");
					continue;
				}

				if (idDictionary.TryGetValue(masterKey, out var masters))
				{
					if (masters == null)
					{
						reportActivity?.Invoke($"Add master style names to master id dictionary: idDictionary delivered NULL for masterKey '{masterKey}'.");
					}
					else if (!masters.Any())
					{
						reportActivity?.Invoke($"Add master style names to master id dictionary: idDictionary delivered no masters for masterKey '{masterKey}'.");
					}
					else if (masters.Count > 1)
					{
						// Every model with that id is added, and the group name later comes from
						// the first one, which is the first one loaded.
						reportActivity?.Invoke($"Add master style names to master id dictionary: idDictionary delivered multiple masters for masterKey '{masterKey}'.");
						idMasterDictionary[masterKey].AddRange(masters);
					}
					else
					{
						idMasterDictionary[masterKey].AddRange(masters);
					}
				}
			}

			// Second pass: reads each row's id and master id back from its cells; an empty string
			// is treated as missing.
			foreach (var row in csvExport.Rows)
			{
				var idValue = row.GetValueOrDefault(CitationStyleAnalysisPropertyDescriptor.GeneralId.Name, default) as string;
				var isDuplicateLookup = string.IsNullOrEmpty(idValue) ? default : idDictionary.GetValueOrDefault(idValue);
				var internalName = row.GetValueOrDefault(CitationStyleAnalysisPropertyDescriptor.GeneralInternalName.Name, default);
				var masterIdValue = row.GetValueOrDefault(CitationStyleAnalysisPropertyDescriptor.GeneralMasterId.Name, default) as string;
				// masterIdValue may be null here; the lookup is then skipped and yields null.
				var masterIdLookup = string.IsNullOrEmpty(masterIdValue) ? default : idMasterDictionary.GetValueOrDefault(masterIdValue);


				// Example: a row with no master id gets "none"; master id "M" with no style of id
				// "M" loaded gets "unknown"; otherwise it gets the InternalName of the first model
				// whose id is "M".
				var masterReplicaNameValue = string.IsNullOrEmpty(masterIdValue)
					? "none"
					: masterIdLookup == null || !masterIdLookup.Any()
						? "unknown"
						: masterIdLookup.First().InternalName;

				// The row counts as a duplicate only when more than one loaded style shares its
				// id.
				var isDuplicateValue = isDuplicateLookup != null && isDuplicateLookup.Count > 1;

				row[CitationStyleAnalysisPropertyDescriptor.GeneralIsDuplicate.Name] = isDuplicateValue ? "Yes" : "No";

				// A row that names a master, even one resolved as "unknown", is itself not a
				// master.
				if (!string.IsNullOrEmpty(masterReplicaNameValue) && !masterReplicaNameValue.Equals("none"))
				{
					row[CitationStyleAnalysisPropertyDescriptor.GeneralIsMaster.Name] = "No";
				}
				else if (!string.IsNullOrEmpty(idValue) && idMasterDictionary.ContainsKey(idValue))
				{
					row[CitationStyleAnalysisPropertyDescriptor.GeneralIsMaster.Name] = "Yes";
					masterReplicaNameValue = idMasterDictionary[idValue].ElementAtOrDefault(0).InternalName;
				}
				else
				{
					row[CitationStyleAnalysisPropertyDescriptor.GeneralIsMaster.Name] = "No";
				}

				// The group column holds "none", "unknown", or the internal name of the master
				// style.
				row[CitationStyleAnalysisPropertyDescriptor.GeneralMasterReplicaGroup.Name] = masterReplicaNameValue;
			}

			// Headers are switched to localized names only after all rows are complete; the cells
			// themselves stay keyed by PropertyId names.
			CollectionUtility.ForEach(propertyDescriptors, property =>
			{
				csvExport.SetColumnHeader(property.PropertyId.ToString(), property.GetNameLocalized());
			});

            csvExport.Separator = "\t"; //Do not use the delimiting character that appears in string raw values!
                
			bool withoutError = false;
			int attempts = 0;

			// The loop makes up to three attempts, with attempts at 0, 1 and 2 before
			// incrementing. The first attempt writes to outputPathForReport; the second and third
			// each write to a new temporary file. Example: a locked output path fails attempt 1,
			// and attempt 2 writes to a temp file. If all three fail, the method returns without
			// throwing and leaves only the reported messages.
			while (!withoutError && attempts <= 2)
			{
				try
				{
					attempts++;

					if (attempts > 1)
					{
						//Revert to temporary file
						tmpCSVFilePath = Path2.GetTempFileName("csv");

						reportActivity?.Invoke($"Writing analysis to temporary file instead '{tmpCSVFilePath}'");

						csvExport.ExportToFile(tmpCSVFilePath);
					}
					else
					{
						reportActivity?.Invoke($"Writing analysis to output path '{outputPathForReport}'");

						csvExport.ExportToFile(outputPathForReport);
					}

					// Set only after ExportToFile returns, so any exception from it leads to a
					// retry.
					withoutError = true;
				}
				catch (Exception exc)
				{
					reportActivity?.Invoke($"Error when saving CSV file: {exc.Message}");
				}
			}
		}

		/// <summary>
		/// Creates one string column per descriptor, named by its localized name. DataTable rejects
		/// duplicate column names, so two descriptors sharing a localized name would make AddRange
		/// throw.
		/// </summary>
		public static DataTable GetEmptyDataTable(string name = null)
		{
			// Instantiate empty DataTable with a name
			if (string.IsNullOrEmpty(name))
				name = "CitationStyleAnalysis";

			var columns = CitationStyleAnalysisPropertyDescriptor.GetPropertyDescriptors(false);

			DataTable dt = new DataTable(name);
			dt.Columns.AddRange(columns.Select(property => new DataColumn(property.GetNameLocalized(), typeof(string))).ToArray());

			return dt;
		}

		/// <summary>
		/// Membership test over the ASCII double quote and apostrophe and the typographic single,
		/// double, low-9 and angle quotes listed below. Any other character, such as a backtick,
		/// returns false.
		/// </summary>
		public static bool IsQuotationMark(char character)
		{
			if (character == char.MinValue)
				return false;

			switch (character)
			{
				case '\u0022': //("), QUOTATION MARK, U+0022 » " «
				case '\u0027': //('), APOSTROPHE, » ' « 
				case '\u00AB': //«, LEFT-POINTING DOUBLE ANGLE QUOTATION MARK, U+00AB 
				case '\u00BB': //», RIGHT-POINTING DOUBLE ANGLE QUOTATION MARK, U+00BB 
				case '\u2018': //‘, LEFT SINGLE QUOTATION MARK, U+2018
				case '\u2019': //’, RIGHT SINGLE QUOTATION MARK, U+2019
				case '\u201A': //‚, SINGLE LOW-9 QUOTATION MARK, U+201A
				case '\u201C': //“, LEFT DOUBLE QUOTATION MARK, U+201C 
				case '\u201D': //”, RIGHT DOUBLE QUOTATION MARK, U+201D
				case '\u201E': //„, DOUBLE LOW-9 QUOTATION MARK, U+201E
				case '\u2039': //‹, SINGLE LEFT-POINTING ANGLE QUOTATION MARK, U+2039
				case '\u203A': // ›, SINGLE RIGHT-POINTING ANGLE QUOTATION MARK, U+203A
					return true;
			}
			return false;
		}
		#endregion
	}

	/// <summary>
	/// This model is being used when serializing into JSON format to load the models into the client side.
	/// </summary>
	public class CitationStyleAnalyzedModel
	{
		public string Id { get; set; }

		public string MasterId { get; set; }

		public string InternalName { get; set; }

		public string FileName { get; set; }

		public string CreatedOn { get; set; }

		public string LastModifiedOn { get; set; }

		public string LastModifiedBy { get; set; }

		public string ContentVersion { get; set; }
	}

	/// <summary>
	/// Pairs a reference type with an optional parent reference type, and exposes their ids with
	/// None standing in for a missing type.
	/// </summary>
	internal class ReferenceUseCase
	{
		#region Private members
		ReferenceType _referenceType;
		ReferenceType _parentReferenceType;
		#endregion

		#region Constructors
		public ReferenceUseCase(ReferenceType referenceType) => _referenceType = referenceType;

		/// <summary>
		/// An unallowed parent is dropped silently, leaving the field null so that
		/// ParentReferenceTypeId reports None. A null referenceType throws on the GetAllowedParents
		/// call.
		/// </summary>
		public ReferenceUseCase(ReferenceType referenceType, ReferenceType parentReferenceType)
		{
			_referenceType = referenceType;

			// Check if parent reference type is allowed
			if (referenceType.GetAllowedParents().Contains(parentReferenceType))
				_parentReferenceType = parentReferenceType;
		}
		#endregion

		#region Public properties
		public ReferenceType ReferenceType => _referenceType;

		/// <summary>
		/// Null-safe: returns None when the use case was built with a null type through the
		/// single-argument constructor.
		/// </summary>
		public ReferenceTypeId ReferenceTypeId => _referenceType == null ? ReferenceTypeId.None : _referenceType.ReferenceTypeId;

		public ReferenceType ParentReferenceType => _parentReferenceType;

		public ReferenceTypeId ParentReferenceTypeId => _parentReferenceType == null ? ReferenceTypeId.None : _parentReferenceType.ReferenceTypeId;
		#endregion
	}
}
