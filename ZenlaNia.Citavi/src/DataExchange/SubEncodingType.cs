/*
 * An internal choice of sub-encoding: either None, the zero default, or EACC.
 */
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
    internal enum SubEncodingType
    {
        None,
        EACC
    }
}
