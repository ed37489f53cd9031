using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	/// <summary>
	/// A mouse event on a component part control.
	/// </summary>
	internal class ComponentPartControlMouseEventArgs : MouseEventArgs
	{
		internal ComponentPartControlMouseEventArgs(ComponentPartControl componentPartControl, MouseEventArgs e)
			: base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			ComponentPartControl = componentPartControl;
		}

		internal ComponentPartControl ComponentPartControl { get; }
	}

	/// <summary>
	/// A mouse event on a template panel.
	/// </summary>
	internal class TemplatePanelMouseEventArgs : MouseEventArgs
	{
		internal TemplatePanelMouseEventArgs(TemplatePanel templatePanel, MouseEventArgs e)
			: base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			TemplatePanel = templatePanel;
		}

		internal TemplatePanel TemplatePanel { get; }
	}

	/// <summary>
	/// The property editor that is about to be shown for the selected element.
	/// </summary>
	internal class InitializePropertyEditorEventArgs : EventArgs
	{
		internal InitializePropertyEditorEventArgs(IPropertyEditorControl propertyEditorControl)
		{
			PropertyEditorControl = propertyEditorControl;
		}

		internal IPropertyEditorControl PropertyEditorControl { get; }
	}
}
