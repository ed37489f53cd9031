/*
 * Decides whether a sort command shows as checked by comparing the project's current sort
 * descriptors with the descriptors of each preset reference comparer. The one-argument overload
 * forwards to the two-argument one with MainFormToolbar.Any. Commands outside the switch, and any
 * exception, give false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Net;
using ZenlaNia.Collections;
using Infragistics.Win.UltraWinToolbars;
using BarTool = Infragistics.Win.UltraWinToolbars.ButtonTool;
using Infragistics.Win.UltraWinTabbedMdi;
using ZenlaNia.WordProcessing;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Logging;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Controls;


namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region --- Toolbars: Acitvate ---
		private bool IsCommandChecked(MainFormCommand command)
		{
			return IsCommandChecked(command, MainFormToolbar.Any);
		}

		private bool IsCommandChecked(MainFormCommand command, MainFormToolbar toolbar)
		{
			try
			{
				// The sort order is copied to a list once, so every comparison below reads the
				// same sequence. SequenceEqual needs the same count and order, so the same
				// descriptors in a different order do not match a preset.
				var currentSortOrder = Project.ProjectUserSettings.SortOrder.ToList();
				switch (command)
				{
					case MainFormCommand.SortReferencesAscending:
						var shortTitleAscSortOrder = ReferenceComparer.ShortTitleAscending.GetSortDescriptors();
						return currentSortOrder.SequenceEqual(shortTitleAscSortOrder);

					case MainFormCommand.SortReferencesDescending:
						var shortTitleDescSortOrder = ReferenceComparer.ShortTitleDescending.GetSortDescriptors();
						return currentSortOrder.SequenceEqual(shortTitleDescSortOrder);

					case MainFormCommand.SortReferencesByYearAscending:
						var yearAscSortOrder = ReferenceComparer.YearAuthorTitleAscending.GetSortDescriptors();
						return currentSortOrder.SequenceEqual(yearAscSortOrder);

					case MainFormCommand.SortReferencesByYearDescending:
						var yearDescSortOrder = ReferenceComparer.YearAuthorTitleDescending.GetSortDescriptors();
						return currentSortOrder.SequenceEqual(yearDescSortOrder);

					case MainFormCommand.SortReferencesByLocation:
						var locationSortOrder = ReferenceComparer.Locations.GetSortDescriptors();
						return currentSortOrder.SequenceEqual(locationSortOrder);

					// Custom sorting is shown as checked only when the current order matches
					// none of the presets above.
					case MainFormCommand.SortReferencesCustom:
						// An empty current order still counts as custom unless a preset also
						// returns no descriptors, because two empty sequences compare equal.
						return !currentSortOrder.SequenceEqual(ReferenceComparer.ShortTitleAscending.GetSortDescriptors())
							&& !currentSortOrder.SequenceEqual(ReferenceComparer.ShortTitleDescending.GetSortDescriptors())
							&& !currentSortOrder.SequenceEqual(ReferenceComparer.YearAuthorTitleAscending.GetSortDescriptors())
							&& !currentSortOrder.SequenceEqual(ReferenceComparer.YearAuthorTitleDescending.GetSortDescriptors())
							&& !currentSortOrder.SequenceEqual(ReferenceComparer.Locations.GetSortDescriptors());
				}
			}
			catch (Exception ex)
			{
				// The failure is only reported. Execution then falls through to the default
				// return.
				ex.Track();
			}
			// Returns false, both for commands the switch does not handle and after a tracked
			// exception, so the command shows as unchecked.
			return default;
		}
		#endregion
    }
}
