/*
 * Which reference location kind to display; None, value 0, is the default.
 */
namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    internal enum ReferencePropertyDisplayId
    {
        None,
        LocationsElectronic,
        LocationsInLibrary,
        LocationsInPrivateCollection
    }
}
