using System;

namespace ZenlaNia.Epub
{
	/// <summary>
	/// The file is no readable EPUB (no ZIP, no container, no package, broken XML).
	/// </summary>
	[Serializable]
	public class InvalidEpubException : Exception
	{
		public InvalidEpubException(string message) : base(message) { }

		public InvalidEpubException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>
	/// The EPUB's content is encrypted (DRM) and can't be shown.
	/// </summary>
	[Serializable]
	public class DRMViolationException : Exception
	{
		public DRMViolationException(string message) : base(message) { }
	}
}
