/*
 * Ordered list of ComponentPartControls that keeps a TemplatePanel in step with its contents. Add
 * and Insert create a control for a ComponentPart. The Collection overrides do the wiring for
 * every insert, removal and clear: panel child controls, observation, selection and the
 * placeholder label.
 */
using ZenlaNia.Citavi.Citations;
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class ComponentPartControlCollection : Collection<ComponentPartControl>
	{
		#region Fields

		private TemplatePanel _templatePanel;

		#endregion

		#region Constructors

		internal ComponentPartControlCollection(TemplatePanel templatePanel)
		{
			_templatePanel = templatePanel;
		}

		#endregion

		#region Properties

		public TemplatePanel TemplatePanel => _templatePanel;

		#endregion

		#region Methods

		public ComponentPartControl Add(ComponentPart componentPart)
		{
			// Appending is an insert at Count, so it runs the same wiring as InsertItem.
			return Insert(Count, componentPart);
		}
		/// <summary>
		/// Selection is cleared once. Each control is then unobserved and taken off the panel
		/// before the base list is emptied.
		/// </summary>
		protected override void ClearItems()
		{
			TemplatePanel.SelectedComponentPartControls.Clear();
			foreach (ComponentPartControl componentPartControl in this)
			{
				TemplatePanel.ObserveComponentPartControl(componentPartControl, false);
				TemplatePanel.Controls.Remove(componentPartControl);
			}
			TemplatePanel.RefreshPlaceholderLabel();
			base.ClearItems();
		}
		public ComponentPartControl Insert(int index, ComponentPart componentPart)
		{
			var item = new ComponentPartControl(TemplatePanel, componentPart);
			Insert(index, item);
			return item;
		}
		protected override void InsertItem(int index, ComponentPartControl item)
		{
			base.InsertItem(index, item);
			TemplatePanel.Controls.Add(item);
			// Child index is the list position plus one; list position 0 becomes child index 1.
			TemplatePanel.Controls.SetChildIndex(item, IndexOf(item) + 1);
			TemplatePanel.ObserveComponentPartControl(item, true);
			TemplatePanel.RefreshPlaceholderLabel();
		}
		protected override void RemoveItem(int index)
		{
			// The item is read before base.RemoveItem, because the panel cleanup needs the
			// control.
			var item = this[index];
			if (TemplatePanel.SelectedComponentPartControls.Contains(item)) TemplatePanel.SelectedComponentPartControls.Remove(item);
			TemplatePanel.ObserveComponentPartControl(item, false);
			TemplatePanel.Controls.Remove(item);
			TemplatePanel.RefreshPlaceholderLabel();
			base.RemoveItem(index);
		}
		#endregion

	}
}
