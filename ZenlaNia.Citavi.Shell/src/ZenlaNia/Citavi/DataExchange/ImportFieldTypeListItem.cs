/*
 * Builds the lists of field choices offered when mapping import columns or export fields, and
 * produces the text label shown for each choice. The three static factories walk every
 * ImportFieldType value and keep those a private predicate accepts for a reference type, or for
 * EndNote. They then sort the kept values by label with ImportFieldTypeListItemComparer. The typed
 * lists also append a separately sorted block of "ParentReference"-prefixed values built from the
 * parent reference type. Sorting calls ToString, which reads the item's reference type, project
 * and import and parent flags, so every item must be fully set up, including the parent flag,
 * before its list is sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Wraps one ImportFieldType value together with the context that ToString needs to build its
	/// label: the reference type used for localized role names, the project used for custom field
	/// labels, whether the label is the import-style template or the bare name, and whether the
	/// value stands for a parent reference field.
	/// </summary>
	public class ImportFieldTypeListItem
	{
	    /// <summary>
	    /// Set only by the typed list factories, through an object initializer right after
	    /// construction and before sorting. When true, the stored value is a "ParentReference..."
	    /// member; ToString strips that prefix to pick its label case and then prepends the
	    /// localized parent marker.
	    /// </summary>
	    private bool _isParentField;

		#region Constructors

		/// <summary>
		/// True only for items made by CreateTypedImportFieldTypeList. For person-role fields, true
		/// formats the enum's name text with the localized role name, while false shows the
		/// localized role name alone.
		/// </summary>
		private bool _isImportField;
		/// <summary>
		/// Passed to GetNameLocalized when building labels; the EndNote list passes
		/// ReferenceType.Unknown, and the single-argument constructor leaves it null.
		/// </summary>
		private ReferenceType _referenceType;
		/// <summary>
		/// Read only by the CustomField1 to CustomField9 label cases; when it is null, those cases
		/// return the fixed text "Project is null" instead of a label.
		/// </summary>
		private Project _project;

		/// <summary>
		/// Chains to the single-argument constructor, which stores the enum value first, and then
		/// records the labelling context; the parent flag is not a parameter and stays false unless
		/// set afterwards.
		/// </summary>
		public ImportFieldTypeListItem(ImportFieldType e, ReferenceType referenceType, Project project, bool isImportField) : this(e)
		{
			_referenceType = referenceType;
			_project = project;
			_isImportField = isImportField;
		}

		/// <summary>
		/// Leaves the reference type and project null and both flags false, so labels for custom
		/// fields come out as "Project is null" and role fields get the bare, non-template text.
		/// </summary>
		public ImportFieldTypeListItem(ImportFieldType e)
		{
			_importFieldType = e;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Assigned only in the constructor, so the wrapped value cannot change after construction;
		/// for parent items it holds the prefixed member.
		/// </summary>
		private ImportFieldType _importFieldType;
		public ImportFieldType ImportFieldType
		{
			get { return _importFieldType; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the EndNote import choices, which do not depend on any reference type: every
		/// value HasSpecificEndNoteImportField accepts, sorted by label, with an Ignore entry in
		/// front. The import flag is false, so role fields such as Author show only their localized
		/// role name.
		/// </summary>
		public static List<ImportFieldTypeListItem> CreateTypeEndNoteImportFieldTypeList(Project project)
		{
			var endNoteImportFieldTypes = new List<ImportFieldTypeListItem>();
			// Enum.GetValues enumerates every member of ImportFieldType, so the whitelist in
			// HasSpecificEndNoteImportField alone decides what appears here.
			foreach (ImportFieldType importFieldType in Enum.GetValues(typeof(ImportFieldType)))
			{
				if (HasSpecificEndNoteImportField(importFieldType))
				{
					endNoteImportFieldTypes.Add(new ImportFieldTypeListItem(importFieldType, ReferenceType.Unknown, project, false));
				}
			}
			//Sorting alphabetically
			endNoteImportFieldTypes.Sort(new ImportFieldTypeListItemComparer());
			// Inserted after sorting so Ignore always stays at index 0 whatever its label; it is
			// not in the EndNote whitelist, so it appears exactly once.
			endNoteImportFieldTypes.Insert(0,new ImportFieldTypeListItem(ImportFieldType.Ignore,ReferenceType.Unknown, project, false));
			return endNoteImportFieldTypes;
		}

		/// <summary>
		/// Returns the import column choices for a reference type in two blocks. First come its own
		/// fields accepted by HasSpecificImportField, sorted by label. After them come the accepted
		/// fields of its first allowed parent type, remapped to their "ParentReference" members and
		/// sorted separately. Because the blocks are sorted on their own and then concatenated,
		/// every parent entry follows every child entry even where its label would sort earlier.
		/// </summary>
		public static List<ImportFieldTypeListItem> CreateTypedImportFieldTypeList(ReferenceType referenceType, Project project)
		{
			//Find out parent reference type

			ReferenceType parentReferenceType = null;
			// Only the first allowed parent is used, so the order GetAllowedParents returns
			// decides which parent's fields are offered.
			var allowedParentReferenceTypes = referenceType.GetAllowedParents();
			// When the reference type has no allowed parents, parentReferenceType stays null and
			// the parent block stays empty.
			if (allowedParentReferenceTypes.Any())
				parentReferenceType = allowedParentReferenceTypes.First();

			//create import field list for reference type
			var strListImportFieldsForReferenceType = new List<ImportFieldTypeListItem>();
			foreach (ImportFieldType importFieldType in Enum.GetValues(typeof(ImportFieldType)))
			{
				// Child items get the child reference type and the import flag true, so role
				// fields are labelled through their name templates.
				if (HasSpecificImportField(referenceType, importFieldType))
				{
					strListImportFieldsForReferenceType.Add(new ImportFieldTypeListItem(importFieldType, referenceType, project, true));
				}
			}

			// Filled only when a parent exists; appended after the child block once both are
			// sorted.
			var importFieldTypesForParent = new List<ImportFieldTypeListItem>();

			//create import field list for parent reference type
			if (parentReferenceType != null)
			{
				foreach (ImportFieldType importFieldType in Enum.GetValues(typeof(ImportFieldType)))
				{
					// The parent type's fields are filtered by the same predicate as the child's,
					// so only plain members pass; prefixed members are rejected there by the name
					// check.
					if (HasSpecificImportField(parentReferenceType, importFieldType))
					{
						// These values are dropped from the parent block even when the parent type
						// has them. Any other accepted value needs a member named
						// "ParentReference" plus its own name for the parse below to give the
						// intended value.
						switch (importFieldType)
						{
							case ImportFieldType.Url:
							case ImportFieldType.DOI:
							case ImportFieldType.PublishingYear:
							case ImportFieldType.Ignore:
							case ImportFieldType.UrlQuickCopy:
							case ImportFieldType.IsbnOrDoiQuickCopy:
							case ImportFieldType.PaginationQuickCopy:
							case ImportFieldType.EditionQuickCopy:
							case ImportFieldType.VolumeQuickCopy:
							case ImportFieldType.TypeOfWorkQuickCopy:
							case ImportFieldType.PublishingDateQuickCopy:
							case ImportFieldType.IssueQuickCopy:
							case ImportFieldType.EnumerationQuickCopy:
							case ImportFieldType.LanguageQuickCopy:
							case ImportFieldType.IsTranslatedVersionOf:
							case ImportFieldType.Quotation:
							case ImportFieldType.Paraphrase:
							case ImportFieldType.Comment:
							case ImportFieldType.Summary:
							case ImportFieldType.Thought:
							case ImportFieldType.LanguageFromOriginalTitle:
							case ImportFieldType.PeriodicalIssueYearRange:
								// Inside a switch nested in a foreach, continue skips to the next
								// enum value, so nothing is added for these cases.
								continue;
						}

						// Example: Title accepted for the parent becomes ParentReferenceTitle,
						// carrying the parent reference type. Setting _isParentField here, before
						// the sort, makes its label read as the localized parent marker, then ":
						// ", then the title label.
						var importFieldTypeListItem = new ImportFieldTypeListItem(StringUtility.ParseEnum<ImportFieldType>("ParentReference" + importFieldType.ToString()), parentReferenceType, project, true) { _isParentField = true };
						importFieldTypesForParent.Add(importFieldTypeListItem);
					}
				}
			}
			//Comparing parent reference types alphabetically
			importFieldTypesForParent.Sort(new ImportFieldTypeListItemComparer());
			//Comparing reference types alphabetically
			strListImportFieldsForReferenceType.Sort(new ImportFieldTypeListItemComparer());
			//Adding types
			strListImportFieldsForReferenceType.AddRange(importFieldTypesForParent);

			// The child list is returned with the parent entries appended at its end.
			return strListImportFieldsForReferenceType;
		}

		/// <summary>
		/// Returns the export field choices for an import reference type. The switch maps it to the
		/// reference type whose own fields are listed and, for five types, to a second type whose
		/// fields are appended as "ParentReference" entries. Example: NewspaperArticle lists
		/// JournalArticle's exportable fields, then the exportable fields of NewspaperArticle as
		/// parent entries. All items carry the import flag false.
		/// </summary>
		public static List<ImportFieldTypeListItem> CreateTypedExportFieldTypeList(ImportReferenceType importReferenceType, Project project)
		{
			var rt = ReferenceTypeId.Book;
			// Zero means no parent block; only the five named cases set it, and the default branch
			// leaves it zero.
			ReferenceTypeId parentRt = 0;

			switch (importReferenceType)
			{
				case ImportReferenceType.JournalArticle:
					rt = ReferenceTypeId.JournalArticle;
					parentRt = ReferenceTypeId.JournalArticle;
					break;
				case ImportReferenceType.NewspaperArticle:
					rt = ReferenceTypeId.JournalArticle;
					parentRt = ReferenceTypeId.NewspaperArticle;
					break;
				case ImportReferenceType.Report:
					rt = ReferenceTypeId.JournalArticle;
					parentRt = ReferenceTypeId.UnpublishedWork;
					break;
				case ImportReferenceType.Movie:
					rt = ReferenceTypeId.JournalArticle;
					parentRt = ReferenceTypeId.Movie;
					break;
				case ImportReferenceType.Newsletter:
					rt = ReferenceTypeId.Contribution;
					parentRt = ReferenceTypeId.JournalArticle;
					break;
				default:
					// Every other import type is matched to the ReferenceTypeId member with the
					// same name; Enum.Parse throws ArgumentException if no such member exists, so
					// new ImportReferenceType names need a matching ReferenceTypeId.
					rt = (ReferenceTypeId)Enum.Parse(typeof(ReferenceTypeId), importReferenceType.ToString());
					break;
			}

			//Link reference type
			var referenceType = ReferenceType.GetReferenceType(rt);

			//Parent reference type
			ReferenceType parentReferenceType = null;
			// Parent fields are looked up only when one of the five named cases set a parent id.
			if (parentRt != 0)
			{
				parentReferenceType = ReferenceType.GetReferenceType(parentRt);
			}

			//create export field list for reference type
			var rtExportFieldTypeList = new List<ImportFieldTypeListItem>();
			foreach (ImportFieldType exportFieldType in Enum.GetValues(typeof(ImportFieldType)))
			{
				// HasSpecificExportField decides membership for the mapped reference type;
				// prefixed members are rejected by its final name check.
				if (HasSpecificExportField(referenceType, exportFieldType))
				{
					rtExportFieldTypeList.Add(new ImportFieldTypeListItem(exportFieldType, referenceType, project, false));
				}
			}

			var pRtExportFieldTypeList = new List<ImportFieldTypeListItem>();
			//create export field list for parent reference type
			if (parentReferenceType != null)
			{
				foreach (ImportFieldType exportFieldType in Enum.GetValues(typeof(ImportFieldType)))
				{
					// The parent type's fields use the same export predicate before the exclusion
					// switch below.
					if (HasSpecificExportField(parentReferenceType, exportFieldType))
					{
						// The export exclusion set differs from the import one; for example Tasks
						// is dropped here, while Url and PublishingYear are not, so they reach the
						// ParentReference parse.
						switch (exportFieldType)
						{
							case ImportFieldType.IsTranslatedVersionOf:
							case ImportFieldType.LanguageFromOriginalTitle:
							case ImportFieldType.Quotation:
							case ImportFieldType.Paraphrase:
							case ImportFieldType.Thought:
							case ImportFieldType.DOI:
							case ImportFieldType.Tasks:
							case ImportFieldType.Summary:
							case ImportFieldType.Comment:
								continue;
						}


						// Same remapping as in the import list: the accepted name gets the
						// "ParentReference" prefix, and the parent flag is set before sorting so
						// the label carries the parent marker.
						var importFieldTypeListItem = new ImportFieldTypeListItem(StringUtility.ParseEnum<ImportFieldType>("ParentReference" + exportFieldType.ToString()), parentReferenceType, project, false) { _isParentField = true };
						pRtExportFieldTypeList.Add(importFieldTypeListItem);
					}
				}
			}
			//Sorting parent reference types citations alphabetically
			pRtExportFieldTypeList.Sort(new ImportFieldTypeListItemComparer());
			//Sorting reference types  alphabetically
			rtExportFieldTypeList.Sort(new ImportFieldTypeListItemComparer());

			//Added types...
			rtExportFieldTypeList.AddRange(pRtExportFieldTypeList);

			// As with imports, the sorted child block comes first and the sorted parent block is
			// appended after it.
			return rtExportFieldTypeList;
		}

		/// <summary>
		/// Decides whether a value is offered for export for a reference type. Roles and periodical
		/// fields depend on a core field of the type, the long list is never offered, and the
		/// field-named list is offered when the same-named core field exists. OtherMember is always
		/// offered. Any other value is offered unless its name contains "ParentReference", so
		/// prefixed members never enter a child list directly.
		/// </summary>
		private static bool HasSpecificExportField(ReferenceType referenceType, ImportFieldType importFieldType)
		{
			switch (importFieldType)
			{
				case ImportFieldType.Authors:
					return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors);

				case ImportFieldType.Collaborators:
					return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Collaborators);

				case ImportFieldType.Editors:
					return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors);

				// All periodical sub-fields follow the single Periodical core field: if the type
				// has no periodical, none of them is offered.
				case ImportFieldType.Periodical:
				case ImportFieldType.PeriodicalIssn:
				case ImportFieldType.PeriodicalNumber:
				case ImportFieldType.PeriodicalPlace:
				case ImportFieldType.PeriodicalIssue:
					return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Periodical);

				// Never offered for export, whatever the reference type; this includes the
				// person-name parts, which the import predicate instead ties to the role core
				// fields.
				case ImportFieldType.SelectionCount:
				case ImportFieldType.AuthorsLastName:
				case ImportFieldType.AuthorsFirstName:
				case ImportFieldType.AuthorsMiddleName:
				case ImportFieldType.AuthorsPrefix:
				case ImportFieldType.AuthorsSuffix:
				case ImportFieldType.AuthorsGender:
				case ImportFieldType.AuthorsCompact:
				case ImportFieldType.Series:
				case ImportFieldType.Url:
				case ImportFieldType.CollaboratorsLastName:
				case ImportFieldType.CollaboratorsFirstName:
				case ImportFieldType.CollaboratorsMiddleName:
				case ImportFieldType.CollaboratorsPrefix:
				case ImportFieldType.CollaboratorsSuffix:
				case ImportFieldType.CollaboratorsGender:
				case ImportFieldType.CollaboratorsCompact:
				case ImportFieldType.DOI:
				case ImportFieldType.Review:
				case ImportFieldType.EditorsLastName:
				case ImportFieldType.EditorsFirstName:
				case ImportFieldType.EditorsMiddleName:
				case ImportFieldType.EditorsPrefix:
				case ImportFieldType.EditorsSuffix:
				case ImportFieldType.EditorsGender:
				case ImportFieldType.EditorsCompact:
				case ImportFieldType.ReferenceToken:
				case ImportFieldType.PublishingYear:
				case ImportFieldType.Jurisdiction:
				case ImportFieldType.SeriesCreatedWhenImport:
				case ImportFieldType.Ignore:
				case ImportFieldType.OtherMemberLastName:
				case ImportFieldType.OtherMemberFirstName:
				case ImportFieldType.OtherMemberMiddleName:
				case ImportFieldType.OtherMemberPrefix:
				case ImportFieldType.OtherMemberSuffix:
				case ImportFieldType.OtherMemberGender:
				case ImportFieldType.OtherMemberCompact:
				case ImportFieldType.ReviewedItem:
				case ImportFieldType.ReviewedItemAuthor:
				case ImportFieldType.ReviewedItemCollaborator:
				case ImportFieldType.ReviewedItemEditor:
				case ImportFieldType.ReviewedItemTranslator:
				case ImportFieldType.ReviewedItemSubjects:
				case ImportFieldType.ReviewedItemLocalKeywords:
				case ImportFieldType.MtpAllAuthor:
				case ImportFieldType.MtpAllCollaborator:
				case ImportFieldType.MtpAllEditor:
				case ImportFieldType.LastName:
				case ImportFieldType.FirstName:
				case ImportFieldType.LastNameFirstName:
				case ImportFieldType.Placeholder:
				case ImportFieldType.Locators:
				case ImportFieldType.PublisherLastName:
				case ImportFieldType.PublisherFirstName:
				case ImportFieldType.PublisherMiddleName:
				case ImportFieldType.PublisherPrefix:
				case ImportFieldType.PublisherSuffix:
				case ImportFieldType.PublisherGender:
				case ImportFieldType.Number1:
				case ImportFieldType.Number2:
				case ImportFieldType.Number3:
				case ImportFieldType.Number4:
				case ImportFieldType.NumberOfImages:
				case ImportFieldType.NumberOfTables:
				case ImportFieldType.PublishingLocation:
				case ImportFieldType.DateAccessed:
				case ImportFieldType.DaysCount:
				case ImportFieldType.OtherReferenceTypesUsedAsOneForeignConcept:
				case ImportFieldType.UserDefinedExportGroupStyle:
				case ImportFieldType.ReviewedItemParallels:
				case ImportFieldType.Fulltext:
				case ImportFieldType.PeriodicalPublisherLastName:
				case ImportFieldType.PeriodicalPublisherFirstName:
				case ImportFieldType.PeriodicalPublisherMiddleName:
				case ImportFieldType.PeriodicalPublisherPrefix:
				case ImportFieldType.PeriodicalPublisherSuffix:
				case ImportFieldType.PeriodicalPublisherGender:
				case ImportFieldType.SubsidiaryAuthor:
				case ImportFieldType.SubsidiaryAuthorCompact:
				case ImportFieldType.SubsidiaryAuthors:
				case ImportFieldType.SubsidiaryAuthorLastName:
				case ImportFieldType.SubsidiaryAuthorFirstName:
				case ImportFieldType.SubsidiaryAuthorMiddleName:
				case ImportFieldType.SubsidiaryAuthorPrefix:
				case ImportFieldType.SubsidiaryAuthorSuffix:
				case ImportFieldType.SubsidiaryAuthorGender:
				case ImportFieldType.ScientificMember:
				case ImportFieldType.LibraryGateway:
				case ImportFieldType.TimePeriod:
				case ImportFieldType.Issue:
				case ImportFieldType.Enumeration:
				case ImportFieldType.Runtime:
				case ImportFieldType.SubsidiaryAuthorsLastName:
				case ImportFieldType.SubsidiaryAuthorsFirstName:
				case ImportFieldType.SubsidiaryAuthorsMiddleName:
				case ImportFieldType.SubsidiaryAuthorsPrefix:
				case ImportFieldType.SubsidiaryAuthorsSuffix:
				case ImportFieldType.SubsidiaryAuthorsGender:
				case ImportFieldType.ParentSubsidiaryAuthorLastName:
				case ImportFieldType.ParentSubsidiaryAuthorFirstName:
				case ImportFieldType.ParentSubsidiaryAuthorMiddleName:
				case ImportFieldType.ParentSubsidiaryAuthorPrefix:
				case ImportFieldType.ParentSubsidiaryAuthorSuffix:
				case ImportFieldType.ParentSubsidiaryAuthorGender:
				case ImportFieldType.CitationKey:
				case ImportFieldType.Characteristic:
				case ImportFieldType.Categories:
				case ImportFieldType.KeywordsFromExportGroups:
				case ImportFieldType.KeywordsFromSubjectGroups:
				case ImportFieldType.KeywordsFromLocalSubjectGroups:
				case ImportFieldType.KeywordsFromUserDefinedExportGroups:
				case ImportFieldType.PeriodicalSeriesTitle:
				case ImportFieldType.UrlQuickCopy:
				case ImportFieldType.IsbnOrDoiQuickCopy:
				case ImportFieldType.PaginationQuickCopy:
				case ImportFieldType.EditionQuickCopy:
				case ImportFieldType.VolumeQuickCopy:
				case ImportFieldType.TypeOfWorkQuickCopy:
				case ImportFieldType.PublishingDateQuickCopy:
				case ImportFieldType.IssueQuickCopy:
				case ImportFieldType.CodesQuickCopy:
				case ImportFieldType.ShortTitleQuickCopy:
				case ImportFieldType.DaysQuickCopy:
				case ImportFieldType.EnumerationQuickCopy:
				case ImportFieldType.LanguageQuickCopy:
				case ImportFieldType.FulltextQuickCopy:
				case ImportFieldType.Author:
				case ImportFieldType.OverviewOfMatches:
				case ImportFieldType.TableOfMatches:
				case ImportFieldType.EpubCssFiles:
				case ImportFieldType.EpubHtmlFiles:
				case ImportFieldType.FullTextCssFiles:
				case ImportFieldType.FullTextHtmlFiles:
				case ImportFieldType.WebHtmlFiles:
				case ImportFieldType.Paraphrase:
				case ImportFieldType.Summary:
				case ImportFieldType.Thought:
				case ImportFieldType.Priority:
				case ImportFieldType.Rating:
				case ImportFieldType.Label:
				case ImportFieldType.WebSiteCssFiles:
				case ImportFieldType.WebSiteHtmlFiles:
				case ImportFieldType.LanguageFromPdf:
				case ImportFieldType.PeriodicalIssuePlace:
				case ImportFieldType.PeriodicalIssuePublisher:
				case ImportFieldType.TranslatorsLastName:
				case ImportFieldType.TranslatorsFirstName:
				case ImportFieldType.TranslatorsMiddleName:
				case ImportFieldType.TranslatorsPrefix:
				case ImportFieldType.TranslatorsSuffix:
				case ImportFieldType.TranslatorsGender:
				case ImportFieldType.TranslatorsCompact:
				case ImportFieldType.PublisherCompact:
				case ImportFieldType.InstitutionCompact:
				case ImportFieldType.SubsidiaryAuthorsCompact:
				case ImportFieldType.CoverImage:
				case ImportFieldType.Attachments:
				case ImportFieldType.Tasks:
				case ImportFieldType.Groups:
				case ImportFieldType.Status:
					return false;

				// Each name here must also exist in ReferenceTypeCoreFieldId, because Enum.Parse
				// throws ArgumentException otherwise. Example: Title parses to
				// ReferenceTypeCoreFieldId.Title and is offered only if the type's CoreFields
				// contains it.
				case ImportFieldType.Abstract:
				case ImportFieldType.ShortTitle:
				case ImportFieldType.AccessDate:
				case ImportFieldType.Edition:
				case ImportFieldType.Pagination:
				case ImportFieldType.Place:
				case ImportFieldType.PublishingDate:
				case ImportFieldType.Number:
				case ImportFieldType.TypeOfWork:
				case ImportFieldType.Title:
				case ImportFieldType.Volume:
				case ImportFieldType.TranslatedTitle:
				case ImportFieldType.CreatedBy:
				case ImportFieldType.CreatedOn:
				case ImportFieldType.ModifiedBy:
				case ImportFieldType.ModifiedOn:
				case ImportFieldType.TableOfContents:
				case ImportFieldType.Evaluation:
				case ImportFieldType.Price:
				case ImportFieldType.Locations:
				case ImportFieldType.Institution:
				case ImportFieldType.OriginalLanguage:
				case ImportFieldType.Language:
				case ImportFieldType.SeriesTitle:
				case ImportFieldType.TitleSupplement:
					ReferenceTypeCoreFieldId rtCoreFieldType = (ReferenceTypeCoreFieldId)Enum.Parse(typeof(ReferenceTypeCoreFieldId), importFieldType.ToString());
					return referenceType.CoreFields.Contains(rtCoreFieldType);
				// Offered for every reference type without checking core fields.
				case ImportFieldType.OtherMember:
					return true;
			}
			//Check if it is a parent prop - parents could be exported on a child reference
			return importFieldType.ToString().IndexOf("ParentReference") == -1;
		}

		/// <summary>
		/// Decides whether a value is offered as an import column for a reference type. Unlike the
		/// export predicate, the role name parts such as AuthorsFirstName are tied to the role's
		/// core field, so they appear wherever the role does. ReviewedItemParallels depends on the
		/// type having a parent. Unlisted values fall through to the same check as export: accepted
		/// unless the name contains "ParentReference".
		/// </summary>
		private static bool HasSpecificImportField(ReferenceType referenceType, ImportFieldType importFieldType)
		{
			switch (importFieldType)
			{
				// Every Authors name part follows the Authors core field, so a type without
				// authors offers none of them; Collaborators and Editors below work the same way.
				case ImportFieldType.AuthorsLastName:
				case ImportFieldType.Authors:
				case ImportFieldType.AuthorsFirstName:
				case ImportFieldType.AuthorsMiddleName:
				case ImportFieldType.AuthorsPrefix:
				case ImportFieldType.AuthorsSuffix:
				case ImportFieldType.AuthorsGender:
					return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Authors);

				case ImportFieldType.CollaboratorsLastName:
				case ImportFieldType.Collaborators:
				case ImportFieldType.CollaboratorsFirstName:
				case ImportFieldType.CollaboratorsMiddleName:
				case ImportFieldType.CollaboratorsPrefix:
				case ImportFieldType.CollaboratorsSuffix:
				case ImportFieldType.CollaboratorsGender:
					return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Collaborators);

				case ImportFieldType.EditorsLastName:
				case ImportFieldType.Editors:
				case ImportFieldType.EditorsFirstName:
				case ImportFieldType.EditorsMiddleName:
				case ImportFieldType.EditorsPrefix:
				case ImportFieldType.EditorsSuffix:
				case ImportFieldType.EditorsGender:
					return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Editors);

				// Unlike export, PeriodicalSeriesTitle and PeriodicalIssueDate are also tied to
				// the Periodical core field here.
				case ImportFieldType.Periodical:
				case ImportFieldType.PeriodicalIssn:
				case ImportFieldType.PeriodicalSeriesTitle:
				case ImportFieldType.PeriodicalNumber:
				case ImportFieldType.PeriodicalPlace:
				case ImportFieldType.PeriodicalIssue:
				case ImportFieldType.PeriodicalIssueDate:
					return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Periodical);

				// Never offered for import, whatever the reference type.
				case ImportFieldType.AuthorsCompact:
				case ImportFieldType.CollaboratorsCompact:
				case ImportFieldType.EditorsCompact:
				case ImportFieldType.Reviewer:
				case ImportFieldType.OtherMemberCompact:
				case ImportFieldType.CodesQuickCopy:
				case ImportFieldType.DaysQuickCopy:
				case ImportFieldType.TableOfMatches:
				case ImportFieldType.EpubCssFiles:
				case ImportFieldType.EpubHtmlFiles:
				case ImportFieldType.FullTextCssFiles:
				case ImportFieldType.FullTextHtmlFiles:
				case ImportFieldType.WebHtmlFiles:
				case ImportFieldType.Paraphrase:
				case ImportFieldType.Comment:
				case ImportFieldType.Summary:
				case ImportFieldType.Thought:
				case ImportFieldType.Priority:
				case ImportFieldType.Rating:
				case ImportFieldType.Label:
				case ImportFieldType.LanguageFromTranslatedTitle:
				case ImportFieldType.PeriodicalIssuePlace:
				case ImportFieldType.PeriodicalIssuePublisher:
				case ImportFieldType.TranslatorsCompact:
				case ImportFieldType.PublisherCompact:
				case ImportFieldType.InstitutionCompact:
				case ImportFieldType.SubsidiaryAuthorsCompact:
				case ImportFieldType.CoverImage:
				case ImportFieldType.Attachments:
				case ImportFieldType.Tasks:
				case ImportFieldType.Status:
					return false;

				// Same name-based parse as in the export predicate; each name must exist in
				// ReferenceTypeCoreFieldId or Enum.Parse throws.
				case ImportFieldType.Abstract:
				case ImportFieldType.ShortTitle:
				case ImportFieldType.AccessDate:
				case ImportFieldType.Edition:
				case ImportFieldType.Pagination:
				case ImportFieldType.Place:
				case ImportFieldType.PublishingDate:
				case ImportFieldType.Number:
				case ImportFieldType.TypeOfWork:
				case ImportFieldType.Title:
				case ImportFieldType.Volume:
				case ImportFieldType.TranslatedTitle:
				case ImportFieldType.Locations:
				case ImportFieldType.Institution:
				case ImportFieldType.OriginalLanguage:
				case ImportFieldType.Language:
				case ImportFieldType.SeriesTitle:
				case ImportFieldType.TitleSupplement:
					ReferenceTypeCoreFieldId rtCoreFieldType = (ReferenceTypeCoreFieldId)Enum.Parse(typeof(ReferenceTypeCoreFieldId), importFieldType.ToString());
					return referenceType.CoreFields.Contains(rtCoreFieldType);

				// Offered only when the reference type has at least one allowed parent.
				case ImportFieldType.ReviewedItemParallels:
					return referenceType.GetAllowedParents().Any();
			}

			//ReferencePart Fields
			return importFieldType.ToString().IndexOf("ParentReference") == -1;
		}

		/// <summary>
		/// Fixed whitelist for EndNote import that ignores reference type and core fields: only the
		/// listed values return true, and every other value, including Ignore, returns false.
		/// </summary>
		private static bool HasSpecificEndNoteImportField(ImportFieldType importFieldType)
		{
			switch (importFieldType)
			{
				case ImportFieldType.Users:
				case ImportFieldType.Keywords:
				case ImportFieldType.Subject:
				case ImportFieldType.Series:
				case ImportFieldType.CallNumber:
				case ImportFieldType.Review:
				case ImportFieldType.CustomField1:
				case ImportFieldType.CustomField2:
				case ImportFieldType.CustomField3:
				case ImportFieldType.CustomField4:
				case ImportFieldType.Abstract:
				case ImportFieldType.AccessDate:
				case ImportFieldType.Reviewer:
				case ImportFieldType.Jurisdiction:
				case ImportFieldType.IsbnOrDoi:
				case ImportFieldType.LibraryCatalog:
				case ImportFieldType.Number:
				case ImportFieldType.NumberOfVolumes:
				case ImportFieldType.Panel:
				case ImportFieldType.ShortTranslatedTitle:
				case ImportFieldType.UrlQuickCopy:
				case ImportFieldType.IsbnOrDoiQuickCopy:
				case ImportFieldType.PublishingDateQuickCopy:
				case ImportFieldType.Notes:
				case ImportFieldType.Publisher:
				case ImportFieldType.Locations:
				case ImportFieldType.Author:
				case ImportFieldType.Editor:
				case ImportFieldType.Language:
				case ImportFieldType.Collaborator:
				case ImportFieldType.Date:
				case ImportFieldType.SeriesTitle:
				case ImportFieldType.CustomField5:
				case ImportFieldType.CustomField6:
				case ImportFieldType.CustomField7:
				case ImportFieldType.CustomField8:
				case ImportFieldType.CustomField9:
				case ImportFieldType.Priority:
				case ImportFieldType.Rating:
				case ImportFieldType.Label:
				case ImportFieldType.PubMedId:
					return true;
			}
			return false;
		}

		#endregion

		/// <summary>
		/// Builds the display label, which also serves as the sort key for the comparer. Parent
		/// items first map back to their base value. Person-role and periodical values combine a
		/// template with the localized role name, custom fields read the project's label text,
		/// core-field-named values use their property descriptor, and others use the enum's name
		/// text. Finally, parent items get the localized parent prefix. Nothing is cached, so each
		/// call repeats the lookups.
		/// </summary>
		public override string ToString()
		{
			string columnLabel = string.Empty;
			// Changing the behaviour of this ToString method for
			// parent properties as well
			var _importFieldType = this._importFieldType;
			if (_isParentField)
			{
				// Example: ParentReferenceAuthorsLastName becomes AuthorsLastName, so the Authors
				// case applies. Enum.Parse throws ArgumentException if the stripped name is not a
				// member.
				_importFieldType = (ImportFieldType)Enum.Parse( typeof( ImportFieldType ), _importFieldType.ToString().Replace( "ParentReference", string.Empty ) );
			}
			switch (_importFieldType)
			{
				case ImportFieldType.AuthorsLastName:
				case ImportFieldType.Authors:
				case ImportFieldType.AuthorsFirstName:
				case ImportFieldType.AuthorsMiddleName:
				case ImportFieldType.AuthorsPrefix:
				case ImportFieldType.AuthorsSuffix:
				case ImportFieldType.AuthorsGender:
				case ImportFieldType.AuthorsCompact:
					// For import items, the enum's name text is used as a composite format string
					// with the localized role name as argument zero; export and EndNote items show
					// the localized role name alone.
					if (_isImportField)
						columnLabel = string.Format(_importFieldType.GetEnumName(), ReferencePropertyDescriptor.Authors.GetNameLocalized(_referenceType, false));
					else
						columnLabel = ReferencePropertyDescriptor.Authors.GetNameLocalized(_referenceType, false);

					// Square brackets are removed from the result, including any that come from
					// the localized name or the template.
					columnLabel = columnLabel.Replace("[", string.Empty);
					columnLabel = columnLabel.Replace("]", string.Empty);
					break;

				case ImportFieldType.CollaboratorsLastName:
				case ImportFieldType.Collaborators:
				case ImportFieldType.CollaboratorsFirstName:
				case ImportFieldType.CollaboratorsMiddleName:
				case ImportFieldType.CollaboratorsPrefix:
				case ImportFieldType.CollaboratorsSuffix:
				case ImportFieldType.CollaboratorsGender:
				case ImportFieldType.CollaboratorsCompact:
					if (_isImportField)
						columnLabel = string.Format(_importFieldType.GetEnumName(), ReferencePropertyDescriptor.Collaborators.GetNameLocalized(_referenceType, false));
					else
						columnLabel = ReferencePropertyDescriptor.Collaborators.GetNameLocalized(_referenceType, false);

					columnLabel = columnLabel.Replace("[", string.Empty);
					columnLabel = columnLabel.Replace("]", string.Empty);
					break;

				case ImportFieldType.EditorsLastName:
				case ImportFieldType.Editors:
				case ImportFieldType.EditorsFirstName:
				case ImportFieldType.EditorsMiddleName:
				case ImportFieldType.EditorsPrefix:
				case ImportFieldType.EditorsSuffix:
				case ImportFieldType.EditorsGender:
				case ImportFieldType.EditorsCompact:
					if (_isImportField)
						columnLabel = string.Format(_importFieldType.GetEnumName(), ReferencePropertyDescriptor.Editors.GetNameLocalized(_referenceType, false));
					else
						columnLabel = ReferencePropertyDescriptor.Editors.GetNameLocalized(_referenceType, false);

					columnLabel = columnLabel.Replace("[", string.Empty);
					columnLabel = columnLabel.Replace("]", string.Empty);
					break;

				// Import labels borrow the name text of the matching Authors member while
				// inserting the Translators role name. Example: TranslatorsFirstName uses
				// AuthorsFirstName's text, which requires every Translators member here to have an
				// Authors counterpart for the parse to succeed.
				case ImportFieldType.TranslatorsLastName:
				case ImportFieldType.Translators:
				case ImportFieldType.TranslatorsFirstName:
				case ImportFieldType.TranslatorsMiddleName:
				case ImportFieldType.TranslatorsPrefix:
				case ImportFieldType.TranslatorsSuffix:
				case ImportFieldType.TranslatorsGender:
				case ImportFieldType.TranslatorsCompact:
					if (_isImportField)
						columnLabel = string.Format(((ImportFieldType)(Enum.Parse(typeof(ImportFieldType),
								  _importFieldType.ToString().Replace("Translators", "Authors")))).GetEnumName(), ReferencePropertyDescriptor.Translators.GetNameLocalized(_referenceType, false));
					else
						columnLabel = ReferencePropertyDescriptor.Translators.GetNameLocalized(_referenceType, false);

					columnLabel = columnLabel.Replace("[", string.Empty);
					columnLabel = columnLabel.Replace("]", string.Empty);
					break;

				// These values take their role name from the OthersInvolved descriptor.
				case ImportFieldType.OtherMemberLastName:
				case ImportFieldType.OtherMember:
				case ImportFieldType.OtherMemberFirstName:
				case ImportFieldType.OtherMemberMiddleName:
				case ImportFieldType.OtherMemberPrefix:
				case ImportFieldType.OtherMemberSuffix:
				case ImportFieldType.OtherMemberGender:
				case ImportFieldType.OtherMemberCompact:
					if (_isImportField)
						columnLabel = string.Format(_importFieldType.GetEnumName(), ReferencePropertyDescriptor.OthersInvolved.GetNameLocalized(_referenceType, false));
					else
						columnLabel = ReferencePropertyDescriptor.OthersInvolved.GetNameLocalized(_referenceType, false);

					columnLabel = columnLabel.Replace("[", string.Empty);
					columnLabel = columnLabel.Replace("]", string.Empty);
					break;

				// Custom field labels come from the project's settings rather than from a
				// resource. Without a project, this and the eight cases below return the literal
				// "Project is null", which then also serves as the sort key.
				case ImportFieldType.CustomField1:
					if (_project == null)
						return "Project is null";

					columnLabel = _project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField1].LabelText;
					break;

				case ImportFieldType.CustomField2:
					if (_project == null)
						return "Project is null";

					columnLabel = _project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField2].LabelText;
					break;

				case ImportFieldType.CustomField3:
					if (_project == null)
						return "Project is null";

					columnLabel = _project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField3].LabelText;
					break;

				case ImportFieldType.CustomField4:
					if (_project == null)
						return "Project is null";

					columnLabel = _project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField4].LabelText;
					break;

				case ImportFieldType.CustomField5:
					if (_project == null)
						return "Project is null";

					columnLabel = _project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField5].LabelText;
					break;

				case ImportFieldType.CustomField6:
					if (_project == null)
						return "Project is null";

					columnLabel = _project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField6].LabelText;
					break;

				case ImportFieldType.CustomField7:
					if (_project == null)
						return "Project is null";

					columnLabel = _project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField7].LabelText;
					break;

				case ImportFieldType.CustomField8:
					if (_project == null)
						return "Project is null";

					columnLabel = _project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField8].LabelText;
					break;

				case ImportFieldType.CustomField9:
					if (_project == null)
						return "Project is null";

					columnLabel = _project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField9].LabelText;
					break;

				// Periodical fields always use the formatted template, whether or not the item is
				// an import item.
				case ImportFieldType.Periodical:
				case ImportFieldType.PeriodicalIssn:
				case ImportFieldType.PeriodicalSeriesTitle:
				case ImportFieldType.PeriodicalNumber:
				case ImportFieldType.PeriodicalPlace:
				case ImportFieldType.PeriodicalIssue:
				case ImportFieldType.PeriodicalIssueDate:
					columnLabel = string.Format(_importFieldType.GetEnumName(), ReferencePropertyDescriptor.Periodical.GetNameLocalized(_referenceType, false));
					columnLabel = columnLabel.Replace("[", string.Empty);
					columnLabel = columnLabel.Replace("]", string.Empty);
					break;

				// The property descriptor is found by the enum member's name, so each of these
				// names must resolve there.
				case ImportFieldType.Keywords:
				case ImportFieldType.Abstract:
				case ImportFieldType.ShortTitle:
				case ImportFieldType.AccessDate:
				case ImportFieldType.Edition:
				case ImportFieldType.Pagination:
				case ImportFieldType.Place:
				case ImportFieldType.PublishingDate:
				case ImportFieldType.Number:
				case ImportFieldType.TypeOfWork:
				case ImportFieldType.Title:
				case ImportFieldType.Volume:
				case ImportFieldType.TranslatedTitle:
				case ImportFieldType.CreatedBy:
				case ImportFieldType.CreatedOn:
				case ImportFieldType.ModifiedBy:
				case ImportFieldType.ModifiedOn:
				case ImportFieldType.TableOfContents:
				case ImportFieldType.Evaluation:
				case ImportFieldType.Price:
				case ImportFieldType.Locations:
				case ImportFieldType.Institution:
				case ImportFieldType.OriginalLanguage:
				case ImportFieldType.Language:
				case ImportFieldType.SeriesTitle:
				case ImportFieldType.TitleSupplement:
					try
					{
						columnLabel = ReferencePropertyDescriptor.GetPropertyDescriptor(_importFieldType.ToString()).GetNameLocalized(_referenceType, false);

						columnLabel = columnLabel.Replace("[", string.Empty);
						columnLabel = columnLabel.Replace("]", string.Empty);
					}
					catch (Exception ex)
					{
						// Any exception thrown while looking up or localizing is reported and
						// swallowed; the label is then left as whatever was last assigned, empty
						// if the failure came before assignment.
						ex.TrackException();
					}

					break;

				default:
					// Every other value shows the enum's name text as is, without formatting or
					// bracket removal.
					columnLabel = _importFieldType.GetEnumName();
					break;
			}


			// Applied after every case that breaks, so parent entries read as the localized parent
			// marker, then ": ", then the base label.
			if (_isParentField)
			{
				columnLabel = Resources.Strings.ParentReference + ": " + columnLabel;
			}

			return columnLabel;
		}
	}

	/// <summary>
	/// Orders items by comparing their ToString labels with the culture-sensitive String.CompareTo.
	/// Each comparison rebuilds both labels, so the sort order depends on the current culture and
	/// on each item's context.
	/// </summary>
	internal class ImportFieldTypeListItemComparer : IComparer<ImportFieldTypeListItem>
	{
        public int Compare(ImportFieldTypeListItem x, ImportFieldTypeListItem y) => x.ToString().CompareTo(y.ToString());
    }
}
