/*
 * Creates the commandbar wrapper for the MainForm's categories-and-keywords toolbars manager.
 * Standard is the only id handled. Any other id, or a manager that is not the form's
 * ReferenceEditorCategoriesAndKeywordsToolbarsManager, gives null.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormReferenceEditorCategoriesAndKeywordsCommandbarManager : MainFormCommandbarManager
	{
		#region Constructors

		internal MainFormReferenceEditorCategoriesAndKeywordsCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}
		#endregion

		#region Public Methods

		public MainFormReferenceEditorCategoriesAndKeywordsCommandbar GetCommandbar(MainFormReferenceEditorCategoriesAndKeywordsCommandbarId id)
		{
			switch(id)
			{
				case MainFormReferenceEditorCategoriesAndKeywordsCommandbarId.Standard:

					if (!(ToolbarsManager.DockWithinContainer.TopLevelControl is MainForm mainForm)) return null;
					if (ToolbarsManager != mainForm.ReferenceEditorCategoriesAndKeywordsToolbarsManager) return null;

					// The toolbar is looked up by the enum member's name, "Standard", so the
					// toolbar key must match that text. A new wrapper is created on every call.
					return ((MainFormReferenceEditorCategoriesAndKeywordsCommandbar)new MainFormReferenceEditorCategoriesAndKeywordsCommandbar(ToolbarsManager.Toolbars[Convert.ToString(MainFormReferenceEditorCategoriesAndKeywordsCommandbarId.Standard)]));
			}

			return null;
		}
		#endregion
	}
}
