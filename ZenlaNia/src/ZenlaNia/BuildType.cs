namespace ZenlaNia
{
	/// <summary>
	/// The kind of build that runs, read from the program's informational version.
	/// </summary>
	public enum BuildType
	{
		Unknown,
		Alpha,
		Beta,
		Preview,
		Demo,
		Release
	}
}
