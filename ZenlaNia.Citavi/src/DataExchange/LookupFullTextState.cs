/*
 * Outcomes of a full-text lookup, numbered 0 to 7; URLFound is 3 even though it is declared after
 * PDFFound at 4.
 */
using ZenlaNia.Citavi.BackOffice;
using System;

namespace ZenlaNia.Citavi.DataExchange
{
    public enum LookupFullTextState
    {
        None,
        Cancelled,
        NotFound,
        PDFFound = 4,
        URLFound = 3,
        Progress = 5,
        AlreadyHasFile = 6,
        Failure = 7
    }
}
