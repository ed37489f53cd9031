/*
 * Label flags: None is 0, Label1 is 1, Label2 is 2, and Label1 | Label2 gives 3.
 */
using System;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    [Flags]
    internal enum LabelState
    {
        None,
        Label1,
        Label2
    }
}
