/*
 * A dictionary of affix strings per quotation type for a rule set, which marks the owning citation
 * style dirty whenever its content actually changes. The inner dictionary is created lazily, and
 * Clear, or a Remove that takes the last entry, resets it to null, so every member has to handle
 * the null case. Null or empty strings are never stored: the indexer treats them as a removal and
 * Add ignores them. The pair-based Add and Remove from ICollection throw NotSupportedException, so
 * changes go through the keyed members that set the dirty flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public class StandardAffixForQuotationTypeCollection : IDictionary<QuotationType, string>
    {
        /// <summary>
        /// The rule set gives access to the CitationStyle that is flagged dirty on change.
        /// </summary>
        internal StandardAffixForQuotationTypeCollection(RuleSet ruleSet)
        {
            _ruleSet = ruleSet;
        }

        public CitationStyle CitationStyle => _ruleSet.CitationStyle;
        /// <summary>
        /// Returns zero when the inner dictionary is null, without creating it.
        /// </summary>
        public int Count => _innerDictionary?.Count ?? 0;
        public ICollection<QuotationType> Keys
        {
            get
            {
                if (_innerDictionary == null)
                    _innerDictionary = new Dictionary<QuotationType, string>();

                // An empty dictionary is created first if needed, so callers receive a key view of
                // the current dictionary rather than null.
                return _innerDictionary.Keys;
            }
        }
        public ICollection<string> Values
        {
            get
            {
                if (_innerDictionary == null)
                    _innerDictionary = new Dictionary<QuotationType, string>();

                return _innerDictionary.Values;
            }
        }
        public string this[QuotationType key]
        {
            get
            {
                if (_innerDictionary == null)
                    _innerDictionary = new Dictionary<QuotationType, string>();

                // A missing key throws KeyNotFoundException, as Dictionary does, even right after
                // the lazy creation above.
                return _innerDictionary[key];
            }
            set
            {
                if (_innerDictionary == null)
                    _innerDictionary = new Dictionary<QuotationType, string>();

                var keyExists = _innerDictionary.TryGetValue(key, out var currentValue);

                // A null or empty value means no affix: a present key is removed and the style
                // marked dirty, while an absent key leaves everything unchanged. Unlike Remove,
                // this path leaves an empty dictionary in place.
                if (string.IsNullOrEmpty(value))
                {
                    if (keyExists)
                    {
                        _innerDictionary.Remove(key);
                        CitationStyle.SetDirty(true);
                    }

                    return;
                }

                // Example: a key holds "see ". Assigning "see " again returns here without marking
                // dirty, while assigning "cf. " replaces it and marks dirty. The comparison is
                // ordinal, so "See " also counts as a change.
                if (keyExists && value.Equals(currentValue, StringComparison.Ordinal))
                    return;

                _innerDictionary[key] = value;
                CitationStyle.SetDirty(true);
            }
        }
        public void Add(QuotationType key, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            if (_innerDictionary == null)
                _innerDictionary = new Dictionary<QuotationType, string>();

            // Dictionary.Add throws ArgumentException for a key that is already present, and then
            // the style is not marked dirty.
            _innerDictionary.Add(key, value);
            CitationStyle.SetDirty(true);
        }
        public void Clear()
        {
            if (_innerDictionary == null)
                return;

            _innerDictionary.Clear();
            // Dropping the dictionary returns the collection to its initial state. The dirty flag
            // is set whenever a dictionary existed, even if it was already empty.
            _innerDictionary = null;

            CitationStyle.SetDirty(true);
        }
        public bool ContainsKey(QuotationType key)
        {
            if (_innerDictionary == null)
                return false;

            return _innerDictionary.ContainsKey(key);
        }
        public bool Remove(QuotationType key)
        {
            if (_innerDictionary == null)
                return false;

            var result = _innerDictionary.Remove(key);

            // An emptied dictionary is dropped, as in Clear.
            if (_innerDictionary.Count == 0)
                _innerDictionary = null;

            // Only an actual removal marks the style dirty.
            if (result)
                CitationStyle.SetDirty(true);

            return result;

        }
        public bool TryGetValue(QuotationType key, out string value)
        {
            if (_innerDictionary == null)
            {
                value = null;
                return false;
            }

            return _innerDictionary.TryGetValue(key, out value);
        }

        void ICollection<KeyValuePair<QuotationType, string>>.Add(KeyValuePair<QuotationType, string> item)
        {
            // Entries can only be added through the keyed Add or the indexer.
            throw new NotSupportedException();
        }
        bool ICollection<KeyValuePair<QuotationType, string>>.Contains(KeyValuePair<QuotationType, string> item)
        {
            if (_innerDictionary == null)
                return false;

            // Both key and value must match, using Dictionary's own pair lookup.
            return ((ICollection<KeyValuePair<QuotationType, string>>)_innerDictionary).Contains(item);
        }
        void ICollection<KeyValuePair<QuotationType, string>>.CopyTo(KeyValuePair<QuotationType, string>[] array, int arrayIndex)
        {
            if (_innerDictionary == null)
                _innerDictionary = new Dictionary<QuotationType, string>();

            ((ICollection<KeyValuePair<QuotationType, string>>)_innerDictionary).CopyTo(array, arrayIndex);
        }
        bool ICollection<KeyValuePair<QuotationType, string>>.IsReadOnly
        {
            get
            {
                if (_innerDictionary == null)
                    _innerDictionary = new Dictionary<QuotationType, string>();

                // Dictionary reports false here, so the collection appears writable through the
                // interface.
                return ((ICollection<KeyValuePair<QuotationType, string>>)_innerDictionary).IsReadOnly;
            }
        }
        bool ICollection<KeyValuePair<QuotationType, string>>.Remove(KeyValuePair<QuotationType, string> item)
        {
            throw new NotSupportedException();
        }
        IEnumerator<KeyValuePair<QuotationType, string>> IEnumerable<KeyValuePair<QuotationType, string>>.GetEnumerator()
        {
            if (_innerDictionary == null)
                _innerDictionary = new Dictionary<QuotationType, string>();

            return ((IEnumerable<KeyValuePair<QuotationType, string>>)_innerDictionary).GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            if (_innerDictionary == null)
                _innerDictionary = new Dictionary<QuotationType, string>();

            return ((IEnumerable)_innerDictionary).GetEnumerator();
        }

        private RuleSet _ruleSet;
        /// <summary>
        /// Null until the first entry is stored, and again after Clear or after Remove takes the
        /// last entry.
        /// </summary>
        private Dictionary<QuotationType, string> _innerDictionary;
    }
}
