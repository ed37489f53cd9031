/*
 * Decides which knowledge items pass a configurable predicate. The three Include* setters store
 * the criteria, and Filter turns them into a lambda that is built on first use and cached. The
 * rule for a null criterion differs from the rule for a set one. A null reference-property list
 * lets only items that mirror no reference property through, and a null quotation-type list drops
 * only highlights. Quotation relevances are consulted only when quotation types are set.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
namespace ZenlaNia.Citavi.Settings
{
    public class KnowledgeItemFilter
    {
        /// <summary>
        /// Shared stand-alone predicate that keeps every item except subheadings; it is independent
        /// of any instance's Include* settings.
        /// </summary>
        public static Func<KnowledgeItem, bool> ExcludeSubheadingsFilter = item => !(item.KnowledgeItemType == KnowledgeItemType.Subheading);
        private Func<KnowledgeItem, bool> _filter;
        private IEnumerable<QuotationType> _includeQuotationTypes;
        private IEnumerable<ReferencePropertyId> _includeReferenceProperties;
        private IEnumerable<int> _includeQuotationRelevances;
        /// <summary>
        /// Built lazily and cached in _filter; each Include* setter clears the cache so the next
        /// read builds a fresh lambda.
        /// </summary>
        internal Func<KnowledgeItem, bool> Filter
        {
            get
            {
                if (_filter == null)
                {
                    _filter = new Func<KnowledgeItem, bool>((KnowledgeItem item) =>
                    {
                        // With no reference-property list, only items whose
                        // MirrorsReferencePropertyId is None pass; with a list, the item's id must
                        // be in it, so an empty list rejects every item.
                        if (_includeReferenceProperties == null)
                        {
                            if (item.MirrorsReferencePropertyId != ReferencePropertyId.None)
                                return false;
                        }
                        else if (!_includeReferenceProperties.Contains(item.MirrorsReferencePropertyId))
                            return false;

                        // With no quotation-type list, every type except Highlight passes, and
                        // relevances are never checked on this branch.
                        if (_includeQuotationTypes == null)
                        {
                            if (item.QuotationType == QuotationType.Highlight)
                                return false;
                        }
                        else
                        {
                            if (!_includeQuotationTypes.Contains(item.QuotationType))
                                return false;

                            // Relevance is cast to int before the lookup, so the list holds the
                            // enum's numeric values; for example, with the list { 2 }, only items
                            // whose Relevance casts to 2 pass.
                            if (_includeQuotationRelevances != null && !_includeQuotationRelevances.Contains((int)item.Relevance))
                                return false;
                        }

                        return true;
                    });
                }

                return _filter;
            }
        }
        public IEnumerable<QuotationType> IncludeQuotationTypes
        {
            get => _includeQuotationTypes;
            set
            {
                _includeQuotationTypes = value;
                // Clearing the cached predicate makes the next Filter read rebuild it.
                _filter = null;
            }
        }
        public IEnumerable<ReferencePropertyId> IncludeReferenceProperties
        {
            get => _includeReferenceProperties;
            set
            {
                _includeReferenceProperties = value;
                _filter = null;
            }
        }

        public IEnumerable<int> IncludeQuotationRelevances
        {
            get => _includeQuotationRelevances;
            set
            {
                _includeQuotationRelevances = value;
                _filter = null;
            }
        }
    }
}
