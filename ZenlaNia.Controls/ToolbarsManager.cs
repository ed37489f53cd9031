using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Drawing;
using ZenlaNia.Controls.WordProcessor;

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

		/// <summary>Word-processor commands that the formatting tools of the text forms stand for.</summary>
		public enum StandardCommands
		{
			// The same numbers the text forms give WordProcessorControl.Command directly.
			BOLD = WordProcessorControl.IdBold, ITALIC = WordProcessorControl.IdItalic, UNDERLINE = WordProcessorControl.IdUnderline, DOUBLEUNDERLINE = WordProcessorControl.IdDoubleUnderline, ALLCAPS = WordProcessorControl.IdAllCaps, SMALLCAPS = WordProcessorControl.IdSmallCaps, HIDDEN = WordProcessorControl.IdHidden,
			PARALEFT = WordProcessorControl.IdParaLeft, PARACENTER = WordProcessorControl.IdParaCenter, PARARIGHT = WordProcessorControl.IdParaRight, PARAJUSTIFY = WordProcessorControl.IdParaJustify, INCREASEINDENT = WordProcessorControl.IdIncreaseIndent, DECREASEINDENT = WordProcessorControl.IdDecreaseIndent, LISTBULLET = WordProcessorControl.IdListBullet, LISTNUM = WordProcessorControl.IdListNumber,
			SHOWGRIDLINES = WordProcessorControl.IdShowGridLines, SHOWHIDDENTEXT = WordProcessorControl.IdShowHiddenText, SHOWPARAGRAPHS = WordProcessorControl.IdShowParagraphs, SHOWRULER = WordProcessorControl.IdShowRuler
		}

		/// <summary>Name under which the user's changes to the toolbars are remembered.</summary>
		public string SettingsKey { get; set; }

		/// <summary>Text box tools draw a border.</summary>
		[DefaultValue(true)] public bool DrawTextBoxBorder { get; set; } = true;

		/// <summary>The tool last clicked, or null.</summary>
		[Browsable(false)]
		public ToolBase ActiveTool { get; private set; }

		/// <summary>Shows or hides all toolbars of the manager.</summary>
		[Browsable(false)]
		public bool Visible
		{
			get
			{
				foreach (UltraToolbar toolbar in Toolbars) if (toolbar.Visible) return true;
				return false;
			}
			set
			{
				foreach (UltraToolbar toolbar in Toolbars) toolbar.Visible = value;
			}
		}

		ColorScheme _colorScheme = ColorSchemes.Default;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme
		{
			get { return _colorScheme; }
			set
			{
				if (value == null) return;
				_colorScheme = value;
				ChangeColorScheme(value);
			}
		}

		/// <summary>Colours the docked toolbars and their tools with the scheme.</summary>
		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			ToolbarSettings.DockedAppearance.BackColor = colorScheme.Light;
			ToolbarSettings.HotTrackAppearance.BackColor = colorScheme.Middle;
			ToolbarSettings.PressedAppearance.BackColor = colorScheme.Dark;
		}

		/// <summary>Colours one toolbar and its tools with the scheme; nothing happens without a toolbar.</summary>
		public static void ChangeColorScheme(UltraToolbar toolbar, ColorScheme colorScheme)
		{
			if (toolbar == null || colorScheme == null) return;
			toolbar.Settings.DockedAppearance.BackColor = colorScheme.Light;
			toolbar.Settings.HotTrackAppearance.BackColor = colorScheme.Middle;
			toolbar.Settings.PressedAppearance.BackColor = colorScheme.Dark;
		}

		/// <summary>Drops the colour scheme: the toolbars take the system colours.</summary>
		public void ApplyNeutralAppearance()
		{
			InheritColorScheme = false;
			ToolbarSettings.DockedAppearance.BackColor = SystemColors.Control;
			ToolbarSettings.HotTrackAppearance.BackColor = SystemColors.ControlLight;
			ToolbarSettings.PressedAppearance.BackColor = SystemColors.ControlDark;
		}

		bool _hideToolbars;

		/// <summary>True hides all toolbars of the manager (its tools stay usable in menus and by shortcut).</summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool HideToolbars
		{
			get { return _hideToolbars; }
			set
			{
				_hideToolbars = value;
				foreach (UltraToolbar toolbar in Toolbars) toolbar.Visible = !value;
			}
		}

		FormBase HostForm
		{
			get
			{
				var form = DockWithinContainer as FormBase ?? DockWithinContainer?.FindForm() as FormBase;
				form?.RegisterToolbarsManager(this);
				return form;
			}
		}

		protected override void OnToolClick(ToolClickEventArgs e)
		{
			ActiveTool = e.Tool;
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
