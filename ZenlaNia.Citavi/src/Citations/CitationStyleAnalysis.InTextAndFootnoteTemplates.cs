/*
 * Resolves and caches the templates that a citation style uses for in-text citations and footnotes
 * of four cases: books, edited books, contributions keyed with edited books, and journal articles.
 * From the analyzed template sets it also derives a short-citation fallback template, the elements
 * inside it and their component parts. Every property uses the same lazy pattern: return the
 * backing field if it is set, otherwise compute the value, store it and return it. A non-null
 * result is therefore computed once per instance, while a null result is computed again on each
 * read. The Templates and FallbackTemplate getters for each case read through the matching
 * TemplateUseCase getter, which follows one step of InheritFrom. The short-citation chain runs
 * from the fallback template to its component parts, then to a flat element list, then to single
 * field elements and the component part that holds each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
    {
    public partial class CitationStyleAnalysis
        {

        #region Templates

        #region InTextCitation

        #region Templates

        #region ReferenceType.Book

        /// <summary>
        /// Looks up the in-text rule set's use case for ReferenceType.Book. If that use case
        /// inherits from another, the parent is used instead. Only one step is followed, so for a
        /// chain Book → A → B the result is A, not B. The lookup result is dereferenced directly,
        /// so the rule set must contain an entry for this key. The resolved use case is cached and
        /// shared by the Templates and FallbackTemplate getters below.
        /// </summary>
        private TemplateUseCase InTextBookTemplateUseCase
            {
            get
                {
                // The style is checked before the cache, so a null style yields null even when a
                // value was cached earlier.
                if (_citationStyle == null) return null;
                if (_inTextBookTemplateUseCase != null) return _inTextBookTemplateUseCase;
                var useCase = _citationStyle.InTextCitationRuleSet.TemplateUseCases[ReferenceType.Book];
                // From here on the parent stands in for the Book entry, so the cached templates
                // and fallback may belong to the parent use case.
                if (useCase.InheritFrom != null) useCase = useCase.InheritFrom;
                _inTextBookTemplateUseCase = useCase;
                return _inTextBookTemplateUseCase;
                }
            }

        /// <summary>
        /// Template list of the resolved Book use case. When the use-case getter has substituted a
        /// parent, this list is the parent's list.
        /// </summary>
        private IEnumerable<Template> InTextBookTemplates
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextBookTemplates != null) return _inTextBookTemplates;
                // Reading the use-case getter fills its cache on first access. After that, this
                // check costs only a field read.
                if (InTextBookTemplateUseCase == null) return null;
                _inTextBookTemplates = InTextBookTemplateUseCase.Templates;
                return _inTextBookTemplates;
                }
            }

        /// <summary>
        /// Fallback template of the same resolved use case. It is cached only when non-null, so a
        /// use case without a fallback is read again on every access.
        /// </summary>
        private Template InTextBookFallbackTemplate
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextBookFallbackTemplate != null) return _inTextBookFallbackTemplate;
                if (InTextBookTemplateUseCase == null) return null;
                _inTextBookFallbackTemplate = InTextBookTemplateUseCase.FallbackTemplate;
                return _inTextBookFallbackTemplate;
                }
            }

        #endregion

        #region ReferenceType.BookEdited

        /// <summary>
        /// Resolves the same way as the Book use case, but keyed by ReferenceType.BookEdited in the
        /// in-text rule set. It has its own cache field.
        /// </summary>
        private TemplateUseCase InTextBookEditedTemplateUseCase
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextBookEditedTemplateUseCase != null) return _inTextBookEditedTemplateUseCase;
                var useCase = _citationStyle.InTextCitationRuleSet.TemplateUseCases[ReferenceType.BookEdited];
                if (useCase.InheritFrom != null) useCase = useCase.InheritFrom;
                _inTextBookEditedTemplateUseCase = useCase;
                return _inTextBookEditedTemplateUseCase;
                }
            }

        /// <summary>
        /// Template list of the resolved BookEdited use case, which may be the parent's list after
        /// the inheritance step.
        /// </summary>
        private IEnumerable<Template> InTextBookEditedTemplates
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextBookEditedTemplates != null) return _inTextBookEditedTemplates;
                if (InTextBookEditedTemplateUseCase == null) return null;
                _inTextBookEditedTemplates = InTextBookEditedTemplateUseCase.Templates;
                return _inTextBookEditedTemplates;
                }
            }

        /// <summary>
        /// Fallback template of the resolved BookEdited use case. It is not cached when null.
        /// </summary>
        private Template InTextBookEditedFallbackTemplate
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextBookEditedFallbackTemplate != null) return _inTextBookEditedFallbackTemplate;
                if (InTextBookEditedTemplateUseCase == null) return null;
                _inTextBookEditedFallbackTemplate = InTextBookEditedTemplateUseCase.FallbackTemplate;
                return _inTextBookEditedFallbackTemplate;
                }
            }

        #endregion

        #region ReferenceType.Contribution + ReferenceType.BookEdited

        /// <summary>
        /// Uses the two-key indexer with Contribution and BookEdited instead of a single reference
        /// type. Inheritance is resolved one step, as for the single-key entries.
        /// </summary>
        private TemplateUseCase InTextContributionInBookEditedTemplateUseCase
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextContributionInBookEditedTemplateUseCase != null) return _inTextContributionInBookEditedTemplateUseCase;
                var useCase = _citationStyle.InTextCitationRuleSet.TemplateUseCases[ReferenceType.Contribution, ReferenceType.BookEdited];
                if (useCase.InheritFrom != null) useCase = useCase.InheritFrom;
                _inTextContributionInBookEditedTemplateUseCase = useCase;
                return _inTextContributionInBookEditedTemplateUseCase;
                }
            }

        /// <summary>
        /// Template list of the resolved Contribution/BookEdited use case, cached in its own field.
        /// </summary>
        private IEnumerable<Template> InTextContributionInBookEditedTemplates
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextContributionInBookEditedTemplates != null) return _inTextContributionInBookEditedTemplates;
                if (InTextContributionInBookEditedTemplateUseCase == null) return null;
                _inTextContributionInBookEditedTemplates = InTextContributionInBookEditedTemplateUseCase.Templates;
                return _inTextContributionInBookEditedTemplates;
                }
            }

        /// <summary>
        /// Fallback template of the resolved Contribution/BookEdited use case. It is not cached
        /// when null.
        /// </summary>
        private Template InTextContributionInBookEditedFallbackTemplate
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextContributionInBookEditedFallbackTemplate != null) return _inTextContributionInBookEditedFallbackTemplate;
                if (InTextContributionInBookEditedTemplateUseCase == null) return null;
                _inTextContributionInBookEditedFallbackTemplate = InTextContributionInBookEditedTemplateUseCase.FallbackTemplate;
                return _inTextContributionInBookEditedFallbackTemplate;
                }
            }

        #endregion

        #region ReferenceType.JournalArticle

        /// <summary>
        /// Resolves like the other in-text getters, keyed by ReferenceType.JournalArticle.
        /// </summary>
        private TemplateUseCase InTextJournalArticleTemplateUseCase
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextJournalArticleTemplateUseCase != null) return _inTextJournalArticleTemplateUseCase;
                var useCase = _citationStyle.InTextCitationRuleSet.TemplateUseCases[ReferenceType.JournalArticle];
                if (useCase.InheritFrom != null) useCase = useCase.InheritFrom;
                _inTextJournalArticleTemplateUseCase = useCase;
                return _inTextJournalArticleTemplateUseCase;
                }
            }

        /// <summary>
        /// Template list of the resolved JournalArticle use case, cached in
        /// _inTextJournalArticleTemplates.
        /// </summary>
        private IEnumerable<Template> inTextJournalArticleTemplates
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextJournalArticleTemplates != null) return _inTextJournalArticleTemplates;
                if (InTextJournalArticleTemplateUseCase == null) return null;
                _inTextJournalArticleTemplates = InTextJournalArticleTemplateUseCase.Templates;
                return _inTextJournalArticleTemplates;
                }
            }

        /// <summary>
        /// Fallback template of the resolved JournalArticle use case. It is not cached when null.
        /// </summary>
        private Template InTextJournalArticleFallbackTemplate
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_inTextJournalArticleFallbackTemplate != null) return _inTextJournalArticleFallbackTemplate;
                if (InTextJournalArticleTemplateUseCase == null) return null;
                _inTextJournalArticleFallbackTemplate = InTextJournalArticleTemplateUseCase.FallbackTemplate;
                return _inTextJournalArticleFallbackTemplate;
                }
            }

        #endregion



        #endregion

        #endregion

        #region Footnote

        #region Templates

        #region ReferenceType.Book

        /// <summary>
        /// Footnote counterpart of the in-text Book getter. Resolution is the same, but it reads
        /// FootnoteRuleSet and caches in separate fields, so in-text and footnote use cases of one
        /// reference type never share a cache entry.
        /// </summary>
        private TemplateUseCase FootnoteBookTemplateUseCase
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteBookTemplateUseCase != null) return _footnoteBookTemplateUseCase;
                var useCase = _citationStyle.FootnoteRuleSet.TemplateUseCases[ReferenceType.Book];
                if (useCase.InheritFrom != null) useCase = useCase.InheritFrom;
                _footnoteBookTemplateUseCase = useCase;
                return _footnoteBookTemplateUseCase;
                }
            }

        /// <summary>
        /// Template list of the resolved footnote Book use case.
        /// </summary>
        private IEnumerable<Template> FootnoteBookTemplates
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteBookTemplates != null) return _footnoteBookTemplates;
                if (FootnoteBookTemplateUseCase == null) return null;
                _footnoteBookTemplates = FootnoteBookTemplateUseCase.Templates;
                return _footnoteBookTemplates;
                }
            }

        /// <summary>
        /// Fallback template of the resolved footnote Book use case. It is not cached when null.
        /// </summary>
        private Template FootnoteBookFallbackTemplate
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteBookFallbackTemplate != null) return _footnoteBookFallbackTemplate;
                if (FootnoteBookTemplateUseCase == null) return null;
                _footnoteBookFallbackTemplate = FootnoteBookTemplateUseCase.FallbackTemplate;
                return _footnoteBookFallbackTemplate;
                }
            }

        #endregion

        #region ReferenceType.BookEdited

        /// <summary>
        /// Footnote use case for ReferenceType.BookEdited, with one inheritance step as in the
        /// other getters.
        /// </summary>
        private TemplateUseCase FootnoteBookEditedTemplateUseCase
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteBookEditedTemplateUseCase != null) return _footnoteBookEditedTemplateUseCase;
                var useCase = _citationStyle.FootnoteRuleSet.TemplateUseCases[ReferenceType.BookEdited];
                if (useCase.InheritFrom != null) useCase = useCase.InheritFrom;
                _footnoteBookEditedTemplateUseCase = useCase;
                return _footnoteBookEditedTemplateUseCase;
                }
            }

        /// <summary>
        /// Template list of the resolved footnote BookEdited use case.
        /// </summary>
        private IEnumerable<Template> FootnoteBookEditedTemplates
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteBookEditedTemplates != null) return _footnoteBookEditedTemplates;
                if (FootnoteBookEditedTemplateUseCase == null) return null;
                _footnoteBookEditedTemplates = FootnoteBookEditedTemplateUseCase.Templates;
                return _footnoteBookEditedTemplates;
                }
            }

        /// <summary>
        /// Fallback template of the resolved footnote BookEdited use case.
        /// </summary>
        private Template FootnoteBookEditedFallbackTemplate
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteBookEditedFallbackTemplate != null) return _footnoteBookEditedFallbackTemplate;
                if (FootnoteBookEditedTemplateUseCase == null) return null;
                _footnoteBookEditedFallbackTemplate = FootnoteBookEditedTemplateUseCase.FallbackTemplate;
                return _footnoteBookEditedFallbackTemplate;
                }
            }

        #endregion

        #region ReferenceType.Contribution + ReferenceType.BookEdited

        /// <summary>
        /// Footnote use case found with the two-key indexer (Contribution, BookEdited), with one
        /// inheritance step.
        /// </summary>
        private TemplateUseCase FootnoteContributionInBookEditedTemplateUseCase
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteContributionInBookEditedTemplateUseCase != null) return _footnoteContributionInBookEditedTemplateUseCase;
                var useCase = _citationStyle.FootnoteRuleSet.TemplateUseCases[ReferenceType.Contribution, ReferenceType.BookEdited];
                if (useCase.InheritFrom != null) useCase = useCase.InheritFrom;
                _footnoteContributionInBookEditedTemplateUseCase = useCase;
                return _footnoteContributionInBookEditedTemplateUseCase;
                }
            }

        /// <summary>
        /// Template list of the resolved footnote Contribution/BookEdited use case.
        /// </summary>
        private IEnumerable<Template> FootnoteContributionInBookEditedTemplates
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteContributionInBookEditedTemplates != null) return _footnoteContributionInBookEditedTemplates;
                if (FootnoteContributionInBookEditedTemplateUseCase == null) return null;
                _footnoteContributionInBookEditedTemplates = FootnoteContributionInBookEditedTemplateUseCase.Templates;
                return _footnoteContributionInBookEditedTemplates;
                }
            }

        /// <summary>
        /// Fallback template of the resolved footnote Contribution/BookEdited use case.
        /// </summary>
        private Template FootnoteContributionInBookEditedFallbackTemplate
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteContributionInBookEditedFallbackTemplate != null) return _footnoteContributionInBookEditedFallbackTemplate;
                if (FootnoteContributionInBookEditedTemplateUseCase == null) return null;
                _footnoteContributionInBookEditedFallbackTemplate = FootnoteContributionInBookEditedTemplateUseCase.FallbackTemplate;
                return _footnoteContributionInBookEditedFallbackTemplate;
                }
            }

        #endregion

        #region ReferenceType.JournalArticle

        /// <summary>
        /// Footnote use case for ReferenceType.JournalArticle, with one inheritance step.
        /// </summary>
        private TemplateUseCase FootnoteJournalArticleTemplateUseCase
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteJournalArticleTemplateUseCase != null) return _footnoteJournalArticleTemplateUseCase;
                var useCase = _citationStyle.FootnoteRuleSet.TemplateUseCases[ReferenceType.JournalArticle];
                if (useCase.InheritFrom != null) useCase = useCase.InheritFrom;
                _footnoteJournalArticleTemplateUseCase = useCase;
                return _footnoteJournalArticleTemplateUseCase;
                }
            }

        /// <summary>
        /// Template list of the resolved footnote JournalArticle use case.
        /// </summary>
        private IEnumerable<Template> FootnoteJournalArticleTemplates
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteJournalArticleTemplates != null) return _footnoteJournalArticleTemplates;
                if (FootnoteJournalArticleTemplateUseCase == null) return null;
                _footnoteJournalArticleTemplates = FootnoteJournalArticleTemplateUseCase.Templates;
                return _footnoteJournalArticleTemplates;
                }
            }

        /// <summary>
        /// Fallback template of the resolved footnote JournalArticle use case.
        /// </summary>
        private Template FootnoteJournalArticleFallbackTemplate
            {
            get
                {
                if (_citationStyle == null) return null;
                if (_footnoteJournalArticleFallbackTemplate != null) return _footnoteJournalArticleFallbackTemplate;
                if (FootnoteJournalArticleTemplateUseCase == null) return null;
                _footnoteJournalArticleFallbackTemplate = FootnoteJournalArticleTemplateUseCase.FallbackTemplate;
                return _footnoteJournalArticleFallbackTemplate;
                }
            }

        #endregion



        #endregion

        #endregion

        #region Analyzed

        #region ShortCitation


        /// <summary>
        /// Footnote templates followed by in-text templates. Concat is deferred, so the cached
        /// value is a query over the two source sequences and is walked again each time it is
        /// enumerated.
        /// </summary>
        private IEnumerable<Template> AnalyzedFootnoteAndInTextTemplates
            {
            get
                {
                if (_analyzedFootnoteAndInTextTemplates != null) return _analyzedFootnoteAndInTextTemplates;
                _analyzedFootnoteAndInTextTemplates = AnalyzedFootnoteTemplates.Concat(AnalyzedInTextTemplates);
                return _analyzedFootnoteAndInTextTemplates;
                }
            }
        /// <summary>
        /// The same two sets with in-text templates first. This order sets the search priority for
        /// in-text and all non-footnote systems in the short-citation fallback search below.
        /// </summary>
        private IEnumerable<Template> AnalyzedInTextAndFootnoteFallbackTemplates
            {
            get
                {
                if (_analyzedInTextAndFootnoteFallbackTemplates != null) return _analyzedInTextAndFootnoteFallbackTemplates;
                _analyzedInTextAndFootnoteFallbackTemplates = AnalyzedInTextTemplates.Concat(AnalyzedFootnoteTemplates);
                return _analyzedInTextAndFootnoteFallbackTemplates;
                }
            }
        /// <summary>
        /// Footnote templates first, which is the search order for footnote citation systems. It
        /// yields the same sequence as AnalyzedFootnoteAndInTextTemplates but is cached in its own
        /// field.
        /// </summary>
        private IEnumerable<Template> AnalyzedFootnoteAndInTextFallbackTemplates
            {
            get
                {
                if (_analyzedFootnoteAndInTextFallbackTemplates != null) return _analyzedFootnoteAndInTextFallbackTemplates;
                _analyzedFootnoteAndInTextFallbackTemplates = AnalyzedFootnoteTemplates.Concat(AnalyzedInTextTemplates);
                return _analyzedFootnoteAndInTextFallbackTemplates;
                }
            }
        /// <summary>
        /// Flattens the templates of every analyzed bibliography use case into one deferred
        /// sequence. The order follows the use cases and then each use case's own template order.
        /// </summary>
        private IEnumerable<Template> AnalyzedBibliographyTemplates
            {
            get
                {
                if (_analyzedBibliographyTemplates != null) return _analyzedBibliographyTemplates;
                _analyzedBibliographyTemplates = AnalyzedBibliographyTemplateUseCases.SelectMany((useCase) => useCase.Templates);
                return _analyzedBibliographyTemplates;
                }
            }
        /// <summary>
        /// Normally a short citation without index concators is constructed from the template(s) used to construct an in text cition.
        /// In styles that do not have an in text citations template (e.g. styles that do only have footnote templates) there must be a fallback template used for constructing a short citation.
        /// 
        /// This property selects the short citation fallback template.
        /// </summary>
        private Template AnalyzedShortCitationFallbackTemplate
            {
            get
                {
                // Footnote systems search footnote templates before in-text ones. All other
                // systems search in-text templates first. For each template, the candidate is the
                // template itself when its use case inherits from nothing; otherwise it is the
                // inherited use case's fallback template. The first candidate with at least one
                // component part wins. Example: in a FootnoteCitation style, suppose the first
                // footnote template inherits from a use case whose fallback has no component
                // parts. That template is skipped and the next footnote template is tried.
                if (_analyzedShortCitationFallbackTemplate != null) return _analyzedShortCitationFallbackTemplate;
                switch (GeneralCitationSystem)
                    {
                    case CitationSystem.FootnoteCitationKey:
                    case CitationSystem.FootnoteCitation:
                    case CitationSystem.FootnoteFullCitation:
                        foreach (var template in AnalyzedFootnoteAndInTextFallbackTemplates)
                            {
                            // A template of an inheriting use case is never returned itself; the
                            // parent's fallback takes its place. A null fallback or an empty one
                            // is rejected by the check below.
                            var fallbackTemplate = template.TemplateUseCase.InheritFrom == null ? template : template.TemplateUseCase.InheritFrom.FallbackTemplate;
                            if (fallbackTemplate != null && fallbackTemplate.ComponentParts != null && fallbackTemplate.ComponentParts.Any())
                                {
                                _analyzedShortCitationFallbackTemplate = fallbackTemplate;
                                return _analyzedShortCitationFallbackTemplate;
                                }
                            }
                        break;
                    case CitationSystem.InTextCitation:
                    case CitationSystem.InTextCitationKey:
                    case CitationSystem.InTextReferenceNumber:
                    // Default shares this branch, so any citation system value not listed here is
                    // searched like an in-text system.
                    default:
                        foreach (var template in AnalyzedInTextAndFootnoteFallbackTemplates)
                            {
                            var fallbackTemplate = template.TemplateUseCase.InheritFrom == null ? template : template.TemplateUseCase.InheritFrom.FallbackTemplate;
                            if (fallbackTemplate != null && fallbackTemplate.ComponentParts != null && fallbackTemplate.ComponentParts.Any())
                                {
                                _analyzedShortCitationFallbackTemplate = fallbackTemplate;
                                return _analyzedShortCitationFallbackTemplate;
                                }
                            }
                        break;
                    }
                // Reached only when no candidate qualified. The field is still null here, so the
                // next read repeats the whole search.
                return _analyzedShortCitationFallbackTemplate;
                }
            }
        /// <summary>
        /// Component parts of the chosen fallback template. Null when the search found no template;
        /// that null is not cached.
        /// </summary>
        private IEnumerable<ComponentPart> AnalyzedShortCitationFallbackTemplateComponentParts
            {
            get
                {
                if (_analyzedShortCitationFallbackTemplateComponentParts != null) return _analyzedShortCitationFallbackTemplateComponentParts;
                if (AnalyzedShortCitationFallbackTemplate == null) return null;
                _analyzedShortCitationFallbackTemplateComponentParts = AnalyzedShortCitationFallbackTemplate.ComponentParts;
                return _analyzedShortCitationFallbackTemplateComponentParts;
                }
            }
        /// <summary>
        /// Joins the elements of each component part in turn. Element order therefore follows
        /// component-part order first and position within each part second. The cached value is a
        /// deferred query.
        /// </summary>
        private IEnumerable<IElement> AnalyzedShortCitationFallbackTemplateFlattenedElementsList
            {
            get
                {
                if (_analyzedShortCitationFallbackTemplateFlattenedElementsList != null) return _analyzedShortCitationFallbackTemplateFlattenedElementsList;
                if (AnalyzedShortCitationFallbackTemplateComponentParts == null) return null;
                _analyzedShortCitationFallbackTemplateFlattenedElementsList = AnalyzedShortCitationFallbackTemplateComponentParts.SelectMany((componentPart) => componentPart.Elements);
                return _analyzedShortCitationFallbackTemplateFlattenedElementsList;
                }
            }
        /// <summary>
        /// First person field element, in template order, whose property is Authors, Editors,
        /// Organizations or AuthorsOrEditorsOrOrganizations. The array does not rank these
        /// properties. If the template has an Editors element before an Authors element, the
        /// Editors element is returned.
        /// </summary>
        private PersonFieldElement AnalyzedShortCitationAuthorEditorOrOrganizationFieldElement
            {
            get
                {
                if (_analyzedShortCitationAuthorEditorOrOrganizationFieldElement != null) return _analyzedShortCitationAuthorEditorOrOrganizationFieldElement;
                // An empty element list returns null just as a missing one does. Neither result is
                // cached, so the check runs again on the next read.
                if (AnalyzedShortCitationFallbackTemplateFlattenedElementsList == null || !AnalyzedShortCitationFallbackTemplateFlattenedElementsList.Any()) return null;
                ReferencePropertyId[] referenceProperties =
                    {
                        ReferencePropertyId.Authors,
                        ReferencePropertyId.Editors,
                        ReferencePropertyId.Organizations,
                        ReferencePropertyId.AuthorsOrEditorsOrOrganizations
                    };
                var authorOrEditorFieldElement = AnalyzedShortCitationFallbackTemplateFlattenedElementsList.OfType<PersonFieldElement>().FirstOrDefault((fieldElement) => referenceProperties.Contains(fieldElement.PropertyId));
                // When no element matches, null is returned uncached and the scan is repeated on
                // later reads.
                if (authorOrEditorFieldElement == null) return null;
                _analyzedShortCitationAuthorEditorOrOrganizationFieldElement = authorOrEditorFieldElement;
                return _analyzedShortCitationAuthorEditorOrOrganizationFieldElement;
                }
            }
        /// <summary>
        /// The component part that holds the person element found above, read through the element's
        /// ComponentPart link. Null when no such element exists.
        /// </summary>
        private ComponentPart AnalyzedShortCitationAuthorEditorOrOrganizationComponentPart
            {
            get
                {
                if (_analyzedShortCitationAuthorEditorOrOrganizationComponentPart != null) return _analyzedShortCitationAuthorEditorOrOrganizationComponentPart;
                if (AnalyzedShortCitationAuthorEditorOrOrganizationFieldElement == null) return null;
                _analyzedShortCitationAuthorEditorOrOrganizationComponentPart = AnalyzedShortCitationAuthorEditorOrOrganizationFieldElement.ComponentPart;
                return _analyzedShortCitationAuthorEditorOrOrganizationComponentPart;
                }
            }
        /// <summary>
        /// The first bibliography-index element in the fallback template, matched by type alone
        /// with no property check. Null when the template has none.
        /// </summary>
        public IndexInBibliographyFieldElement AnalyzedShortCitationIndexInBibliographyFieldElement
            {
            get
                {
                if (_analyzedShortCitationIndexInBibliographyFieldElement != null) return _analyzedShortCitationIndexInBibliographyFieldElement;
                if (AnalyzedShortCitationFallbackTemplateFlattenedElementsList == null || !AnalyzedShortCitationFallbackTemplateFlattenedElementsList.Any()) return null;
                var indexInBibliographyFieldElement = AnalyzedShortCitationFallbackTemplateFlattenedElementsList.OfType<IndexInBibliographyFieldElement>().FirstOrDefault();
                if (indexInBibliographyFieldElement == null) return null;
                _analyzedShortCitationIndexInBibliographyFieldElement = indexInBibliographyFieldElement;
                return _analyzedShortCitationIndexInBibliographyFieldElement;
                }
            }
        /// <summary>
        /// The component part that holds the bibliography-index element, or null when there is no
        /// such element.
        /// </summary>
        private ComponentPart AnalyzedShortCitationIndexInBibliographyComponentPart
            {
            get
                {
                if (_analyzedShortCitationIndexInBibliographyComponentPart != null) return _analyzedShortCitationIndexInBibliographyComponentPart;
                if (AnalyzedShortCitationIndexInBibliographyFieldElement == null) return null;
                _analyzedShortCitationIndexInBibliographyComponentPart = AnalyzedShortCitationIndexInBibliographyFieldElement.ComponentPart;
                return _analyzedShortCitationIndexInBibliographyComponentPart;
                }
            }
        /// <summary>
        /// First date-time element whose property is Year or YearResolved, whichever appears first
        /// in the template. The array order does not matter. Date-time elements bound to other
        /// properties are skipped.
        /// </summary>
        private DateTimeFieldElement AnalyzedShortCitationYearFieldElement
            {
            get
                {
                if (_analyzedShortCitationYearFieldElement != null) return _analyzedShortCitationYearFieldElement;
                if (AnalyzedShortCitationFallbackTemplateFlattenedElementsList == null || !AnalyzedShortCitationFallbackTemplateFlattenedElementsList.Any()) return null;
                ReferencePropertyId[] referenceProperties =
                    {
                        ReferencePropertyId.Year,
                        ReferencePropertyId.YearResolved
                    };
                var yearFieldElement = AnalyzedShortCitationFallbackTemplateFlattenedElementsList.OfType<DateTimeFieldElement>().FirstOrDefault((fieldElement) => referenceProperties.Contains(fieldElement.PropertyId));
                if (yearFieldElement == null) return null;
                _analyzedShortCitationYearFieldElement = yearFieldElement;
                return _analyzedShortCitationYearFieldElement;
                }
            }
        /// <summary>
        /// The component part that holds the year element, or null when the template has no year
        /// element.
        /// </summary>
        private ComponentPart AnalyzedShortCitationYearComponentPart
            {
            get
                {
                if (_analyzedShortCitationYearComponentPart != null) return _analyzedShortCitationYearComponentPart;
                if (AnalyzedShortCitationYearFieldElement == null) return null;
                _analyzedShortCitationYearComponentPart = AnalyzedShortCitationYearFieldElement.ComponentPart;
                return _analyzedShortCitationYearComponentPart;
                }
            }
        /// <summary>
        /// Requires both the element type and the QuotationPageRange property id. An element of
        /// this type bound to another property is passed over.
        /// </summary>
        private QuotationPageRangeFieldElement AnalyzedShortCitationQuotationPageRangeFieldElement
            {
            get
                {
                if (_analyzedShortCitationQuotationPageRangeFieldElement != null) return _analyzedShortCitationQuotationPageRangeFieldElement;
                if (AnalyzedShortCitationFallbackTemplateFlattenedElementsList == null || !AnalyzedShortCitationFallbackTemplateFlattenedElementsList.Any()) return null;
                var quoatationPageNumberFieldElement = AnalyzedShortCitationFallbackTemplateFlattenedElementsList.OfType<QuotationPageRangeFieldElement>().FirstOrDefault((fieldElement) => fieldElement.PropertyId == ReferencePropertyId.QuotationPageRange);
                if (quoatationPageNumberFieldElement == null) return null;
                _analyzedShortCitationQuotationPageRangeFieldElement = quoatationPageNumberFieldElement;
                return _analyzedShortCitationQuotationPageRangeFieldElement;
                }
            }
        /// <summary>
        /// The component part that holds the quotation page range element, or null when there is
        /// none.
        /// </summary>
        private ComponentPart AnalyzedShortCitationQuotationPageRangeComponentPart
            {
            get
                {
                if (_analyzedShortCitationQuotationPageRangeComponentPart != null) return _analyzedShortCitationQuotationPageRangeComponentPart;
                if (AnalyzedShortCitationQuotationPageRangeFieldElement == null) return null;
                _analyzedShortCitationQuotationPageRangeComponentPart = AnalyzedShortCitationQuotationPageRangeFieldElement.ComponentPart;
                return _analyzedShortCitationQuotationPageRangeComponentPart;
                }
            }

        #endregion

        #region Rules

        #region Component Parts

        /// <summary>
        /// Every component part of every analyzed template, with repeats removed using Distinct's
        /// default equality. A part shared by several templates therefore appears once, at its
        /// first position.
        /// </summary>
        private IEnumerable<ComponentPart> AnalyzedComponentParts
            {
            get
                {
                if (_analyzedComponentParts != null) return _analyzedComponentParts;
                _analyzedComponentParts = AnalyzedTemplates.SelectMany((template) => template.ComponentParts).Distinct();
                return _analyzedComponentParts;
                }
            }
        /// <summary>
        /// Returns null, not an empty sequence, when there are no footnote conditional templates.
        /// Count() enumerates the whole sequence to test for this, and the null result is not
        /// cached.
        /// </summary>
        private IEnumerable<ComponentPart> AnalyzedFootnoteConditionalTemplatesComponentParts
            {
            get
                {
                if (_analyzedFootnoteConditionalTemplatesComponentParts != null) return _analyzedFootnoteConditionalTemplatesComponentParts;
                if (AnalyzedFootnoteConditionalTemplates == null || AnalyzedFootnoteConditionalTemplates.Count() == 0) return null;
                _analyzedFootnoteConditionalTemplatesComponentParts = AnalyzedFootnoteConditionalTemplates.SelectMany((template) => template.ComponentParts).Distinct();
                return _analyzedFootnoteConditionalTemplatesComponentParts;
                }
            }
        /// <summary>
        /// Distinct component parts of the analyzed in-text templates, in first-seen order.
        /// </summary>
        private IEnumerable<ComponentPart> AnalyzedInTextComponentParts
            {
            get
                {
                if (_analyzedInTextComponentParts != null) return _analyzedInTextComponentParts;
                _analyzedInTextComponentParts = AnalyzedInTextTemplates.SelectMany((template) => template.ComponentParts).Distinct();
                return _analyzedInTextComponentParts;
                }
            }
        /// <summary>
        /// Cached in _analyzedInTextConditionalTemplatesComponentParts. It returns null under the
        /// same null-or-empty rule as the footnote version.
        /// </summary>
        private IEnumerable<ComponentPart> AnalyzedInTextsConditionalTemplatesComponentParts
            {
            get
                {
                if (_analyzedInTextConditionalTemplatesComponentParts != null) return _analyzedInTextConditionalTemplatesComponentParts;
                if (AnalyzedInTextConditionalTemplates == null || AnalyzedInTextConditionalTemplates.Count() == 0) return null;
                _analyzedInTextConditionalTemplatesComponentParts = AnalyzedInTextConditionalTemplates.SelectMany((template) => template.ComponentParts).Distinct();
                return _analyzedInTextConditionalTemplatesComponentParts;
                }
            }
        /// <summary>
        /// Distinct component parts of the analyzed footnote templates, in first-seen order.
        /// </summary>
        private IEnumerable<ComponentPart> AnalyzedFootnoteComponentParts
            {
            get
                {
                if (_analyzedFootnoteComponentParts != null) return _analyzedFootnoteComponentParts;
                _analyzedFootnoteComponentParts = AnalyzedFootnoteTemplates.SelectMany((template) => template.ComponentParts).Distinct();
                return _analyzedFootnoteComponentParts;
                }
            }
        /// <summary>
        /// Distinct component parts across the combined in-text and footnote template set.
        /// </summary>
        private IEnumerable<ComponentPart> AnalyzedInTextAndFootnoteComponentParts
            {
            get
                {
                if (_analyzedInTextAndFootnoteComponentParts != null) return _analyzedInTextAndFootnoteComponentParts;
                _analyzedInTextAndFootnoteComponentParts = AnalyzedInTextAndFootnoteTemplates.SelectMany((template) => template.ComponentParts).Distinct();
                return _analyzedInTextAndFootnoteComponentParts;
                }
            }
        /// <summary>
        /// Distinct component parts of all analyzed bibliography templates, built on the flattened
        /// list from AnalyzedBibliographyTemplates.
        /// </summary>
        private IEnumerable<ComponentPart> AnalyzedBibliographyComponentParts
            {
            get
                {
                if (_analyzedBibliographyComponentParts != null) return _analyzedBibliographyComponentParts;
                _analyzedBibliographyComponentParts = AnalyzedBibliographyTemplates.SelectMany((template) => template.ComponentParts).Distinct();
                return _analyzedBibliographyComponentParts;
                }
            }

        #endregion

        #endregion

        #endregion
        #endregion
        }
    }
