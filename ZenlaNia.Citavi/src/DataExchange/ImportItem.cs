/*
 * Holds one parsed import value as a field type and its text, with an Empty instance flagged by
 * IsEmpty and a "Type:Value" text form.
 */
using System.Diagnostics.CodeAnalysis;

namespace ZenlaNia.Citavi.DataExchange
{
    internal struct ImportItem
    {
        internal static ImportItem Empty = new ImportItem { IsEmpty = true };
        internal bool IsEmpty;

        internal ImportFieldType FieldType;
        internal string Value;

        public override string ToString() => string.Format("{0}:{1}", FieldType.ToString(), Value);
    }
}
