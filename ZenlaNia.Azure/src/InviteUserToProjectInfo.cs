/*
 * Data contract for inviting one contact to a project with a given role; all five properties are
 * DataMembers, so the Result outcome serializes too.
 */
using System.Runtime.Serialization;

namespace ZenlaNia.Azure
{
    [DataContract]
    public class InviteUserToProjectInfo
    {
        [DataMember]
        public string ContactKey { get; set; }

        [DataMember]
        public string ContactName { get; set; }

        [DataMember]
        public string ContactEmailAddress { get; set; }

        [DataMember]
        public InviteUserToProjectResult Result { get; set; }

        [DataMember]
        public ProjectRoleType ProjectRole { get; set; }
    }
}
