/*
 * Declares the part of MainForm that holds the active workspace, the collapse flags for the left
 * and right panes, and the pane, splitter and toolbar controls that the splitter code reads and
 * rearranges. The collapse flags are plain auto-properties, so setting one changes no control by
 * itself.
 */
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Properties

		public MainFormWorkspace ActiveWorkspace { get; set; }

		/// <summary>
		/// Smallest width the left pane keeps while expanded: 325 passed through Control2.ScaleX. A
		/// dragged left splitter snaps either to this width or to the collapsed position.
		/// </summary>
		public static int LeftPaneMinExpandedWidth => Control2.ScaleX(325);

		public bool IsLeftPaneCollapsed { get; set; }
		public bool IsRightPaneCollapsed { get; set; }

		private ToolbarsManager ReferenceEditorNavigationTBM;
		private ExplorerBar mainExplorerBar;
		private ZenlaNia.Controls.Label headingLabel;
		private Panel mainPanel;
		private CollapsiblePanel rightPanePanel;
		private Panel outsourcedReferenceNavigationPanel;
		private CollapsibleSplitter rightSplitter;
		private CollapsibleSplitter leftSplitter;
		private CollapsiblePanel centerPanel;
		private Panel explorerBarReferencesContainerInnerPanel;
		private SplitContainerEx referenceEditorNavigationSplitContainer;

		#endregion
	}
}
