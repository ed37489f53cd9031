using System;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// What a PDF's security settings allow.
	/// </summary>
	[Flags]
	public enum DocumentPermissions
	{
		None = 0,
		Print = 1,
		ModifyContents = 2,
		ExtractContent = 4,
		Annotate = 8,
		All = Print | ModifyContents | ExtractContent | Annotate
	}

	/// <summary>
	/// Thrown when a PDF's permissions forbid an action (modifying, extracting, annotating).
	/// </summary>
	[Serializable]
	public class DocumentPermissionViolationException : Exception
	{
		public DocumentPermissionViolationException(DocumentPermissions missingPermission, string message) : base(message) => MissingPermission = missingPermission;

		/// <summary>
		/// The permission the action needs and the document does not give.
		/// </summary>
		public DocumentPermissions MissingPermission { get; }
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
