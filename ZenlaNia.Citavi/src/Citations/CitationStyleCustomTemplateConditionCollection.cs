/*
 * Holds the custom template conditions of one citation style and keeps that style's templates
 * consistent with them. Inserting, removing and clearing mark the parent style dirty. While
 * Initializing is true, these operations skip every check and side effect, so the collection can
 * be filled directly. Removing or clearing first takes the affected conditions out of the
 * conditional templates of every rule set and use case, so no template keeps a condition the style
 * no longer holds. Replacing an item by index is refused, and lookup by Id is a linear scan.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Represents a <see cref="Collection{T}"/> of <see cref="CustomTemplateCondition" />.
    /// </summary>
    [Serializable]
    public class CitationStyleCustomTemplateConditionCollection : Collection<CustomTemplateCondition>
    {
        #region Constructors

        /// <summary>
        /// The parent style is fixed for the lifetime of the collection, and every non-initializing
        /// change reads its rule sets and calls its SetDirty.
        /// </summary>
        internal CitationStyleCustomTemplateConditionCollection(CitationStyle parent)
        {
            _citationStyle = parent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="CitationStyle"/>, the parent of this collection.
        /// </summary>
        /// <value>
        /// The <see cref="CitationStyle"/>.
        /// </value>
        public CitationStyle CitationStyle => _citationStyle;

        /// <summary>
        /// When true, InsertItem, RemoveItem and ClearItems act like a plain Collection: no owner
        /// or duplicate checks, no template cleanup and no SetDirty.
        /// </summary>
        internal bool Initializing { get => _initializing; set => _initializing = value; }

        #endregion

        #region Methods

        /// <summary>
        /// Tries to get the custom template condition with the given key.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="customTemplateCondition"></param>
        /// <returns></returns>
        public bool TryGetItem(string key, out CustomTemplateCondition customTemplateCondition)
        {
            // The first item whose Id equals the key ordinally (case-sensitive) wins, so with
            // duplicate Ids the earlier item is returned.
            foreach (var custTempCond in this)
            {
                if (string.Compare(custTempCond.Id, key, StringComparison.Ordinal) == 0)
                {
                    customTemplateCondition = custTempCond;
                    return true;
                }
            }

            customTemplateCondition = null;
            return false;
        }

        /// <summary>
        /// Tries to get the custom template condition with the given key.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="stringComparison"></param>
        /// <param name="customTemplateCondition"></param>
        /// <returns></returns>
        public bool TryGetItem(string key, StringComparison stringComparison, out CustomTemplateCondition customTemplateCondition)
        {
            // Same scan as the ordinal overload, but with the caller's comparison; with
            // OrdinalIgnoreCase, a key "ABC" matches an Id "abc".
            foreach (var custTempCond in this)
            {
                if (string.Compare(custTempCond.Id, key, stringComparison) == 0)
                {
                    customTemplateCondition = custTempCond;
                    return true;
                }
            }

            customTemplateCondition = null;
            return false;
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            if (Initializing)
            {
                base.ClearItems();
                return;
            }

            // ToList takes a snapshot before removing, because removing from Conditions while
            // enumerating it would throw. Every CustomTemplateCondition found in a template is
            // removed.
            foreach (RuleSet rs in _citationStyle.RuleSets)
                foreach (TemplateUseCase tuc in rs.TemplateUseCases)
                    foreach (ConditionalTemplate ct in tuc.ConditionalTemplates)
                        ct.Conditions.OfType<CustomTemplateCondition>().ToList().ForEach(item => ct.Conditions.Remove(item));

            // The list is emptied only after the templates have been cleaned, and then the style
            // is marked dirty.
            base.ClearItems();
            CitationStyle.SetDirty(true);
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, CustomTemplateCondition item)
        {
            if (Initializing)
            {
                base.InsertItem(index, item);
                return;
            }

            // An item is rejected only if another style still holds it in its own collection; an
            // item that its former style no longer contains may be inserted.
            if (item.CitationStyle != CitationStyle && item.CitationStyle.CustomTemplateConditions.Contains(item))
                throw new InvalidOperationException("Cannot insert a CustomTemplateCondition of a different CitationStyle.");

            // Rejects a second insert of the same item, using the default equality of
            // Collection.Contains.
            if (Contains(item))
                throw new InvalidOperationException("CustomTemplateCondition item is already a member of this CitationStyle's CustomTemplateConditionCollection.");

            base.InsertItem(index, item);
            CitationStyle.SetDirty(true);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            if (Initializing)
            {
                base.RemoveItem(index);
                return;
            }

            // The item is captured before removal so that it can still be searched for in the
            // templates.
            CustomTemplateCondition item = this[index];

            foreach (RuleSet rs in _citationStyle.RuleSets)
                foreach (TemplateUseCase tuc in rs.TemplateUseCases)
                    foreach (Template t in tuc.Templates)
                    {
                        ConditionalTemplate ct = t as ConditionalTemplate;
                        if (ct == null)
                            continue;

                        // Loops until none are left, so a condition added several times to one
                        // template is removed every time.
                        while (ct.Conditions.Contains(item))
                            ct.Conditions.Remove(item);
                    }

            base.RemoveItem(index);
            CitationStyle.SetDirty(true);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, CustomTemplateCondition item)
        {
            // Assigning through the indexer always throws; replace an item with RemoveAt followed
            // by Insert so the cleanup and checks run.
            throw new NotSupportedException("SetItem is not supported by this collection.");
        }

        #endregion

        #region Fields

        private CitationStyle _citationStyle;
        private bool _initializing;

        #endregion
    }
}
