/*
 * Allowed reference selection flags, one bit each from 1 to 64; AllOptions ORs them to 127.
 */
using System;

namespace ZenlaNia.Citavi.Shell
{
    [Flags]
    public enum ReferenceSelectionAllowed
    {
        All = 1,
        Category = 2,
        CategoryWithChildren = 4,
        Filter = 8,
        Label1 = 16,
        Label2 = 32,
        Selected = 64,
        AllOptions = All | Category | CategoryWithChildren | Filter | Label1 | Label2 | Selected,
    }
}
