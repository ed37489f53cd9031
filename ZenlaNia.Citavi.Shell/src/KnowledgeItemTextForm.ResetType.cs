/*
 * Names three points at which the knowledge item text form resets: load, in-place editor display,
 * data change.
 */
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
	{
		#region ResetType Enum
		private enum ResetType
		{
			OnLoad,
			OnShowingInplaceEditor,
			OnDataChange
		}
		#endregion
	}
}
