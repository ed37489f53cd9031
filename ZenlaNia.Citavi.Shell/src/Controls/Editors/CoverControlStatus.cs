/*
 * Cover state: none, or OK or error for the local or parent reference cover.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    public enum CoverControlStatus
    {
        NoCover,
        LocalReferenceCoverOK,
        LocalReferenceCoverError,
        ParentReferenceCoverOK,
        ParentReferenceCoverError
    }
}
