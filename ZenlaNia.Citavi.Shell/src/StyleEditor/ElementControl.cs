/*
 * A Windows Forms control that shows one style element, a field or a literal, as a labelled box in
 * the component part editor. The constructor stores the editor and element and then derives the
 * label text from the element, which also sizes the control to fit that text. Selection changes
 * and arrow or Delete keys are passed on to the editor control, which decides what becomes active
 * or is removed. Painting is done entirely in OnPaintBackground, with colours that depend on the
 * selected state, the element kind and the highlight flag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Permissions;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class ElementControl : Control
	{
		#region Fields

		ComponentPartEditorControl     _editorControl;
		IElement                       _element;
		StringFormat                   _stringFormat;

		bool                           _selected;

		Color                          _highlightColor = KnownColors.HighlightYellow;
		bool                           _highlighted;

		System.ComponentModel.IContainer components;

		#endregion

		#region Constructors

		internal ElementControl(ComponentPartEditorControl editorControl, IElement element)
		{
			InitializeComponent();

			Size = new Size(150, 30);

			_stringFormat = new StringFormat();

			_stringFormat.LineAlignment = StringAlignment.Center;

			// The bottom margin of 6 matches the DefaultValue declared on the Margin property.
			Margin = new Padding(3,0,3,6);

			_editorControl = editorControl;
			_element = element;
			
			// This runs last because it reads _element and _editorControl, and setting Text here
			// also gives the control its width.
			RefreshInternal();
		}

		#endregion

		#region Properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IElement Element
		{
			get { return _element; }
		}

		#region Layout

		[DefaultValue(typeof(Padding), "3, 0, 3, 6")]
		public new Padding Margin
		{
			get { return base.Margin; }
			set { base.Margin = value; }
		}

		#endregion

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get { return _selected; }
			// When an editor is present, the editor decides the new selection, so _selected only
			// changes when the editor calls SetSelected back.
			set
			{
				if (_editorControl == null)
					SetSelected(value);
				else
					_editorControl.RequestActivate(this, value);
			}
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				// Literals show spaces as middle dots so that leading, trailing or repeated spaces
				// stay visible; field names keep their spaces.
				value = StringUtility.Clean(value, false);

				if (Element is FieldElement)
					base.Text = value;
				else
					base.Text = value.Replace(' ', '·');

				SizeF measureResult;

				using (var graphics = this.CreateGraphics())
				{
					measureResult = graphics.MeasureString(Text, this.Font);
				}

				// The width is the measured text plus 15 pixels of padding, for example a measured
				// width of 42.6 rounds to 43 and gives a width of 58.
				Width = Convert.ToInt32(measureResult.Width) + 15;
			}
		}

		/// <summary>
		/// This is German only when the application's UI culture is German, and English at design
		/// time, before the engine exists, or for any other language.
		/// </summary>
		CultureInfo UICulture
		{
			get
			{
				#region Runtime

				if (!Environment.DesignTime)
				{
					#region Program-Engine not available yet

					if (Program.Engine == null)
						return CultureInfo.GetCultureInfo("en");

					#endregion

					#region Use applications languages

					if (String.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
					{
						return CultureInfo.GetCultureInfo("de");
					}

					#endregion

					#region English

					else
					{
						return CultureInfo.GetCultureInfo("en");
					}

					#endregion

				}

				#endregion

				return CultureInfo.GetCultureInfo("en");
			}
		}

		#endregion

		#region Methods

		#region Overrides

		#region OnMouseDown

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Taking focus here lets ProcessCmdKey receive the arrow and Delete keys afterwards.
			this.Select();

			base.OnMouseDown(e);
		}

		#endregion

		#region OnPaint

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}

		#endregion

		#region OnPaintBackground

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			try
			{
				base.OnPaintBackground(pevent);

				// The box is one scaled pixel smaller than the client area so that DrawRectangle's
				// right and bottom edges stay visible.
				var rectangle = new Rectangle(0, 0, this.ClientRectangle.Width - Control2.ScaleX(1), this.ClientRectangle.Height - Control2.ScaleY(1));

				#region Background

				if (this.Selected)
				{
					#region Selected

					pevent.Graphics.FillRectangle(KnownBrushes.GetBrush(_editorControl.ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.Selection)), rectangle);
					pevent.Graphics.DrawRectangle(Pens.Black, rectangle);

					#endregion
				}
				else
				{
					#region Field

					if (this.Element is FieldElement)
					{
						// A highlighted field is always filled with the fixed yellow brush,
						// whatever _highlightColor holds.
						if (_highlighted)
						{
							pevent.Graphics.FillRectangle(KnownBrushes.HighlightYellow, rectangle);

						}
						else
						{
							pevent.Graphics.FillRectangle(KnownBrushes.GetBrush(_editorControl.ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.FieldBackground)), rectangle);
						}
					}

					#endregion

					#region Literal

					else
					{
						pevent.Graphics.FillRectangle(Brushes.White, rectangle);
					}

					#endregion

					try
					{
						// If the scheme's line pen cannot be drawn, the exception is tracked and a
						// black border is used instead.
						pevent.Graphics.DrawRectangle(KnownPens.GetPen(_editorControl.ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.Line)), rectangle);
					}
					catch (Exception ex)
					{
						ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
						pevent.Graphics.DrawRectangle(Pens.Black, rectangle);
					}
				}

				#endregion

				// The text starts 5 pixels from the left and is centred vertically by
				// _stringFormat, in white on the selection fill and black otherwise.
				pevent.Graphics.DrawString(Text, Font, Selected ? Brushes.White : Brushes.Black, new RectangleF(5,0,(float)Width,(float)Height-1), _stringFormat);
			}
			catch (InvalidOperationException ex)
			{
				// An InvalidOperationException during painting is tracked and swallowed, so that
				// part of the paint is skipped.
				ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
			}
		}

		#endregion

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Returning true marks these keys as handled, so they do not reach the base class
			// processing.
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Up:
					
					_editorControl.RequestActivateNext(this, false);
					
					return true;
				case Keys.Right:
				case Keys.Down:
					
					_editorControl.RequestActivateNext(this, true);
					
					return true;
				case Keys.Delete:
					
					_editorControl.RequestDelete(this);

					return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion
		
		public override void Refresh()
		{
			// The text is rebuilt from the element before the repaint, so renamed fields or edited
			// literals are shown.
			RefreshInternal();

			base.Refresh();
		}
		
		private void RefreshInternal()
		{
			if (Element == null)
				return;

			if (Element is FieldElement)
			{
				var propertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(((FieldElement)_element).PropertyId);

				// The field's display name depends on the editor's active reference type as well
				// as the UI culture.
				this.Text = propertyDescriptor.GetNameLocalized(_editorControl.ActiveReferenceType, this.UICulture);
			}
			else if (Element is LiteralElement)
			{
				this.Text = ((LiteralElement)Element).Text;
			}
		}

		internal void SetSelected(bool value)
		{
			// The control is invalidated only when the value actually changes.
			if (value != _selected)
			{
				_selected = value;
				this.Invalidate();
			}
		}

		internal void Highlight(bool value)
		{
			// This keeps the colour that was last stored.
			Highlight(value, _highlightColor);
		}

		internal void Highlight(bool value, Color highlightColor)
		{
			// The new colour is stored only when the highlight state flips, so a call with an
			// unchanged state ignores highlightColor.
			if (value != _highlighted)
			{
				_highlighted = value;
				_highlightColor = highlightColor;
				this.Invalidate();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
