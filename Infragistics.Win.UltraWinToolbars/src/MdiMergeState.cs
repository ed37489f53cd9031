using System;

namespace Infragistics.Win.UltraWinToolbars
{
    #region MdiMergeState
	/// <summary>
	/// This is a flags enum. ReplacedByMdiMerge includes the HiddenByMdiMerge bit, so testing for
	/// HiddenByMdiMerge also matches replaced toolbars.
	/// </summary>
	[Flags]
    internal enum MdiMergeState
    {
		None = 0,
		HiddenByMdiMerge = 1,
        // the following are for toolbar settings ReplaceToolbarsOnMdiMerge.  If the type is set to this value then MdiMergeState
        // is set to the corresponding value for parent menu toolbars and its merged toolbar
        //
		ReplacedByMdiMerge = 1 | 2,
        
		// the following are for tools with the displayed Menu set to a non-null value and if settings is set to MergeMenuWithMenuWithMdiChild.
		//
		CreatedInstanceToHostChildTool = 4,
		/// <summary>
		/// The bits 4, 8 and 16 describe how a menu tool took part in a merge with an MDI child
		/// menu.
		/// </summary>
		ExistingParentReplacedByMdiChildMenu = 8,
		CreatedInstanceAndRootToHostChildMenu = 16
    }
    #endregion //MdiMergeState
}
