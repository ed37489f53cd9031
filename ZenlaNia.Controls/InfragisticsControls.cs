using System.Drawing;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Drawing;

namespace ZenlaNia.Controls
{
	/// <summary>Group box of the program's dialogs, built on the Infragistics group box.</summary>
	public class GroupBox : UltraGroupBox
	{
	}

	/// <summary>Expandable group box whose header carries a check box that expands and collapses it.</summary>
	public class ExpandableGroupBoxCheckBox : UltraExpandableGroupBox
	{
		public ExpandableGroupBoxCheckBox()
		{
			ExpansionIndicator = GroupBoxExpansionIndicator.CheckBox;
		}

		/// <summary>The header check box: checked means expanded.</summary>
		public bool Checked
		{
			get { return Expanded; }
			set { Expanded = value; }
		}
	}

	/// <summary>Button that shows an image from its appearance, built on the Infragistics button.</summary>
	public class ImageButton : UltraButton
	{
	}

	/// <summary>Tab control of the program's dialogs, built on the Infragistics tab control.</summary>
	public class TabControl : UltraTabControl
	{
		/// <summary>Sizes the control so that its tab pages get the given client size.</summary>
		public Size TabPageSize
		{
			get { return SelectedTab?.TabPage?.Size ?? ClientSize; }
			set
			{
				var page = SelectedTab?.TabPage?.Size ?? ClientSize;
				Size = new Size(Width + value.Width - page.Width, Height + value.Height - page.Height);
			}
		}

		/// <summary>
		/// Creates the controls of every tab page, also of those not shown yet, so that the controls of all pages
		/// exist and hold their values before the first tab is switched.
		/// </summary>
		public void InitializeConsistency()
		{
			foreach (UltraTab tab in Tabs)
			{
				if (tab.TabPage == null) continue;
				tab.TabPage.CreateControl();
				foreach (System.Windows.Forms.Control control in tab.TabPage.Controls) control.CreateControl();
			}
		}

		/// <summary>Colours the selected tab and the tab header area with the scheme.</summary>
		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			if (colorScheme == null) return;
			SelectedTabAppearance.BackColor = colorScheme.Light;
			ActiveTabAppearance.BackColor = colorScheme.Light;
			TabHeaderAreaAppearance.BackColor = colorScheme.Middle;
		}
	}
}
