/*
 * Plain data holder for confirming a project invitation: contact email and key, project key and
 * name, role key, and the outcome in Result.
 */
namespace ZenlaNia.Azure
{
    public class ConfirmProjectInvitationInfo
    {
        public string ContactEmail { get; set; }
        public string ContactKey { get; set; }
        public string ProjectKey { get; set; }
        public string ProjectName { get; set; }
        public string ProjectRoleKey { get; set; }
        public ConfirmProjectInvitationResult Result { get; set; }
    }
}
