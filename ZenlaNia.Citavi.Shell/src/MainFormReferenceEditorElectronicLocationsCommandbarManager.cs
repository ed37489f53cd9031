/*
 * Creates the commandbar wrapper for the MainForm's reference editor electronic locations toolbars
 * manager. Only the Standard id is served, and only after confirming that this manager is the
 * form's ReferenceEditorElectronicLocationsToolbarsManager; otherwise the result is null.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormReferenceEditorElectronicLocationsCommandbarManager : MainFormCommandbarManager
	{
		#region Constructors

		internal MainFormReferenceEditorElectronicLocationsCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}
		#endregion

		#region Public Methods

		public MainFormReferenceEditorElectronicLocationsCommandbar GetCommandbar(MainFormReferenceEditorElectronicLocationsCommandbarId id)
		{
			switch(id)
			{
				case MainFormReferenceEditorElectronicLocationsCommandbarId.Standard:

					// The form is found through the docking container's top-level control, so the
					// check holds however deeply the editor is nested.
					if (!(ToolbarsManager.DockWithinContainer.TopLevelControl is MainForm mainForm)) return null;
					if (ToolbarsManager != mainForm.ReferenceEditorElectronicLocationsToolbarsManager) return null;

					// The toolbar key is "Standard", the text Convert.ToString produces for the
					// enum member, and a fresh wrapper is built on each call.
					return ((MainFormReferenceEditorElectronicLocationsCommandbar)new MainFormReferenceEditorElectronicLocationsCommandbar(ToolbarsManager.Toolbars[Convert.ToString(MainFormReferenceEditorElectronicLocationsCommandbarId.Standard)]));
			}

			return null;
		}
		#endregion
	}
}
