using System.ComponentModel;

namespace ZenlaNia.Azure
{
    public enum ChangeProjectRoleResult
    {
        Ok,
        Denied,
        Error,
        /// <summary>
        /// The project role does not exist.
        /// </summary>
        ProjectRoleNotExists,
        /// <summary>
        /// The <see cref="ProjectRoleType.Owner"/> project role cannot be changed.
        /// </summary>
        CannotChangeOwnerProjectRole
    }

    /// <summary>
    /// Unlike the other result enums, Error is the zero value here, so
    /// default(ConfirmProjectInvitationResult) means Error.
    /// </summary>
    public enum ConfirmProjectInvitationResult
    {
        Error,
        OK,
        ProjectInvitationNotFound,
        UserIsNotVerified
    }

    /// <summary>
    /// Ok is the zero value, so an unset result reads as Ok.
    /// </summary>
    public enum InviteUserToProjectResult
	{
		Ok,
		Denied,
		InvalidEmailAddress,
		Error,
		ProjectNotExists,
		ProjectRoleAlreadyExists
	}

	/// <summary>
	/// The values are explicit and increase from Reader to Owner. Reordering members does not
	/// change stored or compared numbers.
	/// </summary>
	public enum ProjectRoleType
	{
		/// <summary>
		/// A contact listed in the project without being a member.
		/// </summary>
		ProjectContact = -20,
		/// <summary>
		/// Invited to the project, the invitation not yet confirmed.
		/// </summary>
		NotConfirmed = -10,
		Reader = 0,
		Author = 10,
		Manager = 20,
		Owner = 30
	}

	public enum RemoveUserFromProjectResult
	{
		Ok,
		Denied,
		Error,
		/// <summary>
		/// The project role does not exist.
		/// </summary>
		ProjectRoleNotExists,
        CannotRemoveOwnerProjectRole
    }

    /// <summary>
    /// The numbers are explicit and not contiguous. Casting 0, 1 or 3 yields an unnamed value. The
    /// Description attribute holds each data centre's short code.
    /// </summary>
    public enum DataCenter
    {
        [Description("euw")]
        WestEurope = 2,

        [Description("sea")]
        SoutheastAsia = 4,

        [Description("usc")]
        CentralUS = 5
    }

    /// <summary>
    /// Enumerates the error codes that are returned by the <see cref="SaveResult"/> class.
    /// </summary>
    public enum SaveErrorCode
    {
        /// <summary>
        /// Zero value and therefore the default; ToHttpStatusCode maps it to 500.
        /// </summary>
        Unknown,

        /// <summary>
        /// An error that indicates that the saving failed because the client has a stale
        /// version of the data. The user needs to re-open the project to get the latest changes.
        /// </summary>
        ChangesetMismatch,

        /// <summary>
        /// An error that indicates that the project is locked and the saving failed.
        /// </summary>
        ProjectLocked
    }

    /// <summary>
    /// The values follow declaration order, so inserting a member shifts the numbers of all later
    /// ones.
    /// </summary>
    public enum UploadOperationType
    {
        /// <summary>
        /// A service that imports PDF files and turns them into references with possible attachments.
        /// </summary>
        ImportPdfs,

        /// <summary>
        /// A service that creates references from text fragments.
        /// </summary>
        ImportWithTransformer,

        /// <summary>
        /// A knowledge item attachment.
        /// </summary>
        KnowledgeItemAttachment,

        /// <summary>
        /// A reference attachment.
        /// </summary>
        ReferenceAttachment,

        /// <summary>
        /// A reference frontcover.
        /// </summary>
        ReferenceCover,

        /// <summary>
        /// Saves a HUGE changeset which is too big to send in one REST call. Instead, we save individual entities
        /// as chunks which are then merged with the changeset on the server.
        /// </summary>
        SaveLargeChangeset
    }
}
