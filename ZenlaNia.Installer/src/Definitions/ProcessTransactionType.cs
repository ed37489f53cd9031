namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// What a ProcessTransactionItem runs: a process of its own, or a COM or GAC (un)registration.
	/// </summary>
	public enum ProcessTransactionType
	{
		Custom,
		COMInstall,
		COMRemove,
		GACInstall,
		GACRemove
	}
}
