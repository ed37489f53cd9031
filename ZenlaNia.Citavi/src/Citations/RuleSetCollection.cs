/*
 * Read-only list of the rule sets of a citation style, with an indexer that looks up a rule set by
 * its RuleSetType.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Represents a collection of RuleSets.
    /// </summary>
    public class RuleSetCollection : ReadOnlyCollection<RuleSet>
    {
        #region  Fields

        private CitationStyle _citationStyle;

        #endregion

        /// <summary>
        /// ReadOnlyCollection wraps the given list rather than copying it, so later changes to that
        /// list show up here.
        /// </summary>
        internal RuleSetCollection(CitationStyle citationStyle, IList<RuleSet> list) : base(list)
        {
            _citationStyle = citationStyle;
        }

        #region  Properties

        /// <summary> Gets the associated CitationStyle. </summary>
        public CitationStyle CitationStyle
        {
            get { return _citationStyle; }
        }

        /// <summary> Gets the associated RuleSet. </summary>
        public RuleSet this[RuleSetType ruleSetType]
        {
            get
            {
                // Linear scan; if several rule sets have the same type, the first in list order is
                // returned.
                foreach (var item in this)
                {
                    if (item.RuleSetType == ruleSetType)
                        return item;
                }
                // A missing type throws instead of returning null, so callers must be sure the
                // type is present.
                throw new KeyNotFoundException();
            }
        }

        #endregion
    }
}
