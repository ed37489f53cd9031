/*
 * Property identifiers of a reference filter, from Description (0) to Invert (3).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum ReferenceFilterPropertyId
    {
        Description,
        ExcludeReferences,
        IncludeReferences,
        Invert
    }
}
