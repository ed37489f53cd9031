/*
 * Plain enums for choosing a property and a separator; AutoRenamePropertyId fixes explicit values
 * 0 to 3.
 */
namespace ZenlaNia.Citavi.HelperClasses
{
    public enum AutoRenamePropertyId
    {
        Title = 0,
        SubTitle = 1,
        Year = 2,
        ShortTitle = 3
    }

    public enum SeperatorItem
    {
        Period, Line, UnderLine, Comma, None
    }
}
