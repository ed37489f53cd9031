// Stand-in for the Infragistics WinForms suite (Infragistics.Win): element tree, draw and creation filters, embeddable editors.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	[Flags]
	public enum DrawPhase
	{
		None = 0,
		BeforeDrawElement = 1, BeforeDrawBackColor = 2, AfterDrawBackColor = 4, BeforeDrawImageBackground = 8, AfterDrawImageBackground = 16,
		BeforeDrawTheme = 32, AfterDrawTheme = 64, BeforeDrawImage = 128, AfterDrawImage = 256, BeforeDrawBorders = 512, AfterDrawBorders = 1024,
		BeforeDrawForeground = 2048, AfterDrawForeground = 4096, BeforeDrawChildElements = 8192, AfterDrawChildElements = 16384,
		BeforeDrawFocus = 32768, AfterDrawFocus = 65536, AfterDrawElement = 131072, AfterDrawElements = 262144
	}

	/// <summary>What a draw filter gets while an element paints.</summary>
	public struct UIElementDrawParams
	{
		private readonly UIElement element;
		private readonly Graphics graphics;
		/// <summary>The element's resolved look; a draw filter may change it or pass it on by reference.</summary>
		public AppearanceData AppearanceData;

		public UIElementDrawParams(UIElement element, Graphics graphics)
		{
			this.element = element;
			this.graphics = graphics;
			AppearanceData = new AppearanceData();
			element?.ResolveAppearance(ref AppearanceData);
		}

		public UIElement Element => element;
		public Graphics Graphics => graphics;

		public Font Font => AppearanceData.FontData != null ? AppearanceData.FontData.CreateFont(element?.Control?.Font) : (element?.Control?.Font ?? Control.DefaultFont);

		public Brush BackBrush => new SolidBrush(AppearanceData.BackColor.IsEmpty ? (element?.Control?.BackColor ?? SystemColors.Window) : AppearanceData.BackColor);

		public Brush TextBrush => new SolidBrush(AppearanceData.ForeColor.IsEmpty ? (element?.Control?.ForeColor ?? SystemColors.ControlText) : AppearanceData.ForeColor);

		public void DrawBackColor(Rectangle rect)
		{
			using (var brush = BackBrush)
				graphics.FillRectangle(brush, rect);
		}

		/// <summary>Fills rect with the given look's back colour (a gradient to BackColor2 when it has one), clipped to clipRect.</summary>
		public void DrawBackColor(ref AppearanceData appearance, Rectangle rect, Rectangle clipRect, bool fillWithBackColor)
		{
			if (!fillWithBackColor || rect.Width <= 0 || rect.Height <= 0)
				return;
			var back = appearance.BackColor.IsEmpty ? (element?.Control?.BackColor ?? SystemColors.Window) : appearance.BackColor;
			var state = graphics.Save();
			graphics.SetClip(clipRect, System.Drawing.Drawing2D.CombineMode.Intersect);
			using (Brush brush = appearance.BackColor2.IsEmpty ? (Brush)new SolidBrush(back) : new System.Drawing.Drawing2D.LinearGradientBrush(rect, back, appearance.BackColor2, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
				graphics.FillRectangle(brush, rect);
			graphics.Restore(state);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Rectangle rect) =>
			DrawBorders(borderStyle, sides, AppearanceData.BorderColor.IsEmpty ? SystemColors.ControlDark : AppearanceData.BorderColor, rect, rect);

		/// <summary>Draws the given sides of rect in borderColor, clipped to clipRect.</summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Color borderColor, Rectangle rect, Rectangle clipRect)
		{
			if (borderStyle == UIElementBorderStyle.None)
				return;
			var state = graphics.Save();
			graphics.SetClip(clipRect, System.Drawing.Drawing2D.CombineMode.Intersect);
			using (var pen = new Pen(borderColor))
			{
				if ((sides & Border3DSide.Top) != 0) graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
				if ((sides & Border3DSide.Bottom) != 0) graphics.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
				if ((sides & Border3DSide.Left) != 0) graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
				if ((sides & Border3DSide.Right) != 0) graphics.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
			}
			graphics.Restore(state);
		}

		public void DrawImage(Image image, Rectangle rect, bool disabled, ImageAttributesHolder imageAttributes)
		{
			if (image == null)
				return;
			if (disabled)
				ControlPaint.DrawImageDisabled(graphics, image, rect.X, rect.Y, Color.Transparent);
			else
				graphics.DrawImage(image, rect);
		}

		public void DrawImage(Image image, Rectangle rect, bool disabled) => DrawImage(image, rect, disabled, null);

		public void DrawString(Rectangle rect, string text, bool vertical, bool wrap)
		{
			using (var brush = TextBrush)
			using (var format = new StringFormat { Trimming = StringTrimming.EllipsisCharacter })
			{
				format.Alignment = AppearanceData.TextHAlign == HAlign.Center ? StringAlignment.Center : AppearanceData.TextHAlign == HAlign.Right ? StringAlignment.Far : StringAlignment.Near;
				format.LineAlignment = AppearanceData.TextVAlign == VAlign.Middle ? StringAlignment.Center : AppearanceData.TextVAlign == VAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
				if (!wrap)
					format.FormatFlags |= StringFormatFlags.NoWrap;
				if (vertical)
					format.FormatFlags |= StringFormatFlags.DirectionVertical;
				graphics.DrawString(text ?? string.Empty, Font, brush, rect, format);
			}
		}

		/// <summary>Draws a small arrow (a scroll button glyph) centred on a point.</summary>
		public void DrawArrowIndicator(ScrollButton direction, Point center, UIElementButtonState state)
		{
			var rect = new Rectangle(center.X - 5, center.Y - 5, 10, 10);
			ControlPaint.DrawScrollButton(graphics, rect, direction, state == UIElementButtonState.Disabled ? ButtonState.Inactive : state == UIElementButtonState.Pressed ? ButtonState.Pushed : ButtonState.Flat);
		}

		/// <summary>Draws the arrow centred in a rectangle.</summary>
		public void DrawArrowIndicator(ScrollButton direction, Rectangle rect, UIElementButtonState state) =>
			DrawArrowIndicator(direction, new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2), state);

		/// <summary>The glyph of a standard (system-drawn) radio button.</summary>
		public static GlyphInfoBase StandardRadioButtonGlyphInfo { get; } = new GlyphInfoBase(FlatStyle.Standard);
	}

	/// <summary>How a check or radio glyph is drawn: the WinForms button style that draws it.</summary>
	public class GlyphInfoBase
	{
		public GlyphInfoBase(FlatStyle flatStyle) { FlatStyle = flatStyle; }

		public FlatStyle FlatStyle { get; }
	}

	/// <summary>Wraps image attributes passed on to image drawing.</summary>
	public class ImageAttributesHolder
	{
		public System.Drawing.Imaging.ImageAttributes Attributes { get; set; }
	}

	/// <summary>Lets an application draw elements itself at chosen phases.</summary>
	public interface IUIElementDrawFilter
	{
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
	}

	/// <summary>Lets an application change the child elements an element creates.</summary>
	public interface IUIElementCreationFilter
	{
		void AfterCreateChildElements(UIElement parent);
		bool BeforeCreateChildElements(UIElement parent);
	}

	public class UIElementEventArgs : EventArgs
	{
		public UIElementEventArgs(UIElement element)
		{
			Element = element;
		}

		public UIElement Element { get; }
	}

	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

	public class UIElementsCollection : SubObjectsCollectionBase<UIElement>
	{
	}

	/// <summary>A rectangle of a control with a meaning (a cell, a header, a button...) and a context object.</summary>
	public class UIElement : IDisposable
	{
		private UIElementsCollection childElements;
		private Control control;

		public UIElement(UIElement parent)
		{
			Parent = parent;
		}

		public UIElement(UIElement parent, Control control, object context) : this(parent)
		{
			this.control = control;
			Context = context;
		}

		public UIElement Parent { get; protected internal set; }

		public Rectangle Rect { get; set; }

		public virtual Rectangle RectInsideBorders => Rect;

		public Rectangle ClipRect => Rect;

		/// <summary>The row, node or item the element belongs to, when it is selectable.</summary>
		public ISelectableItem SelectableItem => GetContext(typeof(ISelectableItem), true) as ISelectableItem;

		/// <summary>True when the whole element lies inside its control's client area.</summary>
		public bool IsFullyVisible
		{
			get
			{
				var c = Control;
				return c != null && c.ClientRectangle.Contains(Rect);
			}
		}

		public virtual object Context { get; protected set; }

		public virtual Control Control => control ?? Parent?.Control;

		public UIElementsCollection ChildElements => childElements ?? (childElements = new UIElementsCollection());

		public bool HasChildElements => childElements != null && childElements.Count > 0;

		public virtual Cursor Cursor => null;

		public bool IsMouseOver
		{
			get
			{
				var c = Control;
				return c != null && !c.IsDisposed && Rect.Contains(c.PointToClient(Control.MousePosition));
			}
		}

		private bool? enabled;

		/// <summary>False draws and treats the element as disabled; unset, the control's state applies.</summary>
		public virtual bool Enabled
		{
			get { return enabled ?? (Control == null || Control.Enabled); }
			set { enabled = value; Invalidate(); }
		}

		/// <summary>Gives the tool tip shown over this element.</summary>
		public IToolTipItem ToolTipItem { get; set; }

		/// <summary>Paints the element with the graphics of the given draw parameters.</summary>
		public void DrawElement(ref UIElementDrawParams drawParams) => Draw(drawParams.Graphics);

		public virtual void Invalidate()
		{
			var c = Control;
			if (c != null && !c.IsDisposed)
				c.Invalidate(Rect);
		}

		/// <summary>The nearest context of the given type, looking at this element and then up through its parents.</summary>
		public object GetContext(Type type, bool checkParentElementContexts)
		{
			for (var e = this; e != null; e = checkParentElementContexts ? e.Parent : null)
			{
				var context = e.Context;
				if (context != null && (type == null || type.IsInstanceOfType(context)))
					return context;
			}
			return null;
		}

		public object GetContext(Type type) => GetContext(type, false);

		public UIElement GetAncestor(Type type)
		{
			for (var e = Parent; e != null; e = e.Parent)
			{
				if (type.IsInstanceOfType(e))
					return e;
			}
			return null;
		}

		public UIElement GetDescendant(Type type) => GetDescendant(type, null);

		public UIElement GetDescendant(Type type, object context)
		{
			if (childElements == null)
				return null;
			foreach (var child in childElements)
			{
				if (type.IsInstanceOfType(child) && (context == null || Equals(child.Context, context)))
					return child;
				var found = child.GetDescendant(type, context);
				if (found != null)
					return found;
			}
			return null;
		}

		public UIElement ElementFromPoint(Point point)
		{
			if (!Rect.Contains(point))
				return null;
			if (childElements != null)
			{
				foreach (var child in childElements)
				{
					var hit = child.ElementFromPoint(point);
					if (hit != null)
						return hit;
				}
			}
			return this;
		}

		public virtual void ResolveAppearance(ref AppearanceData appData) { }

		/// <summary>Paints the element: background, borders, then foreground, then the children; draw filters of the owning control may take over a phase.</summary>
		public void Draw(Graphics graphics)
		{
			var drawParams = new UIElementDrawParams(this, graphics);
			var filter = (Control as IProvideDrawFilter)?.DrawFilter;
			DrawPhase phases = filter != null ? filter.GetPhasesToFilter(ref drawParams) : DrawPhase.None;
			if (Phase(filter, phases, DrawPhase.BeforeDrawElement, ref drawParams))
				return;
			if (!Phase(filter, phases, DrawPhase.BeforeDrawBackColor, ref drawParams))
				DrawBackColor(ref drawParams);
			Phase(filter, phases, DrawPhase.AfterDrawBackColor, ref drawParams);
			if (!Phase(filter, phases, DrawPhase.BeforeDrawImageBackground, ref drawParams))
				DrawImageBackground(ref drawParams);
			Phase(filter, phases, DrawPhase.AfterDrawImageBackground, ref drawParams);
			if (!Phase(filter, phases, DrawPhase.BeforeDrawBorders, ref drawParams))
				DrawBorders(ref drawParams);
			if (!Phase(filter, phases, DrawPhase.BeforeDrawForeground, ref drawParams))
				DrawForeground(ref drawParams);
			if (!Phase(filter, phases, DrawPhase.BeforeDrawChildElements, ref drawParams) && childElements != null)
			{
				foreach (var child in childElements)
					child.Draw(graphics);
			}
			Phase(filter, phases, DrawPhase.AfterDrawElement, ref drawParams);
		}

		private static bool Phase(IUIElementDrawFilter filter, DrawPhase phases, DrawPhase phase, ref UIElementDrawParams drawParams)
		{
			return filter != null && (phases & phase) != 0 && filter.DrawElement(phase, ref drawParams);
		}

		protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if (!drawParams.AppearanceData.BackColor.IsEmpty)
				drawParams.DrawBackColor(Rect);
		}

		protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams) { }

		protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBorders(BorderStyle, Border3DSide.All, Rect);
		}

		protected virtual void DrawForeground(ref UIElementDrawParams drawParams) { }

		public virtual UIElementBorderStyle BorderStyle => UIElementBorderStyle.None;

		protected virtual bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement) => false;

		protected virtual bool OnMouseUp(MouseEventArgs e) => false;

		protected virtual void OnMouseMove(MouseEventArgs e) { }

		protected virtual void OnMouseEnter() { }

		protected virtual void OnMouseLeave() { }

		protected virtual bool OnDoubleClick(bool adjustableArea) => false;

		public virtual void Dispose()
		{
			if (childElements != null)
			{
				foreach (var child in childElements.All)
					child.Dispose();
				childElements.Clear();
			}
		}
	}

	/// <summary>Text and place of a tool tip.</summary>
	public class ToolTipInfo
	{
		public ToolTipInfo(Point location) { Location = location; }
		public Point Location { get; set; }
		public string ToolTipText { get; set; }
		public string Title { get; set; }
		public Image ToolTipImage { get; set; }
		public ToolTipDisplayStyle DisplayStyle { get; set; }
	}

	/// <summary>Gives the tool tip of an element.</summary>
	public interface IToolTipItem
	{
		ToolTipInfo GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault);
	}

	/// <summary>Something that can be selected in a control (a row, a node, an item).</summary>
	public interface ISelectableItem
	{
	}

	/// <summary>Element showing an image and a text, optionally as a button or check box.</summary>
	public class ImageAndTextUIElement : UIElement
	{
		public ImageAndTextUIElement(UIElement parent) : base(parent) { }
		public Image Image { get; set; }
		public string Text { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();

		public override void ResolveAppearance(ref AppearanceData appData) => Appearance.MergeData(ref appData);

		/// <summary>The text part of an image-and-text element.</summary>
		public class ImageAndTextDependentTextUIElement : DependentTextUIElement
		{
			public ImageAndTextDependentTextUIElement(UIElement parent, string text) : base(parent, text) { }
		}

		/// <summary>The image part of an image-and-text element.</summary>
		public class ImageAndTextDependentImageUIElement : ImageUIElement
		{
			public ImageAndTextDependentImageUIElement(UIElement parent, Image image) : base(parent, image) { }
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			var rect = Rect;
			if (Image != null)
			{
				drawParams.DrawImage(Image, new Rectangle(rect.X, rect.Y + (rect.Height - Image.Height) / 2, Image.Width, Image.Height), !Enabled);
				rect = Rectangle.FromLTRB(rect.X + Image.Width + 2, rect.Y, rect.Right, rect.Bottom);
			}
			drawParams.DrawString(rect, Text, false, false);
		}
	}

	/// <summary>A button showing an image and a text; pressing it raises ElementClick.</summary>
	public class ImageAndTextButtonUIElement : ImageAndTextUIElement
	{
		public ImageAndTextButtonUIElement(UIElement parent) : base(parent) { }

		public UIElementButtonStyle Style { get; set; }

		public event UIElementEventHandler ElementClick;

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (!Enabled || e.Button != MouseButtons.Left)
				return false;
			ElementClick?.Invoke(this, new UIElementEventArgs(this));
			return true;
		}
	}

	public class DependentTextUIElement : TextUIElement
	{
		public DependentTextUIElement(UIElement parent, string text) : base(parent, text) { }
	}

	/// <summary>Element of a check box glyph; CheckState is what it shows.</summary>
	public class CheckBoxUIElement : UIElement
	{
		public CheckBoxUIElement(UIElement parent) : base(parent) { }
		public CheckState CheckState { get; set; }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			ControlPaint.DrawCheckBox(drawParams.Graphics, Rect, CheckState == CheckState.Checked ? ButtonState.Checked : CheckState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal);
		}
	}

	public class ButtonUIElement : UIElement
	{
		public ButtonUIElement(UIElement parent) : base(parent) { }

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			ControlPaint.DrawBorder3D(drawParams.Graphics, Rect, Border3DStyle.Raised);
		}
	}

	/// <summary>Implemented by controls that accept a draw filter.</summary>
	public interface IProvideDrawFilter
	{
		IUIElementDrawFilter DrawFilter { get; }
	}

	/// <summary>An element that shows text.</summary>
	public class TextUIElement : UIElement
	{
		public TextUIElement(UIElement parent, string text) : base(parent)
		{
			Text = text;
		}

		public virtual string Text { get; set; }

		public bool WrapText { get; set; }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawString(Rect, Text, false, WrapText);
		}
	}

	/// <summary>An element that shows an image.</summary>
	public class ImageUIElement : UIElement
	{
		public ImageUIElement(UIElement parent, Image image) : base(parent)
		{
			Image = image;
		}

		public Image Image { get; set; }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawImage(Image, Rect, !Enabled);
		}
	}

	/// <summary>The element of a control itself, root of its element tree.</summary>
	public class ControlUIElementBase : UIElement
	{
		public ControlUIElementBase(Control control, object context) : base(null, control, context)
		{
			if (control != null)
				Rect = control.ClientRectangle;
		}
	}
}
