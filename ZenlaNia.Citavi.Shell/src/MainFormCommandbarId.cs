namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Keys of the workspace toolbars of the main window's toolbars manager.
	/// </summary>
	public enum MainFormCommandbarId
	{
		ReferenceEditor,
		TaskPlanner
	}
}
