/*
 * Decides whether assigning a given value to one Reference property would change it, without
 * assigning anything. WillUpdate switches on the descriptor's PropertyId and picks a comparison
 * that fits the property's shape. Text properties compare the value's string form with
 * NullEqualsEmptyOrdinalStringEqualityComparer. List properties take either a typed sequence or
 * GUIDs resolved against the item's Project, and compare them with the private backing list.
 * Single links (parent, periodical, series title) are resolved from the first GUID; a missing
 * entity that is not marked deleted is reported to Telemetry instead of throwing.
 */
#region Using Directives

using System;
using System.Linq;
using System.Collections.Generic;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Comparers;
using System.Diagnostics.CodeAnalysis;

#endregion Using Directives

namespace ZenlaNia.Citavi.Metadata
{
	public sealed partial class ReferencePropertyDescriptor : CitaviPropertyDescriptor<Reference>, ICitaviPropertyDescriptorInternal, IEquatable<ReferencePropertyDescriptor>
	{
		#region Methods

		/// <summary>
		/// Returns true when applying value to item would alter the property this descriptor stands
		/// for, and false when the result would equal what is stored. item is dereferenced in every
		/// case and its Project in the lookup cases, so it must not be null; value may be null, and
		/// each case maps null in its own way.
		/// </summary>
		internal bool WillUpdate(Reference item, object value)
		{
			// The switch is on this descriptor's PropertyId, not on anything in item, so a
			// descriptor instance always answers for exactly one property.
			switch (PropertyId)
			{
				case ReferencePropertyId.Abstract:
					// value?.ToString() keeps a null value null rather than throwing; the
					// comparer's equality result is negated, so a match means no update. The
					// rich-text properties compare only the one representation (Text, TextHtml or
					// TextRtf) named by the case.
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Abstract.Text) == false;
				case ReferencePropertyId.AbstractHtml:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Abstract.TextHtml) == false;
				case ReferencePropertyId.AbstractRtf:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Abstract.TextRtf) == false;
				case ReferencePropertyId.AccessDate:
					// AccessDate, like Date, Date2 and Year below, is compared as plain text, so
					// two spellings of the same date count as different.
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.AccessDate) == false;
				case ReferencePropertyId.Additions:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Additions) == false;
				case ReferencePropertyId.Affiliation:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Affiliation) == false;
				case ReferencePropertyId.ArxivId:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.ArxivId) == false;
				case ReferencePropertyId.Authors:
					// The GUIDs are computed before the type test and are used only when value is
					// not already an IEnumerable<Person>; a typed sequence takes precedence over
					// any ids.
					var authorIds = GuidUtility.ToGuids(value);
					var authors = value is IEnumerable<Person> p ? p : authorIds.GetEntitiesFromIds(item.Project, id => item.Project.Persons.FindId(id));
					// The comparison is against the private _authors field of item rather than a
					// public property.
					return SequenceEqualityComparer<Person>.Default.Equals(authors, item._authors) == false;
				case ReferencePropertyId.BibTeXKey:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.BibTeXKey) == false;
				case ReferencePropertyId.CitationKey:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CitationKey) == false;
				case ReferencePropertyId.CitationKeyUpdateType:
					// UpdateType.Automatic is passed to EnumUtility.WillUpdate alongside the
					// current value; ShortTitleUpdateType uses the same argument.
					return EnumUtility.WillUpdate(value, () => item.CitationKeyUpdateType, UpdateType.Automatic);
				case ReferencePropertyId.Categories:
					var categoriesIds = GuidUtility.ToGuids(value);
					// Categories are resolved through AllCategories, not a top-level category
					// list, so an id of a nested category is still found.
					var categories = value is IEnumerable<Category> c ? c : categoriesIds.GetEntitiesFromIds(item.Project, id => item.Project.AllCategories.FindId(id));
					return SequenceEqualityComparer<Category>.Default.Equals(categories, item._categories) == false;
				case ReferencePropertyId.Collaborators:
					var collaboratorsIds = GuidUtility.ToGuids(value);
					// Collaborators, Editors, Organizations, OthersInvolved and Translators all
					// resolve ids through Project.Persons and compare as Person sequences, each
					// against its own backing field.
					var collaborators = value is IEnumerable<Person> cp ? cp : collaboratorsIds.GetEntitiesFromIds(item.Project, id => item.Project.Persons.FindId(id));
					return SequenceEqualityComparer<Person>.Default.Equals(collaborators, item._collaborators) == false;
				case ReferencePropertyId.CoverPath:
					// Anything that is not already a LinkedResource goes through the explicit
					// conversion from its string form; a null value passes a null string to that
					// conversion.
					var cover = value is LinkedResource r ? r : (LinkedResource)value?.ToString();
					// Equality is decided by the current CoverPath's own Equals, so item.CoverPath
					// must not be null here.
					return item.CoverPath.Equals(cover) == false;
				case ReferencePropertyId.CustomField1:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CustomField1) == false;
				case ReferencePropertyId.CustomField2:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CustomField2) == false;
				case ReferencePropertyId.CustomField3:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CustomField3) == false;
				case ReferencePropertyId.CustomField4:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CustomField4) == false;
				case ReferencePropertyId.CustomField5:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CustomField5) == false;
				case ReferencePropertyId.CustomField6:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CustomField6) == false;
				case ReferencePropertyId.CustomField7:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CustomField7) == false;
				case ReferencePropertyId.CustomField8:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CustomField8) == false;
				case ReferencePropertyId.CustomField9:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CustomField9) == false;
				case ReferencePropertyId.Date:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Date) == false;
				case ReferencePropertyId.Date2:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Date2) == false;
				case ReferencePropertyId.Doi:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Doi) == false;
				case ReferencePropertyId.Edition:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Edition) == false;
				case ReferencePropertyId.Editors:
					var editorsIds = GuidUtility.ToGuids(value);
					var editors = value is IEnumerable<Person> e ? e : editorsIds.GetEntitiesFromIds(item.Project, id => item.Project.Persons.FindId(id));
					return SequenceEqualityComparer<Person>.Default.Equals(editors, item._editors) == false;
				case ReferencePropertyId.Evaluation:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Evaluation.Text) == false;
				case ReferencePropertyId.EvaluationHtml:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Evaluation.TextHtml) == false;
				case ReferencePropertyId.EvaluationRtf:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Evaluation.TextRtf) == false;
				case ReferencePropertyId.Groups:
					var groupIds = GuidUtility.ToGuids(value);
					var groups = value is IEnumerable<Group> g ? g : groupIds.GetEntitiesFromIds(item.Project, id => item.Project.Groups.FindId(id));
					return SequenceEqualityComparer<Group>.Default.Equals(groups, item._groups) == false;
				case ReferencePropertyId.HasLabel1:
					// false is passed to TableFieldDescriptor.WillUpdateBool alongside the current
					// flag; HasLabel2 uses the same argument.
					return TableFieldDescriptor.WillUpdateBool(value, () => item.HasLabel1, false);
				case ReferencePropertyId.HasLabel2:
					return TableFieldDescriptor.WillUpdateBool(value, () => item.HasLabel2, false);
				case ReferencePropertyId.Isbn:
					// Unlike the text fields, Isbn is compared with the stored value's own Equals
					// against the value's string form, so the Isbn type decides whether a string
					// matches; a null value passes null to that Equals.
					var isbn = item.Isbn;
					return isbn.Equals(value?.ToString()) == false;
				case ReferencePropertyId.Keywords:
					var keywordIds = GuidUtility.ToGuids(value);
					var keywords = value is IEnumerable<Keyword> k ? k : keywordIds.GetEntitiesFromIds(item.Project, id => item.Project.Keywords.FindId(id));
					return SequenceEqualityComparer<Keyword>.Default.Equals(keywords, item._keywords) == false;
				case ReferencePropertyId.Language:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Language) == false;
				case ReferencePropertyId.LanguageCode:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.LanguageCode) == false;
				case ReferencePropertyId.Locations:
					var locationIds = GuidUtility.ToGuids(value);
					// Locations are resolved through AllLocations rather than a narrower list.
					var locations = value is IEnumerable<Location> l ? l : locationIds.GetEntitiesFromIds(item.Project, id => item.Project.AllLocations.FindId(id));
					return SequenceEqualityComparer<Location>.Default.Equals(locations, item._locations) == false;
				case ReferencePropertyId.Notes:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Notes) == false;
				case ReferencePropertyId.Number:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Number) == false;
				case ReferencePropertyId.NumberOfVolumes:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.NumberOfVolumes) == false;
				case ReferencePropertyId.OnlineAddress:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.OnlineAddress) == false;
				case ReferencePropertyId.Organizations:
					var organizationIds = GuidUtility.ToGuids(value);
					// Organizations are held as Person entities, so their ids are looked up in
					// Project.Persons like authors.
					var organizations = value is IEnumerable<Person> o ? o : organizationIds.GetEntitiesFromIds(item.Project, id => item.Project.Persons.FindId(id));
					return SequenceEqualityComparer<Person>.Default.Equals(organizations, item._organizations) == false;
				case ReferencePropertyId.OriginalCheckedBy:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.OriginalCheckedBy) == false;
				case ReferencePropertyId.OriginalPublication:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.OriginalPublication) == false;
				case ReferencePropertyId.OthersInvolved:
					var othersInvolvedIds = GuidUtility.ToGuids(value);
					var othersInvolved = value is IEnumerable<Person> opt ? opt : othersInvolvedIds.GetEntitiesFromIds(item.Project, id => item.Project.Persons.FindId(id));
					return SequenceEqualityComparer<Person>.Default.Equals(othersInvolved, item._othersInvolved) == false;
				case ReferencePropertyId.PageCount:
					var pageCount = item.PageCount;
					// PageCount follows the Isbn pattern: the stored value's Equals receives the
					// value's string form.
					return pageCount.Equals(value?.ToString()) == false;
				case ReferencePropertyId.PageRange:
					// A null value means clearing, which is a change only when the current range
					// is not PageRange.Empty.
					if (value is null) return item.PageRange != ZenlaNia.PageRange.Empty;
					// A PageRange is used as is; any other value is turned into text and passed to
					// Update on the current range, so the parsed range is built from the item's
					// existing one before being compared.
					var pageRange = value is PageRange pr ? pr : item.PageRange.Update(value?.ToString());
					return pageRange.Equals(item.PageRange) == false;
				case ReferencePropertyId.ParallelTitle:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.ParallelTitle) == false;
				case ReferencePropertyId.ParentReference:
					// Ids are checked first: when ToGuids yields any GUID, only the first is used
					// and a Reference passed as value is ignored.
					var parentReferenceId = GuidUtility.ToGuids(value);
					Reference parentReference = null;
					// When neither branch applies, parentReference stays null and the result is
					// true only if the item currently has a parent.
					if (parentReferenceId is not null && parentReferenceId.Any())
					{
						var id = parentReferenceId.FirstOrDefault();
						// A lookup miss leaves parentReference null, so an unknown id compares
						// like clearing the parent. Example: the item has a parent and the id is
						// not in References, so the method returns true.
						parentReference = item.Project.References.FindId(id);
						// The != true test also reports the miss when there is no
						// PersistenceManager or no entity state; only an explicit Deleted flag
						// suppresses it, since a deleted entity is expected to be absent.
						if (parentReference is null && (item.Project.PersistenceManager?.GetEntityState(id)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) != true))
						{
							var exception = new ProjectDatabaseInconsistencyException($"Inconsistency found. Reference with ID {id} was not found in project.");
							// The exception is only tracked, never thrown, so the method still
							// returns a result.
							Telemetry.TrackException(exception);
						}
					}
					else if (value is Reference pref)
						parentReference = pref;

					// The result rests on the != operator between the current parent and the
					// resolved one, with null on either side allowed.
					return item.ParentReference != parentReference;
				case ReferencePropertyId.Periodical:
					// Periodical repeats the ParentReference pattern: first GUID wins, a miss is
					// reported unless deleted, and a Periodical instance is used only when no ids
					// are found.
					var periodicalId = GuidUtility.ToGuids(value);
					Periodical periodical = null;
					if (periodicalId is not null && periodicalId.Any())
					{
						var id = periodicalId.FirstOrDefault();
						periodical = item.Project.Periodicals.FindId(id);
						if (periodical is null && (item.Project.PersistenceManager?.GetEntityState(id)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) != true))
						{
							// Reported, not thrown; periodical stays null and the comparison below
							// runs as if clearing.
							var exception = new ProjectDatabaseInconsistencyException($"Inconsistency found. Periodical with ID {id} was not found in project.");
							Telemetry.TrackException(exception);
						}
					}
					else if (value is Periodical pe)
						periodical = pe;

					// With periodical null after a miss, this yields true whenever the item
					// currently has a periodical.
					return item.Periodical != periodical;
				case ReferencePropertyId.PlaceOfPublication:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.PlaceOfPublication) == false;
				case ReferencePropertyId.PmcId:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.PmcId) == false;
				case ReferencePropertyId.Price:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Price) == false;
				case ReferencePropertyId.Publishers:
					var publisherIds = GuidUtility.ToGuids(value);
					// Publishers resolve ids through Project.Publishers and compare against the
					// private _publishers list.
					var publisher = value is IEnumerable<Publisher> p1 ? p1 : publisherIds.GetEntitiesFromIds(item.Project, id => item.Project.Publishers.FindId(id));
					return SequenceEqualityComparer<Publisher>.Default.Equals(publisher, item._publishers) == false;
				case ReferencePropertyId.PubMedId:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.PubMedId) == false;
				case ReferencePropertyId.Quotations:
					var quationsIds = GuidUtility.ToGuids(value);
					// Quotations are looked up across AllKnowledgeItems, so the ids must belong to
					// knowledge items of the project.
					var quotations = value is IEnumerable<KnowledgeItem> k1 ? k1 : quationsIds.GetEntitiesFromIds(item.Project, id => item.Project.AllKnowledgeItems.FindId(id));
					return SequenceEqualityComparer<KnowledgeItem>.Default.Equals(quotations, item._quotations) == false;
				case ReferencePropertyId.Rating:
					// The cast unboxes value as short?, so value must be null or a boxed short; a
					// boxed int throws InvalidCastException. Null counts as 0, so clearing a
					// rating of 0 reports no change.
					return item.Rating != ((short?)value ?? (short)0);
				case ReferencePropertyId.ReferenceType:
					// Null maps to the Unknown reference type, a string is looked up by
					// GetReferenceType, and anything else must be a ReferenceType or the cast
					// throws.
					var referenceType = value is null ? ZenlaNia.Citavi.ReferenceType.GetReferenceType(ReferenceTypeId.Unknown) : value is string ? ZenlaNia.Citavi.ReferenceType.GetReferenceType(value.ToString()) : (ReferenceType)value;
					return referenceType != item.ReferenceType;
				case ReferencePropertyId.SeriesTitle:
					// SeriesTitle repeats the single-link pattern, resolving the first GUID in
					// Project.SeriesTitles.
					var seriesTitleId = GuidUtility.ToGuids(value);
					SeriesTitle seriesTitle = null;
					if (seriesTitleId is not null && seriesTitleId.Any())
					{
						var id = seriesTitleId.FirstOrDefault();
						seriesTitle = item.Project.SeriesTitles.FindId(id);
						// As in the cases above, an absent id is reported unless the persistence
						// manager marks it Deleted.
						if (seriesTitle is null && (item.Project.PersistenceManager?.GetEntityState(id)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) != true))
						{
							var exception = new ProjectDatabaseInconsistencyException($"Inconsistency found. SeriesTitle with ID {id} was not found in project.");
							Telemetry.TrackException(exception);
						}
					}
					else if (value is SeriesTitle st)
						seriesTitle = st;

					// After a miss seriesTitle is null, so the answer is whether the item
					// currently has a series title.
					return item.SeriesTitle != seriesTitle;
				// Null, or a value whose ToString is empty, returns false at once, whatever the
				// current ShortTitle holds.
				case ReferencePropertyId.ShortTitle:
					if (string.IsNullOrEmpty(value?.ToString())) return false; // Updating ShortTitle to empty strings is not allowed
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.ShortTitle) == false;
				case ReferencePropertyId.ShortTitleUpdateType:
					// Same comparison as CitationKeyUpdateType, with UpdateType.Automatic passed
					// to EnumUtility.WillUpdate.
					return EnumUtility.WillUpdate(value, () => item.ShortTitleUpdateType, UpdateType.Automatic);
				case ReferencePropertyId.SourceOfBibliographicInformation:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.SourceOfBibliographicInformation) == false;
				case ReferencePropertyId.SpecificField1:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.SpecificField1) == false;
				case ReferencePropertyId.SpecificField2:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.SpecificField2) == false;
				case ReferencePropertyId.SpecificField3:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.SpecificField3) == false;
				case ReferencePropertyId.SpecificField4:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.SpecificField4) == false;
				case ReferencePropertyId.SpecificField5:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.SpecificField5) == false;
				case ReferencePropertyId.SpecificField6:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.SpecificField6) == false;
				case ReferencePropertyId.SpecificField7:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.SpecificField7) == false;
				case ReferencePropertyId.StorageMedium:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.StorageMedium) == false;
				case ReferencePropertyId.Subtitle:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Subtitle) == false;
				case ReferencePropertyId.SubtitleTagged:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.SubtitleTagged) == false;
				case ReferencePropertyId.TableOfContents:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TableOfContents.Text) == false;
				case ReferencePropertyId.TableOfContentsHtml:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TableOfContents.TextHtml) == false;
				case ReferencePropertyId.TableOfContentsRtf:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TableOfContents.TextRtf) == false;
				case ReferencePropertyId.Tasks:
					var taskIds = GuidUtility.ToGuids(value);
					// Tasks resolve ids through AllTaskItems and compare against the private
					// _tasks list.
					var tasks = value is IEnumerable<TaskItem> t ? t : taskIds.GetEntitiesFromIds(item.Project, id => item.Project.AllTaskItems.FindId(id));
					return SequenceEqualityComparer<TaskItem>.Default.Equals(tasks, item._tasks) == false;
				case ReferencePropertyId.TextLinks:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TextLinks) == false;
				case ReferencePropertyId.Title:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Title) == false;
				case ReferencePropertyId.TitleTagged:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TitleTagged) == false;
				case ReferencePropertyId.TitleInOtherLanguages:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TitleInOtherLanguages) == false;
				case ReferencePropertyId.TitleSupplement:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TitleSupplement) == false;
				case ReferencePropertyId.TitleSupplementTagged:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TitleSupplementTagged) == false;
				case ReferencePropertyId.Translators:
					var translatorIds = GuidUtility.ToGuids(value);
					var translators = value is IEnumerable<Person> trp ? trp : translatorIds.GetEntitiesFromIds(item.Project, id => item.Project.Persons.FindId(id));
					return SequenceEqualityComparer<Person>.Default.Equals(translators, item._translators) == false;
				case ReferencePropertyId.TranslatedTitle:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TranslatedTitle) == false;
				case ReferencePropertyId.UniformTitle:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.UniformTitle) == false;
				case ReferencePropertyId.Volume:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Volume) == false;
				case ReferencePropertyId.Year:
					return NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Year) == false;
				default:
					// Any PropertyId without a case here throws, so a new ReferencePropertyId
					// member needs its own case before its descriptor can be checked.
					throw new NotImplementedException($"{nameof(ReferencePropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
			}
		}

		#endregion Methods
	}
}
