/*
 * Bit flags for kinds of reference identifier, combined with bitwise OR; Unknown (0) means no bit
 * is set.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;
using System;

namespace ZenlaNia.Citavi.DataExchange
{
    [Flags]
    public enum ReferenceIdentifierType
    {
        Unknown = 0,
        Doi = 1 << 0,
        Isbn = 1 << 1,
        PubMedId = 1 << 2,
        Arxiv = 1 << 3,
        Urn = 1 << 4,
        PmcId = 1 << 5,
        /// <summary>
        /// All equals 63 and leaves out BibCode (64), so a value of All does not carry the BibCode
        /// bit.
        /// </summary>
        All = Doi | Isbn | PubMedId | Arxiv | Urn | PmcId,
        BibCode = 1 << 6
    }
}
