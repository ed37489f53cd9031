/*
 * Keeps a list of TemplatePanel controls in step with the child controls of the owning
 * TemplateUseCasePanel. The Collection<T> overrides add each new panel as a child control, set its
 * position, and subscribe the owner's handlers. Removing or clearing takes panels out of the
 * owner's selection, unsubscribes the handlers and removes the controls.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class TemplatePanelCollection : Collection<TemplatePanel>
	{
	  #region Fields

	  private TemplateUseCasePanel _referenceTypePanel;

	  #endregion

    #region Constructors

    internal TemplatePanelCollection(TemplateUseCasePanel referenceTypePanel)
		{
			_referenceTypePanel = referenceTypePanel;
		}

    #endregion


    #region Properties

    public TemplateUseCasePanel ReferenceTypePanel => _referenceTypePanel;

    #endregion

    #region Methods

    internal TemplatePanel Add(Template template)
		{
			// Inserting at Count appends, so Add goes through the same InsertItem override as
			// Insert.
			return Insert(Count, template);
		}

		protected override void ClearItems()
		{
			// The selection is cleared before the panels are removed, so it never holds panels
			// that are no longer child controls.
			ReferenceTypePanel.SelectedTemplatePanels.Clear();
			foreach (var templatePanel in this)
			{
				ReferenceTypePanel.ObserveTemplatePanel(templatePanel, false);
				ReferenceTypePanel.Controls.Remove(templatePanel);
			}
			base.ClearItems();
		}

		internal TemplatePanel Insert(int index, Template template)
		{
			var templatePanel = new TemplatePanel(ReferenceTypePanel, template);
			Insert(index, templatePanel);
			return templatePanel;
		}

		protected override void InsertItem(int index, TemplatePanel item)
		{
			base.InsertItem(index, item);
			ReferenceTypePanel.Controls.Add(item);
			// The child index is the panel's collection index plus the rule set's index in
			// CitationStyle.RuleSets plus one. For example, collection index 2 and rule set index
			// 1 give child index 4.
			ReferenceTypePanel.Controls.SetChildIndex(item, this.IndexOf(item) + ReferenceTypePanel.StyleEditor.CitationStyle.RuleSets.IndexOf(item.Template.TemplateUseCase.RuleSet) + 1);
			ReferenceTypePanel.ObserveTemplatePanel(item, true);
		}

		protected override void RemoveItem(int index)
		{
			var templatePanel = this[index];
			if (ReferenceTypePanel.SelectedTemplatePanels.Contains(templatePanel)) ReferenceTypePanel.SelectedTemplatePanels.Remove(templatePanel);
			ReferenceTypePanel.ObserveTemplatePanel(templatePanel, false);
			ReferenceTypePanel.Controls.Remove(templatePanel);
			base.RemoveItem(index);
		}

    #endregion
  }
}
