namespace System
{
	/// <summary>
	/// How <see cref="UriUtility.ToString(Uri, UriFormatStyle)"/> writes an address. Several names stand for the same form.
	/// </summary>
	public enum UriFormatStyle
	{
		/// <summary>The escaped absolute address (for browsers and other programs).</summary>
		Default,
		Absolute,
		AbsoluteUri,
		Escaped,
		Intranet,
		PathAndQuery,
		ResourceIdentifier,

		/// <summary>The absolute address without query and fragment.</summary>
		AbsoluteUriNoQueryOrFragment,

		/// <summary>The readable form: a file's local path, a web address unescaped.</summary>
		Auto,
		Address,
		Unescaped,
		UnescapedUrl,
		DecodedUnescaped,
		FullDecodedFilSystemStyle,
		PreserveFileSchemeLocalPath,
		Magic,
		SmartWeb,
		Linked,
		Zotero,

		/// <summary>A file's full path, a web address without scheme.</summary>
		ShowPath,
		ExactSubfolder,

		/// <summary>Short forms for labels: a file's name, a web address's host and last segment.</summary>
		Compact,
		Minimal,
		ShortRelative,
		ToTitleString
	}
}
