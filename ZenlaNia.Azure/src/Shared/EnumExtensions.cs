/*
 * Maps a save failure code to the HTTP status number sent back for it.
 */
namespace ZenlaNia.Azure.Shared
{
    public static class EnumExtensions
    {
        public static int ToHttpStatusCode(this SaveErrorCode errorCode)
        {
            switch (errorCode)
            {
                case SaveErrorCode.ChangesetMismatch:
                    return (int)System.Net.HttpStatusCode.PreconditionFailed;
                case SaveErrorCode.ProjectLocked:
                    return (int)System.Net.HttpStatusCode.Conflict;
                // Unknown, and any integer cast to SaveErrorCode that matches no member, fall
                // through to 500; ChangesetMismatch gives 412 and ProjectLocked gives 409.
                default:
                    return (int)System.Net.HttpStatusCode.InternalServerError;
            }
        }
    }
}
