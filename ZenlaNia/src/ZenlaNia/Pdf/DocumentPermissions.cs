using System;
using System.ComponentModel;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// What a PDF's security settings allow.
	/// </summary>
	[Flags]
	public enum DocumentPermissions
	{
		None = 0,
		[Description("print")]
		Print = 1,
		[Description("modify contents")]
		ModifyContents = 2,
		[Description("extract content")]
		ExtractContent = 4,
		[Description("annotate")]
		Annotate = 8,
		All = Print | ModifyContents | ExtractContent | Annotate
	}

	/// <summary>
	/// Thrown when a PDF's permissions forbid an action (modifying, extracting, annotating).
	/// </summary>
	[Serializable]
	public class DocumentPermissionViolationException : Exception
	{
		public DocumentPermissionViolationException(DocumentPermissions violationPermissions, string message) : base(message) => ViolationPermissions = violationPermissions;

		/// <summary>
		/// The permissions the action needs and the document does not give.
		/// </summary>
		public DocumentPermissions ViolationPermissions { get; }
	}

	/// <summary>
	/// Thrown when a PDF cannot be opened because it is protected or cannot be accessed.
	/// </summary>
	[Serializable]
	public class DocumentSecurityException : Exception
	{
		public DocumentSecurityException(string message) : base(message)
		{
		}

		public DocumentSecurityException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
