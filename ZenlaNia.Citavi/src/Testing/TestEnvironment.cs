using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Testing
{
	/// <summary>
	/// Lets tests keep single attachments out of the staging copy that cloud uploads make; in the
	/// program the list stays empty.
	/// </summary>
	public static class TestEnvironment
	{
		#region Properties

		/// <summary>
		/// The attachment file names (UriString of the linked resource) whose staging is skipped.
		/// </summary>
		public static ISet<string> SkippedAttachmentStagings { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		#endregion

		#region Methods

		public static bool ShouldSkipAttachmentStaging(string uriString)
		{
			return !string.IsNullOrEmpty(uriString) && SkippedAttachmentStagings.Contains(uriString);
		}

		#endregion
	}
}
