/*
 * Sorts references with no parent reference ahead of those with one; within each group all
 * references compare equal.
 */
using System.Collections.Generic;
using System.Threading;

namespace ZenlaNia.Citavi.Persistence;
public partial class ProjectToXml
{
    private partial class ReferenceHasParentComparer : IComparer<Reference>
    {
        /// <summary>
        /// One shared instance, created lazily on first access and reused afterwards.
        /// </summary>
        public static ReferenceHasParentComparer Default => LazyInitializer.EnsureInitialized(ref _default, () => new ReferenceHasParentComparer());

        public int Compare(Reference x, Reference y)
        {
            if (x._parentReference is null)
            {
                if (y._parentReference is null)
                {
                    return 0;
                }

                return -1;
            }

            if (y._parentReference is null)
            {
                return 1;
            }

            // Both have a parent, so they tie.
            return 0;
        }
    }
}
