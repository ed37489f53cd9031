/*
 * Pulls a file name out of a Content-Disposition header value.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace ZenlaNia.Azure.Shared
{
    public static class LinkedResourceUtility
    {
        #region Methods

        public static String FileNameFromContentDisposition(String contentDisposition)
        {
            if (String.IsNullOrEmpty(contentDisposition))
            {
                return null;
            }
            // The pattern captures everything after the first "filename=" up to the end of the
            // string. For attachment; filename=a%20b.pdf the result is "a b.pdf", while any quotes
            // around the name stay in the result.
            Match match = FileNameRegex.Match(contentDisposition);
            if (!match.Success)
                return null;
            return WebUtility.UrlDecode(match.Groups["FileName"].Value);
        }

        public static Regex FileNameRegex =
            new Regex(@"filename\s*=\s*(?<FileName>.*)", RegexOptions.IgnoreCase);

        #endregion
    }
}
