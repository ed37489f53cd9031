/*
 * Shows one ComponentPart as a sized, clickable box inside a TemplatePanel. The constructor
 * subscribes to the part's PropertyChanged and sets margins, padding and centred text layout.
 * RefreshInternal then sets Text to the part's name for the use case's reference type, and the
 * Text setter resizes the box around that text. Selection is mirrored into the panel's
 * SelectedComponentPartControls. Focus, mouse, key and double-click input is handed to the panel
 * or the style editor. Dispose removes the PropertyChanged subscription.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class ComponentPartControl : Control
	{
		#region Fields

		ColorScheme _colorScheme = ColorSchemes.Default;

		private ComponentPart _componentPart;
		private bool _selected;
		private StringFormat _stringFormat;

		private TemplatePanel _templatePanel;
		#endregion

		#region Constructors

		/// <summary>
		/// RefreshInternal runs last because it reads TemplatePanel, and setting Text measures with
		/// _stringFormat; both must already be assigned.
		/// </summary>
		internal ComponentPartControl(TemplatePanel templatePanel, ComponentPart componentPart)
		{
			_componentPart = componentPart;
			ObserveComponentPart(true);
			_templatePanel = templatePanel;
			InitializeComponent();
			Margin        = new Padding(0, 0, 6, 6);
			Padding       = new Padding(10, 5, 10, 5);
			// Starting size before scaling is 10 + 150 + 10 = 170 wide and 5 + 30 + 5 = 40 high;
			// the first Text assignment replaces it.
			Size          = new Size(Control2.ScaleX(Padding.Left + 150 + Padding.Right), Control2.ScaleY(Padding.Top + 30 + Padding.Bottom));
			_stringFormat = new StringFormat
			{
				LineAlignment = StringAlignment.Center,
				Alignment     = StringAlignment.Center,
			};

			SetStyle(ControlStyles.ContainerControl, false);
			SetStyle(ControlStyles.Selectable, true);
			RefreshInternal();
		}

		#endregion

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComponentPart ComponentPart { get => _componentPart; }

		/// <summary>
		/// Position of this control in the panel's ComponentPartControls, found by searching that
		/// list on each read.
		/// </summary>
		internal int Index => TemplatePanel.ComponentPartControls.IndexOf(this);

		[DefaultValue(typeof(Padding), "0, 0, 6, 6")]
		public new Padding Margin { get => base.Margin; set => base.Margin = value; }

		[DefaultValue(typeof(Padding), "15, 15, 15, 15")]
		public new Padding Padding { get => base.Padding; set => base.Padding = value; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get => _selected;
			// Keeps _selected and the panel's SelectedComponentPartControls in step, and repaints
			// so the selection colours show. The Contains checks stop the control being listed
			// twice or removed when absent.
			set
			{
				if (value != _selected)
				{
					if (value != _selected)
					{
						_selected = value;
						Invalidate();
						if (_selected)
						{
							if (!TemplatePanel.SelectedComponentPartControls.Contains(this))
							{
								TemplatePanel.SelectedComponentPartControls.Add(this);
							}
						}
						else
						{
							if (TemplatePanel.SelectedComponentPartControls.Contains(this))
							{
								TemplatePanel.SelectedComponentPartControls.Remove(this);
							}
						}
					}
				}
			}
		}

		internal TemplatePanel TemplatePanel { get => _templatePanel; }

		public override string Text
		{
			get => base.Text;
			set
			{
				base.Text = value;
				// Size is scaled padding plus measured text, rounded to whole pixels; with 1:1
				// scaling, text measuring 80 by 13 gives a 100 by 23 box.
				Width     = Control2.ScaleX(Padding.Left) + Convert.ToInt32(TextSize.Width) + Control2.ScaleX(Padding.Right);
				Height    = Control2.ScaleY(Padding.Top) + Convert.ToInt32(TextSize.Height) + Control2.ScaleY(Padding.Bottom);
			}
		}

		private SizeF TextSize
		{
			get
			{
				// Empty or null text measures as zero, which shrinks the box to its padding and
				// skips creating a Graphics object.
				if (string.IsNullOrEmpty(Text))
				{
					return new SizeF();
				}

				using (Graphics graphics = CreateGraphics())
				{
					return graphics.MeasureString(Text, Environment.DefaultFont, new PointF(0, 0), _stringFormat);
				}
			}
		}

		#endregion

		/// <summary>
		/// true subscribes to PropertyChanged and false unsubscribes; with no part it does nothing.
		/// </summary>
		void ObserveComponentPart(bool start)
		{
			if (ComponentPart == null) return;
			if (start)
			{
				ComponentPart.PropertyChanged += ComponentPart_PropertyChanged;
			}
			else
			{
				ComponentPart.PropertyChanged -= ComponentPart_PropertyChanged;
			}
		}

		#region Overridden Methods
		/// <summary>
		/// Text, and with it the size, is recomputed before the base repaint.
		/// </summary>
		public override void Refresh()
		{
			RefreshInternal();
			base.Refresh();
		}
		/// <summary>
		/// Parent-reference parts are named for the use case's ParentReferenceType, or for
		/// ReferenceType.Unknown when that is null. Reference scope and any other scope use the use
		/// case's ReferenceType.
		/// </summary>
		internal void RefreshInternal()
		{
			if (ComponentPart == null) return;
			switch (ComponentPart.Scope)
			{
				case ComponentPartScope.ParentReference:
					ReferenceType parentReferenceType = TemplatePanel.TemplateUseCasePanel.TemplateUseCase.ParentReferenceType;
					if (parentReferenceType == null)
					{
						Text = ComponentPart.GetSpecificName(ReferenceType.Unknown);
					}
					else
					{
						Text = ComponentPart.GetSpecificName(parentReferenceType);
					}

					break;
				case ComponentPartScope.Reference:
				default:
					Text = ComponentPart.GetSpecificName(TemplatePanel.TemplateUseCasePanel.TemplateUseCase.ReferenceType);
					break;
			}
		}

		/// <summary>
		/// Only these two properties repaint, because painting reads them for the gear icon and the
		/// failure colours; a name change needs Refresh instead.
		/// </summary>
		private void ComponentPart_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(ComponentPart.IsFilterActivated):
				case nameof(ComponentPart.AssemblyCreationFailed):
					Invalidate();
					break;
			}
		}
		/// <summary>Raises the Paint event.</summary>
		/// <remarks>OnPaint is called when the control is redrawn.</remarks>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}

		/// <summary>Paints the control's background.</summary>
		/// <remarks>OnPaintBackground is called to paint the background of the control.</remarks>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// All drawing happens here, and OnPaint adds nothing to the base. An
			// InvalidOperationException is sent to Telemetry and not rethrown.
			try
			{
				base.OnPaintBackground(pevent);
				// Fill area is inset from the client edge; a 100 by 23 client at 1:1 scaling gives
				// a 98 by 21 rectangle at (1, 1).
				var r = new Rectangle(new Point(1, 1), new Size(ClientRectangle.Width - Control2.ScaleX(2), ClientRectangle.Height - Control2.ScaleY(2)));
				// The focus rectangle covers the whole client area; the inset fill drawn next
				// leaves its outer edge showing.
				if (Focused) ControlPaint.DrawFocusRectangle(Graphics.FromHwnd(Handle), ClientRectangle);
				if (Selected)
				{
					// A failed assembly paints yellow whether or not the part is selected;
					// otherwise the colour depends on selection.
					if (ComponentPart.AssemblyCreationFailed == true)
					{
						pevent.Graphics.FillRectangle(KnownBrushes.HighlightYellow, r);
					}
					else
					{
						KnownColorIdentifier colorIdentifier = TemplatePanel.TemplateUseCasePanel.StyleEditor.ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.TabControlTabSelected);
						pevent.Graphics.FillRectangle(KnownBrushes.GetBrush(colorIdentifier), r);
					}
				}
				else
				{
					if (ComponentPart.AssemblyCreationFailed == true)
					{
						pevent.Graphics.FillRectangle(KnownBrushes.HighlightYellow, r);
					}
					else
					{
						pevent.Graphics.FillRectangle(Brushes.White, r);
					}
				}

				if (ComponentPart != null && ComponentPart.Scope == ComponentPartScope.ParentReference)
				{
					pevent.Graphics.DrawImage(Properties.Resources.ParentReferenceArrow, Control2.ScaleX(2), Height - Control2.ScaleY(10));
				}

				// At most one top-right icon is drawn: the cloud when Version is set, otherwise a
				// gear for filter code, active or deactivated.
				if (ComponentPart != null && ComponentPart.Version != null)
				{
					pevent.Graphics.DrawImage(Properties.Resources.Cloud9, r.Width - Control2.ScaleX(10), Control2.ScaleY(2));
				}
				else if (ComponentPart != null && ComponentPart.IsFilterActivated && !string.IsNullOrWhiteSpace(ComponentPart.FilterCode))
				{
					pevent.Graphics.DrawImage(Properties.Resources.Gear9, r.Width - Control2.ScaleX(10), Control2.ScaleY(2));
				}
				else if (ComponentPart != null && ComponentPart.IsFilterActivated == false && !string.IsNullOrWhiteSpace(ComponentPart.FilterCode))
				{
					pevent.Graphics.DrawImage(Properties.Resources.Gear9Deactivated, r.Width - Control2.ScaleX(10), Control2.ScaleY(2));
				}

				// Text is red on failure, otherwise white on the selected background and black on
				// white.
				if (ComponentPart.AssemblyCreationFailed == true)
				{
					pevent.Graphics.DrawString(Text, Font, Brushes.Red, r, _stringFormat);
				}
				else
				{
					pevent.Graphics.DrawString(Text, Font, Selected ? Brushes.White : Brushes.Black, r, _stringFormat);
				}
			}
			catch (InvalidOperationException exception)
			{
				Telemetry.TrackException(exception);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				// Ctrl+A and Ctrl+X fall through to base.ProcessCmdKey after the panel acts; the
				// other handled keys return true and stop there.
				case Keys.A | Keys.Control:
					TemplatePanel.SelectAll();
					break;
				case Keys.C | Keys.Control:
					TemplatePanel.Copy();
					return true;
				case Keys.V | Keys.Control:
					TemplatePanel.Paste();
					return true;
				case Keys.X | Keys.Control:
					TemplatePanel.Cut();
					break;
				case Keys.Delete:
					TemplatePanel.Delete();
					return true;
				case Keys.Right:
				case Keys.Down:
					// Right and Down ask the panel to activate the next control (true); Left and
					// Up ask for the previous one (false).
					TemplatePanel.RequestActivateNext(this, true);
					return true;
				case Keys.Left:
				case Keys.Up:
					TemplatePanel.RequestActivateNext(this, false);
					return true;
				case Keys.Return:
					TemplatePanel.TemplateUseCasePanel.StyleEditor.EditComponentPart(ComponentPart);
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>Raises the Leave event.</summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLeave(EventArgs e)
		{
			Invalidate();
			base.OnLeave(e);
		}

		/// <summary>Raises the Enter event.</summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnEnter(EventArgs e)
		{
			TemplatePanel.ActiveComponentPartControl = this;
			base.OnEnter(e);
		}
		/// <summary>
		/// Double-click opens the parent-part editor for parent-reference parts and the normal
		/// editor for any other scope.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			switch (ComponentPart.Scope)
			{
				case ComponentPartScope.ParentReference:
					TemplatePanel.TemplateUseCasePanel.StyleEditor.EditParentComponentPart(ComponentPart);
					break;
				case ComponentPartScope.Reference:
				default:
					TemplatePanel.TemplateUseCasePanel.StyleEditor.EditComponentPart(ComponentPart);
					break;
			}
			base.OnDoubleClick(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Taking focus here lets ProcessCmdKey receive the keyboard shortcuts for this
			// control.
			TemplatePanel.ActiveComponentPartControl = this;
			Select();
			base.OnMouseDown(e);
		}
		protected override void Dispose(bool disposing)
		{
			// Unsubscribing stops the part from calling back into a disposed control.
			if (disposing) ObserveComponentPart(false);
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Private Members
		private System.ComponentModel.IContainer components;
		#endregion
	}
}
