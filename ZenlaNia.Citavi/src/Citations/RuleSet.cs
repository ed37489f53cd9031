/*
 * Holds, for one citation style, the template use cases keyed by reference type plus parent
 * reference type, and picks the template that formats a given citation. The three lookup methods
 * build the same key from the citation's reference and follow the use case's InheritFrom chain to
 * its end. They then scan that root use case's templates. A sorted copy of the use cases can be
 * built for display. The set writes itself as a RuleSet XML element that contains each use case.
 */
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using ZenlaNia.ApplicationInsights;
using System;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public abstract class RuleSet : IXmlSaveable
    {
        #region Constructors

        /// <summary>
        /// A null style throws before any field is set; the use-case collection is created with
        /// this rule set as its owner.
        /// </summary>
        internal RuleSet(CitationStyle citationStyle)
        {
            if (citationStyle == null)
                throw new ArgumentNullException("CitationStyle must not be null.");

            _citationStyle = citationStyle;
            _useCases = new TemplateUseCaseCollection(this);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Replaced after construction only through SetCitationStyle, which has no null check.
        /// </summary>
        private CitationStyle _citationStyle;
        private TemplateUseCaseCollection _useCases;

        #endregion

        #region Properties

        public CitationStyle CitationStyle
        {
            get { return _citationStyle; }
        }

        public string NameLocalized
        {
            // Resolves the display text for this set's RuleSetType from resources without a
            // culture; GetNameLocalized passes one explicitly.
            get { return ResourceHelper.GetEnumName(typeof(RuleSetType), RuleSetType.GetName()); }
        }

        public TemplateUseCaseCollection TemplateUseCases
        {
            get { return _useCases; }
        }

        public TemplateUseCaseCollection TemplateUseCasesSorted
        {
            // Builds a new sorted collection on every read, so each access pays for a full
            // insertion sort.
            get { return GetTemplateUseCasesSorted(null); }
        }


        public abstract RuleSetType RuleSetType { get; }
        public abstract List<PropertySortDescriptor<Reference>> SortCustomProperties { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each missing piece (the citation, its reference, the use cases or the root templates) is
        /// logged as a trace and makes the method return null, so callers must handle null.
        /// </summary>
        public Template FindTemplateForCitation(Citation citation)
        {
            if (citation == null)
            {
                Telemetry.TrackTrace("Citation must not be null.", SeverityLevel.Error, ("CitationStyle", CitationStyle?.Name), ("RuleSet", NameLocalized));
                return null;
            }

            var reference = citation.Reference;
            if (reference == null)
            {
                Telemetry.TrackTrace("Citation.Reference must not be null.", SeverityLevel.Error, ("CitationStyle", CitationStyle?.Name), ("RuleSet", NameLocalized));
                return null;
            }

            var referenceTypeKey = reference.ReferenceType.ReferenceTypeId.ToString();
            // The key joins the reference type id and the parent id with no separator: an id
            // string X under a parent with id string Y gives key XY, and with no parent part the
            // key is just X.
            var parentReferenceTypeKey = string.Empty;

            // Without an actual parent reference, the first allowed parent type stands in for it,
            // unless the type is a standalone child or allows no parents. An unparented reference
            // thus resolves like one whose parent has that first allowed type.
            if (reference.ParentReference == null)
            {
                var referenceTypeAllowedParents = reference.ReferenceType.GetAllowedParents();
                if (referenceTypeAllowedParents != null && referenceTypeAllowedParents.Any() && !reference.ReferenceType.IsStandaloneChild)
                    parentReferenceTypeKey = referenceTypeAllowedParents.First().ReferenceTypeId.ToString();
            }
            else
                parentReferenceTypeKey = reference.ParentReference.ReferenceType.ReferenceTypeId.ToString();

            TemplateUseCase useCase = null;

            if (TemplateUseCases == null || !TemplateUseCases.Any())
            {
                Telemetry.TrackTrace("RuleSet.TemplateUseCases collection must not be null or empty.", SeverityLevel.Error, ("CitationStyle", CitationStyle?.Name), ("RuleSet", NameLocalized));
                return null;
            }

            // A null from the indexer means no use case is registered for this key.
            if ((useCase = TemplateUseCases[referenceTypeKey + parentReferenceTypeKey]) == null)
            {
                Telemetry.TrackTrace("RuleSet.TemplateUseCases collection does not contain a UseCase for this ReferenceType", SeverityLevel.Error, ("CitationStyle", CitationStyle?.Name), ("RuleSet", NameLocalized), ("ReferenceType", referenceTypeKey + parentReferenceTypeKey));
                return null;
            }

            // Only the root of the InheritFrom chain supplies templates; intermediate use cases
            // contribute nothing.
            while (useCase.InheritFrom != null)
                useCase = useCase.InheritFrom;

            if (useCase.Templates == null || !useCase.Templates.Any())
            {
                Telemetry.TrackTrace("UseCase.Templates collection must not be null or empty", SeverityLevel.Error, ("CitationStyle", CitationStyle?.Name), ("RuleSet", NameLocalized), ("ReferenceType", referenceTypeKey + parentReferenceTypeKey));
                return null;
            }

            // Templates are tested from last to first, and the first match wins, so later
            // templates take priority. The loop stops above index 0, so the template at index 0 is
            // returned untested. Example: with three templates where only index 1 matches, index 2
            // is rejected and index 1 is returned.
            for (var i = useCase.Templates.Count - 1; i > 0; i--)
            {
                if (useCase.Templates[i].IsTemplateForCitation(citation))
                    return useCase.Templates[i];
            }

            return useCase.Templates[0];
        }

        /// <summary>
        /// Returns the template that would format the citation only when that template qualifies
        /// for ambiguity resolving, otherwise null.
        /// </summary>
        public Template FindTemplateForCitationAmbiguityResolving(Citation citation)
        {
            var reference = citation.Reference;

            if (reference == null) return null;

            string referenceTypeKey = reference.ReferenceType.ReferenceTypeId.ToString();
            string parentReferenceTypeKey = string.Empty;

            if (reference.ParentReference == null)
            {
                var referenceTypeAllowedParents = reference.ReferenceType.GetAllowedParents();
                if (referenceTypeAllowedParents.Any() && !reference.ReferenceType.IsStandaloneChild)
                    parentReferenceTypeKey = referenceTypeAllowedParents.First().ReferenceTypeId.ToString();
            }
            else
                parentReferenceTypeKey = reference.ParentReference.ReferenceType.ReferenceTypeId.ToString();

            TemplateUseCase useCase = TemplateUseCases[referenceTypeKey + parentReferenceTypeKey];

            if (useCase == null) return null;

            while (useCase.InheritFrom != null)
                useCase = useCase.InheritFrom;

            // Unlike the main lookup, index 0 is tested too. Only the last matching template is
            // judged: Never beats Always, then Always or a contained identifier returns it.
            // Otherwise break leaves earlier matches unexamined and null is returned.
            for (var i = useCase.Templates.Count - 1; i >= 0; i--)
            {
                if (useCase.Templates[i].IsTemplateForCitation(citation))
                {
                    if (useCase.Templates[i].NeverUseThisForAmbiguityResolving) return null;

                    if (useCase.Templates[i].AlwaysUseThisForAmbiguityResolving) return useCase.Templates[i];

                    if (useCase.Templates[i].ContainsIdentifierForReferenceAmbiguityResolving) return useCase.Templates[i];

                    break;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns every root template flagged Always and not Never, whether or not it matches the
        /// citation, as a new list; null when the reference or use case is missing.
        /// </summary>
        public IEnumerable<Template> FindAdditionalTemplatesForCitationAmbiguityResolving(Citation citation)
        {
            var reference = citation.Reference;

            if (reference == null) return null;

            string referenceTypeKey = reference.ReferenceType.ReferenceTypeId.ToString();
            string parentReferenceTypeKey = string.Empty;

            if (reference.ParentReference == null)
            {
                var referenceTypeAllowedParents = reference.ReferenceType.GetAllowedParents();
                if (referenceTypeAllowedParents.Any() && !reference.ReferenceType.IsStandaloneChild)
                    parentReferenceTypeKey = referenceTypeAllowedParents.First().ReferenceTypeId.ToString();
            }
            else
                parentReferenceTypeKey = reference.ParentReference.ReferenceType.ReferenceTypeId.ToString();

            var useCase = TemplateUseCases[referenceTypeKey + parentReferenceTypeKey];

            if (useCase == null) return null;

            while (useCase.InheritFrom != null)
                useCase = useCase.InheritFrom;

            return useCase.Templates.Where(template => template.AlwaysUseThisForAmbiguityResolving && !template.NeverUseThisForAmbiguityResolving).ToList();
        }

        /// <summary>
        /// A null culture falls back to NameLocalized; otherwise the same enum name is resolved for
        /// the given culture.
        /// </summary>
        public string GetNameLocalized(global::System.Globalization.CultureInfo culture = null)
        {
            if (culture == null) return NameLocalized;
            return ResourceHelper.GetEnumName(typeof(RuleSetType), RuleSetType.GetName(), culture);
        }

        /// <summary>
        /// Insertion sort into a new collection owned by this set. Each use case goes before the
        /// first entry whose child-localized reference type name compares greater, using
        /// string.CompareTo's culture-sensitive ordering.
        /// </summary>
        public TemplateUseCaseCollection GetTemplateUseCasesSorted(global::System.Globalization.CultureInfo culture)
        {
            var useCases = new TemplateUseCaseCollection(this);

            for (var i = 0; i < TemplateUseCases.Count; i++)
            {
                var useCase = TemplateUseCases[i];
                if (i == 0) useCases.Items.Add(useCase);
                else
                {
                    var added = false;
                    for (var y = 0; y < useCases.Count; y++)
                    {
                        var compareResult = useCase.ReferenceType.GetNameLocalizedAsChild(culture).CompareTo(useCases[y].ReferenceType.GetNameLocalizedAsChild(culture));
                        if (compareResult < 0)
                        {
                            useCases.Items.Insert(y, useCase);
                            added = true;
                            break;
                        }

                        // On equal names, a use case without a parent type is inserted before that
                        // entry, so unparented variants precede parented ones of the same
                        // reference type.
                        if (compareResult == 0)
                        {
                            if (useCase.ParentReferenceType == null)
                            {
                                useCases.Items.Insert(y, useCase);
                                added = true;
                            }
                            else
                            {
                                // A parented use case skips over unparented entries of the same
                                // name and goes on comparing with later entries.
                                if (useCases[y].ParentReferenceType == null) continue;

                                // Parented ties are ordered by the parent's position in the
                                // allowed-parents list. For example, with allowed parents [P1,
                                // P2], a use case under P1 (index 0) goes before one under P2
                                // (index 1). If no entry wins, scanning continues.
                                if (useCase.ReferenceType.GetAllowedParents().ToList().IndexOf(useCase.ParentReferenceType) < useCases[y].ReferenceType.GetAllowedParents().ToList().IndexOf(useCases[y].ParentReferenceType))
                                {
                                    useCases.Items.Insert(y, useCase);
                                    added = true;
                                }
                            }
                        }

                        if (added) break;
                    }

                    // Use cases that never sort before any existing entry are appended at the end.
                    if (!added) useCases.Items.Add(useCase);
                }
            }

            return useCases;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// SaveLocalProperties runs after the type attribute and before the TemplateUseCases child,
        /// so whatever subclasses write lands inside RuleSet ahead of the use cases. Use cases are
        /// written in collection order, not sorted order.
        /// </summary>
        private void Save(XmlWriterSafe w)
        {
            w.WriteStartElement("RuleSet");
            w.WriteAttributeString("type", RuleSetType.GetName());
            SaveLocalProperties(w);

            w.WriteStartElement("TemplateUseCases");
            foreach (var useCase in TemplateUseCases)
                ((IXmlSaveable)useCase).Save(w);
            w.WriteEndElement();

            w.WriteEndElement();
        }

        internal virtual void SaveLocalProperties(XmlWriterSafe w)
        {
            // Nothing to do.
        }

        internal void SetCitationStyle(CitationStyle citationStyle)
        {
            _citationStyle = citationStyle;
        }

        /// <summary>
        /// The explicit interface member forwards to the private Save, so XML saving is reachable
        /// only through an IXmlSaveable reference.
        /// </summary>
        void IXmlSaveable.Save(XmlWriterSafe w)
        {
            Save(w);
        }

        #endregion
    }
}
