// Stand-in for the Infragistics WinForms suite (Infragistics.Win.Misc): buttons, labels, panels, group boxes and desktop alerts.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
	public enum GroupBoxBorderStyle { Default = 0, None, Rectangular3D, RectangularEtched, RectangularInset, RectangularRaised, RectangularRaisedInner, RectangularSolid, Rounded, Rounded4, RoundedInset, RoundedSharp, RoundedSoftBorders, RoundedSoftContent, HeaderSolid, HeaderDoubleSolid, HeaderInBorder, ToolbarCaption }
	public enum GroupBoxExpansionIndicator { Default = 0, None, Near, Far, CheckBox }
	public enum DesktopAlertLinkType { Caption = 0, Text, Footer }

	/// <summary>Texts of these controls that an application may replace.</summary>
	public static class Resources
	{
		public static ResourceCustomizer Customizer { get; } = new ResourceCustomizer();
	}

	/// <summary>Interface of the controls here that carry an appearance.</summary>
	public interface ControlBase
	{
		Appearance Appearance { get; set; }
	}

	/// <summary>A push button showing the appearance's image and colours.</summary>
	public class UltraButton : Button, ControlBase, IProvideDrawFilter
	{
		private Appearance appearance = new Appearance();

		public Appearance Appearance
		{
			get { return appearance; }
			set { appearance = value ?? new Appearance(); Apply(); }
		}

		public bool HasAppearance => appearance != null;

		/// <summary>
		/// HotTrackAppearance, PressedAppearance, ButtonStyle, UseFlatMode and DrawFilter are
		/// stored but never drawn. Infragistics applies them to the button's look.
		/// </summary>
		public Appearance HotTrackAppearance { get; set; } = new Appearance();
		public Appearance PressedAppearance { get; set; } = new Appearance();
		public UIElementButtonStyle ButtonStyle { get; set; }
		public bool ShowFocusRect { get; set; } = true;
		public bool ShowOutline { get; set; } = true;
		public bool UseAppStyling { get; set; } = true;
		public bool UseOsThemes { get; set; } = true;
		public DefaultableBoolean UseFlatMode { get; set; }
		public DefaultableBoolean UseHotTracking { get; set; }
		public Size ImageSize { get; set; }
		public IUIElementDrawFilter DrawFilter { get; set; }
		public bool AutoRepeat { get; set; }
		public int AutoRepeatDelay { get; set; } = 500;
		public int AutoRepeatInterval { get; set; } = 100;

		private Timer repeatTimer;

		/// <summary>With AutoRepeat, holding the button down clicks it again after AutoRepeatDelay, then every AutoRepeatInterval.</summary>
		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown(mevent);
			if (!AutoRepeat || mevent.Button != MouseButtons.Left)
				return;
			repeatTimer?.Dispose();
			repeatTimer = new Timer { Interval = Math.Max(1, AutoRepeatDelay) };
			repeatTimer.Tick += (s, e) => { repeatTimer.Interval = Math.Max(1, AutoRepeatInterval); PerformClick(); };
			repeatTimer.Start();
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			repeatTimer?.Dispose();
			repeatTimer = null;
			base.OnMouseUp(mevent);
		}

		private void Apply()
		{
			appearance.ApplyTo(this);
			Image = appearance.Image as Image;
			if (appearance.ImageHAlign == HAlign.Left) ImageAlign = ContentAlignment.MiddleLeft;
			else if (appearance.ImageHAlign == HAlign.Right) ImageAlign = ContentAlignment.MiddleRight;
			if (Image != null && !string.IsNullOrEmpty(Text))
				TextImageRelation = TextImageRelation.ImageBeforeText;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			Apply();
		}
	}

	/// <summary>The element of an UltraButton.</summary>
	public class UltraButtonUIElement : ControlUIElementBase
	{
		public UltraButtonUIElement(UltraButton button) : base(button, button) { }
	}

	/// <summary>A label showing the appearance's image and colours.</summary>
	public class UltraLabel : Label, ControlBase
	{
		private Appearance appearance = new Appearance();

		public Appearance Appearance
		{
			get { return appearance; }
			set { appearance = value ?? new Appearance(); Apply(); }
		}

		public Appearance HotTrackAppearance { get; set; } = new Appearance();
		public bool UseAppStyling { get; set; } = true;
		public bool UseOsThemes { get; set; } = true;
		public bool WrapText { get; set; } = true;
		public UIElementBorderStyle BorderStyleOuter { get; set; }
		public Size ImageSize { get; set; }

		/// <summary>Space around the text: Width to the left and right, Height above and below.</summary>
		public new Size Padding
		{
			get { return new Size(base.Padding.Left, base.Padding.Top); }
			set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
		}

		private void Apply()
		{
			appearance.ApplyTo(this);
			Image = appearance.Image as Image;
			ImageAlign = appearance.ImageHAlign == HAlign.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
			if (appearance.TextHAlign == HAlign.Center) TextAlign = appearance.TextVAlign == VAlign.Top ? ContentAlignment.TopCenter : ContentAlignment.MiddleCenter;
			else if (appearance.TextHAlign == HAlign.Right) TextAlign = appearance.TextVAlign == VAlign.Top ? ContentAlignment.TopRight : ContentAlignment.MiddleRight;
			else if (appearance.TextVAlign == VAlign.Middle) TextAlign = ContentAlignment.MiddleLeft;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			Apply();
		}
	}

	/// <summary>The inner area of an UltraPanel where its child controls go.</summary>
	public class PanelClientArea : Panel
	{
	}

	/// <summary>A panel whose controls sit in its ClientArea.</summary>
	public class UltraPanel : Panel, ControlBase
	{
		private Appearance appearance = new Appearance();

		public UltraPanel()
		{
			ClientArea = new PanelClientArea { Dock = DockStyle.Fill };
			Controls.Add(ClientArea);
		}

		public PanelClientArea ClientArea { get; }

		public Appearance Appearance
		{
			get { return appearance; }
			set { appearance = value ?? new Appearance(); appearance.ApplyTo(this); }
		}

		/// <summary>
		/// The border style is stored but no border is drawn, unlike Infragistics.
		/// </summary>
		public new UIElementBorderStyle BorderStyle { get; set; }
		public bool UseAppStyling { get; set; } = true;
		public bool UseOsThemes { get; set; } = true;
		public IUIElementDrawFilter DrawFilter { get; set; }

		public override bool AutoScroll { get { return ClientArea.AutoScroll; } set { ClientArea.AutoScroll = value; } }

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			appearance.ApplyTo(this);
		}

		/// <summary>
		/// The client area takes the panel's size at once, not only when the panel's layout resumes: the designer sizes
		/// the panel before it places the controls of the client area, and their anchors measure from its size then.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			ClientArea?.SetBounds(DisplayRectangle.X, DisplayRectangle.Y, DisplayRectangle.Width, DisplayRectangle.Height);
			base.OnSizeChanged(e);
		}
	}

	/// <summary>A group box with a caption.</summary>
	public class UltraGroupBox : GroupBox, ControlBase, ISupportInitialize
	{
		/// <summary>The designer brackets its settings with these; the control applies each setting at once.</summary>
		public void BeginInit() { }

		public void EndInit() { }

		private Appearance appearance = new Appearance();

		public Appearance Appearance
		{
			get { return appearance; }
			set { appearance = value ?? new Appearance(); appearance.ApplyTo(this); }
		}

		/// <summary>
		/// The header and content-area appearances are stored but not applied, unlike Infragistics.
		/// </summary>
		public Appearance HeaderAppearance { get; set; } = new Appearance();
		public Appearance ContentAreaAppearance { get; set; } = new Appearance();
		public GroupBoxBorderStyle BorderStyle { get; set; }
		public GroupBoxHeaderPosition HeaderPosition { get; set; }
		public bool UseAppStyling { get; set; } = true;
		public bool UseOsThemes { get; set; } = true;
		public GroupBoxViewStyle ViewStyle { get; set; }
	}

	public enum GroupBoxHeaderPosition { Default = 0, TopInsideBorder, TopOnBorder, TopOutsideBorder, BottomInsideBorder, BottomOnBorder, BottomOutsideBorder }
	public enum GroupBoxViewStyle { Default = 0, Office2000, Office2003, Office2007, XP, Vista }

	/// <summary>The panel of an expandable group box, hidden while it is collapsed.</summary>
	public class UltraExpandableGroupBoxPanel : Panel
	{
	}

	/// <summary>A group box whose content can be collapsed to its header.</summary>
	public class UltraExpandableGroupBox : UltraGroupBox
	{
		private bool expanded = true;
		private int expandedHeight;

		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
					return;
				var args = new CancelEventArgs();
				ExpandedStateChanging?.Invoke(this, args);
				if (args.Cancel)
					return;
				expanded = value;
				foreach (var panel in Controls.OfType<UltraExpandableGroupBoxPanel>())
					panel.Visible = value;
				if (!value)
				{
					expandedHeight = Height;
					Height = Font.Height + 8;
				}
				else if (expandedHeight > 0)
					Height = expandedHeight;
				ExpandedStateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// ExpandedSize is unused, since expanding restores the height saved at collapse.
		/// Infragistics sizes the expanded box from ExpandedSize.
		/// </summary>
		public Size ExpandedSize { get; set; }
		public GroupBoxExpansionIndicator ExpansionIndicator { get; set; }
		public event CancelEventHandler ExpandedStateChanging;
		public event EventHandler ExpandedStateChanged;

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (PointToClient(MousePosition).Y < Font.Height + 4)
				Expanded = !Expanded;
		}
	}

	/// <summary>What a desktop alert shows.</summary>
	public class UltraDesktopAlertShowWindowInfo
	{
		public UltraDesktopAlertShowWindowInfo() { }

		public UltraDesktopAlertShowWindowInfo(string caption, string text)
		{
			Caption = caption;
			Text = text;
		}

		public UltraDesktopAlertShowWindowInfo(string caption, string text, string footerText) : this(caption, text)
		{
			FooterText = footerText;
		}

		public UltraDesktopAlertShowWindowInfo(Image image, string caption, string text, string footerText) : this(caption, text, footerText)
		{
			Image = image;
		}

		public string Caption { get; set; }
		public string Text { get; set; }
		public string FooterText { get; set; }
		public Image Image { get; set; }
		public string Key { get; set; }
		public object Data { get; set; }
		public bool RemoveFromList { get; set; }
		public SoundEvents Sound { get; set; }
		public string SoundFile { get; set; }
		public DefaultableBoolean TreatCaptionAsLink { get; set; }
		public DefaultableBoolean TreatTextAsLink { get; set; }
		public DefaultableBoolean TreatFooterTextAsLink { get; set; }
		public Point ScreenPosition { get; set; }
		public Point ScreenLocation { get => ScreenPosition; set => ScreenPosition = value; }
	}

	public class DesktopAlertLinkClickedEventArgs : EventArgs
	{
		public DesktopAlertLinkClickedEventArgs(UltraDesktopAlertWindowInfo windowInfo, DesktopAlertLinkType linkType, string linkRef)
		{
			WindowInfo = windowInfo;
			LinkType = linkType;
			LinkRef = linkRef;
		}

		public UltraDesktopAlertWindowInfo WindowInfo { get; }
		public DesktopAlertLinkType LinkType { get; }
		public string LinkRef { get; }
		public bool CloseWindow { get; set; }
	}

	/// <summary>An alert window that is open.</summary>
	public class UltraDesktopAlertWindowInfo
	{
		internal UltraDesktopAlertWindowInfo(UltraDesktopAlertShowWindowInfo info) { ShowInfo = info; }
		internal UltraDesktopAlertShowWindowInfo ShowInfo { get; }
		public string Key => ShowInfo.Key;
		public object Data => ShowInfo.Data;
		public string Caption => ShowInfo.Caption;
		public string Text => ShowInfo.Text;
		public string FooterText => ShowInfo.FooterText;
		internal Form Window { get; set; }
		public bool IsOpen => Window != null && !Window.IsDisposed && Window.Visible;
		public void Close() { if (Window != null && !Window.IsDisposed) Window.Close(); }
	}

	public delegate void DesktopAlertLinkClickedHandler(object sender, DesktopAlertLinkClickedEventArgs e);

	/// <summary>Shows small alert windows at the bottom right of the screen; clicking a linked part raises DesktopAlertLinkClicked.</summary>
	public class UltraDesktopAlert : Component
	{
		public UltraDesktopAlert() { }

		public UltraDesktopAlert(IContainer container) : this() { container?.Add(this); }

		public int AutoCloseDelay { get; set; } = 5000;
		public DefaultableBoolean AutoClose { get; set; } = DefaultableBoolean.Default;
		public Appearance Appearance { get; set; } = new Appearance();
		public Appearance CaptionAppearance { get; set; } = new Appearance();
		public Appearance TextAppearance { get; set; } = new Appearance();
		public Appearance FooterTextAppearance { get; set; } = new Appearance();
		public Size FixedSize { get; set; } = new Size(320, 110);
		public bool MultipleWindowDisplayStyle { get; set; }
		public event DesktopAlertLinkClickedHandler DesktopAlertLinkClicked;

		public UltraDesktopAlertWindowInfo Show(string caption, string text) => Show(new UltraDesktopAlertShowWindowInfo(caption, text));

		public UltraDesktopAlertWindowInfo Show(UltraDesktopAlertShowWindowInfo info)
		{
			var windowInfo = new UltraDesktopAlertWindowInfo(info);
			var form = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = FixedSize, Text = info.Caption ?? string.Empty };
			var area = Screen.PrimaryScreen.WorkingArea;
			// Every alert without a ScreenPosition opens at the same corner, so several alerts
			// overlap. Infragistics stacks them.
			form.Location = info.ScreenPosition.IsEmpty ? new Point(area.Right - form.Width - 8, area.Bottom - form.Height - 8) : info.ScreenPosition;
			var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(6) };
			if (info.Image != null)
				layout.Controls.Add(new PictureBox { Image = info.Image, SizeMode = PictureBoxSizeMode.AutoSize });
			AddPart(layout, windowInfo, info.Caption, info.TreatCaptionAsLink, DesktopAlertLinkType.Caption, true);
			AddPart(layout, windowInfo, info.Text, info.TreatTextAsLink, DesktopAlertLinkType.Text, false);
			AddPart(layout, windowInfo, info.FooterText, info.TreatFooterTextAsLink, DesktopAlertLinkType.Footer, false);
			form.Controls.Add(layout);
			windowInfo.Window = form;
			// SoundFile is never played here, though Infragistics plays it.
			if (info.Sound == SoundEvents.Beep)
				System.Media.SystemSounds.Beep.Play();
			else if (info.Sound == SoundEvents.Asterisk)
				System.Media.SystemSounds.Asterisk.Play();
			else if (info.Sound == SoundEvents.Exclamation)
				System.Media.SystemSounds.Exclamation.Play();
			else if (info.Sound == SoundEvents.Hand)
				System.Media.SystemSounds.Hand.Play();
			else if (info.Sound == SoundEvents.Question)
				System.Media.SystemSounds.Question.Play();
			if (AutoClose != DefaultableBoolean.False && AutoCloseDelay > 0)
			{
				var timer = new Timer { Interval = AutoCloseDelay };
				timer.Tick += (s, e) => { timer.Dispose(); if (!form.IsDisposed) form.Close(); };
				timer.Start();
			}
			form.Show();
			return windowInfo;
		}

		private void AddPart(FlowLayoutPanel layout, UltraDesktopAlertWindowInfo windowInfo, string text, DefaultableBoolean asLink, DesktopAlertLinkType type, bool bold)
		{
			if (string.IsNullOrEmpty(text))
				return;
			Label label;
			if (asLink == DefaultableBoolean.True)
			{
				var link = new LinkLabel { Text = text, AutoSize = true, MaximumSize = new Size(FixedSize.Width - 24, 0) };
				link.LinkClicked += (s, e) =>
				{
					var args = new DesktopAlertLinkClickedEventArgs(windowInfo, type, text);
					DesktopAlertLinkClicked?.Invoke(this, args);
					if (args.CloseWindow)
						windowInfo.Close();
				};
				label = link;
			}
			else
				label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(FixedSize.Width - 24, 0) };
			if (bold)
				label.Font = new Font(label.Font, FontStyle.Bold);
			layout.Controls.Add(label);
		}
	}
}
