/*
 * Orders knowledge items in one of three modes, chosen by the constructor: a property-based
 * comparer, a comparison delegate, or an outer reference comparer that groups items by their
 * Reference. Compare checks the reference flag first. Otherwise it uses the property comparer if
 * one is set, and the delegate if not. Static presets built from the two private constructors
 * cover core-statement, modification-date and reference orderings, and several modes call those
 * presets to break ties. The non-generic IComparer entry point casts both arguments and forwards
 * them to the typed Compare.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    public class KnowledgeItemComparer : IComparer, IComparer<KnowledgeItem>
    {
        // ➤ FEILDS
        private PropertyComparer<KnowledgeItem> _propertyComparer;
        /// <summary>
        /// Set only by the delegate constructor; Compare uses it whenever the reference flag is off
        /// and no property comparer is set.
        /// </summary>
        private Comparison<KnowledgeItem> _comparison = null;
        /// <summary>
        /// When true, Compare ignores the property comparer and the delegate, and orders by
        /// Reference even if the supplied reference comparer is null.
        /// </summary>
        private bool _isConstructedByReferenceComparer = false;
        private IComparer<Reference> _referenceComparer = null;

        // ➤ CONSTRUCTORS
        private KnowledgeItemComparer(PropertyComparer<KnowledgeItem> propertyComparer)
        {
            _propertyComparer = propertyComparer;
        }

        private KnowledgeItemComparer(Comparison<KnowledgeItem> comparison)
        {
            _comparison = comparison;
        }

        /// <summary>
        /// This is the only public constructor. Passing null is accepted and yields plain
        /// core-statement alphabetic order.
        /// </summary>
        public KnowledgeItemComparer(IComparer<Reference> referenceComparer)
        {
            _isConstructedByReferenceComparer = true;
            _referenceComparer = referenceComparer;
        }

        // ➤ METHODS
        #region int Compare(KnowledgeItem x, KnowledgeItem y)

        public int Compare(KnowledgeItem x, KnowledgeItem y)
        {
            if (_isConstructedByReferenceComparer)
            {
                if (_referenceComparer == null)
                {
                    // With no reference comparer, this mode falls back to ordering by core
                    // statement alphabetically.
                    return KnowledgeItemComparer.CoreStatementAlphabetic.Compare(x, y);
                }
                else
                {
                    // Items lacking a Reference sort after those that have one, and two such items
                    // are ordered by ascending ModifiedOn.
                    if (x.Reference == null)
                    {
                        if (y.Reference == null)
                        {
                            return KnowledgeItemComparer.ModifiedByAsDateTimeAscending.Compare(x, y);
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        if (y.Reference == null)
                        {
                            return -1;
                        }
                        else
                        {
                            // The tie-break chain is reference comparer, then PageRange, then core
                            // statement alphabetically, so items from the same reference come out
                            // in page order.
                            int result = _referenceComparer.Compare(x.Reference, y.Reference);

                            if (result != 0)
                            {
                                return result;
                            }

                            result = x.PageRange.CompareTo(y.PageRange);

                            if (result != 0)
                            {
                                return result;
                            }

                            return KnowledgeItemComparer.CoreStatementAlphabetic.Compare(x, y);
                        }
                    }
                }
            }
            else
            {
                // Only reached through the private constructors; the delegate constructor leaves
                // _propertyComparer null, which selects _comparison here.
                if (_propertyComparer == null)
                {
                    return _comparison(x, y);
                }
                else
                {
                    return _propertyComparer.Compare(x, y);
                }
            }
        }

        #endregion
        #region Properties

        public static KnowledgeItemComparer CoreStatementAlphabetic
        {
            get { return _coreStatementAlphabetic; }
        }

        public static KnowledgeItemComparer CoreStatementAsDateTimeAscending
        {
            get { return _coreStatementAsDateTimeAscending; }
        }

        public static KnowledgeItemComparer CoreStatementAsDateTimeDescending
        {
            get { return _coreStatementAsDateTimeDescending; }
        }

        public static KnowledgeItemComparer ModifiedByAsDateTimeAscending
        {
            get { return _modifiedByAsDateTimeAscending; }
        }

        public static KnowledgeItemComparer ModifiedByAsDateTimeDescending
        {
            get { return _modifiedByAsDateTimeDescending; }
        }

        public static KnowledgeItemComparer Reference
        {
            get { return _reference; }
        }
        #endregion
        #region Implementation of IComparer

        int IComparer.Compare(object x, object y)
        {
            // Arguments that are not KnowledgeItem instances arrive as null through the as casts.
            return this.Compare(x as KnowledgeItem, y as KnowledgeItem);
        }

        #endregion

        #region Predefined Comparers for Common Sorting Scenarios

        /// <summary>
        /// Ascending by the CoreStatement property through the generic property comparer; the
        /// reference mode also uses this as its final tie-break.
        /// </summary>
        private static KnowledgeItemComparer _coreStatementAlphabetic = new KnowledgeItemComparer(new PropertyComparer<KnowledgeItem>(new List<PropertySortDescriptor<KnowledgeItem>> { new PropertySortDescriptor<KnowledgeItem>(Metadata.KnowledgeItemPropertyDescriptor.CoreStatement, System.ComponentModel.ListSortDirection.Ascending), }));
        /// <summary>
        /// Reads the core statement text as a date/time string; the descending variant below
        /// negates the same result by multiplying by -1.
        /// </summary>
        private static KnowledgeItemComparer _coreStatementAsDateTimeAscending = new KnowledgeItemComparer(new Comparison<KnowledgeItem>((x, y) => { return DateTimeStringComparer.Default.Compare(x.CoreStatement, y.CoreStatement); }));
        private static KnowledgeItemComparer _coreStatementAsDateTimeDescending = new KnowledgeItemComparer(new Comparison<KnowledgeItem>((x, y) => { return DateTimeStringComparer.Default.Compare(x.CoreStatement, y.CoreStatement) * -1; }));
        /// <summary>
        /// Orders by ModifiedOn; both reference-based modes use the ascending form to order two
        /// items that have no Reference.
        /// </summary>
        private static KnowledgeItemComparer _modifiedByAsDateTimeAscending = new KnowledgeItemComparer(new Comparison<KnowledgeItem>((x, y) => { return DateTime.Compare(x.ModifiedOn, y.ModifiedOn); }));
        private static KnowledgeItemComparer _modifiedByAsDateTimeDescending = new KnowledgeItemComparer(new Comparison<KnowledgeItem>((x, y) => { return DateTime.Compare(x.ModifiedOn, y.ModifiedOn) * -1; }));
        /// <summary>
        /// Works like the reference-comparer mode for missing references, but then uses Reference's
        /// own CompareTo and falls back to the item's own CompareTo, with no PageRange step.
        /// </summary>
        private static KnowledgeItemComparer _reference = new KnowledgeItemComparer(new Comparison<KnowledgeItem>((x, y) =>
        {
            if (x.Reference == null)
            {
                if (y.Reference == null)
                {
                    return KnowledgeItemComparer.ModifiedByAsDateTimeAscending.Compare(x, y);
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (y.Reference == null)
                {
                    return -1;
                }
                else
                {
                    int result = x.Reference.CompareTo(y.Reference);

                    if (result == 0)
                    {
                        result = x.CompareTo(y);
                    }

                    return result;
                }
            }
        }));

        #endregion
    }
}
