using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinStatusBar;
using Appearance = Infragistics.Win.Appearance;
using ZenlaNia.Drawing;

namespace ZenlaNia.Controls
{
	/// <summary>Label with formatted text and links (the program's hints, infos and link texts).</summary>
	public class FormattedLinkLabel : UltraFormattedLinkLabel
	{
		ScrollBarDisplayStyle _scrollBarDisplayStyle;
		UIElementBorderStyle _borderStyle;

		/// <summary>The frame: None draws none, any other style a single line.</summary>
		public new UIElementBorderStyle BorderStyle
		{
			get { return _borderStyle; }
			set
			{
				_borderStyle = value;
				base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}

		/// <summary>Space between the frame and the text: Width on the left and right, Height above and below.</summary>
		public new Size Padding
		{
			get { return new Size(base.Padding.Left, base.Padding.Top); }
			set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
		}

		/// <summary>With Always or RequiredOnly a text longer than the label can be scrolled.</summary>
		public ScrollBarDisplayStyle ScrollBarDisplayStyle
		{
			get { return _scrollBarDisplayStyle; }
			set
			{
				_scrollBarDisplayStyle = value;
				if (Parent is ScrollableControl scrollable) scrollable.AutoScroll = value == ScrollBarDisplayStyle.Always || value == ScrollBarDisplayStyle.RequiredOnly;
			}
		}
	}

	/// <summary>A check editor drawn as a toggle button: the navigation buttons of the program's forms.</summary>
	public class NavigationButton : UltraCheckEditor
	{
		public NavigationButton()
		{
			Style = EditCheckStyle.Button;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color BackColorInternal
		{
			get { return BackColor; }
			set { BackColor = value; }
		}

		public Appearance HotTrackingAppearance
		{
			get { return HotTrackAppearance; }
			set { HotTrackAppearance = value; }
		}
	}

	/// <summary>The program's progress bar, filled in the dark colour of the colour scheme.</summary>
	public class ProgressBar : UltraProgressBar
	{
		bool _textVisible = true;

		/// <summary>When false, the bar shows no text (neither Text nor the percentage).</summary>
		[DefaultValue(true)]
		public bool TextVisible
		{
			get { return _textVisible; }
			set { _textVisible = value; Invalidate(); }
		}

		public DefaultableBoolean UseOsThemes { get; set; }

		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			FillAppearance.BackColor = colorScheme.Dark;
			Appearance.BackColor = colorScheme.Light;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (_textVisible)
			{
				base.OnPaint(e);
				return;
			}

			using (var brush = new SolidBrush(Appearance.BackColor.IsEmpty ? SystemColors.Control : Appearance.BackColor))
				e.Graphics.FillRectangle(brush, ClientRectangle);
			var fill = new Rectangle(0, 0, Maximum == Minimum ? 0 : (int)(Width * (double)(Value - Minimum) / (Maximum - Minimum)), Height);
			using (var brush = new SolidBrush(FillAppearance.BackColor.IsEmpty ? SystemColors.Highlight : FillAppearance.BackColor))
				e.Graphics.FillRectangle(brush, fill);
		}
	}

	/// <summary>
	/// The program's explorer bar: the navigation pane of the main window and the tool boxes of the style editor.
	/// Items are checked one at a time.
	/// </summary>
	public class ExplorerBar : UltraExplorerBar
	{
		bool _navigationPaneFlyoutVisible;

		public ExplorerBar()
		{
			// A group chosen while the navigation pane is collapsed shows its contents as a flyout.
			SelectedGroupChanged += (sender, e) => _navigationPaneFlyoutVisible = NavigationPaneExpandedState == NavigationPaneExpandedState.Collapsed;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraExplorerBarItem CheckedItem
		{
			get { return Groups.Cast<UltraExplorerBarGroup>().SelectMany(group => group.Items.Cast<UltraExplorerBarItem>()).FirstOrDefault(item => item.Checked); }
			set
			{
				foreach (var item in Groups.Cast<UltraExplorerBarGroup>().SelectMany(group => group.Items.Cast<UltraExplorerBarItem>()))
					item.Checked = item == value;
			}
		}

		/// <summary>Number of columns the items of a group are laid out in.</summary>
		[DefaultValue(1)]
		public int ColumnCount { get; set; } = 1;

		/// <summary>Whether the contents of the selected group are shown over a collapsed navigation pane.</summary>
		[Browsable(false)]
		public bool IsNavigationPaneFlyoutVisible => _navigationPaneFlyoutVisible && NavigationPaneExpandedState == NavigationPaneExpandedState.Collapsed;

		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			BackColor = colorScheme.Light;
			GroupSettings.AppearancesSmall.HeaderAppearance.BackColor = colorScheme.Middle;
			NavigationSplitterAppearance.BackColor = colorScheme.Dark;
			FormBase.ApplyColorScheme(this, colorScheme);
		}

		public void CloseNavigationPaneFlyout(bool activateSelectedGroupContainer = false)
		{
			_navigationPaneFlyoutVisible = false;
			if (activateSelectedGroupContainer) SelectedGroup?.Container?.Focus();
		}

	}

	/// <summary>The program's status bar.</summary>
	public class StatusBar : UltraStatusBar
	{
	}
}
