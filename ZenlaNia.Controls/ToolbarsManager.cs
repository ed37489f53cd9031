using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Toolbars manager of the program's forms. It hands its tool events to the <see cref="FormBase"/> it docks
	/// within, so that a form handles its commands in PerformCommand.
	/// </summary>
	public class ToolbarsManager : UltraToolbarsManager
	{
		public ToolbarsManager()
		{
		}

		public ToolbarsManager(IContainer container) : base(container)
		{
		}

		/// <summary>The manager takes the colour scheme of its form.</summary>
		[DefaultValue(true)] public bool InheritColorScheme { get; set; } = true;

		/// <summary>A line is drawn below the docked toolbars.</summary>
		[DefaultValue(true)] public bool DrawLineBelow { get; set; } = true;

		/// <summary>Hides all toolbars of the manager.</summary>
		public void HideToolbars()
		{
			foreach (UltraToolbar toolbar in Toolbars) toolbar.Visible = false;
		}

		FormBase HostForm
		{
			get
			{
				var form = DockWithinContainer as FormBase ?? (DockWithinContainer as Control)?.FindForm() as FormBase;
				form?.RegisterToolbarsManager(this);
				return form;
			}
		}

		protected override void OnToolClick(ToolClickEventArgs e)
		{
			base.OnToolClick(e);
			HostForm?.OnToolClick(e);
		}

		protected override void OnBeforeToolDropdown(BeforeToolDropdownEventArgs e)
		{
			base.OnBeforeToolDropdown(e);
			HostForm?.OnBeforeToolDropDown(e);
		}

		protected override void OnAfterToolCloseup(ToolDropdownEventArgs e)
		{
			base.OnAfterToolCloseup(e);
			HostForm?.OnAfterToolCloseup(e);
		}

		protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			base.OnBeforeShortcutKeyProcessed(e);
			if (!e.Cancel) HostForm?.OnBeforeShortcutKeyProcessed(e);
		}
	}
}
