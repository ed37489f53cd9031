using System;
using ZenlaNia.Resources;


namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Exception which will be fired if a Document exceeds the Options.MaxAttachmentSize.
	/// </summary>
	public class MaxAttachmentSizeExceededException : InvalidOperationException
	{
		/// <summary>
		/// Only maxSize goes into the message; size is accepted but not used.
		/// </summary>
		public MaxAttachmentSizeExceededException(double maxSize, double size):
			base(StringUtility.FormatString(Strings.ExceptionMaxAttachmentSizeExceeded, maxSize))
		{
		}
	}
}
