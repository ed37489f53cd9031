/*
 * Part of a citation style analysis that reports facts about one citation style, mostly as
 * Yes/No/Unknown flags or as short display strings. Most getters follow one lazy pattern: a
 * backing field that still holds Unknown (or another sentinel) means "not yet computed", so the
 * getter scans the style's component parts or templates once, stores Yes or No, and returns the
 * stored value on later reads. Once cached, a value is not recomputed if the style or the analyzed
 * part lists change afterwards. Getters that check the style for null return Unknown or null
 * without caching. Simple metadata such as version, dates and ids are read straight from the style
 * on every call.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using ZenlaNia.Citavi.Shell;
using Debug = System.Diagnostics.Debug;

namespace ZenlaNia.Citavi.Citations
{
    public partial class CitationStyleAnalysis
    {
        #region Properties

        #region Top Level Analysis

        /// <summary>
        /// Yes when any analyzed bibliography component part holds a text field bound to the DOI
        /// property. An Unknown field is the only thing that triggers a scan, and afterwards the
        /// field holds Yes or No. There is no null check on the style here, so the result depends
        /// entirely on what AnalyzedBibliographyComponentParts yields.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyUsesDoi
        {
            get
            {
                if (_bibliographyUsesDoi != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyUsesDoi;

                bool result = AnalyzedBibliographyComponentParts.Any(componentPart => componentPart.Elements.Any(element => element is TextFieldElement && ((TextFieldElement)element).PropertyId == ReferencePropertyId.Doi));

                if (result)
                    _bibliographyUsesDoi = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyUsesDoi = StyleFinderStyleUsesProperty.No;

                return _bibliographyUsesDoi;
            }
        }

        /// <summary>
        /// Same cached scan as BibliographyUsesDoi, matching text field elements bound to the
        /// PubMed id property.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyUsesPubMedId
        {
            get
            {
                if (_bibliographyUsesPubMedId != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyUsesPubMedId;

                bool result = AnalyzedBibliographyComponentParts.Any(componentPart => componentPart.Elements.Any(element => element is TextFieldElement && ((TextFieldElement)element).PropertyId == ReferencePropertyId.PubMedId));

                if (result)
                    _bibliographyUsesPubMedId = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyUsesPubMedId = StyleFinderStyleUsesProperty.No;

                return _bibliographyUsesPubMedId;
            }
        }

        /// <summary>
        /// Same cached scan over the analyzed bibliography parts, matching text field elements
        /// bound to the PMC id property.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyUsesPMCID
        {
            get
            {
                if (_bibliographyUsesPMCID != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyUsesPMCID;

                bool result = AnalyzedBibliographyComponentParts.Any(componentPart => componentPart.Elements.Any(element => element is TextFieldElement && ((TextFieldElement)element).PropertyId == ReferencePropertyId.PmcId));

                if (result)
                    _bibliographyUsesPMCID = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyUsesPMCID = StyleFinderStyleUsesProperty.No;

                return _bibliographyUsesPMCID;
            }
        }

        /// <summary>
        /// Same cached scan, matching text field elements bound to the Publishers property. Other
        /// element types that might show a publisher are not counted.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyUsesPublisher
        {
            get
            {
                if (_bibliographyUsesPublisher != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyUsesPublisher;

                bool result = AnalyzedBibliographyComponentParts.Any(componentPart => componentPart.Elements.Any(element => element is TextFieldElement && ((TextFieldElement)element).PropertyId == ReferencePropertyId.Publishers));

                if (result)
                    _bibliographyUsesPublisher = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyUsesPublisher = StyleFinderStyleUsesProperty.No;

                return _bibliographyUsesPublisher;
            }
        }

        /// <summary>
        /// Unlike the identifier checks above, the issue number is matched as a
        /// NumericFieldElement, not a TextFieldElement, bound to the Number property.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyUsesIssueNumber
        {
            get
            {
                if (_bibliographyUsesIssueNumber != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyUsesIssueNumber;

                bool result = AnalyzedBibliographyComponentParts.Any(componentPart => componentPart.Elements.Any(element => element is NumericFieldElement && ((NumericFieldElement)element).PropertyId == ReferencePropertyId.Number));

                if (result)
                    _bibliographyUsesIssueNumber = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyUsesIssueNumber = StyleFinderStyleUsesProperty.No;

                return _bibliographyUsesIssueNumber;
            }
        }

        /// <summary>
        /// Normalizes the style's free-text abbreviation list into a single "; "-separated string.
        /// A missing or empty source returns null before the cache is consulted.
        /// </summary>
        public string GeneralAbbreviations // Abbreviations
        {
            get
            {
                if (_citationStyle == null) return null;
                if (string.IsNullOrEmpty(_citationStyle.Abbreviations)) return null;
                if (!string.IsNullOrEmpty(_generalAbbreviations)) return _generalAbbreviations;

                // The list is split on commas and semicolons, each entry is trimmed, blank entries
                // are dropped and exact duplicates are removed, case-sensitively and keeping
                // first-seen order. For example " ed., Hrsg.;ed.," becomes "ed.", "Hrsg.", "ed.",
                // which yields "ed.; Hrsg.".
                var abbreviations = _citationStyle.Abbreviations.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(abbreviation => new
                {
                    originalAbbreviation = abbreviation,
                    trimmedAbbreviation = abbreviation.Trim()
                }).Where(a => !string.IsNullOrEmpty(a.trimmedAbbreviation)).Select(a => a.trimmedAbbreviation).Distinct();

                // A LINQ query is never null. The empty case happens when every entry is
                // whitespace, as in " , ; ". Storing null there leaves nothing cached, so the
                // split is redone on the next read.
                if (abbreviations == null || abbreviations.Count() == 0)
                {
                    _generalAbbreviations = null;
                    return null;
                }

                _generalAbbreviations = StringUtility.Join(abbreviations, "; ");
                return _generalAbbreviations;
            }
        }

        /// <summary>
        /// Not cached. It returns the trimmed name of the style this one derives from, and turns a
        /// missing, empty or whitespace-only name into null.
        /// </summary>
        public string GeneralBasedOnStyleName
        {
            get
            {
                CitationStyle citationStyle = _citationStyle;
                if (citationStyle == null)
                    return null;

                string name = citationStyle.BasedOnStyleName?.Trim();

                if (string.IsNullOrEmpty(name))
                    return null;

                return name;
            }
        }

        /// <summary>
        /// Collapses the style's detailed bibliography sort option into the coarser StyleFinder
        /// categories and caches the result. A null style gives Unknown without caching.
        /// </summary>
        public StyleFinderBibliographySorting GeneralBibliographySorting
        {
            get
            {
                if (_citationStyle == null)
                    return StyleFinderBibliographySorting.Unknown;

                if (_generalBibliographySorting != StyleFinderBibliographySorting.Unknown)
                    return _generalBibliographySorting;

                // BibliographyRuleSet is dereferenced without a null check, so the style is
                // expected to always carry a rule set.
                switch (_citationStyle.BibliographyRuleSet.SortOption)
                {
                    // All six author-first variants map to AuthorYearTitle, whether they use every
                    // author or only the first and whether years ascend or descend. The finder
                    // therefore cannot tell them apart.
                    case CitationStyleSortOption.AuthorYearTitle:
                    case CitationStyleSortOption.AuthorThenYearAscendingThenTitle:
                    case CitationStyleSortOption.AuthorThenYearDescendingThenTitle:
                    case CitationStyleSortOption.FirstAuthorYearTitle:
                    case CitationStyleSortOption.FirstAuthorOnlyThenYearAscendingThenTitle:
                    case CitationStyleSortOption.FirstAuthorOnlyThenYearDescendingThenTitle:
                        _generalBibliographySorting = StyleFinderBibliographySorting.AuthorYearTitle;
                        break;

                    case CitationStyleSortOption.OrderOfAppearance:
                        _generalBibliographySorting = StyleFinderBibliographySorting.OrderOfAppearance;
                        break;

                    case CitationStyleSortOption.IndexInBibliography:
                        _generalBibliographySorting = StyleFinderBibliographySorting.IndexInBibliography;
                        break;

                    case CitationStyleSortOption.Custom:
                        _generalBibliographySorting = StyleFinderBibliographySorting.Custom;
                        break;

                    case CitationStyleSortOption.CustomSortMacro:
                        _generalBibliographySorting = StyleFinderBibliographySorting.CustomSortMacro;
                        break;

                    // Any sort option not listed above lands in Other. Since no branch yields
                    // Unknown, the cache is always filled after the first call with a style
                    // present.
                    default:
                        _generalBibliographySorting = StyleFinderBibliographySorting.Other;
                        break;
                }

                return _generalBibliographySorting;
            }
        }

        /// <summary>
        /// Lists the names of the concentration-area flags set on the style, joined by "; ", for
        /// example "A; B" when the flags A and B are set.
        /// </summary>
        public string GeneralConcentrationArea
        {
            get
            {
                if (_citationStyle == null) return null;
                if (!string.IsNullOrEmpty(_generalConcentrationAreas)) return _generalConcentrationAreas;

                List<string> concentrationAreas = new List<string>();

                // Enum.GetValues returns the members in order of their numeric value, so the names
                // come out in that order, not in declaration or alphabetical order.
                var concentrationAreasValues = Enum.GetValues(typeof(ConcentrationArea));
                foreach (ConcentrationArea concentrationArea in concentrationAreasValues)
                {
                    // None is skipped so it never appears alongside real areas. HasFlag is also
                    // true for any defined member whose bits are all set, so a combined member
                    // defined in the enum would be listed too.
                    if (concentrationArea != ConcentrationArea.None && _citationStyle.ConcentrationArea.HasFlag(concentrationArea))
                    {
                        concentrationAreas.Add(concentrationArea.ToString());
                    }
                }

                // With no flags set the result is the literal "None". Being a non-empty string, it
                // is cached like any real list.
                if (concentrationAreas.Any())
                    _generalConcentrationAreas = string.Join("; ", concentrationAreas);
                else
                    _generalConcentrationAreas = "None";

                return _generalConcentrationAreas;
            }
        }

        /// <summary>
        /// Null when there is no style. Otherwise the version is formatted by its own ToString on
        /// every call.
        /// </summary>
        public string GeneralContentVersion // ContentVersion
        {
            get
            {
                return CitationStyle?.ContentVersion.ToString();
            }
        }

        /// <summary>
        /// With no style this returns default(CitationSystem), the enum's zero value, which looks
        /// the same as a style that really uses that value.
        /// </summary>
        public CitationSystem GeneralCitationSystem // CitationSystem
        {
            get
            {
                if (_citationStyle == null)
                    return default(CitationSystem);

                return _citationStyle.CitationSystem;
            }
        }

        /// <summary>
        /// Not cached. Each call reads HasCompilationErrors again, so the value follows
        /// recompilation of the style.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralCompilationErrors // CompilationErrors
        {
            get
            {
                if (CitationStyle == null)
                    return StyleFinderStyleUsesProperty.Unknown;

                if (CitationStyle.HasCompilationErrors)
                    return StyleFinderStyleUsesProperty.Yes;

                return StyleFinderStyleUsesProperty.No;
            }
        }

        /// <summary>
        /// Collects the distinct regex matches found in the filter code of every used component
        /// part, joined by "; ". The literal string "Unknown" in the backing field marks "not
        /// computed", so the field must hold that string before the first read, because a null
        /// field would make Equals throw.
        /// </summary>
        public string GeneralComponentPartScripts // ComponentPartScripts: Any scripts that are used in any component part
        {
            get
            {
                if (!_generalComponentPartScripts.Equals("Unknown"))
                    return _generalComponentPartScripts;

                List<string> componentPartScripts = new List<string>();
                foreach (var componentPart in AllUsedComponentParts)
                {
                    // Parts without filter code contribute nothing. A style with no filter code
                    // anywhere ends up with an empty string.
                    if (string.IsNullOrEmpty(componentPart.FilterCode)) continue;

                    // Matching runs on each trimmed line separately, so a match cannot span a line
                    // break. Every match on a line is added, not just the first.
                    foreach (var single_line in StringUtility.GetLines(componentPart.FilterCode))
                    {
                        string trimmed_line = single_line.Trim();

                        var matches = ComponentPartScriptRegex.Matches(trimmed_line);
                        if (matches != null && matches.Count > 0)
                        {
                            foreach (var match in matches)
                            {
                                componentPartScripts.Add(match.ToString());
                            }
                        }
                    }
                }

                // Distinct removes repeats across parts. An empty result is stored as
                // string.Empty, which differs from "Unknown" and so stays cached.
                if (componentPartScripts.Any())
                    _generalComponentPartScripts = StringUtility.Join(componentPartScripts.Distinct(), "; ");
                else
                    _generalComponentPartScripts = string.Empty;

                return _generalComponentPartScripts;
            }
        }

        /// <summary>
        /// Null when there is no style. Otherwise the creation timestamp is formatted with the
        /// current culture's default DateTime format.
        /// </summary>
        public string GeneralCreatedOn
        {
            get
            {
                return CitationStyle?.CreatedOn.ToString();
            }
        }

        /// <summary>
        /// Returns only the last path segment of the style's file name, so a name like
        /// "styles/apa.ccs" becomes "apa.ccs". A blank name returns null.
        /// </summary>
        public string GeneralFileName // FileName
        {
            get
            {
                if (CitationStyle == null)
                    return null;

                if (string.IsNullOrWhiteSpace(CitationStyle.FileName))
                    return null;

                return Path.GetFileName(CitationStyle.FileName);
            }
        }

        /// <summary>
        /// An empty Guid is reported as null, the same as a missing style, so callers never see the
        /// all-zero id as a real identifier.
        /// </summary>
        public string GeneralId // Id
        {
            get
            {
                if (CitationStyle == null) return null;
                if (CitationStyle.Id.Equals(Guid.Empty)) return null;

                return CitationStyle.Id.ToString();
            }
        }

        /// <summary>
        /// Returns the name exactly as stored, with no trimming or blank-to-null conversion, unlike
        /// GeneralBasedOnStyleName.
        /// </summary>
        public string GeneralInternalName // Name
        {
            get
            {
                if (CitationStyle == null) return null;

                return CitationStyle.Name;
            }
        }

        /// <summary>
        /// Computed by code outside this getter and pushed in through the setter. The getter only
        /// hands back whatever was last assigned.
        /// </summary>
        public string GeneralIsDuplicate
        {
            get
            {
                return _generalIsDuplicate;
            }
            set
            {
                // Ordinal, case-sensitive comparison. A value that differs only in letter case is
                // treated as a change.
                if (string.Equals(value, _generalIsDuplicate, StringComparison.Ordinal))
                    return;


                _generalIsDuplicate = value;
            }
        }

        /// <summary>
        /// Like GeneralIsDuplicate, this holds an externally assigned value, but only code in the
        /// same assembly may set it. String == compares contents, so an equal string leaves the
        /// field untouched.
        /// </summary>
        public string GeneralIsMaster // IsMaster
        {
            get
            {
                return _generalIsMaster;
            }
            internal set
            {
                if (value == _generalIsMaster)
                    return;

                _generalIsMaster = value;
            }
        }

        /// <summary>
        /// Yes when any journal article template is a conditional template whose condition tests
        /// for annual or fascicle pagination. Templates without a condition are ignored.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralJournalArticleHasFormattingBasedOnPagination // JournalArticleHasFormattingBasedOnPagination
        {
            get
            {
                if (_citationStyle == null)
                    return StyleFinderStyleUsesProperty.Unknown;

                if (_generalJournalArticleHasFormattingBasedOnPagination != StyleFinderStyleUsesProperty.Unknown)
                    return _generalJournalArticleHasFormattingBasedOnPagination;


                foreach (var template in AllJournalArticleTemplates)
                {
                    if (template is ConditionalTemplate condition)
                    {
                        // CitationsUtility.ContainsCondition checks a single condition per call,
                        // so the two pagination conditions are tested separately, and either one
                        // is enough.
                        if (CitationsUtility.ContainsCondition(condition, BuiltInTemplateCondition.PeriodicalPaginationIsAnnually) ||
                        CitationsUtility.ContainsCondition(condition, BuiltInTemplateCondition.PeriodicalPaginationIsInFascicles))
                        {
                            // The scan stops at the first matching template and caches Yes
                            // immediately. No is stored only after every template has been
                            // checked.
                            _generalJournalArticleHasFormattingBasedOnPagination = StyleFinderStyleUsesProperty.Yes;
                            return _generalJournalArticleHasFormattingBasedOnPagination;
                        }
                    }
                }

                _generalJournalArticleHasFormattingBasedOnPagination = StyleFinderStyleUsesProperty.No;
                return _generalJournalArticleHasFormattingBasedOnPagination;
            }
        }

        /// <summary>
        /// Yes only when a single journal article template contains both a year and an
        /// original-publication date. A year in one template and the original publication in
        /// another does not count.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralJournalArticleUsesYearAndOriginalPublication // JournalArticleUsesYearAndOriginalPublication
        {
            get
            {
                if (_citationStyle == null)
                    return StyleFinderStyleUsesProperty.Unknown;

                if (_generalJournalArticleUsesYearAndOriginalPublication != StyleFinderStyleUsesProperty.Unknown)
                    return _generalJournalArticleUsesYearAndOriginalPublication;


                bool result = false;

                foreach (var template in AllJournalArticleTemplates)
                {
                    var elements = template.Elements;

                    // Templates with a null or empty element list are skipped rather than treated
                    // as failing the test.
                    if (elements == null) continue;
                    if (!elements.Any()) continue;

                    bool containsYear = false;
                    bool containsOriginalPublication = false;

                    // Only date/time field elements are examined. A year shown through any other
                    // element type is not seen by this check.
                    foreach (var element in elements.OfType<DateTimeFieldElement>())
                    {
                        // Either the raw year or the resolved year counts as the year half of the
                        // pair.
                        if (element.PropertyId == ReferencePropertyId.Year || element.PropertyId == ReferencePropertyId.YearResolved)
                        {
                            containsYear = true;
                        }
                        else if (element.PropertyId == ReferencePropertyId.OriginalPublication)
                        {
                            containsOriginalPublication = true;
                        }
                    }
                    // The check runs after each template, so the flags reset per template and the
                    // first template carrying both ends the search.
                    if (containsYear && containsOriginalPublication)
                    {
                        result = true;
                        break;
                    }
                }

                if (result)
                {
                    _generalJournalArticleUsesYearAndOriginalPublication = StyleFinderStyleUsesProperty.Yes;
                }
                else
                {
                    _generalJournalArticleUsesYearAndOriginalPublication = StyleFinderStyleUsesProperty.No;
                }
                return _generalJournalArticleUsesYearAndOriginalPublication;
            }
        }

        /// <summary>
        /// Same normalization as GeneralAbbreviations, applied to the style's keyword string. The
        /// input is split on commas and semicolons, trimmed, stripped of blanks and duplicates, and
        /// joined with "; ".
        /// </summary>
        public string GeneralKeywords // Keywords
        {
            get
            {
                if (_citationStyle == null) return null;
                if (string.IsNullOrEmpty(_citationStyle.Keywords)) return null;
                if (!string.IsNullOrEmpty(_generalKeywords)) return _generalKeywords;

                var keywords = _citationStyle.Keywords.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(keyword => new
                {
                    originalKeyword = keyword,
                    trimmedKeyword = keyword.Trim()
                }).Where(a => !string.IsNullOrEmpty(a.trimmedKeyword)).Select(a => a.trimmedKeyword).Distinct();

                // An all-blank keyword string yields null. Null is not cached, so the split is
                // redone on each read.
                if (keywords == null || keywords.Count() == 0)
                {
                    _generalKeywords = null;
                    return null;
                }

                _generalKeywords = StringUtility.Join(keywords, "; ");
                return _generalKeywords;
            }
        }

        /// <summary>
        /// Gives the style culture's two-letter ISO language code, for example "de" for a German
        /// culture. With no culture set it gives the text "Unknown".
        /// </summary>
        public string GeneralLanguage
        {
            get
            {
                // This early return is not cached, so a style assigned later is still analyzed.
                if (_citationStyle == null) return "Unknown";

                // Both the ISO code and the "Unknown" fallback are non-empty, so whichever is
                // computed first is kept for later reads.
                if (string.IsNullOrEmpty(_languageISOCode))
                    _languageISOCode = _citationStyle.Culture != null ? _citationStyle.Culture.TwoLetterISOLanguageName : "Unknown";

                return _languageISOCode;
            }
        }

        /// <summary>
        /// MasterId is nullable. Both a missing id and an all-zero Guid are reported as null.
        /// </summary>
        public string GeneralMasterId // MasterId
        {
            get
            {
                if (CitationStyle == null)
                    return null;

                if (!CitationStyle.MasterId.HasValue || CitationStyle.MasterId.Equals(Guid.Empty))
                    return null;

                return CitationStyle.MasterId.ToString();
            }
        }

        /// <summary>
        /// The getter hides any stored group value while there is no style, even when the setter
        /// assigned one. The setter stores the value without a check.
        /// </summary>
        public string GeneralMasterReplicaGroup // MasterReplicaGroupId
        {
            get
            {
                if (CitationStyle == null) return null;

                return _generalMasterReplicaGroup;
            }
            set
            {
                _generalMasterReplicaGroup = value;
            }
        }

        /// <summary>
        /// Null when there is no style. Otherwise the stored value's ToString is returned on every
        /// call, without caching.
        /// </summary>
        public string GeneralModifiedBy // ModifiedBy
        {
            get
            {
                return CitationStyle?.ModifiedBy.ToString();
            }
        }

        /// <summary>
        /// Null when there is no style. Otherwise the modification timestamp is formatted on every
        /// call, like GeneralCreatedOn.
        /// </summary>
        public string GeneralModifiedOn // ModifiedOn
        {
            get
            {
                return CitationStyle?.ModifiedOn.ToString();
            }
        }

        /// <summary>
        /// Yes when some person field element styles last names differently from organization
        /// names. For example, bold last names with a regular organization name count. A regular
        /// last name with a bold organization name does not.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy // PersonFieldElementHasOrganizationNameFormattingDiscrepancy
        {
            get
            {
                if (_citationStyle == null)
                    return StyleFinderStyleUsesProperty.Unknown;

                if (_generalPersonFieldElementHasOrganizationNameFormattingDiscrepancy != StyleFinderStyleUsesProperty.Unknown)
                    return _generalPersonFieldElementHasOrganizationNameFormattingDiscrepancy;


                // This scan walks every component part of the style, not just the analyzed subsets
                // that the other checks use.
                foreach (var componentPart in _citationStyle.ComponentParts)
                {
                    foreach (var personFieldElement in componentPart.Elements.OfType<PersonFieldElement>())
                    {
                        if (personFieldElement.FirstGroupLastNameFontStyle != ZenlaNia.Drawing.FontStyle.Regular && personFieldElement.OrganizationNameFontStyle == ZenlaNia.Drawing.FontStyle.Regular)
                        {
                            // The first offending element ends the search and caches Yes. No is
                            // cached only after every part has been checked.
                            _generalPersonFieldElementHasOrganizationNameFormattingDiscrepancy = StyleFinderStyleUsesProperty.Yes;
                            return _generalPersonFieldElementHasOrganizationNameFormattingDiscrepancy;
                        }
                    }
                }

                _generalPersonFieldElementHasOrganizationNameFormattingDiscrepancy = StyleFinderStyleUsesProperty.No;
                return _generalPersonFieldElementHasOrganizationNameFormattingDiscrepancy;
            }
        }

        /// <summary>
        /// Null when there is no style. Otherwise the schema version the style was last saved with
        /// is returned as text.
        /// </summary>
        public string GeneralStoredSchemaVersion // StoredSchemaVersion
        {
            get
            {
                return CitationStyle?.SavedSchemaVersion.ToString();
            }
        }

        /// <summary>
        /// Inverts the rule set's suppress flag: a suppressed bibliography gives No and any other
        /// style gives Yes. The result is cached after a style is present.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesBibliography // UsesBibliography
        {
            get
            {
                if (_citationStyle == null)
                    return StyleFinderStyleUsesProperty.Unknown;

                if (_generalUsesBibliography != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesBibliography;


                // BibliographyRuleSet is used without a null check, as in
                // GeneralBibliographySorting.
                if (_citationStyle.BibliographyRuleSet.SuppressBibliography)
                    _generalUsesBibliography = StyleFinderStyleUsesProperty.No;
                else
                    _generalUsesBibliography = StyleFinderStyleUsesProperty.Yes;

                return _generalUsesBibliography;
            }
        }

        /// <summary>
        /// Yes when any analyzed in-text or footnote component part contains a citation key field
        /// element. Bibliography parts are not searched.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesCitationKey // UsesCitationKey
        {
            get
            {
                if (_generalUsesCitationKey != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesCitationKey;

                bool result = AnalyzedInTextAndFootnoteComponentParts.Any(componentPart => {
                    return componentPart.Elements.Any(element =>
                    {
                        return element is CitationKeyFieldElement;
                    }
                    );
                });

                if (result)
                    _generalUsesCitationKey = StyleFinderStyleUsesProperty.Yes;
                else
                    _generalUsesCitationKey = StyleFinderStyleUsesProperty.No;

                return _generalUsesCitationKey;
            }
        }

        /// <summary>
        /// Only analyzed footnote parts are searched. A first-footnote-number element in an in-text
        /// or bibliography part does not count.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesFirstFootnoteCitationNumber // UsesFirstFootnoteCitationNumber
        {
            get
            {
                if (_generalUsesFirstFootnoteCitationNumber != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesFirstFootnoteCitationNumber;


                bool result = AnalyzedFootnoteComponentParts.Any(componentPart => componentPart.Elements.Any(element => element is FirstFootnoteCitationNumberFieldElement));

                if (result)
                    _generalUsesFirstFootnoteCitationNumber = StyleFinderStyleUsesProperty.Yes;
                else
                    _generalUsesFirstFootnoteCitationNumber = StyleFinderStyleUsesProperty.No;

                return _generalUsesFirstFootnoteCitationNumber;
            }
        }

        /// <summary>
        /// Yes only when the bibliography has both a journal article fallback template and a
        /// periodical field element in it. Either one being null gives No.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesFullReferenceInBibliography // UsesFullReferenceInBibliography
        {
            get
            {
                if (_citationStyle == null)
                    return StyleFinderStyleUsesProperty.Unknown;

                if (_generalUsesFullReferenceInBibliography != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesFullReferenceInBibliography;

                if (BibliographyJournalArticleFallbackTemplate == null || BibliographyJournalArticlePeriodicalFieldElement == null)
                    _generalUsesFullReferenceInBibliography = StyleFinderStyleUsesProperty.No;
                else
                    _generalUsesFullReferenceInBibliography = StyleFinderStyleUsesProperty.Yes;

                return _generalUsesFullReferenceInBibliography;
            }
        }

        /// <summary>
        /// Footnote counterpart of GeneralUsesFullReferenceInBibliography, built from the footnote
        /// journal article template and its periodical element.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesFullReferenceInFootnote // UsesFullReferenceInFootnote
        {
            get
            {
                if (_citationStyle == null)
                    return StyleFinderStyleUsesProperty.Unknown;

                if (_generalUsesFullReferenceInFootnote != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesFullReferenceInFootnote;

                if (FootnoteJournalArticleFallbackTemplate == null || FootnoteJournalArticlePeriodicalFieldElement == null)
                    _generalUsesFullReferenceInFootnote = StyleFinderStyleUsesProperty.No;
                else
                    _generalUsesFullReferenceInFootnote = StyleFinderStyleUsesProperty.Yes;

                return _generalUsesFullReferenceInFootnote;
            }
        }

        /// <summary>
        /// Only analyzed in-text parts are searched for an index-in-bibliography field element.
        /// Footnote and bibliography parts are ignored.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesIndexInBibliography // UsesIndexInBibliography
        {
            get
            {
                if (_generalUsesIndexInBibliography != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesIndexInBibliography;


                bool result = AnalyzedInTextComponentParts.Any(componentPart => componentPart.Elements.Any(element => element is IndexInBibliographyFieldElement));

                if (result)
                    _generalUsesIndexInBibliography = StyleFinderStyleUsesProperty.Yes;
                else
                    _generalUsesIndexInBibliography = StyleFinderStyleUsesProperty.No;

                return _generalUsesIndexInBibliography;
            }
        }

        /// <summary>
        /// Yes when any analyzed component part contains a literal element whose trimmed text
        /// exactly equals one of the Latin or German "same place"/"work cited" abbreviations below.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesLiteralElementIbid // UsesLiteralElementIbid
        {
            get
            {
                if (_generalUsesLiteralElementIbid != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesLiteralElementIbid;


                // Matching ignores case and surrounding whitespace but is otherwise exact. For
                // example " IBID. " matches, while "ibid.," or "ibid. p." do not, and spacing
                // variants such as "a.a.O." and "a. a. O." are listed separately for that reason.
                bool result = AnalyzedComponentParts.Any(componentPart => componentPart.Elements.OfType<LiteralElement>().Any(literalElement =>
                        literalElement.Text.Trim().Equals("ebd.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ebd", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ebenda", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ebend.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ebda.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ebda", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ebendort", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ibid.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ibid", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ibidem", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ib.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ibd.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("ibd", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("op. cit.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("op. cit", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("op cit.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("op cit", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("opus citatum", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("a. a. O.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("aaO", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("am angegebenen Ort", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("a.a.O.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("a.a. O.", StringComparison.InvariantCultureIgnoreCase) ||
                        literalElement.Text.Trim().Equals("a a O", StringComparison.InvariantCultureIgnoreCase)));

                // The Yes or No is cached, so editing literal elements later does not change the
                // reported value.
                if (result)
                    _generalUsesLiteralElementIbid = StyleFinderStyleUsesProperty.Yes;
                else
                    _generalUsesLiteralElementIbid = StyleFinderStyleUsesProperty.No;

                return _generalUsesLiteralElementIbid;
            }
        }
        #endregion

        #endregion
    }
}
