/*
 * Base type for types that carry a storage resource URI together with a shared access signature
 * string. Both are set once in the constructor, and their private setters keep them fixed
 * afterwards.
 */
using System;
using System.Globalization;
using System.Text;

namespace ZenlaNia.Azure.Storage
{
    public abstract class AzureStorageAccess
    {
        #region Methods

        /// <summary>
        /// Keeps at most 1024 characters, splits accented letters into base letter and mark
        /// (FormD), drops the nonspacing marks, and recomposes the rest (FormC). For example,
        /// "Café" becomes "Cafe". A null value throws at the Length check.
        /// </summary>
        private static String NormalizeString(String value)
        {
            if (value.Length > 1024)
            {
                value = value.Substring(0, 1024);
            }

            String normalizedToken = value.Normalize(NormalizationForm.FormD);
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < normalizedToken.Length; i++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(normalizedToken[i]) != UnicodeCategory.NonSpacingMark)
                {
                    builder.Append(normalizedToken[i]);
                }
            }

            return builder.ToString().Normalize(NormalizationForm.FormC);
        }

        #endregion

        #region Public Properties

        public Uri Uri { get; private set; }

        public String SharedAccessSignature { get; private set; }

        #endregion

        #region Constructors

        public AzureStorageAccess(Uri uri, String sharedAccessSignature)
        {
            Uri = uri;
            SharedAccessSignature = sharedAccessSignature;
        }

        #endregion
    }
}
