// Stand-in for the Infragistics WinForms suite (Infragistics.Win): appearances, fonts and the common enums.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default = 0, True = 1, False = 2 }
	public enum Alpha { Default = 0, UseAlphaLevel = 1, Opaque = 2, Transparent = 3 }
	public enum GradientStyle { Default = 0, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular, VerticalBump, HorizontalBump, GlassTop37, GlassTop50 }
	public enum GradientAlignment { Default = 0, Element, Client, Form, Container }
	public enum HAlign { Default = 0, Left, Center, Right }
	public enum VAlign { Default = 0, Top, Middle, Bottom }
	public enum TextTrimming { Default = 0, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
	public enum UIElementBorderStyle { Default = 0, None, Dotted, Dashed, Solid, Inset, Raised, InsetSoft, RaisedSoft, Etched, Rounded1, Rounded1Etched, Rounded4, Rounded4Thick, TwoColor, WindowsVista }
	public enum UIElementButtonStyle { Default = 0, Flat, Button, Button3D, Button3DMed, Borderless, FlatBorderless, PopupBorderless, PopupSoftBorderless, WindowsXPCommandButton, WindowsVistaButton, Office2007RibbonButton, Office2010Button, Office2013Button, ScenicRibbonButton, FormCaptionAreaButtonUltra }
	public enum HeaderStyle { Default = 0, Standard, XPThemed, WindowsXPCommand, WindowsVista, Office2007, Office2010, Office2013 }
	public enum EditCheckStyle { Default = 0, Check, Button, Toggle, Custom }
	public enum DropDownStyle { Default = 0, DropDown, DropDownList }
	public enum AutoCompleteMode { Default = 0, None, Append, Suggest, SuggestAppend }
	public enum SoundEvents { Default = 0, None, Beep, Asterisk, Exclamation, Hand, Question }
	public enum ToolTipDisplayStyle { Default = 0, Standard, BalloonTip, Office2007, WindowsVista }
	public enum UIElementButtonState { Default = 0, Normal, MouseOver, Pressed, Selected, Disabled }
	public enum ScaleImage { Default = 0, Never, Always, OnlyWhenNeeded }
	public enum ImageBackgroundStyle { Default = 0, Centered, Stretched, Tiled }

	/// <summary>An integer that may be left at the control's default.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public struct DefaultableInteger
	{
		private readonly int value;
		private readonly bool isSet;

		public DefaultableInteger(int value)
		{
			this.value = value;
			isSet = true;
		}

		public static DefaultableInteger Default => new DefaultableInteger();

		public bool IsDefault => !isSet;

		public int Value => value;

		public static implicit operator DefaultableInteger(int value) => new DefaultableInteger(value);

		public override string ToString() => isSet ? value.ToString() : "Default";
	}

	/// <summary>Font settings of an appearance; unset parts take the control's font.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class FontData
	{
		public DefaultableBoolean Bold { get; set; }
		public DefaultableBoolean Italic { get; set; }
		public DefaultableBoolean Underline { get; set; }
		public DefaultableBoolean Strikeout { get; set; }
		public string Name { get; set; }
		public float SizeInPoints { get; set; }

		private static DefaultableBoolean Parse(string value)
		{
			DefaultableBoolean result;
			return Enum.TryParse(value, true, out result) ? result : DefaultableBoolean.Default;
		}

		public string BoldAsString { get { return Bold.ToString(); } set { Bold = Parse(value); } }
		public string ItalicAsString { get { return Italic.ToString(); } set { Italic = Parse(value); } }
		public string UnderlineAsString { get { return Underline.ToString(); } set { Underline = Parse(value); } }
		public string StrikeoutAsString { get { return Strikeout.ToString(); } set { Strikeout = Parse(value); } }

		public bool ShouldSerialize() => Bold != 0 || Italic != 0 || Underline != 0 || Strikeout != 0 || Name != null || SizeInPoints != 0;

		public void Reset()
		{
			Bold = Italic = Underline = Strikeout = DefaultableBoolean.Default;
			Name = null;
			SizeInPoints = 0;
		}

		/// <summary>Builds the font these settings give over the base font.</summary>
		public Font CreateFont(Font baseFont)
		{
			if (baseFont == null)
				baseFont = Control.DefaultFont;
			FontStyle style = baseFont.Style;
			style = Apply(style, FontStyle.Bold, Bold);
			style = Apply(style, FontStyle.Italic, Italic);
			style = Apply(style, FontStyle.Underline, Underline);
			style = Apply(style, FontStyle.Strikeout, Strikeout);
			return new Font(string.IsNullOrEmpty(Name) ? baseFont.FontFamily.Name : Name, SizeInPoints > 0 ? SizeInPoints : baseFont.SizeInPoints, style);
		}

		private static FontStyle Apply(FontStyle style, FontStyle flag, DefaultableBoolean value)
		{
			if (value == DefaultableBoolean.True)
				return style | flag;
			if (value == DefaultableBoolean.False)
				return style & ~flag;
			return style;
		}

		public void MergeInto(FontData target)
		{
			if (target.Bold == 0) target.Bold = Bold;
			if (target.Italic == 0) target.Italic = Italic;
			if (target.Underline == 0) target.Underline = Underline;
			if (target.Strikeout == 0) target.Strikeout = Strikeout;
			if (target.Name == null) target.Name = Name;
			if (target.SizeInPoints == 0) target.SizeInPoints = SizeInPoints;
		}
	}

	/// <summary>Resolved look of an element: the values of the appearances that apply, merged.</summary>
	public struct AppearanceData
	{
		public Color BackColor;
		public Color BackColor2;
		public Color ForeColor;
		public Color BorderColor;
		public Image Image;
		public HAlign TextHAlign;
		public VAlign TextVAlign;
		public FontData FontData;
	}

	[Flags]
	public enum AppearancePropFlags : long
	{
		BackColor = 1, BackColor2 = 2, ForeColor = 4, BorderColor = 8, Image = 16, FontData = 32, TextHAlign = 64, TextVAlign = 128, AllRender = 255
	}

	/// <summary>Base of appearances: colours, image, font and alignment of an element.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class AppearanceBase : KeyedSubObjectBase, ICloneable
	{
		private FontData fontData;

		/// <summary>
		/// Only Reset raises this in this stub, and setting any property below raises nothing. In
		/// the library, changing an appearance property notifies the objects that use the
		/// appearance, so they repaint.
		/// </summary>
		public event EventHandler Changed;

		protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color BackColorDisabled { get; set; }
		public Color BackColorDisabled2 { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public GradientAlignment BackGradientAlignment { get; set; }
		public Color ForeColor { get; set; }
		public Color ForeColorDisabled { get; set; }
		public Color BorderColor { get; set; }
		public Color BorderColor2 { get; set; }
		public Color BorderColor3DBase { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public object Image { get; set; }
		public Image ImageBackground { get; set; }
		public ImageBackgroundStyle ImageBackgroundStyle { get; set; }
		public HAlign ImageHAlign { get; set; }
		public VAlign ImageVAlign { get; set; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public TextTrimming TextTrimming { get; set; }
		public Cursor Cursor { get; set; }
		public short AlphaLevel { get; set; }
		public Alpha ImageAlpha { get; set; }
		public Alpha BackColorAlpha { get; set; }
		public Alpha ForegroundAlpha { get; set; }
		public Alpha BorderAlpha { get; set; }
		public Alpha ThemedElementAlpha { get; set; }

		public FontData FontData => fontData ?? (fontData = new FontData());

		public string TextHAlignAsString
		{
			get { return TextHAlign.ToString(); }
			set { HAlign v; TextHAlign = Enum.TryParse(value, true, out v) ? v : HAlign.Default; }
		}

		public string TextVAlignAsString
		{
			get { return TextVAlign.ToString(); }
			set { VAlign v; TextVAlign = Enum.TryParse(value, true, out v) ? v : VAlign.Default; }
		}

		/// <summary>Image as a picture: an Image is returned, an image-list index is resolved through the list.</summary>
		public Image GetImage(ImageList imageList)
		{
			if (Image is Image)
				return (Image)Image;
			if (imageList != null && Image is int && (int)Image >= 0 && (int)Image < imageList.Images.Count)
				return imageList.Images[(int)Image];
			if (imageList != null && Image is string && imageList.Images.ContainsKey((string)Image))
				return imageList.Images[(string)Image];
			return null;
		}

		public bool HasFontData => fontData != null && fontData.ShouldSerialize();

		public virtual void Reset()
		{
			BackColor = BackColor2 = BackColorDisabled = BackColorDisabled2 = ForeColor = ForeColorDisabled = BorderColor = BorderColor2 = BorderColor3DBase = Color.Empty;
			BackGradientStyle = GradientStyle.Default;
			BackGradientAlignment = GradientAlignment.Default;
			BorderStyle = UIElementBorderStyle.Default;
			Image = null;
			ImageBackground = null;
			ImageHAlign = TextHAlign = HAlign.Default;
			ImageVAlign = TextVAlign = VAlign.Default;
			TextTrimming = TextTrimming.Default;
			Cursor = null;
			AlphaLevel = 0;
			ImageAlpha = BackColorAlpha = ForegroundAlpha = BorderAlpha = ThemedElementAlpha = Alpha.Default;
			fontData?.Reset();
			OnChanged();
		}

		/// <summary>Copies the values set here into the target where the target has none.</summary>
		public void MergeData(ref AppearanceData data)
		{
			if (data.BackColor.IsEmpty) data.BackColor = BackColor;
			if (data.BackColor2.IsEmpty) data.BackColor2 = BackColor2;
			if (data.ForeColor.IsEmpty) data.ForeColor = ForeColor;
			if (data.BorderColor.IsEmpty) data.BorderColor = BorderColor;
			if (data.Image == null) data.Image = Image as Image;
			if (data.TextHAlign == HAlign.Default) data.TextHAlign = TextHAlign;
			if (data.TextVAlign == VAlign.Default) data.TextVAlign = TextVAlign;
			if (fontData != null)
			{
				if (data.FontData == null)
					data.FontData = new FontData();
				fontData.MergeInto(data.FontData);
			}
		}

		/// <summary>Copies the values set here onto a WinForms control.</summary>
		public void ApplyTo(Control control)
		{
			if (control == null)
				return;
			if (!BackColor.IsEmpty && BackColor != Color.Transparent) control.BackColor = BackColor;
			if (!ForeColor.IsEmpty) control.ForeColor = ForeColor;
			if (HasFontData) control.Font = FontData.CreateFont(control.Font);
			if (Cursor != null) control.Cursor = Cursor;
		}

		public virtual object Clone()
		{
			var clone = (AppearanceBase)MemberwiseClone();
			clone.fontData = null;
			fontData?.MergeInto(clone.FontData);
			return clone;
		}
	}

	/// <summary>An appearance object that controls and sub-objects hold.</summary>
	public class Appearance : AppearanceBase
	{
		public Appearance() { }

		public Appearance(string key)
		{
			Key = key;
		}
	}

	/// <summary>Named appearances of a control.</summary>
	public class AppearancesCollection : KeyedSubObjectsCollectionBase<AppearanceBase>
	{
		public AppearanceBase Add(string key)
		{
			var appearance = new Appearance(key);
			Add(appearance);
			return appearance;
		}
	}
}
