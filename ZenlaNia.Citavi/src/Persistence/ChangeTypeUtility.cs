using System.Collections.Generic;

namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// Precedence is Delete over Insert over Update, whatever the order or count of entries; an
    /// empty set yields Update.
    /// </summary>
    internal static class ChangeTypeUtility
    {
        /// <summary>
        /// Returns the most relevant state change from the given <see cref="DbOperation"/> set.
        /// </summary>
        /// <param name="operations">The set of <see cref="DbOperation"/>s to analyze.</param>
        public static DbOperation GetRelevantOperation(this IEnumerable<DbOperation> operations)
        {
            // The loop cannot stop on the first Insert, because a later Delete still outranks it.
            bool hasInsert = false;
            foreach (var operation in operations)
            {
                // Occurence of an Insert operation is remembered to be used later in the case we don't find any Delete operation.
                if (operation == DbOperation.Insert)
                {
                    hasInsert = true;
                }
                // Delete is the most relevant operation and can be returned immediately.
                if (operation == DbOperation.Delete)
                {
                    return DbOperation.Delete;
                }
            }
            // Since we don't have any delete operation we can fallback to Insert or Update.
            if (!hasInsert) return DbOperation.Update;
            // Reached only when no Delete was seen and at least one Insert was.
            return DbOperation.Insert;
        }
    }
}
