/*
 * Writes a loosely typed value into the Reference property chosen by a descriptor's PropertyId,
 * and maps property names to descriptor instances. SetValue picks one conversion per property.
 * Text fields take the value's ToString. Entity lists are replaced either from typed entities or
 * from ids resolved against the reference's Project. Single linked entities are resolved from the
 * first id, and missing ids not known to be deleted are reported to Telemetry.
 * TryGetPropertyDescriptor is the name-based entry point; it accepts several aliases per
 * descriptor and returns null for names it does not know.
 */
using Breeze.ContextProvider;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
    public sealed partial class ReferencePropertyDescriptor : CitaviPropertyDescriptor<Reference>
    {
        #region Methods
        /// <summary>
        /// Assigns value to the one property of item that this descriptor stands for. Callers may
        /// pass a plain string, a boxed primitive, a typed entity, a typed entity list or something
        /// ToGuids can read ids from; each case decides which of these it accepts. A null value
        /// clears or resets: text properties become null, HasLabel flags false, Rating 0 and
        /// ReferenceType Unknown. The linked-entity cases dereference item.Project, so item must
        /// already belong to a project before they are used.
        /// </summary>
        public override void SetValue(Reference item, object value)
        {
            // The switch is on the descriptor's own PropertyId, not on the runtime type of value,
            // so a given descriptor instance always writes the same property whatever it is
            // handed.
            switch (PropertyId)
            {
                case ReferencePropertyId.Abstract:
                    // Abstract is a sub-object with three representations; Abstract, AbstractHtml
                    // and AbstractRtf each write only their own one and leave the other two as
                    // they are. The null-conditional ToString turns a null value into a null text
                    // instead of throwing, and a non-string such as the integer 42 is stored as
                    // the text "42".
                    item.Abstract.Text = value?.ToString();
                    break;
                case ReferencePropertyId.AbstractHtml:
                    item.Abstract.TextHtml = value?.ToString();
                    break;
                case ReferencePropertyId.AbstractRtf:
                    item.Abstract.TextRtf = value?.ToString();
                    break;
                case ReferencePropertyId.AccessDate:
                    // AccessDate is stored as text, so a DateTime passed here is kept as its
                    // ToString output, which follows the current culture, not as a date value.
                    item.AccessDate = value?.ToString();
                    break;
                case ReferencePropertyId.Additions:
                    item.Additions = value?.ToString();
                    break;
                case ReferencePropertyId.Affiliation:
                    item.Affiliation = value?.ToString();
                    break;
                case ReferencePropertyId.ArxivId:
                    item.ArxivId = value?.ToString();
                    break;
                case ReferencePropertyId.Authors:
                    {
                        // Ids are read from value before its type is checked, but the result is
                        // only used by the id branch below when value is not already a list of
                        // Person entities.
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // A typed Person list replaces the authors directly. Any other value goes
                        // through ReplaceEntitiesFromIds, with a resolver that looks each id up in
                        // the project's Persons collection, so ids must belong to persons of the
                        // same project.
                        if (value is IEnumerable<Person>)
                            item.Authors.ReplaceBy(value as IEnumerable<Person>);
                        else
                            item.Authors.ReplaceEntitiesFromIds(guids, id => item.Project.Persons.FindId(id));
                    }
                    break;
                case ReferencePropertyId.BibTeXKey:
                    item.BibTeXKey = value?.ToString();
                    break;
                case ReferencePropertyId.CitationKey:
                    item.CitationKey = value?.ToString();
                    break;
                case ReferencePropertyId.CitationKeyUpdateType:
                    // The conversion of value into an UpdateType lives in SetEnumValue; this case
                    // only supplies the setter for CitationKeyUpdateType and UpdateType.Automatic
                    // as the fallback argument.
                    value.SetEnumValue<UpdateType>(v => item.CitationKeyUpdateType = v, UpdateType.Automatic);
                    break;
                case ReferencePropertyId.Categories:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // Categories are resolved against the project's AllCategories collection,
                        // not a Categories list, unlike the person-based cases, which look ids up
                        // in Persons.
                        if (value is IEnumerable<Category>)
                            item.Categories.ReplaceBy(value as IEnumerable<Category>);
                        else
                            item.Categories.ReplaceEntitiesFromIds(guids, id => item.Project.AllCategories.FindId(id));
                    }
                    break;
                case ReferencePropertyId.Collaborators:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // Collaborators follow the same rule as Authors: a typed Person list is
                        // used as given, otherwise ids are resolved through the project's Persons.
                        if (value is IEnumerable<Person>)
                            item.Collaborators.ReplaceBy(value as IEnumerable<Person>);
                        else
                            item.Collaborators.ReplaceEntitiesFromIds(guids, id => item.Project.Persons.FindId(id));
                    }
                    break;
                case ReferencePropertyId.CoverPath:
                    {
                        // A LinkedResource instance is stored unchanged. Any other value is first
                        // turned into text and then converted by LinkedResource's explicit
                        // conversion from string, so a null value reaches that conversion as a
                        // null string.
                        var linkedResource = value is LinkedResource ? (LinkedResource)value : (LinkedResource)value?.ToString();
                        item.CoverPath = linkedResource;
                    }
                    break;
                case ReferencePropertyId.CustomField1:
                    // The nine CustomField cases and the seven SpecificField cases further down
                    // differ only in the target property; all of them store the value's text or
                    // null.
                    item.CustomField1 = value?.ToString();
                    break;
                case ReferencePropertyId.CustomField2:
                    item.CustomField2 = value?.ToString();
                    break;
                case ReferencePropertyId.CustomField3:
                    item.CustomField3 = value?.ToString();
                    break;
                case ReferencePropertyId.CustomField4:
                    item.CustomField4 = value?.ToString();
                    break;
                case ReferencePropertyId.CustomField5:
                    item.CustomField5 = value?.ToString();
                    break;
                case ReferencePropertyId.CustomField6:
                    item.CustomField6 = value?.ToString();
                    break;
                case ReferencePropertyId.CustomField7:
                    item.CustomField7 = value?.ToString();
                    break;
                case ReferencePropertyId.CustomField8:
                    item.CustomField8 = value?.ToString();
                    break;
                case ReferencePropertyId.CustomField9:
                    item.CustomField9 = value?.ToString();
                    break;
                case ReferencePropertyId.Date:
                    // Date and Date2 are stored as free text, with no date parsing here, so
                    // whatever ToString yields is kept as it is.
                    item.Date = value?.ToString();
                    break;
                case ReferencePropertyId.Date2:
                    item.Date2 = value?.ToString();
                    break;
                case ReferencePropertyId.Doi:
                    item.Doi = value?.ToString();
                    break;
                case ReferencePropertyId.Edition:
                    item.Edition = value?.ToString();
                    break;
                case ReferencePropertyId.Editors:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // Editors use the same Person-based replacement as Authors and
                        // Collaborators, resolving ids through the project's Persons.
                        if (value is IEnumerable<Person>)
                            item.Editors.ReplaceBy(value as IEnumerable<Person>);
                        else
                            item.Editors.ReplaceEntitiesFromIds(guids, id => item.Project.Persons.FindId(id));
                    }
                    break;
                case ReferencePropertyId.Evaluation:
                    // Evaluation has the same three-part Text, TextHtml and TextRtf layout as
                    // Abstract; each id sets one representation only.
                    item.Evaluation.Text = value?.ToString();
                    break;
                case ReferencePropertyId.EvaluationHtml:
                    item.Evaluation.TextHtml = value?.ToString();
                    break;
                case ReferencePropertyId.EvaluationRtf:
                    item.Evaluation.TextRtf = value?.ToString();
                    break;
                case ReferencePropertyId.Groups:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // The pattern variable groups carries the typed list straight into
                        // ReplaceBy; otherwise ids are resolved against the project's Groups
                        // collection.
                        if (value is IEnumerable<Group> groups)
                            item.Groups.ReplaceBy(groups);
                        else
                            item.Groups.ReplaceEntitiesFromIds(guids, id => item.Project.Groups.FindId(id));
                    }
                    break;
                case ReferencePropertyId.HasLabel1:
                    // A null value gives false. Anything else is unboxed to bool, so it has to be
                    // a boxed bool: the string "true" or the integer 1 throws InvalidCastException
                    // here.
                    item.HasLabel1 = value != null && (bool)value;
                    break;
                case ReferencePropertyId.HasLabel2:
                    item.HasLabel2 = value != null && (bool)value;
                    break;
                case ReferencePropertyId.Isbn:
                    // Even an Isbn instance passes through ToString before the explicit
                    // string-to-Isbn conversion, so the stored value is rebuilt from its text
                    // form.
                    item.Isbn = (Isbn)value?.ToString();
                    break;
                case ReferencePropertyId.Keywords:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // A typed Keyword list replaces the keywords; otherwise ids are resolved
                        // against the project's Keywords collection.
                        if (value is IEnumerable<Keyword>)
                            item.Keywords.ReplaceBy(value as IEnumerable<Keyword>);
                        else
                            item.Keywords.ReplaceEntitiesFromIds(guids, id => item.Project.Keywords.FindId(id));
                    }
                    break;
                case ReferencePropertyId.Language:
                    item.Language = value?.ToString();
                    break;
                case ReferencePropertyId.LanguageCode:
                    item.LanguageCode = value?.ToString();
                    break;
                case ReferencePropertyId.Locations:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // Locations are resolved against the project's AllLocations collection
                        // when value is not already a typed Location list.
                        if (value is IEnumerable<Location>)
                            item.Locations.ReplaceBy(value as IEnumerable<Location>);
                        else
                            item.Locations.ReplaceEntitiesFromIds(guids, id => item.Project.AllLocations.FindId(id));
                    }
                    break;
                case ReferencePropertyId.Notes:
                    item.Notes = value?.ToString();
                    break;
                case ReferencePropertyId.Number:
                    item.Number = value?.ToString();
                    break;
                case ReferencePropertyId.NumberOfVolumes:
                    item.NumberOfVolumes = value?.ToString();
                    break;
                case ReferencePropertyId.OnlineAddress:
                    item.OnlineAddress = value?.ToString();
                    break;
                case ReferencePropertyId.Organizations:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // Organizations are held as Person entities, so both the type check and
                        // the id lookup use Person and the project's Persons, exactly as for
                        // Authors.
                        if (value is IEnumerable<Person>)
                            item.Organizations.ReplaceBy(value as IEnumerable<Person>);
                        else
                            item.Organizations.ReplaceEntitiesFromIds(guids, id => item.Project.Persons.FindId(id));
                    }
                    break;
                case ReferencePropertyId.OriginalCheckedBy:
                    item.OriginalCheckedBy = value?.ToString();
                    break;
                case ReferencePropertyId.OriginalPublication:
                    item.OriginalPublication = value?.ToString();
                    break;
                case ReferencePropertyId.OthersInvolved:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // The pattern variable persons passes the typed list on without a second
                        // cast; the id branch resolves through the project's Persons.
                        if (value is IEnumerable<Person> persons)
                            item.OthersInvolved.ReplaceBy(persons);
                        else
                            item.OthersInvolved.ReplaceEntitiesFromIds(guids, id => item.Project.Persons.FindId(id));
                    }
                    break;
                case ReferencePropertyId.PageCount:
                    // PageCount goes through text and the explicit string conversion, the same way
                    // as Isbn.
                    item.PageCount = (PageCount)value?.ToString();
                    break;
                case ReferencePropertyId.PageRange:
                    // There are three branches. A null value gives PageRange's conversion of a
                    // null string, and a PageRange instance is stored as it is. Any other value is
                    // turned into text and handed to Update on the reference's current PageRange,
                    // rather than being converted on its own as PageCount is, and the returned
                    // value is cast back to PageRange.
                    item.PageRange = value == null ? (PageRange)(string)null : value is PageRange ? (PageRange)value : (PageRange)item.PageRange.Update(value?.ToString());
                    break;
                case ReferencePropertyId.ParallelTitle:
                    item.ParallelTitle = value?.ToString();
                    break;
                case ReferencePropertyId.ParentReference:
                    {
                        // A parent is a single entity, so the list replacement used for authors
                        // does not apply; the code resolves at most one id and then assigns the
                        // result, even when it is null.
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        Reference reference = null;
                        // Unlike the list cases, this one checks the id result for null and for
                        // emptiness. When ToGuids yields any id, the id path wins and the type of
                        // value is not examined at all.
                        if (guids is not null && guids.Any())
                        {
                            // Only the first id is used. A value carrying two ids sets the parent
                            // from the first and ignores the second.
                            var id = guids.FirstOrDefault();
                            reference = item.Project.References.FindId(id);

                            if (reference is null)
                            {
                                // PersistenceManager may be absent, and then entityState is null.
                                // The state is only consulted to tell a deleted entity apart from
                                // one that was never present.
                                var entityState = item.Project.PersistenceManager?.GetEntityState(id);

                                // If the parent reference did not exist in the project, we should add application insights.
                                if (entityState?.HasFlag(EntityState.Deleted) != true)
                                    Telemetry.TrackException(new ProjectDatabaseInconsistencyException($"Inconsistency found. Reference with ID {id} was not found in project."));
                            }
                        }
                        else if (value is Reference tmpReference)
                            reference = tmpReference;

                        // Assigning null here clears the parent. This happens for a null value,
                        // for an id that was not found, and for a value that is neither ids nor a
                        // Reference.
                        item.ParentReference = reference;
                    }
                    break;
                case ReferencePropertyId.Periodical:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        Periodical periodical = null;

                        // Same single-entity rule as ParentReference: the first id is looked up in
                        // the project's Periodicals, and only if there are no ids is a Periodical
                        // instance taken directly.
                        if (guids is not null && guids.Any())
                        {
                            var id = guids.FirstOrDefault();
                            periodical = item.Project.Periodicals.FindId(id);

                            if (periodical is null)
                            {
                                var entityState = item.Project.PersistenceManager?.GetEntityState(id);

                                // If the periodical did not exist in the project, we should add application insights.
                                if (entityState?.HasFlag(EntityState.Deleted) != true)
                                    Telemetry.TrackException(new ProjectDatabaseInconsistencyException($"Inconsistency found. Periodical with ID {id} was not found in project."));
                            }
                        }
                        else if (value is Periodical tmpPeriodical)
                            periodical = tmpPeriodical;

                        // The assignment always happens, so a null value or an unresolved id
                        // removes the reference's periodical.
                        item.Periodical = periodical;
                    }
                    break;
                case ReferencePropertyId.PlaceOfPublication:
                    item.PlaceOfPublication = value?.ToString();
                    break;
                case ReferencePropertyId.PmcId:
                    item.PmcId = value?.ToString();
                    break;
                case ReferencePropertyId.Price:
                    item.Price = value?.ToString();
                    break;
                case ReferencePropertyId.Publishers:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // A typed Publisher list replaces the publishers; otherwise ids are
                        // resolved against the project's Publishers collection.
                        if (value is IEnumerable<Publisher>)
                            item.Publishers.ReplaceBy(value as IEnumerable<Publisher>);
                        else
                            item.Publishers.ReplaceEntitiesFromIds(guids, id => item.Project.Publishers.FindId(id));
                    }
                    break;
                case ReferencePropertyId.PubMedId:
                    item.PubMedId = value?.ToString();
                    break;
                case ReferencePropertyId.Quotations:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // Quotations hold KnowledgeItem entities; ids are resolved against the
                        // project's AllKnowledgeItems collection.
                        if (value is IEnumerable<KnowledgeItem> knowledgeItems)
                            item.Quotations.ReplaceBy(knowledgeItems);
                        else
                            item.Quotations.ReplaceEntitiesFromIds(guids, id => item.Project.AllKnowledgeItems.FindId(id));
                    }
                    break;
                case ReferencePropertyId.Rating:
                    // A null value gives 0. Otherwise value is unboxed to short, which only
                    // succeeds for a boxed short, so a boxed int 3 throws InvalidCastException
                    // instead of being narrowed.
                    item.Rating = value == null ? (short)0 : (short)value;
                    break;
                case ReferencePropertyId.ReferenceType:

                    // The type is written out with its full namespace because, inside this class,
                    // the simple name ReferenceType in an expression binds to the static
                    // ReferenceType descriptor member that TryGetPropertyDescriptor returns, not
                    // to the type.
                    if (value == null)
                        item.ReferenceType = ZenlaNia.Citavi.ReferenceType.GetReferenceType(ReferenceTypeId.Unknown);
                    else if (value is string)
                        item.ReferenceType = ZenlaNia.Citavi.ReferenceType.GetReferenceType(value.ToString());
                    else
                        item.ReferenceType = (ReferenceType)value;

                    break;
                case ReferencePropertyId.SeriesTitle:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        SeriesTitle series = null;

                        // Same single-entity rule as ParentReference and Periodical: the first id
                        // is looked up in the project's SeriesTitles, and a SeriesTitle instance
                        // is only taken when there are no ids.
                        if (guids is not null && guids.Any())
                        {
                            var id = guids.FirstOrDefault();
                            series = item.Project.SeriesTitles.FindId(id);

                            if (series is null)
                            {
                                var entityState = item.Project.PersistenceManager?.GetEntityState(id);

                                // If the series title did not exist in the project, we should add application insights.
                                if (entityState?.HasFlag(EntityState.Deleted) != true)
                                    Telemetry.TrackException(new ProjectDatabaseInconsistencyException($"Inconsistency found. SeriesTitle with ID {id} was not found in project."));
                            }
                        }
                        else if (value is SeriesTitle tmpSeriesTitle)
                            series = tmpSeriesTitle;

                        // Assigned unconditionally, so an unresolved id or a null value clears the
                        // series title.
                        item.SeriesTitle = series;
                    }
                    break;
                case ReferencePropertyId.ShortTitle:
                    item.ShortTitle = value?.ToString();
                    break;
                case ReferencePropertyId.ShortTitleUpdateType:
                    // Same handling as CitationKeyUpdateType, with UpdateType.Automatic as the
                    // fallback argument for SetEnumValue.
                    value.SetEnumValue<UpdateType>(v => item.ShortTitleUpdateType = v, UpdateType.Automatic);
                    break;
                case ReferencePropertyId.SourceOfBibliographicInformation:
                    item.SourceOfBibliographicInformation = value?.ToString();
                    break;
                case ReferencePropertyId.SpecificField1:
                    item.SpecificField1 = value?.ToString();
                    break;
                case ReferencePropertyId.SpecificField2:
                    item.SpecificField2 = value?.ToString();
                    break;
                case ReferencePropertyId.SpecificField3:
                    item.SpecificField3 = value?.ToString();
                    break;
                case ReferencePropertyId.SpecificField4:
                    item.SpecificField4 = value?.ToString();
                    break;
                case ReferencePropertyId.SpecificField5:
                    item.SpecificField5 = value?.ToString();
                    break;
                case ReferencePropertyId.SpecificField6:
                    item.SpecificField6 = value?.ToString();
                    break;
                case ReferencePropertyId.SpecificField7:
                    item.SpecificField7 = value?.ToString();
                    break;
                case ReferencePropertyId.StorageMedium:
                    item.StorageMedium = value?.ToString();
                    break;
                case ReferencePropertyId.Subtitle:
                    item.Subtitle = value?.ToString();
                    break;
                case ReferencePropertyId.SubtitleTagged:
                    // The Tagged variants of Title, Subtitle and TitleSupplement are separate
                    // properties from the untagged ones; setting one does nothing here to the
                    // other.
                    item.SubtitleTagged = value?.ToString();
                    break;
                case ReferencePropertyId.TableOfContents:
                    // TableOfContents has the same three-part layout as Abstract and Evaluation;
                    // each id writes a single representation.
                    item.TableOfContents.Text = value?.ToString();
                    break;
                case ReferencePropertyId.TableOfContentsHtml:
                    item.TableOfContents.TextHtml = value?.ToString();
                    break;
                case ReferencePropertyId.TableOfContentsRtf:
                    item.TableOfContents.TextRtf = value?.ToString();
                    break;
                case ReferencePropertyId.Tasks:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // A typed TaskItem list replaces the tasks; otherwise ids are resolved
                        // against the project's AllTaskItems collection.
                        if (value is IEnumerable<TaskItem> tasks)
                            item.Tasks.ReplaceBy(tasks);
                        else
                            item.Tasks.ReplaceEntitiesFromIds(guids, id => item.Project.AllTaskItems.FindId(id));
                    }
                    break;
                case ReferencePropertyId.TextLinks:
                    item.TextLinks = value?.ToString();
                    break;
                case ReferencePropertyId.Title:
                    item.Title = value?.ToString();
                    break;
                case ReferencePropertyId.TitleTagged:
                    item.TitleTagged = value?.ToString();
                    break;
                case ReferencePropertyId.TitleInOtherLanguages:
                    item.TitleInOtherLanguages = value?.ToString();
                    break;
                case ReferencePropertyId.TitleSupplement:
                    item.TitleSupplement = value?.ToString();
                    break;
                case ReferencePropertyId.TitleSupplementTagged:
                    item.TitleSupplementTagged = value?.ToString();
                    break;
                case ReferencePropertyId.Translators:
                    {
                        var guids = value.ToGuids();
                        switch (item.Project.ProjectType)
                        { }

                        // Translators follow the Person-based pattern, resolving ids through the
                        // project's Persons.
                        if (value is IEnumerable<Person> persons)
                            item.Translators.ReplaceBy(persons);
                        else
                            item.Translators.ReplaceEntitiesFromIds(guids, id => item.Project.Persons.FindId(id));
                    }
                    break;
                case ReferencePropertyId.TranslatedTitle:
                    item.TranslatedTitle = value?.ToString();
                    break;
                case ReferencePropertyId.UniformTitle:
                    item.UniformTitle = value?.ToString();
                    break;
                case ReferencePropertyId.Volume:
                    item.Volume = value?.ToString();
                    break;
                case ReferencePropertyId.Year:
                    item.Year = value?.ToString();
                    break;
                default:
                    // Any PropertyId without a case above ends here. For a PropertyId of Foo the
                    // message reads "PropertyId.Foo is not implemented in
                    // ReferencePropertyDescriptor.SetValue.", since the class is sealed and
                    // GetType().Name is always ReferencePropertyDescriptor.
                    throw new NotImplementedException(
                        $"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}." +
                        $"");
            }
        }
        /// <summary>
        /// Gets a <see cref="ReferencePropertyDescriptor"/> with the given property name or null if not found.
        /// </summary>
        /// <param name="propertyName"> The property name to use to get a <see cref="ReferencePropertyDescriptor"/></param>
        public static ReferencePropertyDescriptor TryGetPropertyDescriptor(string propertyName)
        {
            // The switch on a string compares names exactly and is case-sensitive, so "Authors"
            // matches but "authors" returns null. A null propertyName matches no case and falls to
            // default, which returns null rather than throwing.
            switch (propertyName)
            {
                case "Abstract":
                    return ReferencePropertyDescriptor.Abstract;
                case "AbstractHtml":
                    return ReferencePropertyDescriptor.AbstractHtml;
                case "AbstractComplexity":
                    return ReferencePropertyDescriptor.AbstractComplexity;
                case "AbstractRtf":
                    return ReferencePropertyDescriptor.AbstractRtf;
                case "AbstractSourceTextFormat":
                    return ReferencePropertyDescriptor.AbstractSourceTextFormat;
                case "AccessDate":
                    return ReferencePropertyDescriptor.AccessDate;
                case "Additions":
                    return ReferencePropertyDescriptor.Additions;
                case "Affiliation":
                    return ReferencePropertyDescriptor.Affiliation;
                case "ArxivId":
                    return ReferencePropertyDescriptor.ArxivId;
                // Three spellings lead to the one Authors descriptor: the plural, the singular and
                // the Ids-suffixed name, so callers using an id-list name get the same descriptor
                // whose SetValue resolves ids.
                case "AuthorsIds":
                case "Authors":
                case "Author":
                    return ReferencePropertyDescriptor.Authors;
                case "AuthorsOrEditorsOrOrganizations":
                    return ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations;
                case "BibTeXKey":
                    return ReferencePropertyDescriptor.BibTeXKey;
                // Categories accepts the plural and the Ids-suffixed name but not a singular;
                // "Category" returns null.
                case "Categories":
                case "CategoriesIds":
                    return ReferencePropertyDescriptor.Categories;
                case "CitationKey":
                    return ReferencePropertyDescriptor.CitationKey;
                case "CitationKeyUpdateType":
                    return ReferencePropertyDescriptor.CitationKeyUpdateType;
                case "ChildReferences":
                    return ReferencePropertyDescriptor.ChildReferences;
                // Collaborators, like Authors, accept the singular, plural and Ids-suffixed forms.
                case "Collaborator":
                case "Collaborators":
                case "CollaboratorsIds":
                    return ReferencePropertyDescriptor.Collaborators;
                case "CoverPath":
                    return ReferencePropertyDescriptor.CoverPath;
                case "CreatedBy":
                    return ReferencePropertyDescriptor.CreatedBy;
                case "CreatedOn":
                    return ReferencePropertyDescriptor.CreatedOn;
                case "CustomField1":
                    return ReferencePropertyDescriptor.CustomField1;
                case "CustomField2":
                    return ReferencePropertyDescriptor.CustomField2;
                case "CustomField3":
                    return ReferencePropertyDescriptor.CustomField3;
                case "CustomField4":
                    return ReferencePropertyDescriptor.CustomField4;
                case "CustomField5":
                    return ReferencePropertyDescriptor.CustomField5;
                case "CustomField6":
                    return ReferencePropertyDescriptor.CustomField6;
                case "CustomField7":
                    return ReferencePropertyDescriptor.CustomField7;
                case "CustomField8":
                    return ReferencePropertyDescriptor.CustomField8;
                case "CustomField9":
                    return ReferencePropertyDescriptor.CustomField9;
                case "Date":
                    return ReferencePropertyDescriptor.Date;
                case "Date2":
                    return ReferencePropertyDescriptor.Date2;
                case "DateForSorting":
                    return ReferencePropertyDescriptor.DateForSorting;
                case "Doi":
                    return ReferencePropertyDescriptor.Doi;
                case "Edition":
                    return ReferencePropertyDescriptor.Edition;
                case "EditionNumberResolved":
                    return ReferencePropertyDescriptor.EditionNumberResolved;
                // Editors accept the same three forms as Authors; they map to the one Editors
                // descriptor.
                case "EditorsIds":
                case "Editors":
                case "Editor":
                    return ReferencePropertyDescriptor.Editors;
                case "EntityLinks":
                    return ReferencePropertyDescriptor.EntityLinks;
                case "Evaluation":
                    return ReferencePropertyDescriptor.Evaluation;
                case "EvaluationComplexity":
                    return ReferencePropertyDescriptor.EvaluationComplexity;
                case "EvaluationHtml":
                    return ReferencePropertyDescriptor.EvaluationHtml;
                case "EvaluationRtf":
                    return ReferencePropertyDescriptor.EvaluationRtf;
                case "EvaluationSourceTextFormat":
                    return ReferencePropertyDescriptor.EvaluationSourceTextFormat;
                case "FirstFootnoteCitationNumber":
                    return ReferencePropertyDescriptor.FirstFootnoteCitationNumber;
                // Groups accepts the plural and Ids-suffixed forms only.
                case "GroupsIds":
                case "Groups":
                    return ReferencePropertyDescriptor.Groups;
                // FormattedReference, FullName and several other names here have no case of the
                // same name in SetValue; a descriptor whose PropertyId has no case there throws
                // NotImplementedException when SetValue is called on it.
                case "FormattedReference":
                    return ReferencePropertyDescriptor.FormattedReference;
                case "FullName":
                    return ReferencePropertyDescriptor.FullName;
                case "HasLabel1":
                    return ReferencePropertyDescriptor.HasLabel1;
                case "HasLabel2":
                    return ReferencePropertyDescriptor.HasLabel2;
                // Both "Id" and "ID" map to the Id descriptor; no other case-insensitive matching
                // is done.
                case "Id":
                case "ID":
                    return ReferencePropertyDescriptor.Id;
                case "IdentifyingLetter":
                    return ReferencePropertyDescriptor.IdentifyingLetter;
                case "IndexInBibliography":
                    return ReferencePropertyDescriptor.IndexInBibliography;
                case "Isbn":
                    return ReferencePropertyDescriptor.Isbn;
                case "IsBound":
                    return ReferencePropertyDescriptor.IsBound;
                // Keywords accepts the plural and the Ids-suffixed name.
                case "Keywords":
                case "KeywordsIds":
                    return ReferencePropertyDescriptor.Keywords;
                case "Language":
                    return ReferencePropertyDescriptor.Language;
                case "LanguageCode":
                    return ReferencePropertyDescriptor.LanguageCode;
                // Only the exact name "Locations" is accepted here, so "LocationsIds" returns null
                // even though SetValue accepts ids for locations.
                case "Locations":
                    return ReferencePropertyDescriptor.Locations;
                case "ModifiedBy":
                    return ReferencePropertyDescriptor.ModifiedBy;
                case "ModifiedOn":
                    return ReferencePropertyDescriptor.ModifiedOn;
                case "Notes":
                    return ReferencePropertyDescriptor.Notes;
                case "Number":
                    return ReferencePropertyDescriptor.Number;
                case "PageCount":
                    return ReferencePropertyDescriptor.PageCount;
                case "NumberOfVolumes":
                    return ReferencePropertyDescriptor.NumberOfVolumes;
                case "OnlineAddress":
                    return ReferencePropertyDescriptor.OnlineAddress;
                // Organizations accept the singular, plural and Ids-suffixed forms, like the other
                // Person-based lists.
                case "Organization":
                case "Organizations":
                case "OrganizationsIds":
                    return ReferencePropertyDescriptor.Organizations;
                case "OriginalCheckedBy":
                    return ReferencePropertyDescriptor.OriginalCheckedBy;
                case "OriginalPublication":
                    return ReferencePropertyDescriptor.OriginalPublication;
                case "OthersInvolved":
                    return ReferencePropertyDescriptor.OthersInvolved;
                case "PageRange":
                    return ReferencePropertyDescriptor.PageRange;
                case "ParallelTitle":
                    return ReferencePropertyDescriptor.ParallelTitle;
                // The entity name and the Id-suffixed name share one descriptor; its SetValue
                // accepts either an id or a Reference instance.
                case "ParentReference":
                case "ParentReferenceId":
                    return ReferencePropertyDescriptor.ParentReference;
                // Periodical and PeriodicalId map to the same descriptor, in line with its
                // SetValue taking either an id or a Periodical.
                case "PeriodicalId":
                case "Periodical":
                    return ReferencePropertyDescriptor.Periodical;
                case "PlaceOfPublication":
                    return ReferencePropertyDescriptor.PlaceOfPublication;
                case "PmcId":
                    return ReferencePropertyDescriptor.PmcId;
                case "Price":
                    return ReferencePropertyDescriptor.Price;
                case "Project":
                    return ReferencePropertyDescriptor.Project;
                // Publishers accepts the plural and the Ids-suffixed name.
                case "Publishers":
                case "PublishersIds":
                    return ReferencePropertyDescriptor.Publishers;
                case "PubMedId":
                    return ReferencePropertyDescriptor.PubMedId;
                case "QuotationPageRange":
                    return ReferencePropertyDescriptor.QuotationPageRange;
                case "Quotations":
                    return ReferencePropertyDescriptor.Quotations;
                case "QuotationsFiltered":
                    return ReferencePropertyDescriptor.QuotationsFiltered;
                case "Rating":
                    return ReferencePropertyDescriptor.Rating;
                case "ReferenceType":
                    return ReferencePropertyDescriptor.ReferenceType;
                case "TextLinks":
                    return ReferencePropertyDescriptor.TextLinks;
                // SeriesTitle and SeriesTitleId share one descriptor, like ParentReference and
                // Periodical.
                case "SeriesTitle":
                case "SeriesTitleId":
                    return ReferencePropertyDescriptor.SeriesTitle;
                // SeriesTitleEditors accepts the plural and the singular name, but no Ids-suffixed
                // one.
                case "SeriesTitleEditors":
                case "SeriesTitleEditor":
                    return ReferencePropertyDescriptor.SeriesTitleEditors;
                case "ShortTitle":
                    return ReferencePropertyDescriptor.ShortTitle;
                case "ShortTitleUpdateType":
                    return ReferencePropertyDescriptor.ShortTitleUpdateType;
                case "SpecificField1":
                    return ReferencePropertyDescriptor.SpecificField1;
                case "SpecificField2":
                    return ReferencePropertyDescriptor.SpecificField2;
                case "SpecificField3":
                    return ReferencePropertyDescriptor.SpecificField3;
                case "SpecificField4":
                    return ReferencePropertyDescriptor.SpecificField4;
                case "SpecificField5":
                    return ReferencePropertyDescriptor.SpecificField5;
                case "SpecificField6":
                    return ReferencePropertyDescriptor.SpecificField6;
                case "SpecificField7":
                    return ReferencePropertyDescriptor.SpecificField7;
                case "StaticIds":
                    return ReferencePropertyDescriptor.StaticIds;
                case "StorageMedium":
                    return ReferencePropertyDescriptor.StorageMedium;
                // Tasks is matched only by its exact plural name; there is no Ids alias.
                case "Tasks":
                    return ReferencePropertyDescriptor.Tasks;
                case "Title":
                    return ReferencePropertyDescriptor.Title;
                case "TitleTagged":
                    return ReferencePropertyDescriptor.TitleTagged;
                case "Subtitle":
                    return ReferencePropertyDescriptor.Subtitle;
                case "SubtitleTagged":
                    return ReferencePropertyDescriptor.SubtitleTagged;
                case "TableOfContents":
                    return ReferencePropertyDescriptor.TableOfContents;
                case "TableOfContentsHtml":
                    return ReferencePropertyDescriptor.TableOfContentsHtml;
                case "TableOfContentsComplexity":
                    return ReferencePropertyDescriptor.TableOfContentsComplexity;
                case "TableOfContentsRtf":
                    return ReferencePropertyDescriptor.TableOfContentsRtf;
                case "TableOfContentsSourceTextFormat":
                    return ReferencePropertyDescriptor.TableOfContentsSourceTextFormat;
                case "TitleInOtherLanguages":
                    return ReferencePropertyDescriptor.TitleInOtherLanguages;
                case "SourceOfBibliographicInformation":
                    return ReferencePropertyDescriptor.SourceOfBibliographicInformation;
                case "TitleSupplement":
                    return ReferencePropertyDescriptor.TitleSupplement;
                case "TitleSupplementTagged":
                    return ReferencePropertyDescriptor.TitleSupplementTagged;
                // Translators accept the plural, singular and Ids-suffixed forms.
                case "Translators":
                case "Translator":
                case "TranslatorsIds":
                    return ReferencePropertyDescriptor.Translators;
                case "TranslatedTitle":
                    return ReferencePropertyDescriptor.TranslatedTitle;
                case "UniformTitle":
                    return ReferencePropertyDescriptor.UniformTitle;
                case "Volume":
                    return ReferencePropertyDescriptor.Volume;
                case "Year":
                    return ReferencePropertyDescriptor.Year;
                case "YearResolved":
                    return ReferencePropertyDescriptor.YearResolved;
                // Every unmatched name, including null and differently cased spellings, gives
                // null, so callers must check the result before use.
                default:
                    return null;
            }
        }
        #endregion
    }
}
