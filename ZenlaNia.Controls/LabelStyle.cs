namespace ZenlaNia.Controls
{
	/// <summary>
	/// Look of a <see cref="Label"/>. The link styles make the whole text a link that raises LinkClicked;
	/// the title and heading styles enlarge or embolden the font; the rest keep the plain label font.
	/// </summary>
	public enum LabelStyle
	{
		Default, Normal, None, Native, PlainText, NormalTextTransparent, TextBox, Form, Dialog, Grid, LabelControl, TreeNode, Unselectable, Active, BackColor, Gray, Hint, Small, OptionText, InstructionText, LeftBottom, ContentTL, ContentTL_Bold,
		Bold, Bold2, Strong, CaptionBold, GroupTitle, ControlTitle, Subhead, Subheading, Subheadline, Subtitle, ToolWindowSubTitle, SectionHeader, StatementHeadline,
		Title, TitleLabel, TitleSmall, TitleLarge, TitleInvalid, LabelTitle1, PageTitle, FormTitle, FormCaption, DialogHeader, Wizard,
		Header, Header1, Header2, HeadLine, Headline2, Heading, Heading01, Heading1, Heading2, Heading3, Heading6, HeadingH2, H2, H3, InformationHeading1,
		Big, BoldHuge, LabelBig, Large, LargeFont, LargeSingleLine7,
		Link, LinkButton, LinkLabel, LinkLabelStyle, SmallLink, HyperLink, Hyperlink, TitleHyperlink, Url, UrlBold
	}
}

namespace ZenlaNia.Controls
{
	/// <summary>When the text of a <see cref="Label"/> link is underlined (the values of the WinForms link behaviour).</summary>
	public enum CitaviLinkBehavior
	{
		SystemDefault, AlwaysUnderline, HoverUnderline, NeverUnderline
	}
}
