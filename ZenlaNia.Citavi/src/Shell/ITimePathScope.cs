/*
 * Read-only view of a time-path diagram's source, appearance, view and enabled and dirty flags.
 */
namespace ZenlaNia.Citavi.Shell
{
	interface ITimePathScope
	{
        #region Properties

        object Source { get; }

		TimePathDiagramAppearance Appearance { get; }

		TimePathDiagramViews View { get; }

		bool Enabled { get; }

		bool IsDirty { get; }

		#endregion
	}
}
