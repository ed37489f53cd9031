/*
 * Orders search result groups by a fixed rank per SearchResultGroupType. It works on groups
 * directly and on tree nodes whose Tag holds a group. The non-generic Compare unwraps nodes and
 * tags, ranking missing or mismatched values first, then hands off to the typed Compare. A single
 * shared instance is available through Default.
 */
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;

namespace ZenlaNia.Citavi.Shell
{
    internal class SearchResultGroupComparer : IComparer, IComparer<SearchResultGroup>
    {
        #region Constructors

        private SearchResultGroupComparer() { }

        #endregion

        #region Properties

        public static SearchResultGroupComparer Default
        {
            get { return _default; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// A null group sorts before any group, and two nulls compare equal.
        /// </summary>
        public int Compare(SearchResultGroup x, SearchResultGroup y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }

                return -1;
            }

            if (y == null)
                return 1;

            return GetCompareIndex(x).CompareTo(GetCompareIndex(y));
        }

        /// <summary>
        /// Lower ranks sort first: References (10) come before KnowledgeItems (20) and TaskItems
        /// (25). Periodicals (70) come before Locations (80). SeriesTitles shares 110 with the
        /// default, so series titles and any unlisted type rank last, after EntityLinks (100), and
        /// compare equal to each other.
        /// </summary>
        private static int GetCompareIndex(SearchResultGroup resultGroup)
        {
            switch (resultGroup.ResultGroupType)
            {
                case SearchResultGroupType.References:
                    return 10;
                case SearchResultGroupType.KnowledgeItems:
                    return 20;
                case SearchResultGroupType.TaskItems:
                    return 25;
                case SearchResultGroupType.Persons:
                    return 30;
                case SearchResultGroupType.Publishers:
                    return 40;
                case SearchResultGroupType.Keywords:
                    return 50;
                case SearchResultGroupType.Categories:
                    return 60;
                case SearchResultGroupType.Groups:
                    return 65;
                case SearchResultGroupType.Periodicals:
                    return 70;
                case SearchResultGroupType.SeriesTitles:
                    return 110;
                case SearchResultGroupType.Locations:
                    return 80;
                case SearchResultGroupType.Libraries:
                    return 90;
                case SearchResultGroupType.EntityLinks:
                    return 100;
                default:
                    return 110;
            }
        }

        /// <summary>
        /// A value that is not an UltraTreeNode counts as null and sorts first. A node whose Tag is
        /// not a SearchResultGroup sorts before nodes that carry one.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            var nodeX = x as UltraTreeNode;
            var nodeY = y as UltraTreeNode;

            if (nodeX == null)
            {
                if (nodeY == null)
                {
                    return 0;
                }

                return -1;
            }

            if (nodeY == null)
                return 1;

            var tagX = nodeX.Tag as SearchResultGroup;
            var tagY = nodeY.Tag as SearchResultGroup;

            if (tagX == null)
            {
                if (tagY == null)
                {
                    return 0;
                }

                return -1;
            }

            if (tagY == null)
                return 1;

            return Compare(tagX, tagY);
        }
        #endregion

        #region Fields

        private static SearchResultGroupComparer _default = new SearchResultGroupComparer();

        #endregion
    }
}
