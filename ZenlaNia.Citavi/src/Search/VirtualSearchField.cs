/*
 * Builds a fixed catalogue of search fields, once, when the class is first used, and resolves
 * typed field keys to them. The static constructor creates one instance per listed field type.
 * Each instance constructor fills two descriptor lists, one for text, number and date matching and
 * one for null and exists checks, sets a few flags, and registers its keys in a shared
 * case-insensitive dictionary. During construction, a key already taken by an earlier field is not
 * overwritten. The lookups and SetProjectSpecificSearchFieldKeys share _lockObj; that method
 * rebuilds the keys of the nine custom fields from a given project.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Search
{
    /// <summary>
    /// Only the private constructor creates instances, and only the static constructor calls it, so
    /// the set of fields is fixed once the type is initialised. Callers get instances through the
    /// static lookups by type or by key. An instance's own fields are written only during
    /// construction. The only state that changes later is the shared key dictionary, which
    /// SetProjectSpecificSearchFieldKeys edits for the custom fields.
    /// </summary>
    public class VirtualSearchField
    {
        /// <summary>
        /// Maps each constructed field type to its single instance. The instance constructor adds
        /// to it before its switch runs. Dictionary.Add throws ArgumentException on a repeated key,
        /// so constructing the same type twice would fail type initialisation.
        /// </summary>
        private static Dictionary<VirtualSearchFieldType, VirtualSearchField> _allSearchFields = new Dictionary<VirtualSearchFieldType, VirtualSearchField>();
        /// <summary>
        /// Resolves typed keys to fields. Because of OrdinalIgnoreCase, "T1" and "t1" are the same
        /// entry, so a key held by one field blocks every case variant of it for later fields. Keys
        /// come from shortcuts, the invariant enum name, localized enum names and reference-type
        /// labels. For the custom fields they also come from the labels of the current project.
        /// </summary>
        private static Dictionary<string, VirtualSearchField> _virtualSearchFieldKeyDictionary = new Dictionary<string, VirtualSearchField>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds the last non-null project passed to SetProjectSpecificSearchFieldKeys. A null
        /// argument returns before this is written.
        /// </summary>
        private static Project _project;
        /// <summary>
        /// Guards the two GetVirtualSearchField overloads and the key rewriting in
        /// SetProjectSpecificSearchFieldKeys. A C# lock can be re-entered on the same thread. That
        /// method depends on this when it calls GetVirtualSearchField(type) while it already holds
        /// the lock.
        /// </summary>
        private static object _lockObj = new object();

        /// <summary>
        /// Only some cases of the constructor switch set this to true, and it is exposed through
        /// Hidden. It has no effect on key registration, so a hidden field can still be resolved by
        /// its enum name or localized name.
        /// </summary>
        private bool _hidden = false;
        /// <summary>
        /// Reference property whose label for each reference type is registered as an extra key
        /// after the switch. It stays null for most types, and then the whole label pass is
        /// skipped.
        /// </summary>
        private ReferencePropertyDescriptor _labelProperty = null;
        /// <summary>
        /// Descriptors returned by NullExistsProperties, filled through AddNullExistsProperty and
        /// AddCombinedProperty. This list is kept apart from the text list because many cases need
        /// only one of the two. Cover, for example, puts CoverPath only here, while the
        /// person-based fields put the name parts only in the text list.
        /// </summary>
        private List<ICitaviPropertyDescriptor> _nullExistsProperties;
        /// <summary>
        /// Descriptors returned by TextNumberDateProperties and listed by Description, filled
        /// through AddTextNumberDateProperty and AddCombinedProperty. They stay in insertion order.
        /// Description sorts its own output, so the order here matters only to callers of the
        /// property.
        /// </summary>
        private List<ICitaviPropertyDescriptor> _textNumberDateProperties;
        /// <summary>
        /// Short key such as "t1" or "ki". Every case that sets it also passes the same string to
        /// AddKey. SetProjectSpecificSearchFieldKeys registers it again for the custom fields after
        /// it has removed their keys.
        /// </summary>
        private string _shortcut = null;
        /// <summary>
        /// The enum value this instance represents. The constructor, Description, Group and
        /// IsEntityMatch each switch on it.
        /// </summary>
        private VirtualSearchFieldType _virtualSearchFieldType;

        /// <summary>
        /// Runs once, after the static field initializers above, so both dictionaries and the lock
        /// object exist before the first instance constructor uses them. The call order settles key
        /// conflicts: an earlier field keeps a shared key and a later field loses it without
        /// notice. An exception from any instance constructor escapes here, and the runtime then
        /// reports TypeInitializationException on every later use of the class.
        /// </summary>
        static VirtualSearchField()
        {
            // The new instance is not kept here. Its constructor registers it in _allSearchFields,
            // so creating it is the registration.
            new VirtualSearchField(VirtualSearchFieldType.Abstract);
            new VirtualSearchField(VirtualSearchFieldType.AccessDate);
            new VirtualSearchField(VirtualSearchFieldType.Additions);
            new VirtualSearchField(VirtualSearchFieldType.Abbreviation);
            new VirtualSearchField(VirtualSearchFieldType.Affiliation);
            new VirtualSearchField(VirtualSearchFieldType.ArxivId);
            new VirtualSearchField(VirtualSearchFieldType.Authors);
            new VirtualSearchField(VirtualSearchFieldType.AuthorsOrEditorsOrOrganizations);
            new VirtualSearchField(VirtualSearchFieldType.BibTeXKey);
            new VirtualSearchField(VirtualSearchFieldType.CallNumber);
            new VirtualSearchField(VirtualSearchFieldType.Categories);
            new VirtualSearchField(VirtualSearchFieldType.CategoryFullName);
            new VirtualSearchField(VirtualSearchFieldType.CitationKey);
            new VirtualSearchField(VirtualSearchFieldType.Collaborators);
            new VirtualSearchField(VirtualSearchFieldType.CoreStatement);
            new VirtualSearchField(VirtualSearchFieldType.Cover);
            new VirtualSearchField(VirtualSearchFieldType.CreatedBy);
            new VirtualSearchField(VirtualSearchFieldType.CreatedOn);
            new VirtualSearchField(VirtualSearchFieldType.CreatedOrModifiedBy);
            new VirtualSearchField(VirtualSearchFieldType.CreatedOrModifiedOn);
            new VirtualSearchField(VirtualSearchFieldType.CustomField1);
            new VirtualSearchField(VirtualSearchFieldType.CustomField2);
            new VirtualSearchField(VirtualSearchFieldType.CustomField3);
            new VirtualSearchField(VirtualSearchFieldType.CustomField4);
            new VirtualSearchField(VirtualSearchFieldType.CustomField5);
            new VirtualSearchField(VirtualSearchFieldType.CustomField6);
            new VirtualSearchField(VirtualSearchFieldType.CustomField7);
            new VirtualSearchField(VirtualSearchFieldType.CustomField8);
            new VirtualSearchField(VirtualSearchFieldType.CustomField9);
            new VirtualSearchField(VirtualSearchFieldType.Date);
            new VirtualSearchField(VirtualSearchFieldType.Date2);
            new VirtualSearchField(VirtualSearchFieldType.DateFields);
            new VirtualSearchField(VirtualSearchFieldType.Doi);
            new VirtualSearchField(VirtualSearchFieldType.DueDate);
            new VirtualSearchField(VirtualSearchFieldType.Edition);
            new VirtualSearchField(VirtualSearchFieldType.Editors);
            new VirtualSearchField(VirtualSearchFieldType.ElectronicLocations);
            new VirtualSearchField(VirtualSearchFieldType.EntityLinksAsSource);
            new VirtualSearchField(VirtualSearchFieldType.Evaluation);
            new VirtualSearchField(VirtualSearchFieldType.FirstName);
            new VirtualSearchField(VirtualSearchFieldType.FormattedReference);
            new VirtualSearchField(VirtualSearchFieldType.Full);
            new VirtualSearchField(VirtualSearchFieldType.FullText);
            new VirtualSearchField(VirtualSearchFieldType.GroupFullName);
            new VirtualSearchField(VirtualSearchFieldType.GroupList);
            new VirtualSearchField(VirtualSearchFieldType.Groups);
            new VirtualSearchField(VirtualSearchFieldType.HasLabel1);
            new VirtualSearchField(VirtualSearchFieldType.HasLabel2);
            new VirtualSearchField(VirtualSearchFieldType.ImageDescription);
            new VirtualSearchField(VirtualSearchFieldType.Id);
            new VirtualSearchField(VirtualSearchFieldType.Importance);
            new VirtualSearchField(VirtualSearchFieldType.Isbn);
            new VirtualSearchField(VirtualSearchFieldType.Issn);
            new VirtualSearchField(VirtualSearchFieldType.KeywordFullName);
            new VirtualSearchField(VirtualSearchFieldType.KeywordList);
            new VirtualSearchField(VirtualSearchFieldType.Keywords);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeFields);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItemCategories);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItemGroups);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItemKeywords);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItems);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItemsModifiedBy);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItemsModifiedOn);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItemsFile);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItemsText);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItemsGoTo);
            new VirtualSearchField(VirtualSearchFieldType.KnowledgeItemType);
            new VirtualSearchField(VirtualSearchFieldType.Language);
            new VirtualSearchField(VirtualSearchFieldType.LastName);
            new VirtualSearchField(VirtualSearchFieldType.LocalAndLanLocations);
            new VirtualSearchField(VirtualSearchFieldType.Library);
            new VirtualSearchField(VirtualSearchFieldType.LibraryFullName);
            new VirtualSearchField(VirtualSearchFieldType.LibraryList);
            new VirtualSearchField(VirtualSearchFieldType.LibraryLocations);
            new VirtualSearchField(VirtualSearchFieldType.MiddleName);
            new VirtualSearchField(VirtualSearchFieldType.ModifiedBy);
            new VirtualSearchField(VirtualSearchFieldType.ModifiedOn);
            new VirtualSearchField(VirtualSearchFieldType.Notes);
            new VirtualSearchField(VirtualSearchFieldType.Number);
            new VirtualSearchField(VirtualSearchFieldType.NumberOfVolumes);
            new VirtualSearchField(VirtualSearchFieldType.OnlineAddress);
            new VirtualSearchField(VirtualSearchFieldType.Organizations);
            new VirtualSearchField(VirtualSearchFieldType.OriginalCheckedBy);
            new VirtualSearchField(VirtualSearchFieldType.OriginalPublication);
            new VirtualSearchField(VirtualSearchFieldType.OthersInvolved);
            new VirtualSearchField(VirtualSearchFieldType.PageCount);
            new VirtualSearchField(VirtualSearchFieldType.PageRange);
            new VirtualSearchField(VirtualSearchFieldType.ParallelTitle);
            new VirtualSearchField(VirtualSearchFieldType.ParentReference);
            // EntityLinksAsTarget is created here rather than next to EntityLinksAsSource. Moving
            // any line in this list changes which field wins a key that two fields would both
            // register.
            new VirtualSearchField(VirtualSearchFieldType.EntityLinksAsTarget);
            new VirtualSearchField(VirtualSearchFieldType.Periodical);
            new VirtualSearchField(VirtualSearchFieldType.PeriodicalFullName);
            new VirtualSearchField(VirtualSearchFieldType.PeriodicalList);
            new VirtualSearchField(VirtualSearchFieldType.PersonAbbreviation);
            new VirtualSearchField(VirtualSearchFieldType.PersonFields);
            new VirtualSearchField(VirtualSearchFieldType.PersonFullName);
            new VirtualSearchField(VirtualSearchFieldType.PersonList);
            new VirtualSearchField(VirtualSearchFieldType.PersonSex);
            new VirtualSearchField(VirtualSearchFieldType.PlaceOfPublication);
            new VirtualSearchField(VirtualSearchFieldType.PmcId);
            new VirtualSearchField(VirtualSearchFieldType.Prefix);
            new VirtualSearchField(VirtualSearchFieldType.Price);
            new VirtualSearchField(VirtualSearchFieldType.PrivateCollectionLocations);
            new VirtualSearchField(VirtualSearchFieldType.ProjectTasks);
            new VirtualSearchField(VirtualSearchFieldType.PublisherFullName);
            new VirtualSearchField(VirtualSearchFieldType.PublisherList);
            new VirtualSearchField(VirtualSearchFieldType.Publishers);
            new VirtualSearchField(VirtualSearchFieldType.PubMedId);
            new VirtualSearchField(VirtualSearchFieldType.Quotations);
            new VirtualSearchField(VirtualSearchFieldType.QuotationsFile);
            new VirtualSearchField(VirtualSearchFieldType.QuotationsText);
            new VirtualSearchField(VirtualSearchFieldType.QuotationType);
            new VirtualSearchField(VirtualSearchFieldType.Rating);
            new VirtualSearchField(VirtualSearchFieldType.ReferenceCategories);
            new VirtualSearchField(VirtualSearchFieldType.ReferencesCreatedBy);
            new VirtualSearchField(VirtualSearchFieldType.ReferencesCreatedOn);
            new VirtualSearchField(VirtualSearchFieldType.ReferencesCreatedOrModifiedBy);
            new VirtualSearchField(VirtualSearchFieldType.ReferencesCreatedOrModifiedOn);
            new VirtualSearchField(VirtualSearchFieldType.ReferenceGroups);
            new VirtualSearchField(VirtualSearchFieldType.ReferenceKeywords);
            new VirtualSearchField(VirtualSearchFieldType.ReferenceIdentifiers);
            new VirtualSearchField(VirtualSearchFieldType.ReferencesModifiedBy);
            new VirtualSearchField(VirtualSearchFieldType.ReferencesModifiedOn);
            new VirtualSearchField(VirtualSearchFieldType.ReferenceTasks);
            new VirtualSearchField(VirtualSearchFieldType.ReferenceType);
            new VirtualSearchField(VirtualSearchFieldType.ReferencesGoTo);
            new VirtualSearchField(VirtualSearchFieldType.TextLinks);
            new VirtualSearchField(VirtualSearchFieldType.Translators);
            new VirtualSearchField(VirtualSearchFieldType.SeriesTitle);
            new VirtualSearchField(VirtualSearchFieldType.SeriesTitleFullName);
            new VirtualSearchField(VirtualSearchFieldType.SeriesTitleList);
            new VirtualSearchField(VirtualSearchFieldType.ShortTitle);
            new VirtualSearchField(VirtualSearchFieldType.SourceOfBibliographicInformation);
            new VirtualSearchField(VirtualSearchFieldType.SpecificField1);
            new VirtualSearchField(VirtualSearchFieldType.SpecificField2);
            new VirtualSearchField(VirtualSearchFieldType.SpecificField3);
            new VirtualSearchField(VirtualSearchFieldType.SpecificField4);
            new VirtualSearchField(VirtualSearchFieldType.SpecificField5);
            new VirtualSearchField(VirtualSearchFieldType.SpecificField6);
            new VirtualSearchField(VirtualSearchFieldType.SpecificField7);
            new VirtualSearchField(VirtualSearchFieldType.StandardAbbreviation);
            new VirtualSearchField(VirtualSearchFieldType.State);
            new VirtualSearchField(VirtualSearchFieldType.StorageMedium);
            new VirtualSearchField(VirtualSearchFieldType.Subtitle);
            new VirtualSearchField(VirtualSearchFieldType.Suffix);
            new VirtualSearchField(VirtualSearchFieldType.TableOfContents);
            new VirtualSearchField(VirtualSearchFieldType.TaskFields);
            new VirtualSearchField(VirtualSearchFieldType.TaskItemsAssignedTo);
            new VirtualSearchField(VirtualSearchFieldType.TaskItemsAssignedOn);
            new VirtualSearchField(VirtualSearchFieldType.TaskItemsModifiedBy);
            new VirtualSearchField(VirtualSearchFieldType.TaskItemsModifiedOn);
            new VirtualSearchField(VirtualSearchFieldType.Tasks);
            new VirtualSearchField(VirtualSearchFieldType.Text);
            new VirtualSearchField(VirtualSearchFieldType.Thoughts);
            new VirtualSearchField(VirtualSearchFieldType.ThoughtsFile);
            new VirtualSearchField(VirtualSearchFieldType.ThoughtsText);
            new VirtualSearchField(VirtualSearchFieldType.Title);
            new VirtualSearchField(VirtualSearchFieldType.TitleData);
            new VirtualSearchField(VirtualSearchFieldType.TitleFields);
            new VirtualSearchField(VirtualSearchFieldType.TitleInOtherLanguages);
            new VirtualSearchField(VirtualSearchFieldType.TitleSupplement);
            new VirtualSearchField(VirtualSearchFieldType.TranslatedTitle);
            new VirtualSearchField(VirtualSearchFieldType.UniformTitle);
            new VirtualSearchField(VirtualSearchFieldType.UpdateType);
            new VirtualSearchField(VirtualSearchFieldType.UserAbbreviation1);
            new VirtualSearchField(VirtualSearchFieldType.UserAbbreviation2);
            new VirtualSearchField(VirtualSearchFieldType.Volume);
            new VirtualSearchField(VirtualSearchFieldType.WebLocations);
            new VirtualSearchField(VirtualSearchFieldType.WordAddInKnowledgeItemsByCategory);
            new VirtualSearchField(VirtualSearchFieldType.WordAddInKnowledgeItemsByKeyword);
            new VirtualSearchField(VirtualSearchFieldType.WordAddInReferencesByCategory);
            new VirtualSearchField(VirtualSearchFieldType.WordAddInReferencesByKeyword);
            new VirtualSearchField(VirtualSearchFieldType.Year);
            new VirtualSearchField(VirtualSearchFieldType.YearResolved);
        }

        /// <summary>
        /// Builds one field in three steps. It registers the instance by type, fills the descriptor
        /// lists and flags in the switch, then gathers name and label keys and registers those not
        /// yet taken. It is private, so the static constructor is the only caller.
        /// </summary>
        private VirtualSearchField(VirtualSearchFieldType virtualSearchFieldType)
        {
            _virtualSearchFieldType = virtualSearchFieldType;
            // Both lists must exist before the switch, because every Add* helper appends to them.
            // A type with no matching case keeps both lists empty, and Description then returns an
            // empty string for it.
            _textNumberDateProperties = new List<ICitaviPropertyDescriptor>();
            _nullExistsProperties = new List<ICitaviPropertyDescriptor>();

            // Registering before the switch makes the instance reachable by type while its keys
            // are still being added.
            _allSearchFields.Add(virtualSearchFieldType, this);

            // Each case calls AddCombinedProperty for a descriptor that belongs in both lists and
            // AddTextNumberDateProperty or AddNullExistsProperty for one list only. A case may
            // also set a shortcut, a label property or the hidden flag. Cases are matched only by
            // type, so their order in the switch has no effect.
            switch (virtualSearchFieldType)
            {
                // Abstract is the first instance built. "abs" and its other keys therefore win
                // over any later field that would register the same text in any letter case.
                case VirtualSearchFieldType.Abstract:
                    AddCombinedProperty(ReferencePropertyDescriptor.Abstract);
                    AddKey("abs");
                    _shortcut = "abs";
                    break;

                case VirtualSearchFieldType.AccessDate:
                    AddCombinedProperty(ReferencePropertyDescriptor.AccessDate);
                    break;

                case VirtualSearchFieldType.Additions:
                    AddCombinedProperty(ReferencePropertyDescriptor.Additions);
                    break;

                case VirtualSearchFieldType.Abbreviation:
                    AddCombinedProperty(LibraryPropertyDescriptor.Abbreviation);
                    break;

                case VirtualSearchFieldType.Affiliation:
                    AddCombinedProperty(ReferencePropertyDescriptor.Affiliation);
                    break;

                case VirtualSearchFieldType.ArxivId:
                    AddCombinedProperty(ReferencePropertyDescriptor.ArxivId);
                    break;

                // The six person name parts go into the text list only. The reference-side Authors
                // descriptor goes into both lists, through two separate calls. Collaborators,
                // Editors, Organizations, OthersInvolved and Translators use the same shape, with
                // their own role descriptor in place of Authors.
                case VirtualSearchFieldType.Authors:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FirstName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.LastName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.MiddleName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Suffix);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Authors);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Authors);
                    // With a label property set, the key pass after the switch also registers the
                    // label each reference type uses for Authors, in each installed UI culture.
                    _labelProperty = ReferencePropertyDescriptor.Authors;
                    break;

                // Same descriptors as Authors, except that the role descriptor is the combined
                // one. No label property is set, so no reference-type labels become keys for this
                // field.
                case VirtualSearchFieldType.AuthorsOrEditorsOrOrganizations:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FirstName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.LastName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.MiddleName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Suffix);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations);
                    AddNullExistsProperty(ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations);
                    break;

                case VirtualSearchFieldType.BibTeXKey:
                    AddCombinedProperty(ReferencePropertyDescriptor.BibTeXKey);
                    break;

                case VirtualSearchFieldType.CallNumber:
                    AddCombinedProperty(LocationPropertyDescriptor.CallNumber);
                    break;

                // Covers category links on both knowledge items and references, each also in the
                // presence list, plus category full names for text matching. ReferenceCategories
                // and KnowledgeItemCategories below each keep one side.
                case VirtualSearchFieldType.Categories:
                    AddTextNumberDateProperty(CategoryPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Categories);
                    AddNullExistsProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Categories);
                    AddKey("c");
                    _shortcut = "c";
                    break;

                // Hidden and holding only the category full name in the text list, so
                // NullExistsProperties is empty for it. Its keys come only from the enum-name pass
                // after the switch.
                case VirtualSearchFieldType.CategoryFullName:
                    AddTextNumberDateProperty(CategoryPropertyDescriptor.FullName);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.CitationKey:
                    AddCombinedProperty(ReferencePropertyDescriptor.CitationKey);
                    break;

                case VirtualSearchFieldType.Collaborators:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FirstName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.LastName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.MiddleName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Suffix);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Collaborators);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Collaborators);
                    _labelProperty = ReferencePropertyDescriptor.Collaborators;
                    break;

                case VirtualSearchFieldType.CoreStatement:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    break;

                // Holds only a presence check on CoverPath. The text list stays empty, which is
                // why Description returns a fixed resource string for Cover.
                case VirtualSearchFieldType.Cover:
                    AddNullExistsProperty(ReferencePropertyDescriptor.CoverPath);
                    break;

                // Lists the same-named descriptor from eleven entity kinds, each in both lists.
                // CreatedOn, ModifiedBy and ModifiedOn below use the same eleven kinds.
                case VirtualSearchFieldType.CreatedBy:
                    AddCombinedProperty(GroupPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(KeywordPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(LibraryPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(LocationPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(PersonPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(PublisherPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(ReferencePropertyDescriptor.CreatedBy);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.CreatedBy);
                    AddCombinedProperty(TaskItemPropertyDescriptor.CreatedBy);
                    break;

                case VirtualSearchFieldType.CreatedOn:
                    AddCombinedProperty(GroupPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(KeywordPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(LibraryPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(LocationPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(PersonPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(PublisherPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(ReferencePropertyDescriptor.CreatedOn);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.CreatedOn);
                    AddCombinedProperty(TaskItemPropertyDescriptor.CreatedOn);
                    break;

                // Pairs CreatedBy and ModifiedBy for the same eleven kinds, 22 entries in each
                // list. ReferencesCreatedOrModifiedBy restricts this to the reference pair.
                case VirtualSearchFieldType.CreatedOrModifiedBy:
                    AddCombinedProperty(GroupPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(GroupPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(KeywordPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(KeywordPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(LibraryPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(LibraryPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(LocationPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(LocationPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(PersonPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(PersonPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(PublisherPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(PublisherPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(ReferencePropertyDescriptor.CreatedBy);
                    AddCombinedProperty(ReferencePropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.CreatedBy);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(TaskItemPropertyDescriptor.CreatedBy);
                    AddCombinedProperty(TaskItemPropertyDescriptor.ModifiedBy);
                    break;

                // Date counterpart of CreatedOrModifiedBy, also 22 entries per list.
                // ReferencesCreatedOrModifiedOn keeps only the reference pair.
                case VirtualSearchFieldType.CreatedOrModifiedOn:
                    AddCombinedProperty(GroupPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(GroupPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(KeywordPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(KeywordPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(LibraryPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(LibraryPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(LocationPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(LocationPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(PersonPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(PersonPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(PublisherPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(PublisherPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(ReferencePropertyDescriptor.CreatedOn);
                    AddCombinedProperty(ReferencePropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.CreatedOn);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(TaskItemPropertyDescriptor.CreatedOn);
                    AddCombinedProperty(TaskItemPropertyDescriptor.ModifiedOn);
                    break;

                // The nine custom fields get shortcuts "c1" to "c9".
                // SetProjectSpecificSearchFieldKeys removes every key that points at one of these
                // nine fields, then adds back the shortcut, the localized enum names and the
                // project's own label.
                case VirtualSearchFieldType.CustomField1:
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField1);
                    AddKey("c1");
                    _shortcut = "c1";
                    break;

                case VirtualSearchFieldType.CustomField2:
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField2);
                    AddKey("c2");
                    _shortcut = "c2";
                    break;

                case VirtualSearchFieldType.CustomField3:
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField3);
                    AddKey("c3");
                    _shortcut = "c3";
                    break;

                case VirtualSearchFieldType.CustomField4:
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField4);
                    AddKey("c4");
                    _shortcut = "c4";
                    break;

                case VirtualSearchFieldType.CustomField5:
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField5);
                    AddKey("c5");
                    _shortcut = "c5";
                    break;

                case VirtualSearchFieldType.CustomField6:
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField6);
                    AddKey("c6");
                    _shortcut = "c6";
                    break;

                case VirtualSearchFieldType.CustomField7:
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField7);
                    AddKey("c7");
                    _shortcut = "c7";
                    break;

                case VirtualSearchFieldType.CustomField8:
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField8);
                    AddKey("c8");
                    _shortcut = "c8";
                    break;

                case VirtualSearchFieldType.CustomField9:
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField9);
                    AddKey("c9");
                    _shortcut = "c9";
                    break;

                // Date and Date2 each set a label property, so reference-type names for them
                // become keys. DateFields groups both with YearResolved under "d" and sets no
                // label.
                case VirtualSearchFieldType.Date:
                    AddCombinedProperty(ReferencePropertyDescriptor.Date);
                    _labelProperty = ReferencePropertyDescriptor.Date;
                    break;

                case VirtualSearchFieldType.Date2:
                    AddCombinedProperty(ReferencePropertyDescriptor.Date2);
                    _labelProperty = ReferencePropertyDescriptor.Date2;
                    break;

                // Three reference date descriptors in both lists. Without a label property, its
                // keys are "d", the enum name and the localized names.
                case VirtualSearchFieldType.DateFields:
                    AddCombinedProperty(ReferencePropertyDescriptor.Date);
                    AddCombinedProperty(ReferencePropertyDescriptor.Date2);
                    AddCombinedProperty(ReferencePropertyDescriptor.YearResolved);
                    AddKey("d");
                    _shortcut = "d";
                    break;

                case VirtualSearchFieldType.Doi:
                    AddCombinedProperty(ReferencePropertyDescriptor.Doi);
                    break;

                case VirtualSearchFieldType.DueDate:
                    AddCombinedProperty(TaskItemPropertyDescriptor.DueDate);
                    break;

                case VirtualSearchFieldType.Edition:
                    AddCombinedProperty(ReferencePropertyDescriptor.Edition);
                    _labelProperty = ReferencePropertyDescriptor.Edition;
                    break;

                // Editors are read from references and from series titles, and both links are in
                // the presence list. The label property is the reference one only, so only
                // reference-type labels for Editors become keys.
                case VirtualSearchFieldType.Editors:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FirstName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.LastName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.MiddleName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Suffix);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Editors);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.Editors);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Editors);
                    AddNullExistsProperty(SeriesTitlePropertyDescriptor.Editors);
                    _labelProperty = ReferencePropertyDescriptor.Editors;
                    break;

                // This field and LibraryLocations, LocalAndLanLocations,
                // PrivateCollectionLocations and WebLocations all list location descriptors and a
                // presence check on reference Locations. IsEntityMatch tells them apart by
                // location type and by linked resource type.
                case VirtualSearchFieldType.ElectronicLocations:
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Address);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Notes);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Locations);
                    AddKey("files");
                    _shortcut = "files";
                    break;

                // Source-side link descriptors plus the shared Notes and RelationType, all in both
                // lists. EntityLinksAsTarget mirrors this with the target-side pair.
                case VirtualSearchFieldType.EntityLinksAsSource:
                    AddCombinedProperty(EntityLinkPropertyDescriptor.Source);
                    AddCombinedProperty(EntityLinkPropertyDescriptor.SourceData);
                    AddCombinedProperty(EntityLinkPropertyDescriptor.Notes);
                    AddCombinedProperty(EntityLinkPropertyDescriptor.RelationType);
                    break;

                case VirtualSearchFieldType.EntityLinksAsTarget:
                    AddCombinedProperty(EntityLinkPropertyDescriptor.Target);
                    AddCombinedProperty(EntityLinkPropertyDescriptor.TargetData);
                    AddCombinedProperty(EntityLinkPropertyDescriptor.Notes);
                    AddCombinedProperty(EntityLinkPropertyDescriptor.RelationType);
                    break;

                case VirtualSearchFieldType.Evaluation:
                    AddCombinedProperty(ReferencePropertyDescriptor.Evaluation);
                    break;

                case VirtualSearchFieldType.FirstName:
                    AddCombinedProperty(PersonPropertyDescriptor.FirstName);
                    break;

                // Hidden affects only the Hidden property. The descriptor is still in both lists,
                // and the name-based keys are still registered.
                case VirtualSearchFieldType.FormattedReference:
                    AddCombinedProperty(ReferencePropertyDescriptor.FormattedReference);
                    _hidden = true;
                    break;

                // Fills the text list only, so NullExistsProperties is empty for Full. The list
                // has 127 entries across every entity kind. It includes BibTeXKey and CitationKey,
                // which TextNumberDateProperties removes when QueryEngine is set to ignore them.
                case VirtualSearchFieldType.Full:
                    AddTextNumberDateProperty(CategoryPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(GroupPropertyDescriptor.Name);
                    AddTextNumberDateProperty(GroupPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.Name);
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Groups);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Keywords);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.KnowledgeItemType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Text);
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.Abbreviation);
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.Name);
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.CallNumber);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Library);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.FullText);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.Eissn);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.Issn);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.Name);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.StandardAbbreviation);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.UserAbbreviation1);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.UserAbbreviation2);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Abbreviation);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FirstName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.LastName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.MiddleName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Sex);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Suffix);
                    AddTextNumberDateProperty(PublisherPropertyDescriptor.Name);
                    AddTextNumberDateProperty(PublisherPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Abstract);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.AccessDate);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Additions);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Affiliation);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ArxivId);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Authors);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.BibTeXKey);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Categories);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CitationKey);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CitationKeyUpdateType);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Collaborators);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CreatedBy);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField1);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField2);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField3);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField4);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField5);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField6);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField7);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField8);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField9);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Date);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Date2);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Edition);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Editors);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Evaluation);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Groups);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Isbn);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Keywords);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Language);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Notes);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Number);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.NumberOfVolumes);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.OnlineAddress);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Organizations);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.OriginalCheckedBy);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.OriginalPublication);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.OthersInvolved);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.PageCount);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.PageRange);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ParallelTitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Periodical);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ParentReference);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.PlaceOfPublication);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.PmcId);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Price);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Publishers);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ReferenceType);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SeriesTitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ShortTitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ShortTitleUpdateType);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SourceOfBibliographicInformation);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField1);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField2);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField3);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField4);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField5);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField6);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField7);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.StorageMedium);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Subtitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.TextLinks);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Title);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.TitleInOtherLanguages);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.TitleSupplement);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.TableOfContents);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.TranslatedTitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Translators);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.UniformTitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Volume);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.YearResolved);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.FullName);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.Name);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.Notes);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.StandardAbbreviation);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.UserAbbreviation1);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.UserAbbreviation2);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.DueDate);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Importance);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Name);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.State);
                    // Here _shortcut is set before AddKey, unlike most cases. That changes
                    // nothing, because AddKey takes its argument and never reads _shortcut.
                    _shortcut = "full";
                    AddKey("full");
                    break;

                // Only the location full-text descriptor, under "ft". The same descriptor is also
                // one of the 127 entries of Full.
                case VirtualSearchFieldType.FullText:
                    AddTextNumberDateProperty(LocationPropertyDescriptor.FullText);
                    _shortcut = "ft";
                    AddKey("ft");
                    break;

                // Hidden and limited to the group full name in the text list. KeywordFullName,
                // LibraryFullName, PeriodicalFullName, PersonFullName, PublisherFullName and
                // SeriesTitleFullName follow the same shape.
                case VirtualSearchFieldType.GroupFullName:
                    AddTextNumberDateProperty(GroupPropertyDescriptor.FullName);
                    _hidden = true;
                    break;

                // Hidden counterpart of Groups, with group name and notes in both lists and no
                // link from references or knowledge items. KeywordList and PublisherList have the
                // same shape.
                case VirtualSearchFieldType.GroupList:
                    AddCombinedProperty(GroupPropertyDescriptor.Name);
                    AddCombinedProperty(GroupPropertyDescriptor.Notes);
                    _hidden = true;
                    break;

                // Group text plus the group links on references and knowledge items, each link
                // also in the presence list. ReferenceGroups and KnowledgeItemGroups each keep one
                // side of this.
                case VirtualSearchFieldType.Groups:
                    AddTextNumberDateProperty(GroupPropertyDescriptor.Name);
                    AddTextNumberDateProperty(GroupPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Groups);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Groups);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Groups);
                    AddNullExistsProperty(KnowledgeItemPropertyDescriptor.Groups);
                    AddKey("g");
                    _shortcut = "g";
                    break;

                // Presence check only. HasLabel1 and HasLabel2 have empty text lists, so
                // Description gives each a fixed resource string.
                case VirtualSearchFieldType.HasLabel1:
                    AddNullExistsProperty(ReferencePropertyDescriptor.HasLabel1);
                    break;

                case VirtualSearchFieldType.HasLabel2:
                    AddNullExistsProperty(ReferencePropertyDescriptor.HasLabel2);
                    break;

                // Lists the Id descriptor of thirteen entity kinds for text matching only, so
                // NullExistsProperties is empty for Id.
                case VirtualSearchFieldType.Id:
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Id);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Id);
                    AddTextNumberDateProperty(CategoryPropertyDescriptor.Id);
                    AddTextNumberDateProperty(EntityLinkPropertyDescriptor.Id);
                    AddTextNumberDateProperty(GroupPropertyDescriptor.Id);
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.Id);
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.Id);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Id);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.Id);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Id);
                    AddTextNumberDateProperty(PublisherPropertyDescriptor.Id);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.Id);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Id);
                    break;

                case VirtualSearchFieldType.ImageDescription:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    break;

                case VirtualSearchFieldType.Importance:
                    AddCombinedProperty(TaskItemPropertyDescriptor.Importance);
                    break;

                case VirtualSearchFieldType.Isbn:
                    AddCombinedProperty(ReferencePropertyDescriptor.Isbn);
                    _labelProperty = ReferencePropertyDescriptor.Isbn;
                    break;

                // Lists both periodical numbers, Eissn first, in both lists. No label property is
                // set, because neither is a reference descriptor.
                case VirtualSearchFieldType.Issn:
                    AddCombinedProperty(PeriodicalPropertyDescriptor.Eissn);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.Issn);
                    break;

                case VirtualSearchFieldType.KeywordFullName:
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.FullName);
                    _hidden = true;
                    break;

                // Keyword name and notes in both lists, hidden, with no reference or
                // knowledge-item link.
                case VirtualSearchFieldType.KeywordList:
                    AddCombinedProperty(KeywordPropertyDescriptor.Name);
                    AddCombinedProperty(KeywordPropertyDescriptor.Notes);
                    _hidden = true;
                    break;

                // Keyword text plus the keyword links on references and knowledge items, both also
                // in the presence list, under "k". ReferenceKeywords and KnowledgeItemKeywords
                // each keep one side.
                case VirtualSearchFieldType.Keywords:
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.Name);
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Keywords);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Keywords);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Keywords);
                    AddNullExistsProperty(KnowledgeItemPropertyDescriptor.Keywords);
                    AddKey("k");
                    _shortcut = "k";
                    break;

                // Mixes knowledge-item text with three reference text fields. The text list has
                // eleven entries. The presence list has four: the three reference fields and
                // reference Quotations, which appears only there.
                case VirtualSearchFieldType.KnowledgeFields:
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Text);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Abstract);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Evaluation);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.TableOfContents);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Abstract);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Evaluation);
                    AddNullExistsProperty(ReferencePropertyDescriptor.TableOfContents);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    AddKey("kn");
                    _shortcut = "kn";
                    break;

                // Category text and the knowledge-item category link, with presence checks on that
                // link and on reference Quotations. KnowledgeItemGroups and KnowledgeItemKeywords
                // repeat this shape for groups and keywords.
                case VirtualSearchFieldType.KnowledgeItemCategories:
                    AddTextNumberDateProperty(CategoryPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddNullExistsProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    AddKey("kic");
                    _shortcut = "kic";
                    break;

                case VirtualSearchFieldType.KnowledgeItemGroups:
                    AddTextNumberDateProperty(GroupPropertyDescriptor.Name);
                    AddTextNumberDateProperty(GroupPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Groups);
                    AddNullExistsProperty(KnowledgeItemPropertyDescriptor.Groups);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    AddKey("kig");
                    _shortcut = "kig";
                    break;

                case VirtualSearchFieldType.KnowledgeItemKeywords:
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.Name);
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Keywords);
                    AddNullExistsProperty(KnowledgeItemPropertyDescriptor.Keywords);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    AddKey("kik");
                    _shortcut = "kik";
                    break;

                // Hidden narrow form of ModifiedBy for knowledge items only.
                // KnowledgeItemsModifiedOn, TaskItemsModifiedBy and TaskItemsModifiedOn do the
                // same for their kind and value.
                case VirtualSearchFieldType.KnowledgeItemsModifiedBy:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.KnowledgeItemsModifiedOn:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.ModifiedOn);
                    _hidden = true;
                    break;

                // CoreStatement and Text go into both lists and the other knowledge-item
                // descriptors into the text list only. Reference Quotations goes into the presence
                // list only. That gives eight text entries and three presence entries.
                case VirtualSearchFieldType.KnowledgeItems:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.Text);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    AddKey("ki");
                    _shortcut = "ki";
                    break;

                // Like KnowledgeItems, but Address takes the place of Text in both lists. No
                // AddKey call is made, and IsEntityMatch has no case for this type, so any entity
                // passes that test.
                case VirtualSearchFieldType.KnowledgeItemsFile:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    break;

                // Like KnowledgeItems without ImageDescription and Address, so the text list has
                // six entries. As with KnowledgeItemsFile, IsEntityMatch does not narrow it.
                case VirtualSearchFieldType.KnowledgeItemsText:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.Text);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    break;

                // Hidden. Four knowledge-item content descriptors for text matching only, with an
                // empty presence list.
                case VirtualSearchFieldType.KnowledgeItemsGoTo:
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Text);
                    _hidden = true;
                    break;

                // Text list only, so there is no presence check on the knowledge item type.
                // QuotationType, PersonSex and State are built the same way for their single
                // descriptor.
                case VirtualSearchFieldType.KnowledgeItemType:
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.KnowledgeItemType);
                    break;

                case VirtualSearchFieldType.Language:
                    AddCombinedProperty(ReferencePropertyDescriptor.Language);
                    break;

                case VirtualSearchFieldType.LastName:
                    AddCombinedProperty(PersonPropertyDescriptor.LastName);
                    break;

                case VirtualSearchFieldType.LibraryFullName:
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.FullName);
                    _hidden = true;
                    break;

                // Library text plus the Library link of a location, whose presence is checked.
                // Unlike LibraryLocations, it has no shortcut and no IsEntityMatch case.
                case VirtualSearchFieldType.Library:
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.Abbreviation);
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.Name);
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Library);
                    AddNullExistsProperty(LocationPropertyDescriptor.Library);
                    break;

                case VirtualSearchFieldType.LibraryList:
                    AddCombinedProperty(LibraryPropertyDescriptor.Abbreviation);
                    AddCombinedProperty(LibraryPropertyDescriptor.FullName);
                    AddCombinedProperty(LibraryPropertyDescriptor.Name);
                    AddCombinedProperty(LibraryPropertyDescriptor.Notes);
                    _hidden = true;
                    break;

                // Registers "loc". IsEntityMatch accepts only locations whose LocationType is
                // Library for this field, so the location descriptors here are never tested on
                // other kinds of location.
                case VirtualSearchFieldType.LibraryLocations:
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(LibraryPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.CallNumber);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Library);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Notes);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Locations);
                    AddKey("loc");
                    _shortcut = "loc";
                    break;

                // Same descriptors as ElectronicLocations and WebLocations: address, notes and
                // presence of reference Locations. The three differ only in their keys and in the
                // IsEntityMatch test, which here accepts file and attachment addresses.
                case VirtualSearchFieldType.LocalAndLanLocations:
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Address);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Notes);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Locations);
                    AddKey("file");
                    _shortcut = "file";
                    break;

                case VirtualSearchFieldType.MiddleName:
                    AddCombinedProperty(PersonPropertyDescriptor.MiddleName);
                    break;

                case VirtualSearchFieldType.ModifiedBy:
                    AddCombinedProperty(GroupPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(KeywordPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(LibraryPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(LocationPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(PersonPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(PublisherPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(ReferencePropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(TaskItemPropertyDescriptor.ModifiedBy);
                    break;

                case VirtualSearchFieldType.ModifiedOn:
                    AddCombinedProperty(GroupPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(KeywordPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(LibraryPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(LocationPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(PersonPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(PublisherPropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(ReferencePropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.ModifiedOn);
                    AddCombinedProperty(TaskItemPropertyDescriptor.ModifiedOn);
                    break;

                // Notes of eleven entity kinds, entity links included, each in both lists, under
                // "n". Knowledge items and categories are not listed.
                case VirtualSearchFieldType.Notes:
                    AddCombinedProperty(EntityLinkPropertyDescriptor.Notes);
                    AddCombinedProperty(GroupPropertyDescriptor.Notes);
                    AddCombinedProperty(KeywordPropertyDescriptor.Notes);
                    AddCombinedProperty(LibraryPropertyDescriptor.Notes);
                    AddCombinedProperty(LocationPropertyDescriptor.Notes);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.Notes);
                    AddCombinedProperty(PersonPropertyDescriptor.Notes);
                    AddCombinedProperty(PublisherPropertyDescriptor.Notes);
                    AddCombinedProperty(ReferencePropertyDescriptor.Notes);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.Notes);
                    AddCombinedProperty(TaskItemPropertyDescriptor.Notes);
                    AddKey("n");
                    _shortcut = "n";
                    break;

                // Number, NumberOfVolumes, OnlineAddress, Edition, Isbn and the other
                // single-property cases that set a label pick up reference-type names as keys.
                // Cases without a label pick up only enum-name keys.
                case VirtualSearchFieldType.Number:
                    AddCombinedProperty(ReferencePropertyDescriptor.Number);
                    _labelProperty = ReferencePropertyDescriptor.Number;
                    break;

                case VirtualSearchFieldType.NumberOfVolumes:
                    AddCombinedProperty(ReferencePropertyDescriptor.NumberOfVolumes);
                    _labelProperty = ReferencePropertyDescriptor.NumberOfVolumes;
                    break;

                case VirtualSearchFieldType.OnlineAddress:
                    AddCombinedProperty(ReferencePropertyDescriptor.OnlineAddress);
                    _labelProperty = ReferencePropertyDescriptor.OnlineAddress;
                    break;

                case VirtualSearchFieldType.Organizations:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FirstName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.LastName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.MiddleName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Suffix);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Organizations);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Organizations);
                    _labelProperty = ReferencePropertyDescriptor.Organizations;
                    break;

                case VirtualSearchFieldType.OriginalCheckedBy:
                    AddCombinedProperty(ReferencePropertyDescriptor.OriginalCheckedBy);
                    break;

                case VirtualSearchFieldType.OriginalPublication:
                    AddCombinedProperty(ReferencePropertyDescriptor.OriginalPublication);
                    break;

                case VirtualSearchFieldType.OthersInvolved:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FirstName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.LastName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.MiddleName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Suffix);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.OthersInvolved);
                    AddNullExistsProperty(ReferencePropertyDescriptor.OthersInvolved);
                    break;

                case VirtualSearchFieldType.PageCount:
                    AddCombinedProperty(ReferencePropertyDescriptor.PageCount);
                    break;

                // Lists both the knowledge-item and the reference page range. Only the reference
                // one can be a label property, because _labelProperty is typed as a reference
                // descriptor.
                case VirtualSearchFieldType.PageRange:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddCombinedProperty(ReferencePropertyDescriptor.PageRange);
                    _labelProperty = ReferencePropertyDescriptor.PageRange;
                    break;

                case VirtualSearchFieldType.ParallelTitle:
                    AddCombinedProperty(ReferencePropertyDescriptor.ParallelTitle);
                    break;

                case VirtualSearchFieldType.ParentReference:
                    AddCombinedProperty(ReferencePropertyDescriptor.ParentReference);
                    _labelProperty = ReferencePropertyDescriptor.ParentReference;
                    break;

                // Periodical text fields (without Name or StandardAbbreviation) plus the
                // reference's periodical link, which is also the label property, under "j".
                case VirtualSearchFieldType.Periodical:
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.Eissn);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.Issn);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.UserAbbreviation1);
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.UserAbbreviation2);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Periodical);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Periodical);
                    AddKey("j");
                    _shortcut = "j";
                    _labelProperty = ReferencePropertyDescriptor.Periodical;
                    break;

                case VirtualSearchFieldType.PeriodicalFullName:
                    AddTextNumberDateProperty(PeriodicalPropertyDescriptor.FullName);
                    _hidden = true;
                    break;

                // Hidden. Periodical descriptors in both lists, with Issn but not Eissn, unlike
                // Periodical and Issn.
                case VirtualSearchFieldType.PeriodicalList:
                    AddCombinedProperty(PeriodicalPropertyDescriptor.FullName);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.Issn);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.Name);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.Notes);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.StandardAbbreviation);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.UserAbbreviation1);
                    AddCombinedProperty(PeriodicalPropertyDescriptor.UserAbbreviation2);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.PersonFullName:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    _hidden = true;
                    break;

                // Nine person descriptors for text only and the six person roles on references in
                // both lists. That gives 15 text entries and 6 presence entries, under "a".
                case VirtualSearchFieldType.PersonFields:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FirstName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.LastName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.MiddleName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Suffix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Abbreviation);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Sex);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Notes);
                    AddCombinedProperty(ReferencePropertyDescriptor.Authors);
                    AddCombinedProperty(ReferencePropertyDescriptor.Collaborators);
                    AddCombinedProperty(ReferencePropertyDescriptor.Editors);
                    AddCombinedProperty(ReferencePropertyDescriptor.Organizations);
                    AddCombinedProperty(ReferencePropertyDescriptor.OthersInvolved);
                    AddCombinedProperty(ReferencePropertyDescriptor.Translators);
                    AddKey("a");
                    _shortcut = "a";
                    break;

                // Sex is the one person descriptor kept out of the presence list here; the other
                // eight go into both lists. IsEntityMatch accepts only Person entities for this
                // field.
                case VirtualSearchFieldType.PersonList:
                    AddCombinedProperty(PersonPropertyDescriptor.Abbreviation);
                    AddCombinedProperty(PersonPropertyDescriptor.FirstName);
                    AddCombinedProperty(PersonPropertyDescriptor.FullName);
                    AddCombinedProperty(PersonPropertyDescriptor.LastName);
                    AddCombinedProperty(PersonPropertyDescriptor.MiddleName);
                    AddCombinedProperty(PersonPropertyDescriptor.Notes);
                    AddCombinedProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Sex);
                    AddCombinedProperty(PersonPropertyDescriptor.Suffix);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.PersonSex:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Sex);
                    break;

                case VirtualSearchFieldType.PersonAbbreviation:
                    AddCombinedProperty(PersonPropertyDescriptor.Abbreviation);
                    break;

                // Reference place of publication in both lists, registered as "pl" and also as a
                // label property, so reference-type names for it become keys too.
                case VirtualSearchFieldType.PlaceOfPublication:
                    AddCombinedProperty(ReferencePropertyDescriptor.PlaceOfPublication);
                    AddKey("pl");
                    _shortcut = "pl";
                    _labelProperty = ReferencePropertyDescriptor.PlaceOfPublication;
                    break;

                case VirtualSearchFieldType.PmcId:
                    AddCombinedProperty(ReferencePropertyDescriptor.PmcId);
                    break;

                case VirtualSearchFieldType.Prefix:
                    AddCombinedProperty(PersonPropertyDescriptor.Prefix);
                    break;

                case VirtualSearchFieldType.Price:
                    AddCombinedProperty(ReferencePropertyDescriptor.Price);
                    break;

                // Address, call number, full name and notes of a location. IsEntityMatch keeps the
                // field to locations whose LocationType is PrivateCollection.
                case VirtualSearchFieldType.PrivateCollectionLocations:
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Address);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.CallNumber);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Notes);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Locations);
                    break;

                // Task full name in both lists and the other task fields in the text list only,
                // with no presence check on reference Tasks. IsEntityMatch keeps it to tasks that
                // have no Reference.
                case VirtualSearchFieldType.ProjectTasks:
                    AddCombinedProperty(TaskItemPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.DueDate);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Importance);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.State);
                    break;

                // Hidden. Publisher full name in the text list only.
                case VirtualSearchFieldType.PublisherFullName:
                    AddTextNumberDateProperty(PublisherPropertyDescriptor.FullName);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.PublisherList:
                    AddCombinedProperty(PublisherPropertyDescriptor.Name);
                    AddCombinedProperty(PublisherPropertyDescriptor.Notes);
                    _hidden = true;
                    break;

                // Publisher text plus the reference's publisher link, which is also in the
                // presence list and is the label property, under "pub".
                case VirtualSearchFieldType.Publishers:
                    AddTextNumberDateProperty(PublisherPropertyDescriptor.Name);
                    AddTextNumberDateProperty(PublisherPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Publishers);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Publishers);
                    AddKey("pub");
                    _shortcut = "pub";
                    _labelProperty = ReferencePropertyDescriptor.Publishers;
                    break;

                case VirtualSearchFieldType.PubMedId:
                    AddCombinedProperty(ReferencePropertyDescriptor.PubMedId);
                    break;

                // Knowledge-item text descriptors with a presence check on reference Quotations,
                // under "q". IsEntityMatch narrows this to knowledge items that have a Reference.
                // QuotationsFile and QuotationsText narrow it further by item type.
                case VirtualSearchFieldType.Quotations:
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Text);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    AddKey("q");
                    _shortcut = "q";
                    break;

                // The Quotations descriptors without Text, and without a key from the switch.
                // IsEntityMatch limits it to File items tied to a reference that are not
                // highlights.
                case VirtualSearchFieldType.QuotationsFile:
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    break;

                // The Quotations descriptors without ImageDescription and Address. IsEntityMatch
                // limits it to Text items tied to a reference that are not highlights.
                case VirtualSearchFieldType.QuotationsText:
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Text);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Quotations);
                    break;

                case VirtualSearchFieldType.QuotationType:
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.QuotationType);
                    break;

                case VirtualSearchFieldType.Rating:
                    AddCombinedProperty(ReferencePropertyDescriptor.Rating);
                    break;

                // Category text and the reference category link, also in the presence list, under
                // "rc". Knowledge-item categories are not listed.
                case VirtualSearchFieldType.ReferenceCategories:
                    AddTextNumberDateProperty(CategoryPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Categories);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Categories);
                    AddKey("rc");
                    _shortcut = "rc";
                    break;

                case VirtualSearchFieldType.ReferencesCreatedBy:
                    AddCombinedProperty(ReferencePropertyDescriptor.CreatedBy);
                    break;

                case VirtualSearchFieldType.ReferencesCreatedOn:
                    AddCombinedProperty(ReferencePropertyDescriptor.CreatedOn);
                    break;

                // Reference-only version of CreatedOrModifiedBy, two descriptors per list.
                case VirtualSearchFieldType.ReferencesCreatedOrModifiedBy:
                    AddCombinedProperty(ReferencePropertyDescriptor.CreatedBy);
                    AddCombinedProperty(ReferencePropertyDescriptor.ModifiedBy);
                    break;

                case VirtualSearchFieldType.ReferencesCreatedOrModifiedOn:
                    AddCombinedProperty(ReferencePropertyDescriptor.CreatedOn);
                    AddCombinedProperty(ReferencePropertyDescriptor.ModifiedOn);
                    break;

                // Group text and the reference group link, also in the presence list, under "rg".
                case VirtualSearchFieldType.ReferenceGroups:
                    AddTextNumberDateProperty(GroupPropertyDescriptor.Name);
                    AddTextNumberDateProperty(GroupPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Groups);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Groups);
                    AddKey("rg");
                    _shortcut = "rg";
                    break;

                // Keyword text and the reference keyword link, also in the presence list, under
                // "rk".
                case VirtualSearchFieldType.ReferenceKeywords:
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.Name);
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Keywords);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Keywords);
                    AddKey("rk");
                    _shortcut = "rk";
                    break;

                // Presence checks on five reference identifiers and nothing for text, so
                // Description uses a fixed resource string for this type.
                case VirtualSearchFieldType.ReferenceIdentifiers:
                    AddNullExistsProperty(ReferencePropertyDescriptor.ArxivId);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Doi);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Isbn);
                    AddNullExistsProperty(ReferencePropertyDescriptor.PmcId);
                    AddNullExistsProperty(ReferencePropertyDescriptor.PubMedId);
                    break;

                // Hidden. 26 reference descriptors in both lists, BibTeXKey and CitationKey among
                // them. The two list properties remove those when QueryEngine is set to ignore
                // them.
                case VirtualSearchFieldType.ReferencesGoTo:
                    AddCombinedProperty(ReferencePropertyDescriptor.Authors);
                    AddCombinedProperty(ReferencePropertyDescriptor.BibTeXKey);
                    AddCombinedProperty(ReferencePropertyDescriptor.Collaborators);
                    AddCombinedProperty(ReferencePropertyDescriptor.Doi);
                    AddCombinedProperty(ReferencePropertyDescriptor.Editors);
                    AddCombinedProperty(ReferencePropertyDescriptor.Isbn);
                    AddCombinedProperty(ReferencePropertyDescriptor.Number);
                    AddCombinedProperty(ReferencePropertyDescriptor.Organizations);
                    AddCombinedProperty(ReferencePropertyDescriptor.Periodical);
                    AddCombinedProperty(ReferencePropertyDescriptor.PlaceOfPublication);
                    AddCombinedProperty(ReferencePropertyDescriptor.Publishers);
                    AddCombinedProperty(ReferencePropertyDescriptor.PubMedId);
                    AddCombinedProperty(ReferencePropertyDescriptor.SeriesTitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.ShortTitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField1);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField2);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField3);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField4);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField5);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField6);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField7);
                    AddCombinedProperty(ReferencePropertyDescriptor.Title);
                    AddCombinedProperty(ReferencePropertyDescriptor.Subtitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.TitleSupplement);
                    AddCombinedProperty(ReferencePropertyDescriptor.CitationKey);
                    AddCombinedProperty(ReferencePropertyDescriptor.YearResolved);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.ReferencesModifiedBy:
                    AddCombinedProperty(ReferencePropertyDescriptor.ModifiedBy);
                    break;

                case VirtualSearchFieldType.ReferencesModifiedOn:
                    AddCombinedProperty(ReferencePropertyDescriptor.ModifiedOn);
                    break;

                // Same text descriptors as Tasks and ProjectTasks, plus the presence check on
                // reference Tasks. IsEntityMatch keeps it to tasks that have a Reference.
                case VirtualSearchFieldType.ReferenceTasks:
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.DueDate);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Importance);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.State);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Tasks);
                    break;

                // The reference type in both lists, through two separate calls, under "r". Without
                // a label property, its other keys come from enum names only.
                case VirtualSearchFieldType.ReferenceType:
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ReferenceType);
                    AddNullExistsProperty(ReferencePropertyDescriptor.ReferenceType);
                    AddKey("r");
                    _shortcut = "r";
                    break;

                // The reference's series-title link in both lists and series-title text for
                // matching. The link is also the label property.
                case VirtualSearchFieldType.SeriesTitle:
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SeriesTitle);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.Editors);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.FullName);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.Notes);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.UserAbbreviation1);
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.UserAbbreviation2);
                    AddNullExistsProperty(ReferencePropertyDescriptor.SeriesTitle);
                    _labelProperty = ReferencePropertyDescriptor.SeriesTitle;
                    break;

                case VirtualSearchFieldType.SeriesTitleFullName:
                    AddTextNumberDateProperty(SeriesTitlePropertyDescriptor.FullName);
                    _hidden = true;
                    break;

                // Hidden. Every series-title descriptor here, including the reference link, goes
                // into both lists.
                case VirtualSearchFieldType.SeriesTitleList:
                    AddCombinedProperty(ReferencePropertyDescriptor.SeriesTitle);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.Editors);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.FullName);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.Name);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.Notes);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.StandardAbbreviation);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.UserAbbreviation1);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.UserAbbreviation2);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.ShortTitle:
                    AddCombinedProperty(ReferencePropertyDescriptor.ShortTitle);
                    break;

                case VirtualSearchFieldType.SourceOfBibliographicInformation:
                    AddCombinedProperty(ReferencePropertyDescriptor.SourceOfBibliographicInformation);
                    break;

                // The seven specific fields each set their own descriptor as label property. Their
                // keys therefore include whatever each reference type calls that field, in each
                // installed UI culture.
                case VirtualSearchFieldType.SpecificField1:
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField1);
                    _labelProperty = ReferencePropertyDescriptor.SpecificField1;
                    break;

                case VirtualSearchFieldType.SpecificField2:
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField2);
                    _labelProperty = ReferencePropertyDescriptor.SpecificField2;
                    break;

                case VirtualSearchFieldType.SpecificField3:
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField3);
                    _labelProperty = ReferencePropertyDescriptor.SpecificField3;
                    break;

                case VirtualSearchFieldType.SpecificField4:
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField4);
                    _labelProperty = ReferencePropertyDescriptor.SpecificField4;
                    break;

                case VirtualSearchFieldType.SpecificField5:
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField5);
                    _labelProperty = ReferencePropertyDescriptor.SpecificField5;
                    break;

                case VirtualSearchFieldType.SpecificField6:
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField6);
                    _labelProperty = ReferencePropertyDescriptor.SpecificField6;
                    break;

                case VirtualSearchFieldType.SpecificField7:
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField7);
                    _labelProperty = ReferencePropertyDescriptor.SpecificField7;
                    break;

                // Lists the standard abbreviation of periodicals and of series titles together.
                // UserAbbreviation1 and UserAbbreviation2 do the same for their own pair.
                case VirtualSearchFieldType.StandardAbbreviation:
                    AddCombinedProperty(PeriodicalPropertyDescriptor.StandardAbbreviation);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.StandardAbbreviation);
                    break;

                case VirtualSearchFieldType.State:
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.State);
                    break;

                case VirtualSearchFieldType.StorageMedium:
                    AddCombinedProperty(ReferencePropertyDescriptor.StorageMedium);
                    _labelProperty = ReferencePropertyDescriptor.StorageMedium;
                    break;

                // Registered as "t2" and as label property. Title uses "t1", and TitleFields
                // groups both under "t".
                case VirtualSearchFieldType.Subtitle:
                    AddCombinedProperty(ReferencePropertyDescriptor.Subtitle);
                    AddKey("t2");
                    _shortcut = "t2";
                    _labelProperty = ReferencePropertyDescriptor.Subtitle;
                    break;

                case VirtualSearchFieldType.Suffix:
                    AddCombinedProperty(PersonPropertyDescriptor.Suffix);
                    break;

                // Table of contents in both lists under "toc", with no label property.
                case VirtualSearchFieldType.TableOfContents:
                    AddCombinedProperty(ReferencePropertyDescriptor.TableOfContents);
                    AddKey("toc");
                    _shortcut = "toc";
                    break;

                // Seven task descriptors, AssignedOn and AssignedTo among them, for text, plus the
                // presence check on reference Tasks, under "task". IsEntityMatch has no case for
                // it, so tasks with or without a reference both pass.
                case VirtualSearchFieldType.TaskFields:
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.AssignedOn);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.AssignedTo);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.DueDate);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Importance);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.State);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Tasks);
                    AddKey("task");
                    _shortcut = "task";
                    break;

                // Single task descriptor in both lists. TaskItemsAssignedOn mirrors it.
                case VirtualSearchFieldType.TaskItemsAssignedTo:
                    AddCombinedProperty(TaskItemPropertyDescriptor.AssignedTo);
                    break;

                case VirtualSearchFieldType.TaskItemsAssignedOn:
                    AddCombinedProperty(TaskItemPropertyDescriptor.AssignedOn);
                    break;

                case VirtualSearchFieldType.TaskItemsModifiedBy:
                    AddCombinedProperty(TaskItemPropertyDescriptor.ModifiedBy);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.TaskItemsModifiedOn:
                    AddCombinedProperty(TaskItemPropertyDescriptor.ModifiedOn);
                    _hidden = true;
                    break;

                // Five task descriptors for text and a presence check on reference Tasks. It has
                // no IsEntityMatch case, unlike ProjectTasks and ReferenceTasks.
                case VirtualSearchFieldType.Tasks:
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.DueDate);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Importance);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.Notes);
                    AddTextNumberDateProperty(TaskItemPropertyDescriptor.State);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Tasks);
                    break;

                case VirtualSearchFieldType.Text:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.Text);
                    break;

                case VirtualSearchFieldType.TextLinks:
                    AddCombinedProperty(ReferencePropertyDescriptor.TextLinks);
                    break;

                // Same as KnowledgeItems except that Address moves into both lists, while
                // PageRange and the Quotations presence check are left out. IsEntityMatch keeps it
                // to knowledge items without a Reference that are not subheadings.
                case VirtualSearchFieldType.Thoughts:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.Text);
                    AddKey("i");
                    _shortcut = "i";
                    break;

                // Like Thoughts but with PageRange in place of Text and no shortcut. IsEntityMatch
                // keeps it to File items without a Reference.
                case VirtualSearchFieldType.ThoughtsFile:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    break;

                // Like ThoughtsFile but with Text instead of ImageDescription and Address.
                // IsEntityMatch keeps it to Text items without a Reference.
                case VirtualSearchFieldType.ThoughtsText:
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Categories);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ModifiedBy);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.PageRange);
                    AddCombinedProperty(KnowledgeItemPropertyDescriptor.Text);
                    break;

                case VirtualSearchFieldType.Title:
                    AddCombinedProperty(ReferencePropertyDescriptor.Title);
                    AddKey("t1");
                    _shortcut = "t1";
                    _labelProperty = ReferencePropertyDescriptor.Title;
                    break;

                // Hidden catch-all for reference data: 59 reference descriptors in both lists,
                // including CoverPath, BibTeXKey and CitationKey.
                case VirtualSearchFieldType.TitleData:
                    AddCombinedProperty(ReferencePropertyDescriptor.AccessDate);
                    AddCombinedProperty(ReferencePropertyDescriptor.Additions);
                    AddCombinedProperty(ReferencePropertyDescriptor.Authors);
                    AddCombinedProperty(ReferencePropertyDescriptor.BibTeXKey);
                    AddCombinedProperty(ReferencePropertyDescriptor.Collaborators);
                    AddCombinedProperty(ReferencePropertyDescriptor.CoverPath);
                    AddCombinedProperty(ReferencePropertyDescriptor.Date);
                    AddCombinedProperty(ReferencePropertyDescriptor.Date2);
                    AddCombinedProperty(ReferencePropertyDescriptor.Doi);
                    AddCombinedProperty(ReferencePropertyDescriptor.Edition);
                    AddCombinedProperty(ReferencePropertyDescriptor.Editors);
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField1);
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField2);
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField3);
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField4);
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField5);
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField6);
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField7);
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField8);
                    AddCombinedProperty(ReferencePropertyDescriptor.CustomField9);
                    AddCombinedProperty(ReferencePropertyDescriptor.Isbn);
                    AddCombinedProperty(ReferencePropertyDescriptor.Language);
                    AddCombinedProperty(ReferencePropertyDescriptor.Notes);
                    AddCombinedProperty(ReferencePropertyDescriptor.Number);
                    AddCombinedProperty(ReferencePropertyDescriptor.PageCount);
                    AddCombinedProperty(ReferencePropertyDescriptor.NumberOfVolumes);
                    AddCombinedProperty(ReferencePropertyDescriptor.OnlineAddress);
                    AddCombinedProperty(ReferencePropertyDescriptor.Organizations);
                    AddCombinedProperty(ReferencePropertyDescriptor.OriginalPublication);
                    AddCombinedProperty(ReferencePropertyDescriptor.OthersInvolved);
                    AddCombinedProperty(ReferencePropertyDescriptor.PageRange);
                    AddCombinedProperty(ReferencePropertyDescriptor.ParallelTitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.ParentReference);
                    AddCombinedProperty(ReferencePropertyDescriptor.Periodical);
                    AddCombinedProperty(ReferencePropertyDescriptor.PlaceOfPublication);
                    AddCombinedProperty(ReferencePropertyDescriptor.Price);
                    AddCombinedProperty(ReferencePropertyDescriptor.Publishers);
                    AddCombinedProperty(ReferencePropertyDescriptor.PubMedId);
                    AddCombinedProperty(ReferencePropertyDescriptor.ReferenceType);
                    AddCombinedProperty(ReferencePropertyDescriptor.SeriesTitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.ShortTitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField1);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField2);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField3);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField4);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField5);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField6);
                    AddCombinedProperty(ReferencePropertyDescriptor.SpecificField7);
                    AddCombinedProperty(ReferencePropertyDescriptor.StorageMedium);
                    AddCombinedProperty(ReferencePropertyDescriptor.Title);
                    AddCombinedProperty(ReferencePropertyDescriptor.Subtitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.TitleInOtherLanguages);
                    AddCombinedProperty(ReferencePropertyDescriptor.TitleSupplement);
                    AddCombinedProperty(ReferencePropertyDescriptor.CitationKey);
                    AddCombinedProperty(ReferencePropertyDescriptor.TranslatedTitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.Translators);
                    AddCombinedProperty(ReferencePropertyDescriptor.UniformTitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.Volume);
                    AddCombinedProperty(ReferencePropertyDescriptor.YearResolved);
                    _hidden = true;
                    break;

                // Seven title variants in both lists under "t". Title and Subtitle also have their
                // own fields with "t1" and "t2".
                case VirtualSearchFieldType.TitleFields:
                    AddCombinedProperty(ReferencePropertyDescriptor.Title);
                    AddCombinedProperty(ReferencePropertyDescriptor.Subtitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.TitleSupplement);
                    AddCombinedProperty(ReferencePropertyDescriptor.TitleInOtherLanguages);
                    AddCombinedProperty(ReferencePropertyDescriptor.TranslatedTitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.ParallelTitle);
                    AddCombinedProperty(ReferencePropertyDescriptor.UniformTitle);
                    AddKey("t");
                    _shortcut = "t";
                    break;

                case VirtualSearchFieldType.TitleInOtherLanguages:
                    AddCombinedProperty(ReferencePropertyDescriptor.TitleInOtherLanguages);
                    break;

                case VirtualSearchFieldType.TitleSupplement:
                    AddCombinedProperty(ReferencePropertyDescriptor.TitleSupplement);
                    _labelProperty = ReferencePropertyDescriptor.TitleSupplement;
                    break;

                case VirtualSearchFieldType.TranslatedTitle:
                    AddCombinedProperty(ReferencePropertyDescriptor.TranslatedTitle);
                    break;

                // Same shape as Authors, with Translators as the role, but no label property.
                case VirtualSearchFieldType.Translators:
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FirstName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.LastName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.MiddleName);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Prefix);
                    AddTextNumberDateProperty(PersonPropertyDescriptor.Suffix);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Translators);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Translators);
                    break;

                case VirtualSearchFieldType.UniformTitle:
                    AddCombinedProperty(ReferencePropertyDescriptor.UniformTitle);
                    break;

                // Three update-type descriptors, one from knowledge items and two from references,
                // in the text list only.
                case VirtualSearchFieldType.UpdateType:
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatementUpdateType);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ShortTitleUpdateType);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CitationKeyUpdateType);
                    break;

                case VirtualSearchFieldType.UserAbbreviation1:
                    AddCombinedProperty(PeriodicalPropertyDescriptor.UserAbbreviation1);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.UserAbbreviation1);
                    break;

                case VirtualSearchFieldType.UserAbbreviation2:
                    AddCombinedProperty(PeriodicalPropertyDescriptor.UserAbbreviation2);
                    AddCombinedProperty(SeriesTitlePropertyDescriptor.UserAbbreviation2);
                    break;

                case VirtualSearchFieldType.Volume:
                    AddCombinedProperty(ReferencePropertyDescriptor.Volume);
                    _labelProperty = ReferencePropertyDescriptor.Volume;
                    break;

                // Same descriptors as ElectronicLocations, under "web". IsEntityMatch accepts only
                // electronic addresses whose linked resource type is RemoteUri.
                case VirtualSearchFieldType.WebLocations:
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Address);
                    AddTextNumberDateProperty(LocationPropertyDescriptor.Notes);
                    AddNullExistsProperty(ReferencePropertyDescriptor.Locations);
                    AddKey("web");
                    _shortcut = "web";
                    break;

                // Hidden. Category full name, four knowledge-item content descriptors and the
                // reference short title, in the text list only. The keyword variant below swaps
                // the first entry for the keyword full name.
                case VirtualSearchFieldType.WordAddInKnowledgeItemsByCategory:
                    AddTextNumberDateProperty(CategoryPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Text);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ShortTitle);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.WordAddInKnowledgeItemsByKeyword:
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.CoreStatement);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.ImageDescription);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Address);
                    AddTextNumberDateProperty(KnowledgeItemPropertyDescriptor.Text);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ShortTitle);
                    _hidden = true;
                    break;

                // Category full name plus 35 reference descriptors, 36 text entries in all, with
                // an empty presence list. The keyword variant below differs only in its first
                // entry.
                case VirtualSearchFieldType.WordAddInReferencesByCategory:
                    AddTextNumberDateProperty(CategoryPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Authors);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.BibTeXKey);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Collaborators);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField1);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField2);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField3);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField4);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField5);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField6);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField7);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField8);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField9);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Doi);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Editors);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Isbn);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Number);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Organizations);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Periodical);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.PlaceOfPublication);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Publishers);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.PubMedId);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SeriesTitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ShortTitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField1);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField2);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField3);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField4);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField5);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField6);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField7);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Title);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Subtitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.TitleSupplement);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CitationKey);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.YearResolved);
                    _hidden = true;
                    break;

                case VirtualSearchFieldType.WordAddInReferencesByKeyword:
                    AddTextNumberDateProperty(KeywordPropertyDescriptor.FullName);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Authors);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.BibTeXKey);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Collaborators);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField1);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField2);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField3);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField4);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField5);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField6);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField7);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField8);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CustomField9);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Doi);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Editors);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Isbn);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Number);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Organizations);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Periodical);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.PlaceOfPublication);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Publishers);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.PubMedId);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SeriesTitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.ShortTitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField1);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField2);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField3);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField4);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField5);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField6);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.SpecificField7);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Title);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.Subtitle);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.TitleSupplement);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.CitationKey);
                    AddTextNumberDateProperty(ReferencePropertyDescriptor.YearResolved);
                    _hidden = true;
                    break;

                // The only field listing Year. DateFields, Full, ReferencesGoTo and TitleData list
                // YearResolved instead. Both fields set their own descriptor as label property.
                case VirtualSearchFieldType.Year:
                    AddCombinedProperty(ReferencePropertyDescriptor.Year);
                    _labelProperty = ReferencePropertyDescriptor.Year;
                    break;

                case VirtualSearchFieldType.YearResolved:
                    AddCombinedProperty(ReferencePropertyDescriptor.YearResolved);
                    _labelProperty = ReferencePropertyDescriptor.YearResolved;
                    break;
            }

            // Keys gathered here are registered after any shortcut the switch already added, with
            // the same first-come check that AddKey uses.
            var keys = new List<string>();
            // The invariant enum name, for example "TitleFields", is a key candidate whatever
            // cultures are installed.
            keys.Add(virtualSearchFieldType.ToString());

            // Adds the enum's display name in each installed UI culture, so the field also
            // resolves by its localized name.
            foreach (var uiCulgture in CitaviEngine.InstalledUICultures)
            {
                var localizedEnumName = ResourceHelper.GetEnumName((Enum)_virtualSearchFieldType, uiCulgture);
                // A culture without a translation gives null or empty, and that name is skipped.
                if (!string.IsNullOrEmpty(localizedEnumName))
                    keys.Add(localizedEnumName);
            }

            // Only label-bearing fields take this pass. It walks every reference type and, for
            // those that use the field, every installed culture.
            if (_labelProperty != null)
            {
                var referenceTypes = ReferenceType.GetReferenceTypes();
                foreach (var referenceType in referenceTypes)
                {
                    // Only reference types whose CoreFields contain this core field id add labels.
                    // A type without that field adds nothing.
                    if (referenceType.CoreFields.Contains(_labelProperty.CoreFieldId))
                    {
                        foreach (var uiCulgture in CitaviEngine.InstalledUICultures)
                        {
                            // Resolves the descriptor from the name of the core field id to reach
                            // its PropertyEnum. That value, not the core field id, forms the
                            // second half of the resource key.
                            var propertyEnum = ReferencePropertyDescriptor.GetPropertyDescriptor(_labelProperty.CoreFieldId.ToString()).PropertyEnum;
                            // A reference type id that prints as R and a property enum that prints
                            // as P give the key "R_P".
                            var referenceTypeLabelKey = $"{referenceType.ReferenceTypeId}_{propertyEnum}";
                            // ResourceManager.GetString returns null when no value exists for the
                            // key in that culture, and the check below drops it.
                            var referenceTypeLabelValue = ReferenceTypeLabels.ResourceManager.GetString(referenceTypeLabelKey, uiCulgture);
                            if (!string.IsNullOrEmpty(referenceTypeLabelValue))
                                keys.Add(referenceTypeLabelValue);
                        }
                    }
                }
            }

            // Needed only as the out argument. The existing mapping it receives is not used.
            VirtualSearchField virtualSearchField = null;

            // Distinct removes exact duplicates, such as the same label shared by several
            // reference types or cultures. Keys that differ only in case survive Distinct but then
            // meet in the case-insensitive dictionary, where the first mapping is kept.
            foreach (var key in keys.Distinct())
            {
                if (!_virtualSearchFieldKeyDictionary.TryGetValue(key, out virtualSearchField))
                    _virtualSearchFieldKeyDictionary[key] = this;
            }
        }

        #region Properties

        /// <summary>
        /// Text list of the field as sorted lines, or a fixed text for the four fields whose text
        /// list is empty. BibTeXKey and CitationKey are not filtered out here, unlike in
        /// TextNumberDateProperties.
        /// </summary>
        public string Description
        {
            get
            {
                switch (_virtualSearchFieldType)
                {
                    // These four fields have only presence checks, so the default branch would
                    // return an empty string. Each gets a fixed description from the Enums
                    // resources instead.
                    case VirtualSearchFieldType.Cover:
                        return Resources.Enums.VirtualSearchFieldType_Cover_Description;
                    case VirtualSearchFieldType.HasLabel1:
                        return Resources.Enums.VirtualSearchFieldType_HasLabel1_Description;
                    case VirtualSearchFieldType.HasLabel2:
                        return Resources.Enums.VirtualSearchFieldType_HasLabel2_Description;
                    case VirtualSearchFieldType.ReferenceIdentifiers:
                        return Resources.Enums.VirtualSearchFieldType_ReferenceIdentifiers_Description;
                    default:
                        // Reached only by types outside the four above whose text list is also
                        // empty.
                        if (!_textNumberDateProperties.Any())
                            return string.Empty;
                        else
                            return CollectionUtility.ToString(_textNumberDateProperties.Select(property => new
                            {
                                property,
                                name = Resources.Entities.ResourceManager.GetString(property.ComponentType.Name) + " - " + property.GetNameLocalized(false)
                            }).OrderBy(a => a.name).Select(a => a.name), Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Splits fields into a common set and the rest, by type alone.
        /// </summary>
        public VirtualSearchFieldGroup Group
        {
            get
            {
                switch (_virtualSearchFieldType)
                {
                    case VirtualSearchFieldType.DateFields:
                    case VirtualSearchFieldType.Full:
                    case VirtualSearchFieldType.FullText:
                    case VirtualSearchFieldType.HasLabel1:
                    case VirtualSearchFieldType.HasLabel2:
                    case VirtualSearchFieldType.Keywords:
                    case VirtualSearchFieldType.KnowledgeItemCategories:
                    case VirtualSearchFieldType.KnowledgeItemGroups:
                    case VirtualSearchFieldType.KnowledgeItemKeywords:
                    case VirtualSearchFieldType.KnowledgeItems:
                    case VirtualSearchFieldType.PersonFields:
                    case VirtualSearchFieldType.Quotations:
                    case VirtualSearchFieldType.ReferenceCategories:
                    case VirtualSearchFieldType.ReferenceGroups:
                    case VirtualSearchFieldType.ReferenceKeywords:
                    case VirtualSearchFieldType.ReferenceType:
                    case VirtualSearchFieldType.Thoughts:
                    case VirtualSearchFieldType.TitleFields:
                        // Eighteen types form the Common group. Every other type, hidden or not,
                        // falls into Other.
                        return VirtualSearchFieldGroup.Common;

                    default:
                        return VirtualSearchFieldGroup.Other;
                }
            }
        }

        /// <summary>
        /// Set only by the constructor switch. Hiding a field does not remove its keys.
        /// </summary>
        public bool Hidden
        {
            get { return _hidden; }
        }

        /// <summary>
        /// Null for every type whose case sets no label.
        /// </summary>
        public ReferencePropertyDescriptor LabelProperty
        {
            get { return _labelProperty; }
        }

        /// <summary>
        /// Returns a read-only view of the presence list. When QueryEngine says to ignore BibTeXKey
        /// or CitationKey and the list holds a matching descriptor, the view is built over a
        /// filtered copy instead. For example, the BibTeXKey field holds one descriptor, so with
        /// IgnoreBibTeXKey set this returns an empty collection.
        /// </summary>
        public ReadOnlyCollection<ICitaviPropertyDescriptor> NullExistsProperties
        {
            get
            {
                // Both QueryEngine flags are read on every call, so a change takes effect at the
                // next access. The Any checks skip the copy when nothing would be removed.
                if ((QueryEngine.IgnoreBibTeXKey && _nullExistsProperties.Any(item => item.PropertyEnum.Equals(ReferencePropertyId.BibTeXKey))) ||
                    (QueryEngine.IgnoreCitationKey && _nullExistsProperties.Any(item => item.PropertyEnum.Equals(ReferencePropertyId.CitationKey))))
                {
                    // A copy, so that RemoveAll never alters the stored list that every caller
                    // shares.
                    var properties = _nullExistsProperties.ToList();

                    // Each flag is tested again because the condition above is true when either
                    // one matches. A set flag with no matching entry removes nothing.
                    if (QueryEngine.IgnoreBibTeXKey)
                        properties.RemoveAll(item => item.PropertyEnum.Equals(ReferencePropertyId.BibTeXKey));

                    if (QueryEngine.IgnoreCitationKey)
                        properties.RemoveAll(item => item.PropertyEnum.Equals(ReferencePropertyId.CitationKey));

                    return properties.AsReadOnly();
                }
                else
                {
                    // AsReadOnly wraps the stored list without copying. That is sufficient here,
                    // because the list is not changed after construction.
                    return _nullExistsProperties.AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Same filtering as NullExistsProperties, applied to the text list. For Full, 127 entries
        /// become 125 when both flags are set and one entry matches each.
        /// </summary>
        public ReadOnlyCollection<ICitaviPropertyDescriptor> TextNumberDateProperties
        {
            get
            {
                if ((QueryEngine.IgnoreBibTeXKey && _textNumberDateProperties.Any(item => item.PropertyEnum.Equals(ReferencePropertyId.BibTeXKey))) ||
                    (QueryEngine.IgnoreCitationKey && _textNumberDateProperties.Any(item => item.PropertyEnum.Equals(ReferencePropertyId.CitationKey))))
                {
                    var properties = _textNumberDateProperties.ToList();

                    if (QueryEngine.IgnoreBibTeXKey)
                        properties.RemoveAll(item => item.PropertyEnum.Equals(ReferencePropertyId.BibTeXKey));

                    if (QueryEngine.IgnoreCitationKey)
                        properties.RemoveAll(item => item.PropertyEnum.Equals(ReferencePropertyId.CitationKey));

                    return properties.AsReadOnly();
                }
                else
                {
                    return _textNumberDateProperties.AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Null for fields whose constructor case sets no shortcut. The string is also a key in the
        /// dictionary unless another field held it first.
        /// </summary>
        public string Shortcut
        {
            get
            {
                return _shortcut;
            }
        }

        public VirtualSearchFieldType VirtualSearchFieldType
        {
            get { return _virtualSearchFieldType; }
        }

        #endregion

        #region add...

        /// <summary>
        /// Appends to both lists. Calling it and then AddTextNumberDateProperty with the same
        /// descriptor would list that descriptor twice in Description.
        /// </summary>
        private void AddCombinedProperty(ICitaviPropertyDescriptor propertyDescriptor)
        {
            _nullExistsProperties.Add(propertyDescriptor);
            _textNumberDateProperties.Add(propertyDescriptor);
        }

        /// <summary>
        /// Registers a key for this field unless a field, this one included, already holds it in
        /// any letter case. Called from the constructor switch and from
        /// SetProjectSpecificSearchFieldKeys.
        /// </summary>
        private void AddKey(string key)
        {
            // Null or empty keys return before reaching the dictionary, where a null key would
            // throw ArgumentNullException.
            if (string.IsNullOrEmpty(key))
                return;

            VirtualSearchField virtualSearchField = null;

            // The first mapping wins, so through this method a later field never takes over an
            // existing key.
            if (!_virtualSearchFieldKeyDictionary.TryGetValue(key, out virtualSearchField))
                _virtualSearchFieldKeyDictionary[key] = this;
        }

        /// <summary>
        /// Adds to the presence list only, so the descriptor does not show in Description.
        /// </summary>
        private void AddNullExistsProperty(ICitaviPropertyDescriptor propertyDescriptor)
        {
            _nullExistsProperties.Add(propertyDescriptor);
        }

        /// <summary>
        /// Adds to the text list only, so the descriptor does not appear in NullExistsProperties.
        /// </summary>
        private void AddTextNumberDateProperty(ICitaviPropertyDescriptor propertyDescriptor)
        {
            _textNumberDateProperties.Add(propertyDescriptor);
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Reports whether a key is registered, ignoring case, in the same dictionary that
        /// GetVirtualSearchField(string) reads. A null key makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public static bool Exists(string key)
        {
            return _virtualSearchFieldKeyDictionary.ContainsKey(key);
        }

        /// <summary>
        /// Decides whether an entity is acceptable for this field, beyond the descriptors the field
        /// lists. Types without a case here accept any entity. The cases narrow by entity class,
        /// location type, linked resource type, knowledge item type, quotation type, or whether a
        /// Reference is set.
        /// </summary>
        internal bool IsEntityMatch(ICitaviEntity entity, ICitaviPropertyDescriptor property)
        {
            switch (_virtualSearchFieldType)
            {
                // Any electronic address, whatever its linked resource type. LocalAndLanLocations
                // and WebLocations split this set further.
                case VirtualSearchFieldType.ElectronicLocations:
                    {
                        var location = entity as Location;

                        if (location == null)
                            return false;

                        // An "is" with a constant pattern compares the value, the same as ==.
                        return location.LocationType is LocationType.ElectronicAddress;
                    }

                case VirtualSearchFieldType.LibraryLocations:
                    {
                        var location = entity as Location;

                        if (location == null)
                            return false;

                        // Non-location entities and locations of any other type return false.
                        return location.LocationType is LocationType.Library;
                    }

                case VirtualSearchFieldType.LocalAndLanLocations:
                    {
                        var location = entity as Location;

                        // The type check comes first, so Address is read only for electronic
                        // addresses.
                        if (location == null || location.LocationType != LocationType.ElectronicAddress)
                            return false;

                        // Accepts the two attachment kinds and absolute or relative file URIs. Any
                        // other linked resource type falls through to the false below.
                        switch (location.Address.LinkedResourceType)
                        {
                            case LinkedResourceType.AttachmentRemote:
                            case LinkedResourceType.AttachmentFile:
                            case LinkedResourceType.AbsoluteFileUri:
                            case LinkedResourceType.RelativeFileUri:
                                return true;
                        }

                        return false;
                    }


                // Only Person entities, which matches the person descriptors this field lists.
                case VirtualSearchFieldType.PersonList:
                    return entity is Person;

                // Any knowledge item tied to a reference, whatever its item type or quotation
                // type.
                case VirtualSearchFieldType.Quotations:
                    {
                        var knowledgeItem = entity as KnowledgeItem;
                        return knowledgeItem != null && knowledgeItem.Reference != null;
                    }

                // File items tied to a reference, excluding highlights. A Text item, a highlight
                // or an item without a Reference returns false.
                case VirtualSearchFieldType.QuotationsFile:
                    {
                        var knowledgeItem = entity as KnowledgeItem;
                        return knowledgeItem != null && knowledgeItem.Reference != null && knowledgeItem.KnowledgeItemType == KnowledgeItemType.File && knowledgeItem.QuotationType != QuotationType.Highlight;
                    }

                // The Text counterpart of the case above, with the same exclusion of highlights.
                case VirtualSearchFieldType.QuotationsText:
                    {
                        var knowledgeItem = entity as KnowledgeItem;
                        return knowledgeItem != null && knowledgeItem.Reference != null && knowledgeItem.KnowledgeItemType == KnowledgeItemType.Text && knowledgeItem.QuotationType != QuotationType.Highlight;
                    }

                case VirtualSearchFieldType.PrivateCollectionLocations:
                    {
                        var location = entity as Location;

                        if (location == null)
                            return false;

                        // Locations whose type is PrivateCollection. Every other entity or
                        // location type returns false.
                        return location.LocationType is LocationType.PrivateCollection;
                    }

                // Tasks not tied to a reference. Among TaskItem entities, ReferenceTasks below
                // accepts exactly the others.
                case VirtualSearchFieldType.ProjectTasks:
                    {
                        var task = entity as TaskItem;

                        return task != null && task.Reference == null;
                    }

                case VirtualSearchFieldType.ReferenceTasks:
                    {
                        var task = entity as TaskItem;

                        return task != null && task.Reference != null;
                    }

                // Knowledge items without a Reference, with subheadings excluded. ThoughtsFile and
                // ThoughtsText narrow this further by item type only.
                case VirtualSearchFieldType.Thoughts:
                    {
                        var knowledgeItem = entity as KnowledgeItem;
                        return knowledgeItem != null && knowledgeItem.Reference == null && knowledgeItem.KnowledgeItemType != KnowledgeItemType.Subheading;
                    }

                case VirtualSearchFieldType.ThoughtsFile:
                    {
                        var knowledgeItem = entity as KnowledgeItem;
                        return knowledgeItem != null && knowledgeItem.Reference == null && knowledgeItem.KnowledgeItemType == KnowledgeItemType.File;
                    }

                case VirtualSearchFieldType.ThoughtsText:
                    {
                        var knowledgeItem = entity as KnowledgeItem;
                        return knowledgeItem != null && knowledgeItem.Reference == null && knowledgeItem.KnowledgeItemType == KnowledgeItemType.Text;
                    }

                // Electronic addresses only, and among those only the RemoteUri kind, which is the
                // one LocalAndLanLocations does not accept.
                case VirtualSearchFieldType.WebLocations:
                    {
                        var location = entity as Location;

                        if (location == null || location.LocationType != LocationType.ElectronicAddress)
                            return false;

                        if (location.Address.LinkedResourceType == LinkedResourceType.RemoteUri)
                            return true;

                        return false;
                    }

                // Every other type, including each field type without a case above, accepts the
                // entity.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns the shared instance for a type. The indexer throws KeyNotFoundException for a
        /// type the static constructor did not build.
        /// </summary>
        public static VirtualSearchField GetVirtualSearchField(VirtualSearchFieldType virtualSearchFieldType)
        {
            lock (_lockObj)
                return _allSearchFields[virtualSearchFieldType];
        }

        /// <summary>
        /// Resolves a typed key, ignoring case. An unknown key records a warning trace carrying the
        /// key and returns null, so callers must handle null. A null key throws
        /// ArgumentNullException from TryGetValue before the trace.
        /// </summary>
        public static VirtualSearchField GetVirtualSearchField(string key)
        {
            lock (_lockObj)
            {
                VirtualSearchField virtualSearchField = null;
                if (!_virtualSearchFieldKeyDictionary.TryGetValue(key, out virtualSearchField))
                {
                    Telemetry.TrackTrace($"VirtualSearchField not found", SeverityLevel.Warning,
                        ("key", key.ToStringSafe()));
                    return null;
                }

                return virtualSearchField;
            }
        }

        /// <summary>
        /// Rebuilds the keys of the nine custom fields for the given project. It removes every key
        /// pointing at them, then adds back localized enum names, shortcuts and, where free, the
        /// project's label for each field plus a suffixed form of it. Other fields' keys are left
        /// as they are.
        /// </summary>
        public static void SetProjectSpecificSearchFieldKeys(Project project)
        {
            lock (_lockObj)
            {
                // A null project changes nothing, and keys from an earlier call stay in place.
                if (project == null)
                    return;

                _project = project;

                // Keys are collected first and removed after the loop, because removing from a
                // Dictionary while enumerating it throws InvalidOperationException.
                var remove = new List<string>();

                // Drops every key that points at a custom field, whatever its source. Without this
                // step, a label from a previous project would still resolve after switching
                // projects.
                foreach (var item in _virtualSearchFieldKeyDictionary)
                {
                    switch (item.Value.VirtualSearchFieldType)
                    {
                        case VirtualSearchFieldType.CustomField1:
                        case VirtualSearchFieldType.CustomField2:
                        case VirtualSearchFieldType.CustomField3:
                        case VirtualSearchFieldType.CustomField4:
                        case VirtualSearchFieldType.CustomField5:
                        case VirtualSearchFieldType.CustomField6:
                        case VirtualSearchFieldType.CustomField7:
                        case VirtualSearchFieldType.CustomField8:
                        case VirtualSearchFieldType.CustomField9:
                            remove.Add(item.Key);
                            break;
                    }
                }

                foreach (var item in remove)
                    _virtualSearchFieldKeyDictionary.Remove(item);

                // The fields are handled from CustomField1 to CustomField9. If a project gives two
                // of them the same label, the lower number gets the plain label, while each still
                // gets its own suffixed key.
                var virtualSearchFieldsTypes = new List<VirtualSearchFieldType>();
                virtualSearchFieldsTypes.Add(VirtualSearchFieldType.CustomField1);
                virtualSearchFieldsTypes.Add(VirtualSearchFieldType.CustomField2);
                virtualSearchFieldsTypes.Add(VirtualSearchFieldType.CustomField3);
                virtualSearchFieldsTypes.Add(VirtualSearchFieldType.CustomField4);
                virtualSearchFieldsTypes.Add(VirtualSearchFieldType.CustomField5);
                virtualSearchFieldsTypes.Add(VirtualSearchFieldType.CustomField6);
                virtualSearchFieldsTypes.Add(VirtualSearchFieldType.CustomField7);
                virtualSearchFieldsTypes.Add(VirtualSearchFieldType.CustomField8);
                virtualSearchFieldsTypes.Add(VirtualSearchFieldType.CustomField9);

                foreach (var virtualSearchFieldType in virtualSearchFieldsTypes)
                {
                    VirtualSearchField virtualSearchField = null;

                    // Localized enum names are added back before any project label, so on a clash
                    // they take precedence. A name already held by a non-custom field stays with
                    // that field.
                    foreach (var culture in CitaviEngine.InstalledUICultures)
                    {
                        var localizedEnumName =
                            ResourceHelper.GetEnumName((Enum)virtualSearchFieldType, culture);

                        // Null names from cultures without a translation are skipped. The lookup
                        // inside is re-entrant on _lockObj, which this thread already holds.
                        if (localizedEnumName != null &&
                            !_virtualSearchFieldKeyDictionary.TryGetValue(localizedEnumName,
                                out virtualSearchField))
                            _virtualSearchFieldKeyDictionary[localizedEnumName] =
                                GetVirtualSearchField(virtualSearchFieldType);
                    }

                    // Adds back "c1" to "c9", removed above. AddKey skips the shortcut if a
                    // non-custom field already holds it.
                    var vsf = GetVirtualSearchField(virtualSearchFieldType);
                    if (!string.IsNullOrEmpty(vsf.Shortcut))
                        vsf.AddKey(vsf.Shortcut);

                    // Looks up the reference descriptor by the enum name, for example
                    // "CustomField3". This relies on the field type and the descriptor sharing
                    // that name. A null result skips the project label.
                    var property =
                        ReferencePropertyDescriptor.GetPropertyDescriptor(virtualSearchFieldType.ToString());

                    if (property != null)
                    {
                        // The name this project gives the custom field. It can differ from project
                        // to project, which is why this method exists.
                        var nameLocalized = property.GetNameLocalized(project);

                        // The label is added only when it is non-empty and not yet a key. If a
                        // project names CustomField1 "k", Keywords already holds "k", so neither
                        // the plain label nor its suffixed form is added.
                        if (!string.IsNullOrEmpty(nameLocalized) &&
                            !_virtualSearchFieldKeyDictionary.TryGetValue(nameLocalized,
                                out virtualSearchField))
                        {
                            _virtualSearchFieldKeyDictionary[nameLocalized] = vsf;
                            // The suffixed key joins the label and this field's ToString: a label
                            // L and display name N give "L (= N)". Unlike the line above, this
                            // assignment is not guarded and replaces any existing entry with that
                            // text.
                            _virtualSearchFieldKeyDictionary[$"{nameLocalized} (= {vsf.ToString()})"] = vsf;
                        }
                    }
                }
            }
        }

        #endregion

        #region Override

        /// <summary>
        /// Display name of the field type, from the GetEnumName overload that takes no culture
        /// argument. SetProjectSpecificSearchFieldKeys uses it to build the suffixed project keys.
        /// </summary>
        public override string ToString()
        {
            return ResourceHelper.GetEnumName((Enum)_virtualSearchFieldType);
        }

        #endregion
    }
}
