namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// Whether a changeset diff came as the diff itself or as info that refers to the blobs it is
	/// stored in.
	/// </summary>
	internal enum DesktopCloudChangesetDiffResultType
	{
		Diff,
		DiffInfo
	}
}
