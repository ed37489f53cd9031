/*
 * Builds a checklist of template conditions, filtered by the use case's reference types and rule
 * set, and reports the ones the user checks. The constructor keeps _conditions in the same order
 * as the list items, so a checked index maps straight to its condition, and
 * SelectedTemplateConditions depends on this. The OK button is enabled only while at least one
 * item is checked, both after the list is filled and on each check change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	/// <summary>
	/// Chooses the conditions of a conditional template: the built-in conditions and the style's
	/// custom conditions that are relevant for the template use case, the template's current
	/// conditions checked.
	/// </summary>
	public partial class TemplateConditionDialog : FormBase
	{
		#region Variables

		/// <summary>
		/// Runs in parallel to conditionsListBox.Items: index i in both is the same condition, so
		/// the two must always be added to together.
		/// </summary>
		readonly List<TemplateCondition> _conditions = new List<TemplateCondition>();

		#endregion

		#region Constructors

		internal TemplateConditionDialog(Form dialogOwner, TemplateUseCase templateUseCase, ConditionalTemplate template)
			: base(dialogOwner)
		{
			InitializeComponent();

			// At design time only the layout is built and the list stays empty.
			if (!Environment.DesignTime)
			{
				Icon = Properties.Resources.CitaviProgramIcon;
				ApplyScaling();

				var culture = UICulture;
				var referenceType = templateUseCase.ReferenceType;
				var parentReferenceType = templateUseCase.ParentReferenceType;
				// Null when the use case has no rule set; the rule-set filter below is then
				// skipped.
				var ruleSetType = templateUseCase.RuleSet?.RuleSetType;

				IEnumerable<TemplateCondition> available = BuiltInTemplateCondition.All;
				// Built-in conditions come first and the style's custom ones follow, which sets
				// the order of the list.
				if (templateUseCase.CitationStyle?.CustomTemplateConditions != null)
					available = available.Concat(templateUseCase.CitationStyle.CustomTemplateConditions);

				foreach (var condition in available)
				{
					if (!condition.IsRelevantFor(referenceType, parentReferenceType)) continue;
					if (ruleSetType.HasValue && !condition.IsRelevantFor(ruleSetType.Value)) continue;

					// A custom condition marked IsBuiltInCondition gets the same prefix as the
					// built-in conditions.
					var prefix = condition is BuiltInTemplateCondition || condition.IsBuiltInCondition
						? ZenlaNia.Resources.StyleEditor.TemplateConditionDialog_ConditionNamePrefix_Citavi
						: ZenlaNia.Resources.StyleEditor.TemplateConditionDialog_ConditionNamePrefix_User;
					_conditions.Add(condition);
					// The second argument checks the item if the template already has this
					// condition. A null template or null condition list leaves every item
					// unchecked.
					conditionsListBox.Items.Add(prefix + ": " + condition.GetNameLocalizedForReferenceType(referenceType, parentReferenceType, culture),
						template?.Conditions != null && template.Conditions.Contains(condition));
				}
				// If no condition is checked in advance, OK starts disabled.
				okButton.Enabled = conditionsListBox.CheckedIndices.Count > 0;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// The checked conditions, in list order.
		/// </summary>
		internal IEnumerable<TemplateCondition> SelectedTemplateConditions => conditionsListBox.CheckedIndices.Cast<int>().Select(index => _conditions[index]).ToList();

		/// <summary>
		/// Condition names are in German for a German UI culture; any other culture, or a missing
		/// engine, gives English.
		/// </summary>
		CultureInfo UICulture => Program.Engine != null && string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase)
			? CultureInfo.GetCultureInfo("de")
			: CultureInfo.GetCultureInfo("en");

		#endregion

		#region Event handlers

		/// <summary>
		/// ItemCheck fires before CheckedIndices is updated, so the pending change is added by
		/// hand. For example, with two items checked and one being unchecked, 2 - 1 = 1, so OK
		/// stays enabled.
		/// </summary>
		void conditionsListBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// A conditional template needs at least one condition.
			okButton.Enabled = conditionsListBox.CheckedIndices.Count + (e.NewValue == CheckState.Checked ? 1 : -1) > 0;
		}

		#endregion
	}
}
