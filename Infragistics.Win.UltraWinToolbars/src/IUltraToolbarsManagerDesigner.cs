using System.ComponentModel.Design;

namespace Infragistics.Win.UltraWinToolbars
{
    #region IUltraToolbarsManagerDesigner
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
	internal interface IUltraToolbarsManagerDesigner : IDesigner
	{
		/// <summary>
		/// Returns true if the inherited property is true and we are in runtime of the IDE's designer (e.g. we are using the's IDE's designer with a user control).
		/// </summary>
		bool IsInheritedReadOnly{ get; }
		/// <summary>
		/// Shows the dialog through the designer so that an owner window is used, and returns its
		/// result.
		/// </summary>
		System.Windows.Forms.DialogResult ShowDialogInternal( System.Windows.Forms.Form form, System.Windows.Forms.IWin32Window owner );
		/// <summary>
		/// This calls UltraToolbarsManagerDesigner.OnFileNewToolbar
		/// </summary>
		void ShowNewToolbarDialog();
		/// <summary>
		/// Checks that the component is in a state that allows design-time edits.
		/// </summary>
		void VerifyDesignModeState();
	}
    #endregion //IUltraToolbarsManagerDesigner
}
