/*
 * Pane layouts of the main form splitter: all panes shown, one pane hidden, or one pane shown
 * alone.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormSplitterLayout
	{
		ShowAllPanes,
		HideLeftPane,
		HideCenterPane,
		HideRightPane,
		ShowLeftPaneOnly,
		ShowCenterPaneOnly,
		ShowRightPaneOnly
	}
}
