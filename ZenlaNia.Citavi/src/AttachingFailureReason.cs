namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Why the cloud refused to attach a file (sent back with the save result).
	/// </summary>
	public enum AttachingFailureReason
	{
		Unknown,
		CloudSpaceExceeded
	}
}
