/*
 * Creates the commandbar wrapper for the MainForm's reference editor source entity links toolbars
 * manager. The Standard id is the only one served, and only for the form's own
 * ReferenceEditorSourceEntityLinksToolbarsManager; otherwise null is returned.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormReferenceEditorSourceEntityLinksCommandbarManager : MainFormCommandbarManager
	{
		#region Constructors

		internal MainFormReferenceEditorSourceEntityLinksCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}
		#endregion

		#region Public Methods

		public MainFormReferenceEditorSourceEntityLinksCommandbar GetCommandbar(MainFormReferenceEditorSourceEntityLinksCommandbarId id)
		{
			switch(id)
			{
				case MainFormReferenceEditorSourceEntityLinksCommandbarId.Standard:

					if (!(ToolbarsManager.DockWithinContainer.TopLevelControl is MainForm mainForm)) return null;
					// A manager that is not the one this form holds for source entity links
					// returns null, even if it sits on the same form.
					if (ToolbarsManager != mainForm.ReferenceEditorSourceEntityLinksToolbarsManager) return null;

					// The toolbar is fetched by the key "Standard", the enum member's name.
					return ((MainFormReferenceEditorSourceEntityLinksCommandbar)new MainFormReferenceEditorSourceEntityLinksCommandbar(ToolbarsManager.Toolbars[Convert.ToString(MainFormReferenceEditorSourceEntityLinksCommandbarId.Standard)]));
			}

			return null;
		}
		#endregion
	}
}
