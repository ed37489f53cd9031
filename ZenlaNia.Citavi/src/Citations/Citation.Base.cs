/*
 * Builds the formatted text of one citation of a reference. The citation resolves a template from
 * the rule set of its manager's citation style, reads person lists through the template's person
 * field elements, and turns the template into a collection of text units. The Template property
 * caches the resolved template in _template. It re-resolves it through RefreshTemplateForCitation
 * whenever none is cached or the style is marked dirty, so any method that reads Template may
 * trigger that lookup. GetTextUnits is the central path: placeholder citations get prefix, suffix
 * and bracket handling, then results pass through bidi reordering, replacements, casing and
 * reference bookmarks. GetText and ToString build on it.
 */
namespace ZenlaNia.Citavi.Citations
{
    using ZenlaNia.ApplicationInsights;
    using ZenlaNia.Citavi.Metadata;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Subclasses supply the internal citation kind, the rule set types and the chains of previous
    /// and next citations, while this class does template lookup, person lookup and text production
    /// for all of them.
    /// </summary>
    public abstract class Citation
    {
    #region  Fields

        /// <summary>
        /// Cached template, null until resolved or assigned; refilled through the Template getter
        /// and written directly by RefreshTemplateForCitation.
        /// </summary>
        private Template _template;

    #endregion

    #region  Properties

        /// <summary>
        /// May be null, since the constructor accepts a null manager; CitationStyle is then null
        /// and ToString skips formatting.
        /// </summary>
        public CitationManager CitationManager { get; private set; }

        internal virtual CitationStyle CitationStyle
        {
            get
            {
                // Without a manager there is no style. Callers such as GetTextUnits test for null,
                // but GetTemplateForCitation dereferences it directly.
                if (CitationManager == null)
                    return null;

                return CitationManager.CitationStyle;
            }
        }

        /// <summary>
        /// Gets the CitationType.
        /// </summary>
        public CitationType CitationType
        {
            get
            {
                // Footnote and InText map one to one. The two preview kinds take their public type
                // from RuleSetType, so a Preview citation with a Footnote rule set reports
                // Footnote. LargeTitlePreview, the internal Bibliography kind and any other value
                // report Bibliography.
                switch (CitationTypeInternal)
                {
                    case CitationTypeInternal.Footnote:
                        return CitationType.Footnote;
                    case CitationTypeInternal.InText:
                        return CitationType.InText;
                    case CitationTypeInternal.Preview:
                    case CitationTypeInternal.StyleEditorPreview:
                        switch (RuleSetType)
                        {
                            case RuleSetType.Bibliography:
                                return CitationType.Bibliography;
                            case RuleSetType.InTextCitation:
                                return CitationType.InText;
                            case RuleSetType.Footnote:
                                return CitationType.Footnote;
                            default:
                                return CitationType.Bibliography;
                        }
                    case CitationTypeInternal.LargeTitlePreview:
                    default:
                        return CitationType.Bibliography;
                }
            }
        }

        internal abstract CitationTypeInternal CitationTypeInternal { get; }

        public abstract PublicationCitation NextCitation { get; }

        public abstract PublicationCitation NextPrintingCitation { get; }

        /// <summary>
        /// In case of subsequent repetion of a previous reference (InText citation or Bibiography citation): gets the preceding <see cref="PublicationCitation" /> to which the current <see cref="Citation" /> refers.
        /// </summary>
        public abstract PublicationCitation PreviousCitation { get; }

        /// <summary>
        /// In case of subsequent repetion of a previous print reference (Footnote): gets the preceding print <see cref="PublicationCitation" /> to which the current <see cref="Citation" /> refers.
        /// </summary>
        public abstract PublicationCitation PreviousPrintingCitation { get; }

        /// <summary>
        /// In case of multiple repetions of a previous reference (InText citation or Bibiography citation): gets all preceding <see cref="PublicationCitation" />s to which the current <see cref="PublicationCitation" /> refers.
        /// </summary>
        public abstract IEnumerable<PublicationCitation> PreviousCitations { get; }

        /// <summary>
        /// In case of multiple repetions of a previous print reference (Footnote): gets all preceding print <see cref="PublicationCitation" />s to which the current <see cref="Citation" /> refers.
        /// </summary>
        public abstract IEnumerable<PublicationCitation> PreviousPrintingCitations { get; }

        public abstract RuleSetType RuleSetType { get; }

        /// <summary>
        /// Used as the key into CitationStyle.RuleSets by both template lookups, whereas
        /// RuleSetType only decides the public CitationType of preview citations.
        /// </summary>
        public abstract RuleSetType RuleSetTypeResolved { get; }

        /// <summary>
        /// Indicates whether this Citation is an repeating InTextCitation or footnote.
        /// </summary>
        public bool IsRepeatingCitation
        {
            get
            {
                // The as-casts are dereferenced directly, so a subclass reporting InText must be
                // an InTextCitation and one reporting Footnote must be a FootnoteCitation; every
                // other kind is never repeating.
                switch (CitationTypeInternal)
                {
                    case CitationTypeInternal.InText:
                        return (this as InTextCitation).IsRepeatingInTextCitation;
                    case CitationTypeInternal.Footnote:
                        return (this as FootnoteCitation).IsRepeatingFootnote;
                    case CitationTypeInternal.Bibliography:
                        return false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The constructor rejects null, but the internal setter can still clear it, and the
        /// methods below test for null and return null or an empty collection.
        /// </summary>
        public Reference Reference { get; internal set; }

        /// <summary>
        /// If true, Reverses the Order of RTL Text Units. Must be used by Texprocessors that just convert from Reference + Citation -> Text 
        /// e.g. Open-Office, Indesign, etc... No need to set properti if the Template is get via <see cref="GetText()"/> in WORD.
        /// </summary>
        public bool ReverseRtlTextUnits { get; set; }

        /// <summary>
        /// Gets or sets the Template in use
        /// </summary>
        public Template Template
        {
            get
            {
                //If template was not resolved yet, or rulesets of current citation style are marked as dirty
                if (_template == null || (CitationStyle != null && CitationStyle.Dirty))
                {
                    // we want to exclude refreshing the Template in case of ambiguous data
                    PlaceholderCitation cite = this as PlaceholderCitation;
                    // Placeholder citations flagged as ambiguity tests keep whatever template was
                    // assigned to them, even a stale or null one. Every other citation
                    // re-resolves, which throws when no style or reference is available.
                    if (cite == null || (cite != null && !cite.IsAmbiguityTest))
                    {
                        RefreshTemplateForCitation();
                    }
                }
                return _template;
            }
            set
            {
                if (_template == value)
                    return;
                _template = value;
            }
        }

        /// <summary>
        /// Gets or sets a value storing data about this citation..
        /// </summary>
        public object Tag { get; set; }

    #endregion

    #region  Constructors

        /// <summary>
        /// Only the reference is required; a null manager leaves the citation without a style.
        /// </summary>
        internal Citation(CitationManager citationManager, Reference reference)
        {
            if (reference == null)
            {
                throw new ArgumentNullException("Reference must not be null");
            }
            this.CitationManager = citationManager;
            this.Reference = reference;
        }

    #endregion

    #region  Methods

        /// <summary>
        /// Lazily yields the cited persons of each person field element in template order,
        /// delegating to the element with this citation and the template. It yields nothing without
        /// a template or elements. As an iterator, nothing runs until enumeration, and each read of
        /// Template inside may re-resolve it while the style is dirty.
        /// </summary>
        public IEnumerable<CitedPerson> GetCitedPersons()
        {
            if (Template != null && Template.PersonFieldElements != null)
            {
                if (!Template.PersonFieldElements.Any())
                {
                    yield break;
                }

                foreach (PersonFieldElement personFieldElement in Template.PersonFieldElements)
                {
                    var citedPersons = personFieldElement.GetCitedPersons(this, Template);

                    foreach (CitedPerson citedPerson in citedPersons)
                    {
                        yield return citedPerson;
                    }
                }
            }
        }

        /// <summary>
        /// Persons of the template's first person field element through the index overload; null
        /// when there is none.
        /// </summary>
        public IEnumerable<Person> GetPersons()
        {
            return GetPersonsOfPersonFieldElement(0);
        }

        /// <summary>
        /// Finds the person field element nearest to referenceElement in the template's element
        /// list, searching backwards by default or forwards when beforeReferenceElement is false,
        /// and returns the person list it reads. For elements [A, P, B, R] with R as reference, the
        /// backward search checks B, then P, and reads P. A forward search from R returns null
        /// because R is last.
        /// </summary>
        public IEnumerable<Person> GetPersons(IElement referenceElement, bool beforeReferenceElement = true)
        {
            if (Reference == null)
                return null;
            if (Template == null)
                return null;
            if (Template.ComponentParts == null || !Template.ComponentParts.Any())
                return null;

            // Elements of all component parts in template order, so the search crosses component
            // part boundaries.
            var elements = Template.ComponentParts.SelectMany(component => component.Elements);
            if (elements == null || !elements.Any())
                return null;

            var referenceElementIndex = elements.IndexOf(referenceElement);
            if (referenceElementIndex < 0)
                return null;

            PersonFieldElement desiredElement = null;
            if (beforeReferenceElement)
            {
                if (referenceElementIndex == 0)
                    return null;
                for (int i = referenceElementIndex - 1; i >= 0; i--)
                {
                    desiredElement = elements.ElementAt(i) as PersonFieldElement;
                    if (desiredElement != null)
                        break;
                }
            }
            else
            {
                if (referenceElementIndex == elements.Count() - 1)
                    return null;
                for (int i = referenceElementIndex + 1; i <= elements.Count() - 1; i++)
                {
                    desiredElement = elements.ElementAt(i) as PersonFieldElement;
                    if (desiredElement != null)
                        break;
                }
            }

            // No person field element in the chosen direction.
            if (desiredElement == null)
                return null;

            // An element outside any component part reads the reference itself. ParentReference
            // scope reads the parent and gives null when there is none; any other scope gives
            // null. The as-cast turns a property that holds no person list into null instead of an
            // exception.
            ComponentPartScope referenceScope = desiredElement.ComponentPart != null ? desiredElement.ComponentPart.Scope : ComponentPartScope.Reference;
            IEnumerable<Person> participants = null;
            if (referenceScope == ComponentPartScope.Reference)
            {
                participants = this.Reference.GetValue(desiredElement.PropertyId) as IList<Person>;
            }
            else if (referenceScope == ComponentPartScope.ParentReference && this.Reference.ParentReference != null)
            {
                participants = this.Reference.ParentReference.GetValue(desiredElement.PropertyId) as IList<Person>;
            }

            return participants;
        }

        /// <summary>
        /// Reads the person field element just before the given one in
        /// Template.PersonFieldElements. For the first element the index becomes -1, for which
        /// ElementAtOrDefault returns null, so the result is null; an element not in the list also
        /// gives null. Scope resolution is as in GetPersons.
        /// </summary>
        public IEnumerable<Person> GetPersonsOfPreviousPersonFieldElement(PersonFieldElement personFieldElement)
        {
            if (Reference == null)
                return null;
            if (Template == null)
                return null;
            if (Template.PersonFieldElements == null || !Template.PersonFieldElements.Any())
                return null;
            if (personFieldElement == null)
                return null;

            var referenceIndex = Template.PersonFieldElements.IndexOf(personFieldElement);

            if (referenceIndex < 0)
                return null;

            var desiredPersonFieldElement = Template.PersonFieldElements.ElementAtOrDefault(referenceIndex - 1);

            if (desiredPersonFieldElement == null)
                return null;
            ComponentPartScope referenceScope = desiredPersonFieldElement.ComponentPart != null ? desiredPersonFieldElement.ComponentPart.Scope : ComponentPartScope.Reference;
            IEnumerable<Person> participants = null;
            if (referenceScope == ComponentPartScope.Reference)
            {
                participants = this.Reference.GetValue(desiredPersonFieldElement.PropertyId) as IList<Person>;
            }
            else if (referenceScope == ComponentPartScope.ParentReference && this.Reference.ParentReference != null)
            {
                participants = this.Reference.ParentReference.GetValue(desiredPersonFieldElement.PropertyId) as IList<Person>;
            }

            return participants;
        }

        /// <summary>
        /// Same as the previous method one position later; for the last element the index runs past
        /// the end, ElementAtOrDefault returns null, and so does this method.
        /// </summary>
        public IEnumerable<Person> GetPersonsOfNextPersonFieldElement(PersonFieldElement personFieldElement)
        {
            if (Reference == null)
                return null;
            if (Template == null)
                return null;
            if (Template.PersonFieldElements == null || !Template.PersonFieldElements.Any())
                return null;
            if (personFieldElement == null)
                return null;

            var referenceIndex = Template.PersonFieldElements.IndexOf(personFieldElement);

            if (referenceIndex < 0)
                return null;

            var desiredPersonFieldElement = Template.PersonFieldElements.ElementAtOrDefault(referenceIndex + 1);
            if (desiredPersonFieldElement == null)
                return null;
            ComponentPartScope referenceScope = desiredPersonFieldElement.ComponentPart != null ? desiredPersonFieldElement.ComponentPart.Scope : ComponentPartScope.Reference;
            IEnumerable<Person> participants = null;
            if (referenceScope == ComponentPartScope.Reference)
            {
                participants = this.Reference.GetValue(desiredPersonFieldElement.PropertyId) as IList<Person>;
            }
            else if (referenceScope == ComponentPartScope.ParentReference && this.Reference.ParentReference != null)
            {
                participants = this.Reference.ParentReference.GetValue(desiredPersonFieldElement.PropertyId) as IList<Person>;
            }

            return participants;
        }

        /// <summary>
        /// Gets persons of person field element.
        /// </summary>
        /// <param name="personFieldElement">The person field element.</param>
        /// <returns>IEnumerable&lt;Person&gt;.</returns>
        public IEnumerable<Person> GetPersonsOfPersonFieldElement(PersonFieldElement personFieldElement)
        {
            // The element must belong to this template's person field elements; a foreign element
            // returns null even if it targets a matching property.
            if (Reference == null)
                return null;
            if (Template == null)
                return null;
            if (Template.PersonFieldElements == null || !Template.PersonFieldElements.Any())
                return null;
            if (personFieldElement == null)
                return null;
            if (!Template.PersonFieldElements.Contains(personFieldElement))
                return null;

            ComponentPartScope referenceScope = personFieldElement.ComponentPart != null ? personFieldElement.ComponentPart.Scope : ComponentPartScope.Reference;
            IEnumerable<Person> participants = null;
            if (referenceScope == ComponentPartScope.Reference)
            {
                participants = this.Reference.GetValue(personFieldElement.PropertyId) as IList<Person>;
            }
            else if (referenceScope == ComponentPartScope.ParentReference && this.Reference.ParentReference != null)
            {
                participants = this.Reference.ParentReference.GetValue(personFieldElement.PropertyId) as IList<Person>;
            }

            return participants;
        }

        /// <summary>
        /// Accepts only the seven person-valued property descriptors listed below; any other
        /// property returns null. The first person field element with the same PropertyId is read,
        /// so when two elements target Editors only the earlier one counts.
        /// </summary>
        public IEnumerable<Person> GetPersonsOfPersonFieldElement(ReferencePropertyDescriptor property)
        {
            if (Reference == null)
                return null;
            if (Template == null)
                return null;
            if (Template.PersonFieldElements == null || !Template.PersonFieldElements.Any())
                return null;
            if (!new[] {
                ReferencePropertyDescriptor.Authors,
                ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations,
                ReferencePropertyDescriptor.Editors,
                ReferencePropertyDescriptor.Collaborators,
                ReferencePropertyDescriptor.Organizations,
                ReferencePropertyDescriptor.OthersInvolved,
                ReferencePropertyDescriptor.SeriesTitleEditors
            }.Contains(property))
                return null;

            PersonFieldElement personFieldElement = Template.PersonFieldElements.Where(element => element.PropertyId == property.PropertyId).FirstOrDefault() as PersonFieldElement;
            if (personFieldElement == null)
                return null;
            ComponentPartScope referenceScope = personFieldElement.ComponentPart != null ? personFieldElement.ComponentPart.Scope : ComponentPartScope.Reference;
            IEnumerable<Person> participants = null;
            if (referenceScope == ComponentPartScope.Reference)
            {
                participants = this.Reference.GetValue(personFieldElement.PropertyId) as IList<Person>;
            }
            else if (referenceScope == ComponentPartScope.ParentReference && this.Reference.ParentReference != null)
            {
                participants = this.Reference.ParentReference.GetValue(personFieldElement.PropertyId) as IList<Person>;
            }

            return participants;
        }

        /// <summary>
        /// Negative indexes are rejected up front, and indexes past the end fall to null through
        /// ElementAtOrDefault; index 0 backs GetPersons().
        /// </summary>
        public IEnumerable<Person> GetPersonsOfPersonFieldElement(int indexOfPersonFieldElement)
        {
            if (Reference == null)
                return null;
            if (Template == null)
                return null;
            if (Template.PersonFieldElements == null || !Template.PersonFieldElements.Any())
                return null;

            if (indexOfPersonFieldElement < 0)
                return null;

            PersonFieldElement personFieldElement = Template.PersonFieldElements.ElementAtOrDefault(indexOfPersonFieldElement) as PersonFieldElement;
            if (personFieldElement == null)
                return null;

            ComponentPartScope referenceScope = personFieldElement.ComponentPart != null ? personFieldElement.ComponentPart.Scope : ComponentPartScope.Reference;
            IEnumerable<Person> participants = null;
            if (referenceScope == ComponentPartScope.Reference)
            {
                participants = this.Reference.GetValue(personFieldElement.PropertyId) as IList<Person>;
            }
            else if (referenceScope == ComponentPartScope.ParentReference && this.Reference.ParentReference != null)
            {
                participants = this.Reference.ParentReference.GetValue(personFieldElement.PropertyId) as IList<Person>;
            }

            return participants;
        }

        /// <summary>
        /// Picks the reference a component part reads from: the citation's own reference for
        /// Reference scope, its parent (possibly null) for ParentReference scope, and null for any
        /// other scope or a null part.
        /// </summary>
        public Reference GetReferenceInScope(ComponentPart componentPart)
        {
            if (this.Reference == null)
                return null;
            if (componentPart == null)
                return null;

            Reference reference = null;
            if (componentPart.Scope == ComponentPartScope.Reference)
            {
                reference = this.Reference;
            }
            else if (componentPart.Scope == ComponentPartScope.ParentReference)
            {
                reference = this.Reference.ParentReference;
            }
            return reference;
        }

        /// <summary>
        /// Concatenates the Text of every unit from GetTextUnits(), so the cached template with
        /// final character is used, and the bookmark units added there are included too.
        /// </summary>
        public string GetText()
        {
            TextUnitCollection textUnits = GetTextUnits();
            if (textUnits == null || !textUnits.Any())
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (ITextUnit textUnit in textUnits)
            {
                sb.Append(textUnit.Text);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets the text units of the reference in the style that is given by the citation.
        /// NOTE: If you need textUnits without final character(2 characters), call GetTextUnits(false).
        /// </summary>
        public virtual TextUnitCollection GetTextUnits()
        {
            // Reads the Template property, so this call may resolve or refresh the cached template
            // first.
            if (Reference == null)
                return new TextUnitCollection();

            return GetTextUnits(Template, true);
        }

        /// <summary>
        /// Same as the parameterless overload, but lets the caller leave out the final character.
        /// </summary>
        public virtual TextUnitCollection GetTextUnits(bool applyFinalCharacter)
        {
            if (Reference == null)
                return new TextUnitCollection();

            return GetTextUnits(Template, applyFinalCharacter);
        }

        /// <summary>
        /// Gets the text units of the reference in the style that is given by the template parameter.
        /// NOTE: If you need textUnits without final character (2 characters), call GetTextUnits(Template template,false).
        /// </summary>
        public virtual TextUnitCollection GetTextUnits(Template template, bool applyFinalCharacter)
        {
            // Works in a fixed order: guard cases that return a single message unit, then the
            // citation-specific body, then the empty-result message, and finally bidi reordering,
            // replacements, casing and bookmarks. The message returns skip that final processing
            // and the bookmarks.
            if (Reference == null)
                return new TextUnitCollection();

            TextUnitCollection textUnits = null;

            // A missing template yields one Regular-styled unit with the localized message, filled
            // with the reference type name and short title, instead of an exception.
            if (template == null)
            {
                LiteralTextUnit literalTextUnit = new LiteralTextUnit(string.Format(Resources.Strings.NoTemplateFoundForThisReferenceType, Reference.ReferenceType.NameLocalizedAsChild, Reference.ShortTitle), null);
                literalTextUnit.FontStyle = Drawing.FontStyle.Regular;
                return new TextUnitCollection { literalTextUnit };
            }

            if (template.TemplateUseCase.InheritFrom != null)
            {
                //There was the case here that template.InheritsFromTemplate returned a reference to itself thus never completing because of a StackOverFlow,
                //Calling this.Template here solved the issue.
                template = this.Template;
            }

            //Empty Template
            if (!template.ComponentParts.Any())
            {
                // A template without component parts would produce nothing, so a message unit
                // naming the template and the reference is returned instead.
                LiteralTextUnit literalTextUnit = new LiteralTextUnit(string.Format(Resources.Strings.TemplateHasNoComponentParts, template.FullNameLocalized, Reference.ShortTitle), null);
                literalTextUnit.FontStyle = Drawing.FontStyle.Regular;
                return new TextUnitCollection { literalTextUnit };
            }

            textUnits = new TextUnitCollection();

            // Placeholder citations get multiple-citation, prefix, suffix and bracket handling
            // below; any other citation is rendered by the template alone.
            PlaceholderCitation placeholderCitation = this as PlaceholderCitation;
            if (placeholderCitation != null)
            {
                // The first member of a multiple citation renders the whole group through
                // MultipleCitation. A dot is appended when the footnote rule set asks for it and
                // the placeholder ends a footnote.
                if (placeholderCitation.IsFirstInMultipleCitation)
                {
                    textUnits = placeholderCitation.MultipleCitation.GetTextUnits();
                    if (textUnits != null && textUnits.Any())
                    {
                        if (CitationStyle != null && CitationStyle.FootnoteRuleSet.AutoDotAfterReferencesAtEndOfFootnotes)
                        {
                            if (placeholderCitation.IsEndOfFootnote)
                            {
                                TextUnitCollectionUtility.AppendFinalCharacterSafe(textUnits, '.');
                            }
                        }
                    }
                }
                else if (placeholderCitation.IsPartOfMultipleCitation)
                {
                    // Later members of a multiple citation get an empty collection marked
                    // IsSuppressed, so they add no text of their own and no empty-result message.
                    textUnits = new TextUnitCollection
                    {
                        IsSuppressed = true
                    };
                }
                else if (
                    (placeholderCitation.NoPar && (template.BracketingType == TemplateBracketingType.OpeningAndClosingParentheses ||
                                                  template.BracketingType == TemplateBracketingType.OpeningAndClosingSquareBrackets ||
                                                  template.BracketingType == TemplateBracketingType.OpeningAndClosingCurlyBrackets ||
                                                  template.BracketingType == TemplateBracketingType.OpeningAndClosingSlashes ||
                                                  template.BracketingType == TemplateBracketingType.OpeningSingleParenthesis)) ||
                    (placeholderCitation.Entry != null && placeholderCitation.Entry.Placeholder != null && placeholderCitation.Entry.Placeholder.IsInsideParentheses && template.BracketingType == TemplateBracketingType.OpeningAndClosingParentheses) ||
                    (placeholderCitation.Entry != null && placeholderCitation.Entry.Placeholder != null && placeholderCitation.Entry.Placeholder.IsInsideBrackets && template.BracketingType == TemplateBracketingType.OpeningAndClosingSquareBrackets) ||
                    (placeholderCitation.Entry != null && placeholderCitation.Entry.Placeholder != null && placeholderCitation.Entry.Placeholder.IsInsideSlashes && template.BracketingType == TemplateBracketingType.OpeningAndClosingSlashes)
                    )
                {
                    //No further parenthesis from here.
                    TemplateStructuralElementSuppression suppression = TemplateStructuralElementSuppression.None;
                    // Reached when NoPar is set and the template brackets the citation, or when
                    // the placeholder already sits inside the same parentheses, square brackets or
                    // slashes the template would add. Both structural literals are suppressed and
                    // prefix and suffix surround the unbracketed body. For example, a placeholder
                    // inside parentheses with a parenthesized template yields prefix, body, suffix
                    // with no second pair.
                    suppression |= TemplateStructuralElementSuppression.OpeningLiteralElement;
                    suppression |= TemplateStructuralElementSuppression.ClosingLiteralElement;

                    TextUnitCollection pretext = placeholderCitation.GetPrefixTextUnits();
                    bool hasPretext = pretext.Count() != 0;

                    TextUnitCollection posttext = placeholderCitation.GetSuffixTextUnits();
                    bool hasPosttext = posttext.Count() != 0;

                    if (hasPretext)
                    {
                        textUnits.AddRange(pretext);
                    }

                    // applyFinalCharacter is passed through, so callers can get the body without
                    // its final character.
                    textUnits.AddRange(template.GetTextUnits(placeholderCitation, suppression, applyFinalCharacter));

                    if (hasPosttext)
                    {
                        textUnits.AddRange(posttext);
                    }
                }
                else
                {
                    // Prefix and suffix are fetched first because whether they exist decides which
                    // structural literals the template must leave out.
                    TextUnitCollection pretext = placeholderCitation.GetPrefixTextUnits();
                    bool hasPretext = pretext.Count() != 0;

                    TextUnitCollection posttext = placeholderCitation.GetSuffixTextUnits();
                    bool hasPosttext = posttext.Count() != 0;

                    TemplateStructuralElementSuppression suppression = TemplateStructuralElementSuppression.None;
                    // With bracketing, the template's opening or closing literal is suppressed
                    // exactly when a prefix or suffix exists, and is re-added below outside them.
                    // A parenthesized template with both gives opening literal, prefix, body,
                    // suffix, closing literal. Without either, suppression stays None and the
                    // template prints its own brackets.
                    if (template.BracketingType != TemplateBracketingType.None)
                    {
                        if (hasPretext)
                        {
                            //We produce the opening literal ourselves in TemplateStructureType.PersonYearInParentheses
                            suppression |= TemplateStructuralElementSuppression.OpeningLiteralElement;
                        }

                        if (hasPosttext)
                        {
                            suppression |= TemplateStructuralElementSuppression.ClosingLiteralElement;
                        }
                    }
                    else
                    {
                        // An unbracketed person-year template whose date part comes last and keeps
                        // its closing literal as a separate element loses only that literal when a
                        // suffix exists. The order then becomes body up to the year, suffix, then
                        // the date closing literal re-added below.
                        if (hasPosttext && template.StructureType == TemplateStructureType.PersonYearInParentheses && template.StructuralDateTimeComponentPart != null &&
                            !template.StructuralDateTimeComponentPartContainsOpeningAndClosingLiterals && template.StructuralDateTimeClosingLiteralElement != null &&
                            template.ComponentParts.Last() == template.StructuralDateTimeComponentPart)
                        {
                            suppression |= TemplateStructuralElementSuppression.DateTimeClosingLiteralElement;
                        }
                    }

                    //Add opening literal
                    TextUnitCollection opening = new TextUnitCollection();
                    // The opening literal is added only for bracketing types with an opening side.
                    // The two closing-only types still get the opening flag suppressed above but
                    // nothing added here.
                    if (hasPretext && template.BracketingType != TemplateBracketingType.None && template.BracketingType != TemplateBracketingType.ClosingSingleParenthesis && template.BracketingType != TemplateBracketingType.ClosingSingleOtherLiteral && template.StructuralTemplateOpeningLiteralElement != null)
                    {
                        //NoPar already computed before
                        opening = template.StructuralTemplateOpeningLiteralElement.GetTextUnits(placeholderCitation, template);
                        if (opening != null && opening.Count() > 0)
                        {
                            textUnits.AddRange(opening);
                        }
                    }

                    //Add the textUnits of our reference
                    if (hasPretext)
                    {
                        textUnits.AddRange(pretext);
                    }

                    textUnits.AddRange(template.GetTextUnits(placeholderCitation, suppression, applyFinalCharacter));

                    if (hasPosttext)
                    {
                        textUnits.AddRange(posttext);
                    }

                    //Add closing literal
                    TextUnitCollection closing = new TextUnitCollection();

                    // With bracketing and a suffix, the closing literal follows the suffix.
                    // Otherwise, under the same conditions as the suppression above, the date-time
                    // closing literal is re-added after the suffix.
                    if (hasPosttext && template.BracketingType != TemplateBracketingType.None && template.StructuralTemplateClosingLiteralElement != null)
                    {
                        //NoPar already computed before
                        closing = template.StructuralTemplateClosingLiteralElement.GetTextUnits(placeholderCitation, template);
                        if (closing != null && closing.Count() > 0)
                        {
                            textUnits.AddRange(closing);
                        }
                    }
                    else
                    {
                        if (hasPosttext && template.StructureType == TemplateStructureType.PersonYearInParentheses && template.StructuralDateTimeComponentPart != null &&
                            !template.StructuralDateTimeComponentPartContainsOpeningAndClosingLiterals && template.StructuralDateTimeClosingLiteralElement != null &&
                            template.ComponentParts.Last() == template.StructuralDateTimeComponentPart)
                        {
                            closing = template.StructuralDateTimeClosingLiteralElement.GetTextUnits(placeholderCitation, template);
                            if (closing != null && closing.Count() > 0)
                            {
                                textUnits.AddRange(closing);
                            }
                        }
                    }

                    if (textUnits != null && textUnits.Any())
                    {
                        // Same automatic final dot as for multiple citations, appended after any
                        // closing literal.
                        if (CitationStyle != null && CitationStyle.FootnoteRuleSet.AutoDotAfterReferencesAtEndOfFootnotes)
                        {
                            if (placeholderCitation.IsEndOfFootnote)
                            {
                                TextUnitCollectionUtility.AppendFinalCharacterSafe(textUnits, '.');
                            }
                        }
                    }
                }
            }
            else
                textUnits = template.GetTextUnits(this, applyFinalCharacter);

            // Safety valve to ensure we always have at least one textUnit
            if (textUnits == null)
                textUnits = new TextUnitCollection();

            // An empty result normally gets a message unit naming the template and reference,
            // returned without further processing. Suppressed collections and placeholders merged
            // into a composite bibliography citation stay empty and continue.
            if (!textUnits.Any())
            {
                bool isSuppressed = textUnits.IsSuppressed;
                bool hasRefsMergedInOneBibo = placeholderCitation != null && placeholderCitation.IsMergedAsNonrecurringReferenceInCompositeBibliographyCitation;

                if (!isSuppressed && !hasRefsMergedInOneBibo)
                {
                    LiteralTextUnit literalTextUnit = new LiteralTextUnit(string.Format(Resources.Strings.TemplateComponentPartsReturnNoData, template.FullNameLocalized, Reference.ShortTitle), null);
                    literalTextUnit.FontStyle = Drawing.FontStyle.Regular;
                    textUnits.Add(literalTextUnit);
                    return textUnits;
                }
            }

            // Post-processing works on the collection in place: bidi reordering honours
            // ReverseRtlTextUnits, replacements come from the style, and casing is prepared with
            // this citation as context.
            TextUnitCollectionUtility.ExecuteBidiReordering(textUnits, ReverseRtlTextUnits);
            TextUnitCollectionUtility.ExecuteReplacements(textUnits, CitationStyle);
            TextUnitCollectionUtility.PrepareCharacterCasing(textUnits, this);

            // Non-placeholders and standalone placeholders are wrapped in a start and an end
            // ReferenceId bookmark carrying Reference.Id; members of a multiple citation get none
            // here.
            if (placeholderCitation == null || (!placeholderCitation.IsFirstInMultipleCitation && !placeholderCitation.IsPartOfMultipleCitation))
            {
                textUnits.Insert(0, new BookmarkTextUnit(BookmarkUnitType.ReferenceId, Reference.Id.ToString(), true));
                textUnits.Add(new BookmarkTextUnit(BookmarkUnitType.ReferenceId, Reference.Id.ToString(), false));
            }
            return textUnits;
        }

        /// <summary>
        /// Use GetTemplateForCitation instead of GetTemplate to make it clear that the returned template has been adapted to the current citation
        /// </summary>
        /// <returns></returns>
        [Obsolete("This method is obsolete, use GetTemplateForCitation() instead or call RefreshTemplateForCitation()")]
        public Template GetTemplate()
        {
            return GetTemplateForCitation();
        }

        /// <summary>
        /// Returns the Template that is used to print this citation.
        /// </summary>
        public Template GetTemplateForCitation()
        {
            // Looks up the template without storing it: the rule set for RuleSetTypeResolved picks
            // one for this citation, else the fallback of the template use case for the reference
            // type is returned, which may itself be null.
            Template template = CitationStyle.RuleSets[RuleSetTypeResolved].FindTemplateForCitation(this);
            if (template == null)
            {
                template = CitationStyle.RuleSets[RuleSetTypeResolved].TemplateUseCases[this.Reference.ReferenceType].FallbackTemplate;
            }
            return template;
        }

        /// <summary>
        /// Stores in this.Template the Template that is used to print this citation
        /// </summary>
        public void RefreshTemplateForCitation()
        {
            // Same lookup as GetTemplateForCitation, but stored in _template with each missing
            // input reported. A null style, reference or rule set is traced to telemetry as an
            // error and thrown as NullReferenceException; a null TemplateUseCases or fallback
            // throws without a trace. After a normal return _template is not null.
            if (CitationStyle == null)
            {
                Telemetry.TrackTrace("Error in RefreshTemplateForCitation", SeverityLevel.Error, ("Description", "CitationStyle must not be NULL"));
                throw new NullReferenceException("CitationStyle must not be NULL");
            }

            if (Reference == null)
            {
                Telemetry.TrackTrace("Error in RefreshTemplateForCitation", SeverityLevel.Error, ("Description", "Reference must not be NULL"));
                throw new NullReferenceException("Reference must not be NULL");
            }

            var ruleSet = CitationStyle.RuleSets[RuleSetTypeResolved];
            if (ruleSet == null)
            {
                Telemetry.TrackTrace("Error in RefreshTemplateForCitation", SeverityLevel.Error, ("Description", "RuleSet must not be NULL"));
                throw new NullReferenceException("RuleSet must not be NULL");
            }

            _template = ruleSet.FindTemplateForCitation(this);

            if (_template == null)
            {
                if (ruleSet.TemplateUseCases == null)
                {
                    throw new NullReferenceException("RuleSet.TemplateUseCases must not be NULL");
                }

                _template = ruleSet.TemplateUseCases[this.Reference.ReferenceType].FallbackTemplate;

                if (_template == null)
                {
                    throw new NullReferenceException("Template must not be NULL");
                }
            }
        }

        public override string ToString()
        {
            // Without a manager there is no style, so the reference's own text, or an empty
            // string, stands in for formatted text.
            if (CitationManager == null && Reference == null)
                return string.Empty;
            if (CitationManager == null && Reference != null)
                return Reference.ToString();

            // Placeholders use their own ToString; every other citation renders through
            // GetTextUnits() and the collection's ToString.
            if (this is PlaceholderCitation)
                return (this as PlaceholderCitation).ToString();

            TextUnitCollection textUnits = GetTextUnits();
            if (textUnits == null)
                return string.Empty;

            return textUnits.ToString();
        }

    #endregion
    }

}
