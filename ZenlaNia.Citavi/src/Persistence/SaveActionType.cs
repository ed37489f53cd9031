using System;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// What a save did; the values combine.
	/// </summary>
	[Flags]
	public enum SaveActionType
	{
		None = 0,
		SavedChanges = 1,
		MultiUserUpdate = 2,
		MultiUserSave = 4,
		SavedProjectSettings = 8,
		SavedProjectUserSettings = 16
	}
}
