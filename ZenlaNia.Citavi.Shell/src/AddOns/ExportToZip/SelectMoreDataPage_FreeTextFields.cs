/*
 * Bit flags choosing free text fields; FieldN is bit N-1, so Field9 is 256 and Field1 | Field3 is
 * 5, while None (0) chooses no field.
 */
using System;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    [Flags]
    public enum SelectMoreDataPage_FreeTextFields
    {
        None       = 0,
        Field1     = 1 << 0,
        Field2     = 1 << 1,
        Field3     = 1 << 2,
        Field4     = 1 << 3,
        Field5     = 1 << 4,
        Field6     = 1 << 5,
        Field7     = 1 << 6,
        Field8     = 1 << 7,
        Field9     = 1 << 8
    }
}
