using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Label of the program's dialogs. It is a LinkLabel underneath: with a link <see cref="Style"/> the whole
	/// text is one link and LinkClicked is raised, otherwise it paints as a plain label.
	/// </summary>
	public class Label : LinkLabel
	{
		#region Constructors

		public Label()
		{
			base.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			ApplyStyle();
		}

		#endregion

		#region Properties

		/// <summary>When the link text is underlined.</summary>
		[DefaultValue(CitaviLinkBehavior.HoverUnderline)]
		public new CitaviLinkBehavior LinkBehavior
		{
			get { return (CitaviLinkBehavior)base.LinkBehavior; }
			set { base.LinkBehavior = (System.Windows.Forms.LinkBehavior)value; }
		}

		LabelStyle _style = LabelStyle.Default;

		[DefaultValue(LabelStyle.Default)]
		public LabelStyle Style
		{
			get { return _style; }
			set
			{
				if (_style == value) return;
				_style = value;
				ApplyStyle();
			}
		}

		bool _showFocusRectangle = true;

		[DefaultValue(true)]
		public bool ShowFocusRectangle
		{
			get { return _showFocusRectangle; }
			set { _showFocusRectangle = value; Invalidate(); }
		}

		bool IsLink
		{
			get { return IsLinkStyle(_style); }
		}

		protected override bool ShowFocusCues
		{
			get { return _showFocusRectangle && base.ShowFocusCues; }
		}

		#endregion

		#region Methods

		static bool IsLinkStyle(LabelStyle style)
		{
			switch (style)
			{
				case LabelStyle.Link:
				case LabelStyle.LinkButton:
				case LabelStyle.LinkLabel:
				case LabelStyle.LinkLabelStyle:
				case LabelStyle.SmallLink:
				case LabelStyle.HyperLink:
				case LabelStyle.Hyperlink:
				case LabelStyle.TitleHyperlink:
				case LabelStyle.Url:
				case LabelStyle.UrlBold:
					return true;
			}
			return false;
		}

		static float FontScale(LabelStyle style)
		{
			switch (style)
			{
				case LabelStyle.Title:
				case LabelStyle.TitleLabel:
				case LabelStyle.TitleInvalid:
				case LabelStyle.LabelTitle1:
				case LabelStyle.PageTitle:
				case LabelStyle.FormTitle:
				case LabelStyle.DialogHeader:
				case LabelStyle.Wizard:
				case LabelStyle.Header1:
				case LabelStyle.Heading1:
				case LabelStyle.Heading01:
				case LabelStyle.InformationHeading1:
					return 1.35f;
				case LabelStyle.TitleLarge:
				case LabelStyle.Big:
				case LabelStyle.BoldHuge:
				case LabelStyle.LabelBig:
				case LabelStyle.Large:
				case LabelStyle.LargeFont:
				case LabelStyle.LargeSingleLine7:
					return 1.6f;
				case LabelStyle.Header:
				case LabelStyle.Header2:
				case LabelStyle.HeadLine:
				case LabelStyle.Headline2:
				case LabelStyle.Heading:
				case LabelStyle.Heading2:
				case LabelStyle.HeadingH2:
				case LabelStyle.H2:
					return 1.15f;
				case LabelStyle.Small:
				case LabelStyle.SmallLink:
				case LabelStyle.Hint:
					return 0.9f;
			}
			return 1f;
		}

		static bool IsBold(LabelStyle style)
		{
			switch (style)
			{
				case LabelStyle.Bold:
				case LabelStyle.Bold2:
				case LabelStyle.BoldHuge:
				case LabelStyle.Strong:
				case LabelStyle.CaptionBold:
				case LabelStyle.ContentTL_Bold:
				case LabelStyle.GroupTitle:
				case LabelStyle.ControlTitle:
				case LabelStyle.SectionHeader:
				case LabelStyle.StatementHeadline:
				case LabelStyle.Subhead:
				case LabelStyle.Subheading:
				case LabelStyle.Subheadline:
				case LabelStyle.Subtitle:
				case LabelStyle.ToolWindowSubTitle:
				case LabelStyle.Heading3:
				case LabelStyle.Heading6:
				case LabelStyle.H3:
				case LabelStyle.UrlBold:
					return true;
			}
			return FontScale(style) > 1.1f;
		}

		void ApplyStyle()
		{
			var baseFont = Parent != null ? Parent.Font : Control.DefaultFont;
			var scale = FontScale(_style);
			var fontStyle = IsBold(_style) ? FontStyle.Bold : FontStyle.Regular;
			if (scale != 1f || fontStyle != FontStyle.Regular) Font = new Font(baseFont.FontFamily, baseFont.Size * scale, fontStyle);
			else ResetFont();

			if (_style == LabelStyle.Gray || _style == LabelStyle.Hint || _style == LabelStyle.InstructionText) ForeColor = SystemColors.GrayText;
			else if (_style == LabelStyle.TitleInvalid) ForeColor = Color.Firebrick;

			UpdateLinkArea();
			TabStop = IsLink;
		}

		static readonly FieldInfo SortedLinks = typeof(LinkLabel).GetField("sorted_links", BindingFlags.Instance | BindingFlags.NonPublic);

		void UpdateLinkArea()
		{
			LinkArea = IsLink ? new LinkArea(0, Text == null ? 0 : Text.Length) : new LinkArea(0, 0);
			// Mono's LinkLabel sorts its links only for a text that is not empty, yet looks the mouse and focus up in them always.
			if (SortedLinks != null && SortedLinks.GetValue(this) == null) SortedLinks.SetValue(this, new Link[0]);
			Cursor = IsLink ? Cursors.Hand : Cursors.Default;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			UpdateLinkArea();
		}

		protected override void OnParentFontChanged(EventArgs e)
		{
			base.OnParentFontChanged(e);
			ApplyStyle();
		}

		/// <summary>Raised after the label has painted itself (Mono's LinkLabel raises no Paint).</summary>
		public new event PaintEventHandler Paint;

		bool _hovered;

		/// <summary>
		/// Draws the image in the client area at ImageAlign and the text within the padding at TextAlign, a link
		/// in the link colour (underlined as LinkBehavior says), then raises Paint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			InvokePaintBackground(this, e);
			var bounds = ClientRectangle;
			if (Image != null)
				e.Graphics.DrawImage(Image, new Rectangle((int)((bounds.Width - Image.Width) * Share(ImageAlign, 0x111, 0x444)), (int)((bounds.Height - Image.Height) * Share(ImageAlign, 0x7, 0x700)), Image.Width, Image.Height));
			var textBounds = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top, bounds.Width - Padding.Horizontal, bounds.Height - Padding.Vertical);
			var horizontal = Share(TextAlign, 0x111, 0x444);
			var vertical = Share(TextAlign, 0x7, 0x700);
			var flags = TextFormatFlags.WordBreak | TextFormatFlags.NoClipping | (UseMnemonic ? TextFormatFlags.Default : TextFormatFlags.NoPrefix)
				| (horizontal == 0 ? TextFormatFlags.Left : horizontal == 1 ? TextFormatFlags.Right : TextFormatFlags.HorizontalCenter)
				| (vertical == 0 ? TextFormatFlags.Top : vertical == 1 ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter);
			var underline = IsLink && (LinkBehavior == CitaviLinkBehavior.AlwaysUnderline || (_hovered && LinkBehavior != CitaviLinkBehavior.NeverUnderline));
			using (var font = underline ? new Font(Font, Font.Style | FontStyle.Underline) : null)
				TextRenderer.DrawText(e.Graphics, Text, font ?? Font, textBounds, !Enabled ? (IsLink ? DisabledLinkColor : SystemColors.GrayText) : IsLink ? LinkColor : ForeColor, flags);
			if (Focused && ShowFocusCues) ControlPaint.DrawFocusRectangle(e.Graphics, textBounds);
			Paint?.Invoke(this, e);
		}

		/// <summary>Where along the free space an alignment puts its content: 0 for the near side (its bits in
		/// <paramref name="near"/>), 1 for the far side, 0.5 for the middle.</summary>
		static float Share(ContentAlignment alignment, int near, int far)
		{
			return ((int)alignment & near) != 0 ? 0 : ((int)alignment & far) != 0 ? 1 : 0.5f;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			_hovered = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			_hovered = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		#endregion
	}
}
