/*
 * Which reference location kind to display; None (0) is the default.
 */
namespace ZenlaNia.Citavi.Shell
{
    internal enum ReferencePropertyDisplayId
    {
        None,
        LocationsElectronic,
        LocationsInLibrary,
        LocationsInPrivateCollection
    }
}
