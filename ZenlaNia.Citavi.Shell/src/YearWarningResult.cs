namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// The choice in the warning about sorting by Year without YearResolved, in the order of its radio buttons.
    /// </summary>
    public enum YearWarningResult
    {
        ReplaceByYearResolved,
        Ignore
    }
}
