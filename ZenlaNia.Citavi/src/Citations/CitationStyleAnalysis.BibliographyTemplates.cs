/*
 * Lazily finds, for several bibliography reference types and one footnote case, the template use
 * case a citation style assigns, its templates, its fallback template and particular field
 * elements inside that fallback template, and caches each result in a backing field once found.
 * Each chain runs from use case to fallback template, then to a flattened sequence of that
 * template's elements, then to a typed search for the first element with a matching property id,
 * each getter reading the one above it. Getters return null when _citationStyle is null or a step
 * finds nothing. A null result leaves its backing field null, so that lookup runs again on the
 * next read. A static descriptor list and GetValue expose analysis values by property id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    public partial class CitationStyleAnalysis
    {
        #region Private Properties
        /// <summary>
        /// Flattens the footnote journal-article fallback template into one element sequence by
        /// concatenating each component part's Elements in part order, so the element searches need
        /// not walk parts one by one.
        /// </summary>
        private IEnumerable<IElement> FootnoteJournalArticleFallbackTemplateFlattenedElementList
        {
            get
            {
                // The style check comes before the cache check, so once _citationStyle is null
                // this returns null even if a sequence was cached earlier.
                if (_citationStyle == null)
                    return null;
                if (_footnoteJournalArticleFallbackTemplateFlattenedElementList != null)
                    return _footnoteJournalArticleFallbackTemplateFlattenedElementList;
                if (FootnoteJournalArticleFallbackTemplate == null) return null;
                // SelectMany is deferred, so this stores a query and not a snapshot: every
                // enumeration walks the same ComponentParts collection again and sees its contents
                // at that moment.
                _footnoteJournalArticleFallbackTemplateFlattenedElementList = FootnoteJournalArticleFallbackTemplate.ComponentParts.SelectMany((componentPart) => { return componentPart.Elements; });
                return _footnoteJournalArticleFallbackTemplateFlattenedElementList;
            }
        }
        /// <summary>
        /// Finds the first PeriodicalFieldElement bound to the Periodical property in the flattened
        /// footnote fallback elements. OfType drops elements of every other type before the
        /// predicate runs, and FirstOrDefault keeps template order, so with two matching elements
        /// the one in the earlier component part wins.
        /// </summary>
        private PeriodicalFieldElement FootnoteJournalArticlePeriodicalFieldElement
        {
            get
            {
                // Unlike most getters here, the cache is read before _citationStyle, so an element
                // found once keeps being returned even if _citationStyle is null afterwards.
                if (_footnoteJournalArticlePeriodicalFieldElement != null)
                    return _footnoteJournalArticlePeriodicalFieldElement;
                if (_citationStyle == null)
                    return null;
                // Count() enumerates the whole deferred sequence just to test for emptiness, and
                // the search below enumerates it again; an empty template returns null here
                // without running the search.
                if (FootnoteJournalArticleFallbackTemplateFlattenedElementList == null ||
                    FootnoteJournalArticleFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var periodicalFieldElement = FootnoteJournalArticleFallbackTemplateFlattenedElementList.OfType<PeriodicalFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.Periodical; });
                // With no match the backing field stays null, so the flattening and search repeat
                // on every read.
                if (periodicalFieldElement == null) return null;
                _footnoteJournalArticlePeriodicalFieldElement = periodicalFieldElement;
                return _footnoteJournalArticlePeriodicalFieldElement;
            }
        }
        /// <summary>
        /// Resolves the bibliography rule set's use case for ReferenceType.Book. When it has an
        /// InheritFrom use case, that one replaces it, so the templates and fallback template read
        /// further down come from the inherited use case.
        /// </summary>
        private TemplateUseCase BibliographyBookTemplateUseCase
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookTemplateUseCase != null) return _bibliographyBookTemplateUseCase;
                var bibliographyBookTemplateUseCase = _citationStyle.BibliographyRuleSet.TemplateUseCases[ReferenceType.Book];
                // Only one InheritFrom step is taken. Example: if Book inherits from X and X
                // inherits from Y, the cached use case is X, and Y is never reached.
                if (bibliographyBookTemplateUseCase.InheritFrom != null)
                    bibliographyBookTemplateUseCase = bibliographyBookTemplateUseCase.InheritFrom;
                _bibliographyBookTemplateUseCase = bibliographyBookTemplateUseCase;
                return _bibliographyBookTemplateUseCase;
            }
        }
        /// <summary>
        /// Caches the Templates of the resolved Book use case, which after the InheritFrom step are
        /// the inherited use case's templates. A null Templates value is not cached and is read
        /// again next time.
        /// </summary>
        private IEnumerable<Template> BibliographyBookTemplates
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookTemplates != null)
                    return _bibliographyBookTemplates;
                // Reading BibliographyBookTemplateUseCase here may resolve and cache the use case
                // as a side effect, so the order in which these getters are first read does not
                // matter.
                if (BibliographyBookTemplateUseCase == null) return null;
                _bibliographyBookTemplates = BibliographyBookTemplateUseCase.Templates;
                return _bibliographyBookTemplates;
            }
        }
        /// <summary>
        /// Caches the FallbackTemplate of the resolved Book use case. The Book field-element
        /// getters below search only this template and never the entries of
        /// BibliographyBookTemplates.
        /// </summary>
        private Template BibliographyBookFallbackTemplate
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookFallbackTemplate != null) return _bibliographyBookFallbackTemplate;
                if (BibliographyBookTemplateUseCase == null)
                    return null;
                _bibliographyBookFallbackTemplate = BibliographyBookTemplateUseCase.FallbackTemplate;
                return _bibliographyBookFallbackTemplate;
            }
        }
        /// <summary>
        /// Same flattening as the footnote sequence: the elements of every component part of the
        /// Book fallback template, concatenated in part order and kept as a deferred query.
        /// </summary>
        private IEnumerable<IElement> BibliographyBookFallbackTemplateFlattenedElementList
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookFallbackTemplateFlattenedElementList != null)
                    return _bibliographyBookFallbackTemplateFlattenedElementList;
                if (BibliographyBookFallbackTemplate == null)
                    return null;
                _bibliographyBookFallbackTemplateFlattenedElementList = BibliographyBookFallbackTemplate.ComponentParts.SelectMany((componentPart) => { return componentPart.Elements; });
                return _bibliographyBookFallbackTemplateFlattenedElementList;
            }
        }
        /// <summary>
        /// Picks the first person element whose property id is Authors or
        /// AuthorsOrEditorsOrOrganizations, whichever comes first in template order. Example:
        /// person elements [Editors, AuthorsOrEditorsOrOrganizations, Authors] yield the
        /// AuthorsOrEditorsOrOrganizations one, because Editors fails the predicate and the search
        /// stops at the first match.
        /// </summary>
        private PersonFieldElement BibliographyBookAuthorsPersonFieldElement
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookAuthorsPersonFieldElement != null)
                    return _bibliographyBookAuthorsPersonFieldElement;
                // An empty flattened sequence returns null before the type filter runs; a
                // non-empty one is enumerated once for Count() and again for the search.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null ||
                    BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var authorPersonFieldElement = BibliographyBookFallbackTemplateFlattenedElementList.OfType<PersonFieldElement>().FirstOrDefault((element) => { return (element.PropertyId == Metadata.ReferencePropertyId.Authors || element.PropertyId == Metadata.ReferencePropertyId.AuthorsOrEditorsOrOrganizations); });
                if (authorPersonFieldElement == null) return null;
                _bibliographyBookAuthorsPersonFieldElement = authorPersonFieldElement;
                return _bibliographyBookAuthorsPersonFieldElement;
            }
        }
        /// <summary>
        /// Returns the first text element for the Title property in the Book fallback template. Any
        /// Title text element qualifies, whatever component part scope holds it, unlike the
        /// contribution lookup further down, which also demands ParentReference scope.
        /// </summary>
        private TextFieldElement BibliographyBookTitleFieldElement
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookTitleFieldElement != null)
                    return _bibliographyBookTitleFieldElement;
                if (BibliographyBookFallbackTemplateFlattenedElementList == null ||
                    BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var bibliographyBookTitleFieldElement = BibliographyBookFallbackTemplateFlattenedElementList.OfType<TextFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.Title; });
                if (bibliographyBookTitleFieldElement == null) return null;
                _bibliographyBookTitleFieldElement = bibliographyBookTitleFieldElement;
                return _bibliographyBookTitleFieldElement;
            }
        }
        /// <summary>
        /// Accepts either the Year or the YearResolved property id, so a template using the
        /// resolved year still yields an element; whichever of the two appears first in template
        /// order is returned.
        /// </summary>
        private DateTimeFieldElement BibliographyBookYearFieldElement
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookYearFieldElement != null)
                    return _bibliographyBookYearFieldElement;
                if (BibliographyBookFallbackTemplateFlattenedElementList == null ||
                    BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var bibliographyBookYearFieldElement = BibliographyBookFallbackTemplateFlattenedElementList.OfType<DateTimeFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.Year || element.PropertyId == Metadata.ReferencePropertyId.YearResolved; });
                if (bibliographyBookYearFieldElement == null) return null;
                _bibliographyBookYearFieldElement = bibliographyBookYearFieldElement;
                return _bibliographyBookYearFieldElement;
            }
        }
        /// <summary>
        /// Matches by both type and property id, so a PlaceOfPublicationFieldElement bound to some
        /// other property is skipped and the search moves on.
        /// </summary>
        private PlaceOfPublicationFieldElement BibliographyBookPlaceOfPublicationFieldElement
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookPlaceOfPublicationFieldElement != null)
                    return _bibliographyBookPlaceOfPublicationFieldElement;
                if (BibliographyBookFallbackTemplateFlattenedElementList == null ||
                    BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var bibliographyBookPlaceOfPublicationFieldElement = BibliographyBookFallbackTemplateFlattenedElementList.OfType<PlaceOfPublicationFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.PlaceOfPublication; });
                if (bibliographyBookPlaceOfPublicationFieldElement == null) return null;
                _bibliographyBookPlaceOfPublicationFieldElement = bibliographyBookPlaceOfPublicationFieldElement;
                return _bibliographyBookPlaceOfPublicationFieldElement;
            }
        }
        /// <summary>
        /// Looks for a numeric element for Edition or EditionNumberResolved, taking whichever
        /// appears first in the Book fallback template; other numeric elements, such as one for
        /// Number, are skipped.
        /// </summary>
        private NumericFieldElement BibliographyBookEditionFieldElement
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookEditionFieldElement != null)
                    return _bibliographyBookEditionFieldElement;
                if (BibliographyBookFallbackTemplateFlattenedElementList == null ||
                    BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var bibliographyBookEditionFieldElement = BibliographyBookFallbackTemplateFlattenedElementList.OfType<NumericFieldElement>().FirstOrDefault((element) => { return (element.PropertyId == Metadata.ReferencePropertyId.Edition || element.PropertyId == Metadata.ReferencePropertyId.EditionNumberResolved); });
                if (bibliographyBookEditionFieldElement == null) return null;
                _bibliographyBookEditionFieldElement = bibliographyBookEditionFieldElement;
                return _bibliographyBookEditionFieldElement;
            }
        }
        /// <summary>
        /// Same resolution as the Book use case but keyed by ReferenceType.BookEdited, again
        /// following at most one InheritFrom link. Its backing field is separate from the Book one,
        /// so each chain is cached on its own.
        /// </summary>
        private TemplateUseCase BibliographyBookEditedTemplateUseCase
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookEditedTemplateUseCase != null) return _bibliographyBookEditedTemplateUseCase;
                var bibliographyBookEditedTemplateUseCase = _citationStyle.BibliographyRuleSet.TemplateUseCases[ReferenceType.BookEdited];
                if (bibliographyBookEditedTemplateUseCase.InheritFrom != null)
                    bibliographyBookEditedTemplateUseCase = bibliographyBookEditedTemplateUseCase.InheritFrom;
                _bibliographyBookEditedTemplateUseCase = bibliographyBookEditedTemplateUseCase;
                return _bibliographyBookEditedTemplateUseCase;
            }
        }
        /// <summary>
        /// Templates of the resolved BookEdited use case, cached once a non-null value is read.
        /// </summary>
        private IEnumerable<Template> BibliographyBookEditedTemplates
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookEditedTemplates != null)
                    return _bibliographyBookEditedTemplates;
                if (BibliographyBookEditedTemplateUseCase == null) return null;
                _bibliographyBookEditedTemplates = BibliographyBookEditedTemplateUseCase.Templates;
                return _bibliographyBookEditedTemplates;
            }
        }
        /// <summary>
        /// Fallback template of the resolved BookEdited use case; it is the only template the
        /// editors lookup below reads.
        /// </summary>
        private Template BibliographyBookEditedFallbackTemplate
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookEditedFallbackTemplate != null) return _bibliographyBookEditedFallbackTemplate;
                if (BibliographyBookEditedTemplateUseCase == null)
                    return null;
                _bibliographyBookEditedFallbackTemplate = BibliographyBookEditedTemplateUseCase.FallbackTemplate;
                return _bibliographyBookEditedFallbackTemplate;
            }
        }
        /// <summary>
        /// Flattened, deferred element sequence of the BookEdited fallback template, built the same
        /// way as the Book one.
        /// </summary>
        private IEnumerable<IElement> BibliographyBookEditedFallbackTemplateFlattenedElementList
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookEditedFallbackTemplateFlattenedElementList != null)
                    return _bibliographyBookEditedFallbackTemplateFlattenedElementList;
                if (BibliographyBookEditedFallbackTemplate == null)
                    return null;
                _bibliographyBookEditedFallbackTemplateFlattenedElementList = BibliographyBookEditedFallbackTemplate.ComponentParts.SelectMany((componentPart) => { return componentPart.Elements; });
                return _bibliographyBookEditedFallbackTemplateFlattenedElementList;
            }
        }
        /// <summary>
        /// Picks the first person element for Editors or AuthorsOrEditorsOrOrganizations. The Book
        /// authors lookup also accepts AuthorsOrEditorsOrOrganizations, so a style that uses only
        /// that combined property in both fallback templates makes both lookups return an element
        /// with that id, each from its own template.
        /// </summary>
        private PersonFieldElement BibliographyBookEditedEditorsPersonFieldElement
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyBookEditedEditorsPersonFieldElement != null)
                    return _bibliographyBookEditedEditorsPersonFieldElement;
                if (BibliographyBookEditedFallbackTemplateFlattenedElementList == null ||
                    BibliographyBookEditedFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var editorsPersonFieldElement = BibliographyBookEditedFallbackTemplateFlattenedElementList.OfType<PersonFieldElement>().FirstOrDefault((element) => { return (element.PropertyId == Metadata.ReferencePropertyId.Editors || element.PropertyId == Metadata.ReferencePropertyId.AuthorsOrEditorsOrOrganizations); });
                if (editorsPersonFieldElement == null) return null;
                _bibliographyBookEditedEditorsPersonFieldElement = editorsPersonFieldElement;
                return _bibliographyBookEditedEditorsPersonFieldElement;
            }
        }
        /// <summary>
        /// Looks up the use case by the pair (Contribution, BookEdited) through the two-argument
        /// indexer of TemplateUseCases, then follows at most one InheritFrom link as the
        /// single-type lookups do.
        /// </summary>
        private TemplateUseCase BibliographyContributionInBookEditedTemplateUseCase
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyContributionInBookEditedTemplateUseCase != null) return _bibliographyContributionInBookEditedTemplateUseCase;
                var bibliographyContributionInBookEditedTemplateUseCase = _citationStyle.BibliographyRuleSet.TemplateUseCases[ReferenceType.Contribution, ReferenceType.BookEdited];
                if (bibliographyContributionInBookEditedTemplateUseCase.InheritFrom != null)
                    bibliographyContributionInBookEditedTemplateUseCase = bibliographyContributionInBookEditedTemplateUseCase.InheritFrom;
                _bibliographyContributionInBookEditedTemplateUseCase = bibliographyContributionInBookEditedTemplateUseCase;
                return _bibliographyContributionInBookEditedTemplateUseCase;
            }
        }
        /// <summary>
        /// Templates of the resolved Contribution-in-BookEdited use case, cached once non-null.
        /// </summary>
        private IEnumerable<Template> BibliographyContributionInBookEditedTemplates
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyContributionInBookEditedTemplates != null)
                    return _bibliographyContributionInBookEditedTemplates;
                if (BibliographyContributionInBookEditedTemplateUseCase == null) return null;
                _bibliographyContributionInBookEditedTemplates = BibliographyContributionInBookEditedTemplateUseCase.Templates;
                return _bibliographyContributionInBookEditedTemplates;
            }
        }
        /// <summary>
        /// Fallback template of the resolved Contribution-in-BookEdited use case; the title lookup
        /// below reads only this template.
        /// </summary>
        private Template BibliographyContributionInBookEditedFallbackTemplate
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyContributionInBookEditedFallbackTemplate != null) return _bibliographyContributionInBookEditedFallbackTemplate;
                if (BibliographyContributionInBookEditedTemplateUseCase == null)
                    return null;
                _bibliographyContributionInBookEditedFallbackTemplate = BibliographyContributionInBookEditedTemplateUseCase.FallbackTemplate;
                return _bibliographyContributionInBookEditedFallbackTemplate;
            }
        }
        /// <summary>
        /// Flattened, deferred element sequence of that fallback template, concatenating every
        /// component part's elements in part order.
        /// </summary>
        private IEnumerable<IElement> BibliographyContributionInBookEditedFallbackTemplateFlattenedElementList
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyContributionInBookEditedFallbackTemplateFlattenedElementList != null)
                    return _bibliographyContributionInBookEditedFallbackTemplateFlattenedElementList;
                if (BibliographyContributionInBookEditedFallbackTemplate == null)
                    return null;
                _bibliographyContributionInBookEditedFallbackTemplateFlattenedElementList = BibliographyContributionInBookEditedFallbackTemplate.ComponentParts.SelectMany((componentPart) => { return componentPart.Elements; });
                return _bibliographyContributionInBookEditedFallbackTemplateFlattenedElementList;
            }
        }
        /// <summary>
        /// Requires three conditions on a TextFieldElement: property id Title, a non-null owning
        /// ComponentPart, and that part's Scope equal to ComponentPartScope.ParentReference. A
        /// Title element in a part with any other scope is skipped, so a fallback template whose
        /// only Title sits in such a part yields null.
        /// </summary>
        private TextFieldElement BibliographyContributionInBookEditedTitleOfContributionFieldElement
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyContributionInBookEditedTitleOfContributionFieldElement != null)
                    return _bibliographyContributionInBookEditedTitleOfContributionFieldElement;
                if (BibliographyContributionInBookEditedFallbackTemplateFlattenedElementList == null ||
                    BibliographyContributionInBookEditedFallbackTemplateFlattenedElementList.Count() == 0) return null;
                // The ComponentPart null test comes before the Scope read in the && chain, so an
                // element with no owning part is rejected without dereferencing it.
                var bibliographyBookTitleFieldElement = BibliographyContributionInBookEditedFallbackTemplateFlattenedElementList.OfType<TextFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.Title && element.ComponentPart != null && element.ComponentPart.Scope == ComponentPartScope.ParentReference; });
                if (bibliographyBookTitleFieldElement == null) return null;
                _bibliographyContributionInBookEditedTitleOfContributionFieldElement = bibliographyBookTitleFieldElement;
                return _bibliographyContributionInBookEditedTitleOfContributionFieldElement;
            }
        }
        /// <summary>
        /// Resolves the JournalArticle use case from the bibliography rule set, replacing it with
        /// its InheritFrom use case when one is set, one step only.
        /// </summary>
        private TemplateUseCase BibliographyJournalArticleTemplateUseCase
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyJournalArticleTemplateUseCase != null) return _bibliographyJournalArticleTemplateUseCase;
                var bibliographyJournalArticleTemplateUseCase = _citationStyle.BibliographyRuleSet.TemplateUseCases[ReferenceType.JournalArticle];
                if (bibliographyJournalArticleTemplateUseCase.InheritFrom != null)
                    bibliographyJournalArticleTemplateUseCase = bibliographyJournalArticleTemplateUseCase.InheritFrom;
                _bibliographyJournalArticleTemplateUseCase = bibliographyJournalArticleTemplateUseCase;
                return _bibliographyJournalArticleTemplateUseCase;
            }
        }
        /// <summary>
        /// Templates of the resolved JournalArticle use case, cached once non-null.
        /// </summary>
        private IEnumerable<Template> BibliographyJournalArticleTemplates
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyJournalArticleTemplates != null)
                    return _bibliographyJournalArticleTemplates;
                if (BibliographyJournalArticleTemplateUseCase == null) return null;
                _bibliographyJournalArticleTemplates = BibliographyJournalArticleTemplateUseCase.Templates;
                return _bibliographyJournalArticleTemplates;
            }
        }
        /// <summary>
        /// Fallback template of the resolved JournalArticle use case; the title, year, periodical
        /// and issue-number getters below read only this template.
        /// </summary>
        private Template BibliographyJournalArticleFallbackTemplate
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyJournalArticleFallbackTemplate != null) return _bibliographyJournalArticleFallbackTemplate;
                if (BibliographyJournalArticleTemplateUseCase == null)
                    return null;
                _bibliographyJournalArticleFallbackTemplate = BibliographyJournalArticleTemplateUseCase.FallbackTemplate;
                return _bibliographyJournalArticleFallbackTemplate;
            }
        }
        /// <summary>
        /// Flattened, deferred element sequence of the JournalArticle fallback template; Count()
        /// and each search walk its component parts again.
        /// </summary>
        private IEnumerable<IElement> BibliographyJournalArticleFallbackTemplateFlattenedElementList
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyJournalArticleFallbackTemplateFlattenedElementList != null)
                    return _bibliographyJournalArticleFallbackTemplateFlattenedElementList;
                if (BibliographyJournalArticleFallbackTemplate == null)
                    return null;
                _bibliographyJournalArticleFallbackTemplateFlattenedElementList = BibliographyJournalArticleFallbackTemplate.ComponentParts.SelectMany((componentPart) => { return componentPart.Elements; });
                return _bibliographyJournalArticleFallbackTemplateFlattenedElementList;
            }
        }
        /// <summary>
        /// First Title text element in the journal article fallback template, with no scope
        /// condition, so a Title in any component part matches.
        /// </summary>
        private TextFieldElement BibliographyJournalArticleTitleFieldElement
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyJournalArticleTitleFieldElement != null)
                    return _bibliographyJournalArticleTitleFieldElement;
                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null ||
                    BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var bibliographyJournalArticleTitleFieldElement = BibliographyJournalArticleFallbackTemplateFlattenedElementList.OfType<TextFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.Title; });
                if (bibliographyJournalArticleTitleFieldElement == null) return null;
                _bibliographyJournalArticleTitleFieldElement = bibliographyJournalArticleTitleFieldElement;
                return _bibliographyJournalArticleTitleFieldElement;
            }
        }
        /// <summary>
        /// Accepts Year or YearResolved, the same rule as the Book year lookup, returning whichever
        /// appears first in template order.
        /// </summary>
        private DateTimeFieldElement BibliographyJournalArticleYearFieldElement
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyJournalArticleYearFieldElement != null)
                    return _bibliographyJournalArticleYearFieldElement;
                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null ||
                    BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var bibliographyBookYearFieldElement = BibliographyJournalArticleFallbackTemplateFlattenedElementList.OfType<DateTimeFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.Year || element.PropertyId == Metadata.ReferencePropertyId.YearResolved; });
                if (bibliographyBookYearFieldElement == null) return null;
                _bibliographyJournalArticleYearFieldElement = bibliographyBookYearFieldElement;
                return _bibliographyJournalArticleYearFieldElement;
            }
        }
        /// <summary>
        /// Reads the cache before _citationStyle, like the footnote periodical getter, so once
        /// found the element is returned regardless of the style reference.
        /// </summary>
        private PeriodicalFieldElement BibliographyJournalArticlePeriodicalFieldElement
        {
            get
            {
                if (_bibliographyJournalArticlePeriodicalFieldElement != null)
                    return _bibliographyJournalArticlePeriodicalFieldElement;
                if (_citationStyle == null)
                    return null;
                // An empty or missing element sequence returns null here; a null result is not
                // cached and the search repeats on the next read.
                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null ||
                    BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var periodicalFieldElement = BibliographyJournalArticleFallbackTemplateFlattenedElementList.OfType<PeriodicalFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.Periodical; });
                if (periodicalFieldElement == null) return null;
                _bibliographyJournalArticlePeriodicalFieldElement = periodicalFieldElement;
                return _bibliographyJournalArticlePeriodicalFieldElement;
            }
        }
        /// <summary>
        /// Finds the first NumericFieldElement bound to the Number property in the journal article
        /// fallback template, checking the cache before _citationStyle as the periodical getter
        /// does.
        /// </summary>
        private NumericFieldElement BibliographyJournalArticleIssueNumberFieldElement
        {
            get
            {
                if (_bibliographyJournalArticleIssueNumberFieldElement != null)
                    return _bibliographyJournalArticleIssueNumberFieldElement;
                if (_citationStyle == null)
                    return null;
                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null ||
                    BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var numericFieldElement = BibliographyJournalArticleFallbackTemplateFlattenedElementList.OfType<NumericFieldElement>().FirstOrDefault((fieldElement) => { return fieldElement.PropertyId == Metadata.ReferencePropertyId.Number; });
                if (numericFieldElement == null) return null;
                _bibliographyJournalArticleIssueNumberFieldElement = numericFieldElement;
                return _bibliographyJournalArticleIssueNumberFieldElement;
            }
        }
        /// <summary>
        /// Resolves the InternetDocument use case from the bibliography rule set, following one
        /// InheritFrom link when present.
        /// </summary>
        private TemplateUseCase BibliographyInternetDocumentTemplateUseCase
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyInternetDocumentTemplateUseCase != null) return _bibliographyInternetDocumentTemplateUseCase;
                var bibliographyInternetDocumentTemplateUseCase = _citationStyle.BibliographyRuleSet.TemplateUseCases[ReferenceType.InternetDocument];
                if (bibliographyInternetDocumentTemplateUseCase.InheritFrom != null)
                    bibliographyInternetDocumentTemplateUseCase = bibliographyInternetDocumentTemplateUseCase.InheritFrom;
                _bibliographyInternetDocumentTemplateUseCase = bibliographyInternetDocumentTemplateUseCase;
                return _bibliographyInternetDocumentTemplateUseCase;
            }
        }
        /// <summary>
        /// Templates of the resolved InternetDocument use case, cached once non-null.
        /// </summary>
        private IEnumerable<Template> BibliographyInternetDocumentTemplates
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyInternetDocumentTemplates != null)
                    return _bibliographyInternetDocumentTemplates;
                if (BibliographyInternetDocumentTemplateUseCase == null) return null;
                _bibliographyInternetDocumentTemplates = BibliographyInternetDocumentTemplateUseCase.Templates;
                return _bibliographyInternetDocumentTemplates;
            }
        }
        /// <summary>
        /// Fallback template of the resolved InternetDocument use case; the online-address and
        /// access-date searches read only this template.
        /// </summary>
        private Template BibliographyInternetDocumentFallbackTemplate
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyInternetDocumentFallbackTemplate != null) return _bibliographyInternetDocumentFallbackTemplate;
                if (BibliographyInternetDocumentTemplateUseCase == null)
                    return null;
                _bibliographyInternetDocumentFallbackTemplate = BibliographyInternetDocumentTemplateUseCase.FallbackTemplate;
                return _bibliographyInternetDocumentFallbackTemplate;
            }
        }
        /// <summary>
        /// Flattened, deferred element sequence of the InternetDocument fallback template, built
        /// like the others.
        /// </summary>
        private IEnumerable<IElement> BibliographyInternetDocumentFallbackTemplateFlattenedElementList
        {
            get
            {
                if (_citationStyle == null)
                    return null;
                if (_bibliographyInternetDocumentFallbackTemplateFlattenedElementList != null)
                    return _bibliographyInternetDocumentFallbackTemplateFlattenedElementList;
                if (BibliographyInternetDocumentFallbackTemplate == null)
                    return null;
                _bibliographyInternetDocumentFallbackTemplateFlattenedElementList = BibliographyInternetDocumentFallbackTemplate.ComponentParts.SelectMany((componentPart) => { return componentPart.Elements; });
                return _bibliographyInternetDocumentFallbackTemplateFlattenedElementList;
            }
        }
        /// <summary>
        /// Finds the first ElectronicAddressFieldElement bound to the OnlineAddress property; the
        /// cache is checked before _citationStyle.
        /// </summary>
        private ElectronicAddressFieldElement BibliographyInternetDocumentOnlineAddressFieldElement
        {
            get
            {
                if (_bibliographyInternetDocumentOnlineAddressFieldElement != null)
                    return _bibliographyInternetDocumentOnlineAddressFieldElement;
                if (_citationStyle == null)
                    return null;
                if (BibliographyInternetDocumentFallbackTemplateFlattenedElementList == null ||
                    BibliographyInternetDocumentFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var onlineAddressFieldElement = BibliographyInternetDocumentFallbackTemplateFlattenedElementList.OfType<ElectronicAddressFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.OnlineAddress; });
                if (onlineAddressFieldElement == null) return null;
                _bibliographyInternetDocumentOnlineAddressFieldElement = onlineAddressFieldElement;
                return _bibliographyInternetDocumentOnlineAddressFieldElement;
            }
        }
        /// <summary>
        /// Finds the first DateTimeFieldElement bound to AccessDate. Only that id matches, so Year
        /// or YearResolved date elements in the same template are skipped.
        /// </summary>
        private DateTimeFieldElement BibliographyInternetDocumentAccessDateFieldElement
        {
            get
            {
                if (_bibliographyInternetDocumentAccessDateFieldElement != null)
                    return _bibliographyInternetDocumentAccessDateFieldElement;
                if (_citationStyle == null)
                    return null;
                if (BibliographyInternetDocumentFallbackTemplateFlattenedElementList == null ||
                    BibliographyInternetDocumentFallbackTemplateFlattenedElementList.Count() == 0) return null;
                var dateTimeFieldElement = BibliographyInternetDocumentFallbackTemplateFlattenedElementList.OfType<DateTimeFieldElement>().FirstOrDefault((element) => { return element.PropertyId == Metadata.ReferencePropertyId.AccessDate; });
                if (dateTimeFieldElement == null) return null;
                _bibliographyInternetDocumentAccessDateFieldElement = dateTimeFieldElement;
                return _bibliographyInternetDocumentAccessDateFieldElement;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Static, so one descriptor list is shared by every instance of the class. It is built on
        /// first read from GetPropertyDescriptors(false), and later reads return that same list.
        /// </summary>
        public static IEnumerable<CitationStyleAnalysisPropertyDescriptor> Properties
        {
            get
            {
                if (_properties == null)
                {
                    // The new list is assigned first and then reached through an as cast to call
                    // AddRange; the cast yields that same List because it was created just above.
                    _properties = new List<CitationStyleAnalysisPropertyDescriptor>();
                    (_properties as List<CitationStyleAnalysisPropertyDescriptor>).AddRange(CitationStyleAnalysisPropertyDescriptor.GetPropertyDescriptors(false));
                }
                return _properties;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Looks up the descriptor registered for propertyId and lets it read the value from this
        /// instance, so callers can query analysis results by id instead of by property name. The
        /// value comes back as object, and its actual type depends on the descriptor.
        /// </summary>
        public object GetValue(CitationStyleAnalysisPropertyId propertyId)
        {
            return CitationStyleAnalysisPropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);
        }
        #endregion
    }
}
