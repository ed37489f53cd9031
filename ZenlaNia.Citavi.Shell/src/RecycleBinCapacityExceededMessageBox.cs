using System.Windows.Forms;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Asks whether items may be deleted although there are too many at once to be kept in the
	/// recycle bin.
	/// </summary>
	internal class RecycleBinCapacityExceededMessageBox : CitaviMessageBox
	{
		readonly Form _dialogOwner;

		public RecycleBinCapacityExceededMessageBox(Form dialogOwner) : base(dialogOwner)
		{
			_dialogOwner = dialogOwner;
			Icon = MessageBoxIcon.Warning;
			Description = Strings.RecycleBinCapacityExceededText;
		}

		/// <summary>
		/// Yes when the user confirms the deletion, otherwise No.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			return base.ShowDialog(_dialogOwner) == DialogResult.OK ? DialogResult.Yes : DialogResult.No;
		}
	}
}
