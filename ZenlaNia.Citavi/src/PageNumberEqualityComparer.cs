using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Treats two page numbers as the same page when their values agree ("12" and "xii" are both
    /// page 12); pages without a value ("A3") are the same when their text agrees, ignoring case
    /// and surrounding blanks. Used to group quotations by start page.
    /// </summary>
    public class PageNumberEqualityComparer : IEqualityComparer<PageNumber>
    {
        public static PageNumberEqualityComparer Default { get; } = new PageNumberEqualityComparer();

        public bool Equals(PageNumber x, PageNumber y)
        {
            if (x.Number.HasValue || y.Number.HasValue)
                return x.Number == y.Number;

            return string.Equals(x.PrettyString, y.PrettyString, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(PageNumber obj)
        {
            if (obj.Number.HasValue)
                return obj.Number.Value.GetHashCode();

            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.PrettyString);
        }
    }
}
