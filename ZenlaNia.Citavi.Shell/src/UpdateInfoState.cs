/*
 * Update states from None (0) through NotAvailable, Available, Downloading, Downloaded, Install.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum UpdateInfoState
    {
        None,
        NotAvailable,
        Available,
        Downloading,
        Downloaded,
        Install
    }
}
