using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchForm
	{
		int _syntheticEventsSuspended;

		/// <summary>
		/// The result group to select again once a search has rebuilt the result trees; set
		/// before a search runs and consumed when the trees are filled again.
		/// </summary>
		SearchResultGroupType? SearchResultsGroupSelectedNoFire { get; set; }

		/// <summary>
		/// While the code itself rebuilds result trees and grids, their selection events are
		/// not passed on as if the user had clicked. Calls nest and must pair with
		/// <see cref="ResumeSyntheticEvents"/>.
		/// </summary>
		void SuspendSyntheticEvents()
		{
			if (_syntheticEventsSuspended++ > 0) return;
			SetSyntheticEventsEnabled(false);
		}

		void ResumeSyntheticEvents()
		{
			if (_syntheticEventsSuspended == 0 || --_syntheticEventsSuspended > 0) return;
			SetSyntheticEventsEnabled(true);
		}

		void SetSyntheticEventsEnabled(bool enabled)
		{
			quickSearchResultGroupsTree.EventManager.AllEventsEnabled = enabled;
			extendedSearchResultGroupsTree.EventManager.AllEventsEnabled = enabled;
			quickSearchResultsGrid.EventManager.AllEventsEnabled = enabled;
			extendedSearchResultsGrid.EventManager.AllEventsEnabled = enabled;
		}
	}

	/// <summary>A message box with the owner's caption convention: text and title.</summary>
	internal static class MessageBoxAdv
	{
		public static DialogResult Show(IWin32Window owner, string text, string caption)
			=> MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	internal static class DefaultableBooleanUtility
	{
		public static Infragistics.Win.DefaultableBoolean DefaultableValue(bool value)
			=> value ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
	}
}
