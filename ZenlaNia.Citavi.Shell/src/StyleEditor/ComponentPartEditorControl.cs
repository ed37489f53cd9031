/*
 * A WinForms editor for one citation component part: the part's elements appear as a row of
 * ElementControl instances in mainFlowLayoutPanel, and a property panel below shows the selected
 * element or the part itself. RefreshInternal(styleEditor, part, referenceType) stores the part
 * and rebuilds everything: the reference-type bar, the toolbox groups and one element control per
 * element. The checked reference type decides which field items the toolbox offers. Toolbox items
 * and element controls start drags that carry an ElementDragDropTransport; DragOver works out an
 * insertion index and draws a marker, and DragDrop applies it. Every insert, move or delete
 * changes the panel's child order and ComponentPart.Elements together, so child index i always
 * matches element i.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Infragistics.Win.UltraWinExplorerBar;
using ZenlaNia.Citavi.Shell.Properties;
using UserControl = System.Windows.Forms.UserControl;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class ComponentPartEditorControl : UserControl
	{
		#region Fields

		/// <summary>
		/// Drag threshold box centred on the last left-button press, in the pressed control's
		/// client coordinates. The element-control handlers and the toolbox handlers share it.
		/// Rectangle.Empty means no drag is pending, and mouse-up in either source resets it.
		/// </summary>
		Rectangle _dragBoxFromMouseDown;
		/// <summary>
		/// Toolbox item under the last left-button press, or null if the press missed every item.
		/// Toolbox MouseMove reads it to build the transport; mouse-up and DragDrop clear it.
		/// </summary>
		UltraExplorerBarItem _itemFromMouseDown;

		private StyleEditorControl _styleEditor;

		/// <summary>
		/// Element control whose element the property panel shows; null means the component part
		/// itself is shown. ActivateElementInternal writes it, except that RefreshInternal resets
		/// it directly when it disposes the old controls.
		/// </summary>
		private ElementControl _activeElementControl;

		/// <summary>
		/// The edited part. Assign it only through the ComponentPart setter so that the
		/// PropertyChanged subscription follows the current instance.
		/// </summary>
		private ZenlaNia.Citavi.Citations.ComponentPart _componentPart;

		#endregion

		#region Constructors

		public ComponentPartEditorControl() : base()
		{
			// Double buffering lets the control paint off-screen before showing the result, which
			// cuts flicker when the layout changes.
			DoubleBuffered = true;

			InitializeComponent();

			// Applied after InitializeComponent, which only gives the control a fixed designer
			// size, so the editor always fills its parent.
			Dock = DockStyle.Fill;
		}

		#endregion

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ElementControl ActiveElementControl
		{
			get
			{
				return _activeElementControl;
			}
			set
			{
				// Routing through RequestActivate deselects the previous control, selects the new
				// one and reloads the property panel; assigning null shows the component part
				// instead.
				RequestActivate(value, true);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReferenceType ActiveReferenceType
		{
			get
			{
				// Reading the property checks the first item when none is checked, which can raise
				// ItemCheckStateChanged and rebuild the toolbox. The group has no items until
				// RefreshInternal fills it, so reading earlier fails on Items[0].
				if (referenceTypeExplorerBar.CheckedItem == null)
					referenceTypeExplorerBar.CheckedItem = referenceTypeExplorerBar.Groups[0].Items[0];
				return (ReferenceType)referenceTypeExplorerBar.CheckedItem.Tag;
			}
			set
			{
				// Null is not allowed.
				if (value == null) return;

				// Checks the first item whose Tag equals value. If nothing matches, the current
				// check stays. Checking an item fires ItemCheckStateChanged, which refreshes the
				// type-specific toolbox group. Any exception is reported to telemetry and
				// swallowed.
				try
				{
					// Set the associated reference type.
					foreach (var item in referenceTypeExplorerBar.Groups[0].Items)
					{
						if ((ReferenceType)item.Tag == value)
						{
							item.Checked = true;
							break;
						}
					}
				}
				catch (Exception ex)
				{
					ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal ColorScheme ColorScheme
		{
			// Nothing in this control reassigns the field, so this returns ColorSchemes.Default.
			get { return _colorScheme; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZenlaNia.Citavi.Citations.ComponentPart ComponentPart
		{
			get { return _componentPart; }
			private set
			{
				// Re-assigning the current instance returns early, so the handler is never
				// attached twice.
				if (value == _componentPart) return;

				// Stop observing old ComponentPart.
				if (_componentPart != null)
					ObserveComponentPart(_componentPart, false);

				_componentPart = value;

				// Start observing new ComponentPart.
				if (_componentPart != null)
					ObserveComponentPart(_componentPart, true);
			}
		}

		internal Panel PropertyPanel
		{
			get { return propertyPanel; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StyleEditorControl StyleEditor
		{
			get { return _styleEditor; }
		}

		CultureInfo UICulture
		{
			get
			{
				// Only a settings UI culture whose two-letter name is "de" gives German; design
				// time, a missing engine and every other language give "en". For example, de-AT
				// yields "de" and fr-FR yields "en". The result drives both the localized names
				// and the sort order.
				if (!Environment.DesignTime)
				{
					if (Program.Engine == null)
						return CultureInfo.GetCultureInfo("en");
					else if (String.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
					{
						return CultureInfo.GetCultureInfo("de");
					}
					else
					{
						return CultureInfo.GetCultureInfo("en");
					}
				}
				else return CultureInfo.GetCultureInfo("en");
			}
		}

		#endregion

		#region Methods

		public void Accept()
		{
			// Only the first visible editor in the property panel is told to accept. The foreach
			// cast requires every child of the panel to implement IPropertyEditorControl.
			foreach (IPropertyEditorControl c in propertyPanel.Controls)
				if (c.Visible) { c.Accept(); break;
				}
		}

		void ActivateElementInternal(ElementControl elementControl)
		{
			// Skip already active.
			if (elementControl == _activeElementControl) return;

			// The panel is reloaded before _activeElementControl changes, so code reached from
			// RefreshPropertyPanel still sees the previously active control.
			if (elementControl == null)
				RefreshPropertyPanel(ComponentPart);
			else
				RefreshPropertyPanel(elementControl.Element);

			// Store element control for later use.
			_activeElementControl = elementControl;
		}

		void ChangeColorScheme()
		{
			// Always uses the fixed Blue scheme. mainSplitContainer's own back colour shows only
			// in the splitter gap, because both of its panels are painted with the control's
			// BackColor.
			ColorScheme factory = ColorSchemes.Blue;

			mainSplitContainer.BackColor = factory.DarkDark;
			mainSplitContainer.Panel1.BackColor = BackColor;
			mainSplitContainer.Panel2.BackColor = BackColor;

			centerPaneSplitContainer.Panel2.BackColor = factory.Middle;

			toolboxTitlePanel.BackColor = factory.DarkDark;
			toolboxTitleLabel.ForeColor = Color.White;

			referenceTypeTitlePanel.BackColor = factory.DarkDark;
			referenceTypeTitleLabel.ForeColor = Color.White;

			propertyTitlePanel.BackColor = factory.DarkDark;
			propertyTitleLabel.ForeColor = Color.White;

			propertyPanel.ChangeColorScheme(factory);
			toolboxExplorerBar.ChangeColorScheme(factory);
			referenceTypeExplorerBar.Appearance.BackColor = factory.Dark;
			referenceTypeExplorerBar.Appearance.BackColor2 = factory.Middle;
			referenceTypeExplorerBar.ItemSettings.AppearancesSmall.CheckedAppearance.BackColor = factory.Light;
			referenceTypeExplorerBar.ItemSettings.AppearancesSmall.CheckedAppearance.BackColor2 = factory.Light;
		}

		/// <summary>
		/// Returns the drop effect for the cursor position and draws an insertion bar straight onto
		/// mainFlowLayoutPanel with CreateGraphics. _dragOverDrawRectangle always holds the bar
		/// currently on screen, or Empty. A bar is erased by invalidating its rectangle, and
		/// drawing happens only when the rectangle changes, so repeated DragOver events at the same
		/// spot do not flicker.
		/// </summary>
		DragDropEffects EvaluateDragOver(DragEventArgs e)
		{
			try
			{
				// The DragOver handler calls this only after GetDataPresent confirmed a transport.
				// Any InvalidOperationException is logged, and None is returned.
				ElementDragDropTransport transport = (ElementDragDropTransport)e.Data.GetData(typeof(ElementDragDropTransport));

				// If there are no controls dragged over any controls, we can put it anywhere.
				if (mainFlowLayoutPanel.Controls.Count == 0)
				{
					// With an empty row there is nothing to measure against: a thin bar is drawn
					// at the top-left inside the padding, and Move is returned without computing
					// an insertion index.
					Rectangle r = new Rectangle(mainFlowLayoutPanel.Padding.Left, mainFlowLayoutPanel.Padding.Top, Control2.ScaleX(2), Control2.ScaleY(30));
					if (r != _dragOverDrawRectangle)
					{
						// Remove last.
						if (_dragOverDrawRectangle != Rectangle.Empty)
							mainFlowLayoutPanel.Invalidate(_dragOverDrawRectangle);
						// New.
						_dragOverDrawRectangle = r;
						using (Graphics g = mainFlowLayoutPanel.CreateGraphics())
							g.FillRectangle(KnownBrushes.DarkLineGray, _dragOverDrawRectangle);
					}
					return DragDropEffects.Move;
				}

				// Reevaluate child index.
				DragDropEffects userInputEffect = 0;
				// KeyState bit 8 is the Ctrl key. Copy is offered only when an existing element
				// control is dragged, Ctrl is held and the source allowed Copy; otherwise the
				// effect is Move.
				if (transport.ElementControl != null && (e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
					userInputEffect = DragDropEffects.Copy;
				else
					userInputEffect = DragDropEffects.Move;
				GetNearestControlChildIndex(e, transport, userInputEffect);

				// Prevent dragging over current position.
				if (transport.InsertAtIndex == -1)
				{
					if (_dragOverDrawRectangle != Rectangle.Empty)
					{
						mainFlowLayoutPanel.Invalidate(_dragOverDrawRectangle);
						_dragOverDrawRectangle = Rectangle.Empty;
					}
					return DragDropEffects.None;
				}

				// Evaluate the left side of the target.
				Control target;
				int x;
				// An index equal to Count means append, so the bar goes 2 scaled units to the
				// right of the last control. Any other index puts the bar 4 scaled units to the
				// left of the control at that index, in the gap before it.
				if (transport.InsertAtIndex == mainFlowLayoutPanel.Controls.Count)
				{
					// Last Element.
					target = mainFlowLayoutPanel.Controls[transport.InsertAtIndex - 1];
					x = target.Right + Control2.ScaleX(2);
				}
				else
				{
					// Elements between 0 and last.
					target = mainFlowLayoutPanel.Controls[transport.InsertAtIndex];
					x = target.Left - Control2.ScaleX(4);
				}

				// Paint left side 
				Rectangle rect = new Rectangle(x, target.Top, Control2.ScaleX(2), target.Height);

				if (rect != _dragOverDrawRectangle)
				{
					// Remove last.
					if (_dragOverDrawRectangle != Rectangle.Empty)
						mainFlowLayoutPanel.Invalidate(_dragOverDrawRectangle);
					// New.
					_dragOverDrawRectangle = rect;
					using (Graphics g = mainFlowLayoutPanel.CreateGraphics())
						g.FillRectangle(KnownBrushes.DarkLineGray, _dragOverDrawRectangle);
				}

				return userInputEffect;
			}
			catch (InvalidOperationException ex) { ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex); }
			return DragDropEffects.None;
		}

		/// <summary>
		/// Picks the element control with the smallest score dx*dy, where dx and dy are the
		/// distances from the cursor to one of its corners. Corners are tested top-left,
		/// bottom-left, bottom-right, then top-right, and only a strictly smaller score wins, so
		/// ties keep the earlier candidate. A cursor level with an edge scores 0 for that corner.
		/// The result is written to transport.InsertAtIndex. It needs at least one ElementControl
		/// child, which EvaluateDragOver ensures by handling the empty row first.
		/// </summary>
		void GetNearestControlChildIndex(DragEventArgs e, ElementDragDropTransport transport, DragDropEffects userInputEffect)
		{
			// Elements between 0 and [Controls.Count].
			Control control = null;
			int distance = int.MaxValue;

			// The event coordinates are screen coordinates, so they are converted to the panel's
			// client space before comparing with child bounds.
			Point point = mainFlowLayoutPanel.PointToClient(new Point(e.X, e.Y));
			int dx, dy;

			foreach (Control c in mainFlowLayoutPanel.Controls)
			{
				if (c is ElementControl)
				{
					dx = Math.Abs(c.Left - point.X);
					dy = Math.Abs(c.Top - point.Y);
					if (dx * dy < distance)
					{
						distance = dx * dy;
						control = c;
					}
					dy = Math.Abs(c.Bottom - point.Y);
					if (dx * dy < distance)
					{
						distance = dx * dy;
						control = c;
					}
					dx = Math.Abs(c.Right - point.X);
					if (dx * dy < distance)
					{
						distance = dx * dy;
						control = c;
					}
					dy = Math.Abs(c.Top - point.Y);
					if (dx * dy < distance)
					{
						distance = dx * dy;
						control = c;
					}
				}
			}

			// Moving a control onto itself, onto the left half of its right neighbour, or onto the
			// right half of its left neighbour would all keep its position, so those cases give
			// -1. Example: moving child 2, with the cursor in the left half of child 3, gives 3 ==
			// 2 + 1, so -1.
			if (userInputEffect != DragDropEffects.Copy && transport.ElementControl != null && control == transport.ElementControl)
				transport.InsertAtIndex = -1;
			else if (control.Left + control.Width / 2 > point.X)
			{
				// Left
				if (userInputEffect != DragDropEffects.Copy && transport.ElementControl != null && mainFlowLayoutPanel.Controls.GetChildIndex(control) == mainFlowLayoutPanel.Controls.GetChildIndex(transport.ElementControl) + 1)
					transport.InsertAtIndex = -1;
				else
					transport.InsertAtIndex = mainFlowLayoutPanel.Controls.IndexOf(control);
			}
			else
			{
				// Right
				if (userInputEffect != DragDropEffects.Copy && transport.ElementControl != null && mainFlowLayoutPanel.Controls.GetChildIndex(control) == mainFlowLayoutPanel.Controls.GetChildIndex(transport.ElementControl) - 1)
					transport.InsertAtIndex = -1;
				else
					transport.InsertAtIndex = mainFlowLayoutPanel.Controls.IndexOf(control) + 1;
			}
		}

		/// <summary>
		/// Re-applies UI-culture texts to the existing items without rebuilding them, so the
		/// reference-type order from the last RefreshInternal stays as it was, even if the new
		/// culture would sort it differently. Property editors are then localized by trying each
		/// known editor type in turn. Children of other types are left unchanged, and every child
		/// must be a UserControl for the foreach cast.
		/// </summary>
		public void Localize()
		{
			CultureInfo targetCulture = this.UICulture;

			// Localize current cultures reference type pair.
			foreach (UltraExplorerBarItem item in referenceTypeExplorerBar.Groups[0].Items)
			{
				var rt = item.Tag as ReferenceType;
				if (rt == null) continue;
				// Same parenthesised form as RefreshInternal, so the Unknown entry reads the same
				// after either path.
				if (rt.ReferenceTypeId == ReferenceTypeId.Unknown)
				{
					item.Text = String.Format("({0})", rt.GetNameLocalizedAsChild(targetCulture));
				}
				else
				{
					item.Text = rt.GetNameLocalizedAsChild(targetCulture);
				}
			}

			// Parent labels caption.
			toolboxTitleLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartEditorControl_toolboxPanel_Caption;

			// Toolbar.
			toolboxExplorerBar.Groups["TextElements"].Text = ZenlaNia.Resources.StyleEditor.ComponentPartEditorControl_Toolbox_GroupTextElements;
			toolboxExplorerBar.Groups["TextElements"].Items["TextElement"].Settings.AppearancesSmall.Appearance.Image = Control2.ScaleBitmap(Citavi.Shell.Properties.Resources.Character);
			toolboxExplorerBar.Groups["TextElements"].Items["TextElement"].Text = ZenlaNia.Resources.StyleEditor.ComponentPartEditorControl_Toolbox_ItemTextElement;

			toolboxExplorerBar.ItemSettings.AppearancesSmall.Appearance.Image = Control2.ScaleBitmap(Citavi.Shell.Properties.Resources.FieldElement);

			// Caption
			infoLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartEditorControl_infoLabel;
			// The caption depends on the selected object and the checked reference type, so it is
			// rebuilt rather than read from a resource.
			RefreshPropertyPanelCaption();

			// Localize PropertyEditor controls.
			foreach (UserControl refCtrl in propertyPanel.Controls)
			{
				var control = refCtrl as ComponentPartPropertyEditorControl;
				if (control != null)
				{
					control.Localize();
					continue;
				}

				var control2 = refCtrl as ComponentPartPropertyEditorControl2;
				if (control2 != null)
				{
					control2.Localize();
					continue;
				}

				var control3 = refCtrl as DateTimeFieldElementPropertyEditorControl;
				if (control3 != null)
				{
					control3.Localize();
					continue;
				}

				var control4 = refCtrl as IndexInBibliographyFieldElementPropertyEditorControl;
				if (control4 != null)
				{
					control4.Localize();
					continue;
				}

				var control5 = refCtrl as LiteralElementPropertyEditorControl;
				if (control5 != null)
				{
					control5.Localize();
					continue;
				}

				var control6 = refCtrl as NumericFieldElementPropertyEditorControl;
				if (control6 != null)
				{
					control6.Localize();
					continue;
				}

				var control7 = refCtrl as PageRangeFieldElementPropertyEditorControl;
				if (control7 != null)
				{
					control7.Localize();
					continue;
				}

				var control8 = refCtrl as PeriodicalFieldElementPropertyEditorControl;
				if (control8 != null)
				{
					control8.Localize();
					continue;
				}

				var control9 = refCtrl as PersonFieldElementPropertyEditorControl;
				if (control9 != null)
				{
					control9.Localize();
					continue;
				}

				var control10 = refCtrl as PlaceOfPublicationFieldElementPropertyEditorControl;
				if (control10 != null)
				{
					control10.Localize();
					continue;
				}

				var control11 = refCtrl as SeriesTitleFieldElementPropertyEditorControl;
				if (control11 != null)
				{
					control11.Localize();
					continue;
				}

				var control12 = refCtrl as CitationStylePropertyEditorControl;
				if (control12 != null)
				{
					control12.Localize();
					continue;
				}

				var control13 = refCtrl as TemplatePropertyEditorControl;
				if (control13 != null)
				{
					control13.Localize();
					continue;
				}

				var control14 = refCtrl as TextFieldElementPropertyEditorControl;
				if (control14 != null)
				{
					control14.Localize();
					continue;
				}
			}
		}

		/// <summary>
		/// start = true subscribes and false unsubscribes; a null part is ignored. Calls must come
		/// in pairs, because subscribing twice would deliver each change twice.
		/// </summary>
		void ObserveComponentPart(ZenlaNia.Citavi.Citations.ComponentPart componentPart, bool start)
		{
			if (componentPart == null) return;

			if (start)
			{
				componentPart.PropertyChanged += ComponentPart_PropertyChanged;
			}
			else
			{
				componentPart.PropertyChanged -= ComponentPart_PropertyChanged;
			}
		}

		/// <summary>
		/// Attaches or detaches the mouse handlers that drive selection and dragging. New controls
		/// are attached when created; RefreshInternal and RequestDelete detach them before removal.
		/// </summary>
		void ObserveElementControl(ElementControl elementControl, bool start)
		{
			if (elementControl == null) return;
			if (start)
			{
				elementControl.MouseDown += ElementControl_MouseDown;
				elementControl.MouseMove += ElementControl_MouseMove;
				elementControl.MouseUp += ElementControl_MouseUp;
			}
			else
			{
				elementControl.MouseDown -= ElementControl_MouseDown;
				elementControl.MouseMove -= ElementControl_MouseMove;
				elementControl.MouseUp -= ElementControl_MouseUp;
			}
		}

		/// <summary>
		/// Refreshes the property panel first, then repaints every element. The foreach cast
		/// requires every child of mainFlowLayoutPanel to be an ElementControl.
		/// </summary>
		internal void RefreshDynamicFields()
		{
			// Update dynamic fields.
			propertyPanel.RefreshDynamicFields();

			foreach (ElementControl elementControl in mainFlowLayoutPanel.Controls)
				elementControl.Refresh();
		}

		internal void RefreshInternal(StyleEditorControl styleEditor, ZenlaNia.Citavi.Citations.ComponentPart componentPart, ReferenceType referenceType)
		{
			// ComponentPart must be set before the parameterless RefreshInternal runs, because
			// that method enumerates ComponentPart.Elements. Only the reference type's id name is
			// used later: it selects the item with that key in the rebuilt bar.
			_styleEditor = styleEditor;
			ComponentPart = componentPart;
			_initialReferenceTypeId = referenceType.ReferenceTypeId;
			_initialReferenceTypeName = referenceType.ReferenceTypeId.ToString();
			RefreshInternal();
		}

		/// <summary>
		/// Full rebuild of both bars and the element row. Both bars have their events disabled, so
		/// checking the initial item does not fire ItemCheckStateChanged halfway through;
		/// RefreshReferenceTypeSelection is called explicitly instead. Exceptions go to telemetry.
		/// The finally block always re-enables the events and shows infoLabel only when the row is
		/// empty.
		/// </summary>
		void RefreshInternal()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Suspend reference type bar update.
				referenceTypeExplorerBar.BeginUpdate();
				referenceTypeExplorerBar.EventManager.AllEventsEnabled = false;
				toolboxExplorerBar.BeginUpdate();
				toolboxExplorerBar.EventManager.AllEventsEnabled = false;

				propertyPanel.EditorParent = this;

				// Reference type selection.
				var items = new List<UltraExplorerBarItem>();
				var targetCulture = UICulture;
				var targetCultureStringComparer = StringComparer.Create(targetCulture, ignoreCase: false);
				// Default image for the reference type items.
				referenceTypeExplorerBar.ItemSettings.AppearancesSmall.Appearance.Image = Control2.ScaleBitmap(Citavi.Shell.Properties.Resources.FieldElement);

				UltraExplorerBarItem item;
				var refTypes = new List<ReferenceType>(ReferenceType.GetReferenceTypes());
				// The sort uses the UI culture and is case-sensitive. The Unknown type is then
				// forced to the front whatever its localized name, e.g. sorted [Book, Thesis] plus
				// Unknown gives [(Unknown), Book, Thesis].
				refTypes.Sort((x, y) => targetCultureStringComparer.Compare(x.GetNameLocalizedAsChild(targetCulture), y.GetNameLocalizedAsChild(targetCulture)));
				foreach (var referenceType in refTypes)
				{
					item = new UltraExplorerBarItem(referenceType.ReferenceTypeId.ToString());
					if (referenceType.ReferenceTypeId == ReferenceTypeId.Unknown)
					{
						item.Text = String.Format("({0})", referenceType.GetNameLocalizedAsChild(targetCulture));
						item.Tag = referenceType;
						items.Insert(0, item);
					}
					else
					{
						item.Text = referenceType.GetNameLocalizedAsChild(targetCulture);
						item.Tag = referenceType;
						items.Add(item);
					}
				}
				var itemArray = new UltraExplorerBarItem[items.Count];
				items.CopyTo(itemArray);
				// Clearing drops the previous check state, which the lookup by key below restores.
				referenceTypeExplorerBar.Groups[0].Items.Clear();
				referenceTypeExplorerBar.Groups[0].Items.AddRange(itemArray);

				// Select last selected ReferenceType.
				item = referenceTypeExplorerBar.GetItemByKey(_initialReferenceTypeName);
				if (item != null)
					item.Checked = true;

				// Toolbar.
				toolboxExplorerBar.Groups["TextElements"].Text = ZenlaNia.Resources.StyleEditor.ComponentPartEditorControl_Toolbox_GroupTextElements;
				toolboxExplorerBar.Groups["TextElements"].Items["TextElement"].Settings.AppearancesSmall.Appearance.Image = Control2.ScaleBitmap(Citavi.Shell.Properties.Resources.Character);
				toolboxExplorerBar.Groups["TextElements"].Items["TextElement"].Text = ZenlaNia.Resources.StyleEditor.ComponentPartEditorControl_Toolbox_ItemTextElement;
				// Default image for the toolbox items.
				toolboxExplorerBar.ItemSettings.AppearancesSmall.Appearance.Image = Control2.ScaleBitmap(Citavi.Shell.Properties.Resources.FieldElement);

				// Fill the general elements bar.
				var filterPropertyDescriptors = ReferencePropertyDescriptor.GetPropertyDescriptors()
					.Where(property => property.IsCitationGeneral)
					.OrderBy(property => property.GetNameLocalized(false, targetCulture), targetCultureStringComparer);
				items.Clear();
				foreach (ReferencePropertyDescriptor descriptor in filterPropertyDescriptors)
				{
					item = new UltraExplorerBarItem();
					item.Text = descriptor.GetNameLocalized(false, targetCulture);
					item.Tag = descriptor;
					items.Add(item);
				}
				itemArray = new UltraExplorerBarItem[items.Count];
				items.CopyTo(itemArray);
				toolboxExplorerBar.Groups["GeneralElements"].Items.Clear();
				toolboxExplorerBar.Groups["GeneralElements"].Items.AddRange(itemArray);
				toolboxExplorerBar.Groups["GeneralElements"].Text = ZenlaNia.Resources.StyleEditor.ComponentPartEditorControl_Toolbox_GroupGeneralElements;

				// Fill the reference type specific elements bar.
				RefreshReferenceTypeSelection();

				// Remove controls of a previous refresh.
				foreach (ElementControl oldControl in mainFlowLayoutPanel.Controls.OfType<ElementControl>().ToList())
				{
					ObserveElementControl(oldControl, false);
					oldControl.Dispose();
				}
				mainFlowLayoutPanel.Controls.Clear();
				// Reset directly rather than through RequestActivate, so the activation below
				// never calls SetSelected on a disposed control.
				_activeElementControl = null;

				// Create a control for each element.
				ElementControl firstElement = null;
				foreach (IElement element in ComponentPart.Elements)
				{
					var control = new ElementControl(this, element);
					// The first non-literal element becomes active. If every element is a literal,
					// or there are none, the property panel shows the component part.
					if (firstElement == null && !(element is LiteralElement))
						firstElement = control;
					control.Scale(Control2.AutoScaleSize);
					mainFlowLayoutPanel.Controls.Add(control);
					ObserveElementControl(control, true);
				}
				// Select the first element.
				if (firstElement == null)
					propertyPanel.SelectedObject = ComponentPart;
				else
					RequestActivate(firstElement, true);

				RefreshDynamicFields();
			}
			catch (Exception ex) { ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex); }
			finally
			{
				referenceTypeExplorerBar.EventManager.AllEventsEnabled = true;
				referenceTypeExplorerBar.EndUpdate();
				toolboxExplorerBar.EventManager.AllEventsEnabled = true;
				toolboxExplorerBar.EndUpdate();
				infoLabel.Visible = mainFlowLayoutPanel.Controls.Count == 0;
				Cursor = Cursors.Default;
			}
		}

		internal void RefreshPropertyPanel(Object selectedObject)
		{
			propertyPanel.SelectedObject = selectedObject;
			// The second assignment falls back to _componentPart when selectedObject is null, so
			// the panel ends up showing the part.
			try
			{
				// Hack: Set selected object twice to make sure the combo box list is not been shown. The first set will focus
				// the combo and will delay its caused layout event.
				propertyPanel.SelectedObject = (selectedObject == null) ? _componentPart : selectedObject;
				RefreshPropertyPanelCaption();
			}
			finally
			{
			}
		}

		internal void RefreshPropertyPanelCaption()
		{
			// CheckedItem is read without a null check, so a reference type must already be
			// checked, as RefreshInternal and RefreshReferenceTypeSelection ensure.
			ReferenceType activeReferenceType = (ReferenceType)referenceTypeExplorerBar.CheckedItem.Tag;

			if (propertyPanel.SelectedObject == null)
			{
				propertyTitleLabel.Text = string.Empty;
			}
			else
			{
				// The three type checks are independent, and a later match overrides an earlier
				// one. An object of any other type leaves the previous caption unchanged.
				var literalElement = propertyPanel.SelectedObject as ZenlaNia.Citavi.Citations.LiteralElement;
				if (literalElement != null)
				{
					propertyTitleLabel.Text = String.Format(ZenlaNia.Resources.StyleEditor.StyleEditorPropertyPanelTextLiteralElement, literalElement.Text);
				}

				var fieldElement = propertyPanel.SelectedObject as ZenlaNia.Citavi.Citations.FieldElement;
				if (fieldElement != null)
				{
					propertyTitleLabel.Text = String.Format(
						ZenlaNia.Resources.StyleEditor.StyleEditorPropertyPanelTextFieldElement,
						ReferencePropertyDescriptor.GetPropertyDescriptor(fieldElement.PropertyId).GetNameLocalized(activeReferenceType, false));
				}

				var componentPart = propertyPanel.SelectedObject as ZenlaNia.Citavi.Citations.ComponentPart;
				if (componentPart != null)
				{
					propertyTitleLabel.Text = String.Format(
						ZenlaNia.Resources.StyleEditor.StyleEditorPropertyPanelTextComponentPartGeneral,
						componentPart.GetSpecificName(activeReferenceType));
				}
			}
		}

		/// <summary>
		/// Update all controls that depend on reference type. 
		/// </summary>
		void RefreshReferenceTypeSelection()
		{
			// The culture-aware, case-sensitive comparer orders the type-specific items the same
			// way RefreshInternal orders the other lists.
			CultureInfo targetCulture = UICulture;
			var targetCultureStringComparer = StringComparer.Create(targetCulture, false);

			/* Get ReferenceType element that is checked. If none is internally checked, reselect
			 * the first ReferenceType element. */
			try
			{
				toolboxExplorerBar.BeginUpdate();
				toolboxExplorerBar.EventManager.AllEventsEnabled = false;
				if (referenceTypeExplorerBar.CheckedItem == null)
					referenceTypeExplorerBar.CheckedItem = referenceTypeExplorerBar.Groups[0].Items[0];
				ReferenceType activeReferenceType = (ReferenceType)referenceTypeExplorerBar.CheckedItem.Tag;
				string activeReferenceKey = string.Empty;
				// The key of the checked toolbox item is remembered before the group is cleared,
				// so it can be checked again after the rebuild.
				if (toolboxExplorerBar.CheckedItem != null)
					activeReferenceKey = toolboxExplorerBar.CheckedItem.Key;

				// Selection of ReferenceType-specific field
				toolboxExplorerBar.Groups["SpecificElements"].Items.Clear();
				toolboxExplorerBar.Groups["SpecificElements"].Text = ZenlaNia.Resources.StyleEditor.ComponentPartEditorControl_Toolbox_GroupSpecificElements;
				var fieldDescriptors = from property in ReferencePropertyDescriptor.GetPropertyDescriptors()
									   where property.IsCitationCore
									   select property;
				var items = new List<UltraExplorerBarItem>();

				foreach (ReferencePropertyDescriptor p in fieldDescriptors)
				{
					// A core field is listed if the active type has it. Unknown-property and Genre
					// are always listed. Address is added only for types with Publishers, and
					// EventPlaceList only for types with Event.
					if (activeReferenceType.CoreFields.Contains(p.CoreFieldId) ||
						p.PropertyId == ReferencePropertyId.UnknownPropertyReferencePropertyId ||
						p.PropertyId == ReferencePropertyId.Genre ||
						(activeReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Publishers)
						&& p.PropertyId == ReferencePropertyId.Address) ||
						(activeReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Event)
						&& p.PropertyId == ReferencePropertyId.EventPlaceList))
					{
						var item = new UltraExplorerBarItem(p.PropertyId.ToString());
						item.Text = p.GetNameLocalized(activeReferenceType, false, targetCulture);
						item.Tag = p;

						// Insertion sort by Text: each new item goes before the first item that
						// compares greater, so equal texts keep their arrival order. Example:
						// [Author, Title] plus "Editor" gives index 1, so [Author, Editor, Title].
						if (items.Count == 0)
						{
							// Add first item.
							items.Add(item);
						}
						else
						{
							// Insert item at correct index based on Text.
							int index = -1;
							for (int i = 0; i < items.Count; i++)
							{
								if (targetCultureStringComparer.Compare(item.Text, items[i].Text) < 0)
								{
									index = i;
									break;
								}
							}

							if (index == -1)
								items.Add(item);
							else
								items.Insert(index, item);
						}
					}
				}
				var itemArray = new UltraExplorerBarItem[items.Count];
				items.CopyTo(itemArray);
				toolboxExplorerBar.Groups["SpecificElements"].Items.AddRange(itemArray);
				// The specific group is selected and expanded on every type change, so the newly
				// allowed fields are visible.
				toolboxExplorerBar.Groups["SpecificElements"].Selected = true;
				toolboxExplorerBar.Groups["SpecificElements"].Expanded = true;

				// Re-select previously checked reference element.
				if (activeReferenceKey.Length > 0)
				{
					var item = toolboxExplorerBar.GetItemByKey(activeReferenceKey);
					if (item != null)
						item.Checked = true;
				}
			}
			finally
			{
				toolboxExplorerBar.EventManager.AllEventsEnabled = true;
				toolboxExplorerBar.EndUpdate();
			}

			// Update valid-state of all elements.
			foreach (ElementControl elementControl in mainFlowLayoutPanel.Controls)
			{
				// Only invalidate existing fields.
				if (elementControl.Element is ZenlaNia.Citavi.Citations.FieldElement)
					elementControl.Refresh();
			}

			RefreshDynamicFields();
		}

		internal void RequestActivate(ElementControl elementControl, bool value)
		{
			// Remove old selection.
			if (_activeElementControl != null && elementControl != _activeElementControl)
				_activeElementControl.SetSelected(false);

			// New selection.
			if (elementControl != null)
				elementControl.SetSelected(true);

			ActivateElementInternal(elementControl);
		}

		internal void RequestActivateNext(ElementControl elementControl, bool forward)
		{
			if (elementControl == null) return;

			// GetNextControl follows tab order inside the flow panel. A null result or a
			// non-element control leaves the selection unchanged.
			Control gotoControl = mainFlowLayoutPanel.GetNextControl(elementControl, forward);
			if (gotoControl == null) return;

			ElementControl control = gotoControl as ElementControl;
			if (control != null)
			{
				control.Select();
				control.Selected = true;
				return;
			}
		}

		internal void RequestDelete(ElementControl elementControl)
		{
			if (elementControl == null) return;
			try
			{
				// The active element is cleared first, so the property panel shows the part rather
				// than an element that has been removed. The element is then taken out of both the
				// panel and ComponentPart.Elements, keeping their indices aligned.
				ControlUtility.BeginUpdate(mainFlowLayoutPanel);

				// Make sure property panel never show a destroyed element.
				if (elementControl == _activeElementControl)
					ActiveElementControl = null;

				int index = mainFlowLayoutPanel.Controls.IndexOf(elementControl);

				ObserveElementControl(elementControl, false);
				mainFlowLayoutPanel.Controls.Remove(elementControl);
				ComponentPart.Elements.Remove(elementControl.Element);
				RefreshDynamicFields();

				ElementControl selectElement = null;
				int count = mainFlowLayoutPanel.Controls.Count;

				// Check for empty list, index too big, or within bounds.
				if (count == 0)
				{
					infoLabel.Visible = true;
				}
				else if (count < index + 1)
				{
					selectElement = mainFlowLayoutPanel.Controls[count - 1] as ElementControl;
				}
				else
				{
					selectElement = mainFlowLayoutPanel.Controls[index] as ElementControl;
				}

				if (selectElement != null)
				{
					infoLabel.Visible = false;
					selectElement.Select();
					selectElement.Selected = true;
				}
			}
			finally
			{
				ControlUtility.EndUpdate(mainFlowLayoutPanel);
			}
		}

		internal void SetStyleEditor(StyleEditorControl value)
		{
			_styleEditor = value;

			// Rebuilds only when a part exists, because RefreshInternal reads
			// ComponentPart.Elements.
			if (ComponentPart != null)
			{
				// Refresh fields.
				RefreshInternal();
			}
		}

		public void UpdateGui()
		{
			// Skipped while hidden. Only the first visible property editor is updated, and every
			// child must implement IPropertyEditorControl.
			if (!Visible) return;

			foreach (IPropertyEditorControl propertyEditorControl in propertyPanel.Controls)
			{
				if (propertyEditorControl.Visible)
				{
					propertyEditorControl.UpdateGui();
					break;
				}
			}
		}

		#endregion

		#region Event Handler

		void CurrentElementPropertyEditorControl_ElementValueChanged(object sender, EventArgs e)
		{
			// Repaints the active element so the row reflects the edited value; an element control
			// must be active when this is raised.
			ActiveElementControl.Refresh();
		}

		void ComponentPart_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only two property changes matter here: the filter flag changes which gear the Paint
			// handler draws, and a name change alters the part caption.
			if (e.PropertyName == nameof(ComponentPart.IsFilterActivated))
			{
				mainFlowLayoutPanel.Invalidate();
			}
			else if (e.PropertyName == nameof(ComponentPart.Name))
			{
				RefreshPropertyPanelCaption();
			}
		}

		/// <summary>
		/// Selects the element on a left click and arms the drag box. Example: with a 4x4 DragSize
		/// and a press at (20,10), the box is (18,8,4,4); Rectangle.Contains excludes the right and
		/// bottom edges, so moving to (22,10) starts the drag.
		/// </summary>
		void ElementControl_MouseDown(object sender, MouseEventArgs e)
		{
			// Select clicked element.
			if (e.Button == MouseButtons.Left)
			{
				(sender as ElementControl).Selected = true;

				// Remember the point where the mouse down occurred. The DragSize indicates
				// the size that the mouse can move before a drag event should be started. 
				Size dragSize = SystemInformation.DragSize;

				// Create a rectangle using the DragSize, with the mouse position being
				// at the center of the rectangle.
				_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
					e.Y - (dragSize.Height / 2)), dragSize);
			}
		}

		/// <summary>
		/// Starts a drag of the existing element control once the cursor leaves the box. DoDragDrop
		/// offers only Move and returns when the drop ends.
		/// </summary>
		void ElementControl_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Wait for current position - if nonempty - or DragSize to start drag and drop event.
				if (_dragBoxFromMouseDown != Rectangle.Empty &&
					!_dragBoxFromMouseDown.Contains(e.X, e.Y))
				{
					ElementDragDropTransport transport = new ElementDragDropTransport((ElementControl)sender);
					DragDropEffects dragResult = mainFlowLayoutPanel.DoDragDrop(transport, DragDropEffects.Move);
				}
			}
		}

		void ElementControl_MouseUp(object sender, MouseEventArgs e)
		{
			_dragBoxFromMouseDown = Rectangle.Empty;
		}

		/// <summary>
		/// A transport without an ElementControl came from the toolbox and creates a new element at
		/// InsertAtIndex in the model; otherwise an existing control is moved. In both cases the
		/// dropped control is selected afterwards, and the insertion marker is cleared even when
		/// the effect was None.
		/// </summary>
		void mainFowLayoutPanel_DragDrop(object sender, DragEventArgs e)
		{
			// Instantiate element.
			if (e.Effect != DragDropEffects.None)
			{
				try
				{
					// Destructure transported data.
					var transport = (ElementDragDropTransport)e.Data.GetData(typeof(ElementDragDropTransport));

					ElementControl control;
					bool isNew = false;
					if (transport.ElementControl == null)
					{
						isNew = true;
						if (transport.PropertyId == ReferencePropertyId.PlainText)
							control = new ElementControl(this, ComponentPart.Elements.InsertLiteralElement(transport.InsertAtIndex, "Text"));
						else
							control = new ElementControl(this, ComponentPart.Elements.InsertFieldElement(transport.InsertAtIndex, transport.PropertyId));
					}
					else
					{
						control = transport.ElementControl;

						// Update list in order of position.
						int index = mainFlowLayoutPanel.Controls.GetChildIndex(transport.ElementControl);
						// Taking the control out shifts every later index down by one, so a target
						// after the old position is reduced by one. Example: child 1 dropped at
						// InsertAtIndex 4 goes to 3; child 4 dropped at InsertAtIndex 1 goes to 1.
						int pos;
						if (index > transport.InsertAtIndex)
							pos = transport.InsertAtIndex;
						else
							pos = transport.InsertAtIndex - 1;

						// Re-position old control.
						mainFlowLayoutPanel.Controls.SetChildIndex(transport.ElementControl, pos);

						// Forward "re-ordering" to ComponentPart as element instance is the same.
						ComponentPart.Elements.Move(index, mainFlowLayoutPanel.Controls.GetChildIndex(transport.ElementControl));
					}

					if (isNew == true)
					{
						ObserveElementControl(control, true);
						control.Scale(Control2.AutoScaleSize);
						mainFlowLayoutPanel.Controls.Add(control);
						// Add appends; SetChildIndex then moves the new control to the same index
						// already used for the element list.
						if (transport.InsertAtIndex != mainFlowLayoutPanel.Controls.Count)
							mainFlowLayoutPanel.Controls.SetChildIndex(control, transport.InsertAtIndex);
						RefreshDynamicFields();
					}

					control.Select();
					control.Selected = true;
				}
				finally
				{
					infoLabel.Visible = mainFlowLayoutPanel.Controls.Count == 0;
				}
			}

			_itemFromMouseDown = null;

			if (_dragOverDrawRectangle != Rectangle.Empty)
			{
				mainFlowLayoutPanel.Invalidate(_dragOverDrawRectangle);
				_dragOverDrawRectangle = Rectangle.Empty;
			}
		}

		void mainFlowLayoutPanel_DragLeave(object sender, EventArgs e)
		{
			// OnDragLeave event is also called if the cursor moves over a child control.
			bool containsCursor = Control.MousePosition == null ? false : mainPanel.GetChildAtPoint(mainPanel.PointToClient(Control.MousePosition)) == infoLabel;
			if (_dragOverDrawRectangle != Rectangle.Empty && !containsCursor)
			{
				_dragOverDrawRectangle = Rectangle.Empty;
				mainFlowLayoutPanel.Invalidate(_dragOverDrawRectangle);
			}
		}

		/// <summary>
		/// Shared by mainFlowLayoutPanel and infoLabel. Only element transports are accepted; any
		/// other data gets None.
		/// </summary>
		void mainFowLayoutPanel_DragOver(object sender, DragEventArgs e)
		{
			// Return whether event is acceptable to represent drag action.
			if (e.Data.GetDataPresent(typeof(ElementDragDropTransport)))
				e.Effect = EvaluateDragOver(e);
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Clicks on element controls go to those controls, so this handler fires only for empty
		/// space and then shows the component part in the property panel.
		/// </summary>
		void mainFowLayoutPanel_MouseUp(object sender, MouseEventArgs e)
		{
			// Set no active element on control click to handle whitespace.
			ActiveElementControl = null;
		}

		void mainFlowLayoutPanel_Paint(object sender, PaintEventArgs e)
		{
			// Leave a one-pixel margin to avoid clipping.
			var padding = Control2.ScaleX(1);
			// Only the width of this rectangle is used, to place the gear 18 scaled units in from
			// the right edge.
			Rectangle rectangle = new Rectangle(0, 0, mainFlowLayoutPanel.ClientRectangle.Width - padding, mainFlowLayoutPanel.ClientRectangle.Height - Control2.ScaleY(1));

			// A gear is drawn only when FilterCode is not blank: the normal gear when the filter
			// is active, the grey one when it is not. A blank code draws nothing.
			if (ComponentPart != null && ComponentPart.IsFilterActivated && !string.IsNullOrWhiteSpace(ComponentPart.FilterCode))
			{
				// filter is activated draw gear
				e.Graphics.DrawImage(Citavi.Shell.Properties.Resources.Gear, rectangle.Width - Control2.ScaleX(18), Control2.ScaleY(2));
			}
			else if (ComponentPart != null && !ComponentPart.IsFilterActivated && !string.IsNullOrWhiteSpace(ComponentPart.FilterCode))
			{
				// filter is deactivate gray gear
				e.Graphics.DrawImage(Citavi.Shell.Properties.Resources.GearDeactivated, rectangle.Width - Control2.ScaleX(18), Control2.ScaleY(2));
			}
		}

		void referenceTypeExplorerBar_ItemCheckStateChanged(object sender, ItemEventArgs e)
		{
			// Checking one item also unchecks the previous one and raises the event for it; only
			// the newly checked item triggers a rebuild.
			if (e.Item.Checked)
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					toolboxExplorerBar.BeginUpdate();
					toolboxExplorerBar.EventManager.AllEventsEnabled = false;
					// RefreshReferenceTypeSelection nests its own BeginUpdate/EndUpdate inside
					// this pair.
					RefreshReferenceTypeSelection();
				}
				catch
				{
					throw;
				}
				finally
				{
					toolboxExplorerBar.EventManager.AllEventsEnabled = true;
					toolboxExplorerBar.EndUpdate();
					Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Appends the double-clicked item at the end of the row. An item with no Tag inserts a
		/// literal "Text" element; a descriptor item inserts a field element; any other Tag does
		/// nothing. Returning inside the try still runs EndUpdate.
		/// </summary>
		void toolboxExplorerBar_ItemDoubleClick(object sender, ItemEventArgs e)
		{
			UltraExplorerBarItem item = e.Item;
			if (item == null) return;
			try
			{
				ControlUtility.BeginUpdate(mainFlowLayoutPanel);

				ElementControl control;
				int insertAtIndex = 0;
				if (mainFlowLayoutPanel.Controls != null)
					insertAtIndex = mainFlowLayoutPanel.Controls.Count;

				if (item.Tag == null)
				{
					control = new ElementControl(this, ComponentPart.Elements.InsertLiteralElement(insertAtIndex, "Text"));
				}
				else
				{
					var propertyDescriptor = item.Tag as ReferencePropertyDescriptor;
					if (propertyDescriptor == null) return;
					control = new ElementControl(this, ComponentPart.Elements.InsertFieldElement(insertAtIndex, propertyDescriptor.PropertyId));
				}

				if (control == null) return;

				ObserveElementControl(control, true);
				control.Scale(Control2.AutoScaleSize);
				mainFlowLayoutPanel.Controls.Add(control);
				if (insertAtIndex != mainFlowLayoutPanel.Controls.Count)
					mainFlowLayoutPanel.Controls.SetChildIndex(control, insertAtIndex);
				infoLabel.Visible = false;
				RefreshDynamicFields();

				control.Select();
				control.Selected = true;
			}
			finally
			{
				ControlUtility.EndUpdate(mainFlowLayoutPanel);
			}
		}

		void toolboxExplorerBar_MouseDown(object sender, MouseEventArgs e)
		{
			// Select clicked element.
			if (e.Button == MouseButtons.Left)
			{
				// A press on empty toolbox space disarms the drag box, so dragging from there
				// never starts a drag.
				_itemFromMouseDown = toolboxExplorerBar.ItemFromPoint(e.X, e.Y);

				if (_itemFromMouseDown == null)
				{
					_dragBoxFromMouseDown = Rectangle.Empty;
					return;
				}

				// Remember the point where the mouse down occurred. The DragSize indicates
				// the size that the mouse can move before a drag event should be started. 
				Size dragSize = SystemInformation.DragSize;

				// Create a rectangle using the DragSize, with the mouse position being
				// at the center of the rectangle.
				_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
											e.Y - (dragSize.Height / 2)), dragSize);
			}
		}

		void toolboxExplorerBar_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// If the mouse moves outside the rectangle, start the drag.
				if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
				{
					if (_itemFromMouseDown == null)
					{
						return;
					}

					ElementDragDropTransport transport;

					// Among items without a Tag, only the one keyed "TextElement" can be dragged,
					// as PlainText; descriptor items carry their property id.
					if (_itemFromMouseDown.Tag == null)
					{
						if (_itemFromMouseDown.Key == "TextElement")
						{
							transport = new ElementDragDropTransport(ReferencePropertyId.PlainText);
						}
						else
						{
							// No more transports because the SeparatorElement is not draggable.
							_dragBoxFromMouseDown = Rectangle.Empty;
							return;
						}
					}
					else if (_itemFromMouseDown.Tag is ReferencePropertyDescriptor)
					{
						transport = new ElementDragDropTransport(((ReferencePropertyDescriptor)_itemFromMouseDown.Tag).PropertyId);
					}
					else
					{
						// No transport if tag is unknown.
						_dragBoxFromMouseDown = Rectangle.Empty;
						return;
					}

					DragDropEffects dragResult = toolboxExplorerBar.DoDragDrop(transport, DragDropEffects.Move);
				}
			}
		}

		void toolboxExplorerBar_MouseUp(object sender, MouseEventArgs e)
		{
			// Resets both pieces of drag state, so the next press starts a fresh threshold check.
			_dragBoxFromMouseDown = Rectangle.Empty;
			_itemFromMouseDown = null;
		}

		void infoLabel_DragLeave(object sender, EventArgs e)
		{
			bool containsCursor = Control.MousePosition == null ? false : mainPanel.GetChildAtPoint(mainPanel.PointToClient(Control.MousePosition)) == mainFlowLayoutPanel;
			if (_dragOverDrawRectangle != Rectangle.Empty && !containsCursor)
			{
				_dragOverDrawRectangle = Rectangle.Empty;
				mainFlowLayoutPanel.Invalidate(_dragOverDrawRectangle);
			}
		}

		#endregion

		protected override void OnLoad(EventArgs e)
		{
			// The split containers show split cursors over their splitters, and their panels reset
			// to the default cursor so content areas do not inherit it.
			mainSplitContainer.Cursor = Drawing.KnownCursors.VSplit;
			mainSplitContainer.Panel1.Cursor = Cursors.Default;
			mainSplitContainer.Panel2.Cursor = Cursors.Default;

			centerPaneSplitContainer.Cursor = Drawing.KnownCursors.HSplit;
			centerPaneSplitContainer.Panel1.Cursor = Cursors.Default;
			centerPaneSplitContainer.Panel2.Cursor = Cursors.Default;

			// Colours are applied before base.OnLoad raises the Load event.
			ChangeColorScheme();
			base.OnLoad(e);
			referenceTypeExplorerBar.ImageSizeSmall = Control2.GetSize(16);
			toolboxExplorerBar.ImageSizeSmall = Control2.GetSize(16);
			foreach (UltraExplorerBarGroup group in toolboxExplorerBar.Groups)
				group.Expanded = true;
			foreach (UltraExplorerBarGroup group in referenceTypeExplorerBar.Groups)
				group.Expanded = true;

			// Minimum pane sizes are scaled the same way as the splitter distances in OnResize.
			mainSplitContainer.Panel1MinSize = Control2.ScaleX(100);
			mainSplitContainer.Panel2MinSize = Control2.ScaleX(200);
			centerPaneSplitContainer.Panel1MinSize = Control2.ScaleY(50);
			centerPaneSplitContainer.Panel2MinSize = Control2.ScaleY(150);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribing stops the part's PropertyChanged from keeping a reference to this
				// control after disposal.
				if (_componentPart != null)
					ObserveComponentPart(_componentPart, false);
			}
			base.Dispose(disposing);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Skipped before the handle exists. Every later resize resets the splitters,
			// discarding any position the user set.
			if (!this.Created) return;
			try
			{
				ControlUtility.BeginUpdate(this);
				var value = Control2.ScaleX(250);
				int leftPaneSplitterDistance = value;
				mainSplitContainer.SplitterDistance = leftPaneSplitterDistance;
				// The centre splitter goes to a fifth of the height, e.g. 500 gives 100; integer
				// division truncates first.
				centerPaneSplitContainer.SplitterDistance = System.Convert.ToInt32(centerPaneSplitContainer.Height / 5);
			}
			finally
			{ ControlUtility.EndUpdate(this); }
		}



		#region Fields

		ColorScheme _colorScheme = ColorSchemes.Default;
		/// <summary>
		/// Insertion bar currently drawn on mainFlowLayoutPanel, or Empty when none is shown.
		/// </summary>
		Rectangle _dragOverDrawRectangle = Rectangle.Empty;
		/// <summary>
		/// Key of the reference-type item to check after a rebuild; defaults to the Unknown type's
		/// name.
		/// </summary>
		string _initialReferenceTypeName = ReferenceTypeId.Unknown.ToString();
		ReferenceTypeId _initialReferenceTypeId = ReferenceTypeId.Unknown;

		#endregion

		#region Designer

		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Panel toolboxPanel;
		private PropertyPanel propertyPanel;
		private ZenlaNia.Controls.ExplorerBar toolboxExplorerBar;
		private System.Windows.Forms.Panel referenceTypePanel;
		/// <summary>
		/// Row of ElementControl children whose child order matches ComponentPart.Elements.
		/// </summary>
		private System.Windows.Forms.FlowLayoutPanel mainFlowLayoutPanel;
		private ZenlaNia.Controls.ExplorerBar referenceTypeExplorerBar;
		/// <summary>
		/// Shown only when the row is empty. It shares the panel's drop, drag-over and mouse-up
		/// handlers, so dropping onto it works the same as dropping onto the row.
		/// </summary>
		private ZenlaNia.Controls.Label infoLabel;
		private ZenlaNia.Controls.Label parentToolboxTitleLabel;
		private System.Windows.Forms.SplitContainer leftPaneSplitContainer;
		private System.Windows.Forms.Panel toolboxTitlePanel;
		private ZenlaNia.Controls.Label toolboxTitleLabel;
		private System.Windows.Forms.Panel referenceTypeTitlePanel;
		private ZenlaNia.Controls.Label referenceTypeTitleLabel;
		private System.Windows.Forms.SplitContainer mainSplitContainer;
		private System.Windows.Forms.SplitContainer centerPaneSplitContainer;
		private System.Windows.Forms.Panel propertyTitlePanel;
		private ZenlaNia.Controls.Label propertyTitleLabel;

		/// <summary>
		/// Builds the layout: the left split holds the toolbox above a reference-type pane that
		/// starts collapsed, and the centre split puts the element row, with infoLabel over it,
		/// above the property panel. Group and label texts set here are replaced at run time where
		/// Localize and RefreshInternal assign them.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance toolboxAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup textElementsGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem textElementItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem textElementSeparatorItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup specificElementsGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup generalElementsGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup referenceTypesGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			this.toolboxPanel = new System.Windows.Forms.Panel();
			this.toolboxExplorerBar = new ZenlaNia.Controls.ExplorerBar();
			this.referenceTypePanel = new System.Windows.Forms.Panel();
			this.referenceTypeExplorerBar = new ZenlaNia.Controls.ExplorerBar();
			this.parentToolboxTitleLabel = new ZenlaNia.Controls.Label();
			this.propertyPanel = new PropertyPanel();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.infoLabel = new ZenlaNia.Controls.Label();
			this.mainFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.leftPaneSplitContainer = new System.Windows.Forms.SplitContainer();
			this.toolboxTitlePanel = new System.Windows.Forms.Panel();
			this.toolboxTitleLabel = new ZenlaNia.Controls.Label();
			this.referenceTypeTitlePanel = new System.Windows.Forms.Panel();
			this.referenceTypeTitleLabel = new ZenlaNia.Controls.Label();
			this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.centerPaneSplitContainer = new System.Windows.Forms.SplitContainer();
			this.propertyTitlePanel = new System.Windows.Forms.Panel();
			this.propertyTitleLabel = new ZenlaNia.Controls.Label();
			this.toolboxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolboxExplorerBar)).BeginInit();
			this.referenceTypePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.referenceTypeExplorerBar)).BeginInit();
			this.mainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.leftPaneSplitContainer)).BeginInit();
			this.leftPaneSplitContainer.Panel1.SuspendLayout();
			this.leftPaneSplitContainer.Panel2.SuspendLayout();
			this.leftPaneSplitContainer.SuspendLayout();
			this.toolboxTitlePanel.SuspendLayout();
			this.referenceTypeTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.centerPaneSplitContainer)).BeginInit();
			this.centerPaneSplitContainer.Panel1.SuspendLayout();
			this.centerPaneSplitContainer.Panel2.SuspendLayout();
			this.centerPaneSplitContainer.SuspendLayout();
			this.propertyTitlePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolboxPanel
			// 
			this.toolboxPanel.AutoScroll = true;
			this.toolboxPanel.Controls.Add(this.toolboxExplorerBar);
			this.toolboxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolboxPanel.Location = new System.Drawing.Point(0, 18);
			this.toolboxPanel.Name = "toolboxPanel";
			this.toolboxPanel.Size = new System.Drawing.Size(237, 470);
			this.toolboxPanel.TabIndex = 1;
			// 
			// toolboxExplorerBar
			// 
			toolboxAppearance.BackColor = System.Drawing.Color.White;
			toolboxAppearance.BackColor2 = System.Drawing.Color.White;
			this.toolboxExplorerBar.Appearance = toolboxAppearance;
			this.toolboxExplorerBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.toolboxExplorerBar.Dock = System.Windows.Forms.DockStyle.Fill;
			textElementItem.Checked = true;
			textElementItem.Key = "TextElement";
			textElementItem.Text = "Textelement";
			textElementSeparatorItem.Key = "TextElementSeparator";
			textElementSeparatorItem.Settings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.Separator;
			textElementSeparatorItem.Text = "New Item";
			textElementsGroup.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
			textElementItem,
			textElementSeparatorItem});
			textElementsGroup.Key = "TextElements";
			textElementsGroup.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
			textElementsGroup.Text = "Textelement";
			specificElementsGroup.Key = "SpecificElements";
			specificElementsGroup.Text = "Dokumententyp-Felder";
			generalElementsGroup.Expanded = false;
			generalElementsGroup.Key = "GeneralElements";
			generalElementsGroup.Text = "Allgemeine Felder";
			this.toolboxExplorerBar.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
			textElementsGroup,
			specificElementsGroup,
			generalElementsGroup});
			this.toolboxExplorerBar.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
			this.toolboxExplorerBar.ItemSettings.AllowDragCopy = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.None;
			this.toolboxExplorerBar.ItemSettings.AllowDragMove = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.None;
			this.toolboxExplorerBar.Location = new System.Drawing.Point(0, 0);
			this.toolboxExplorerBar.Name = "toolboxExplorerBar";
			this.toolboxExplorerBar.ShowDefaultContextMenu = false;
			this.toolboxExplorerBar.Size = new System.Drawing.Size(237, 470);
			this.toolboxExplorerBar.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.VisualStudio2005Toolbox;
			this.toolboxExplorerBar.TabIndex = 0;
			this.toolboxExplorerBar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.toolboxExplorerBar.ItemDoubleClick += new Infragistics.Win.UltraWinExplorerBar.ItemDoubleClickEventHandler(this.toolboxExplorerBar_ItemDoubleClick);
			this.toolboxExplorerBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolboxExplorerBar_MouseDown);
			this.toolboxExplorerBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.toolboxExplorerBar_MouseMove);
			this.toolboxExplorerBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolboxExplorerBar_MouseUp);
			// 
			// referenceTypePanel
			// 
			this.referenceTypePanel.AutoScroll = true;
			this.referenceTypePanel.Controls.Add(this.referenceTypeExplorerBar);
			this.referenceTypePanel.Controls.Add(this.parentToolboxTitleLabel);
			this.referenceTypePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.referenceTypePanel.Location = new System.Drawing.Point(0, 18);
			this.referenceTypePanel.Name = "referenceTypePanel";
			this.referenceTypePanel.Size = new System.Drawing.Size(150, 28);
			this.referenceTypePanel.TabIndex = 2;
			// 
			// referenceTypeExplorerBar
			// 
			this.referenceTypeExplorerBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.referenceTypeExplorerBar.ColumnCount = 2;
			this.referenceTypeExplorerBar.Dock = System.Windows.Forms.DockStyle.Fill;
			referenceTypesGroup.Key = "ReferenceTypesGroup";
			referenceTypesGroup.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
			referenceTypesGroup.Text = "";
			this.referenceTypeExplorerBar.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
			referenceTypesGroup});
			this.referenceTypeExplorerBar.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
			this.referenceTypeExplorerBar.ItemSettings.AllowDragCopy = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.None;
			this.referenceTypeExplorerBar.ItemSettings.AllowDragMove = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.None;
			this.referenceTypeExplorerBar.Location = new System.Drawing.Point(0, 0);
			this.referenceTypeExplorerBar.Name = "referenceTypeExplorerBar";
			this.referenceTypeExplorerBar.ShowDefaultContextMenu = false;
			this.referenceTypeExplorerBar.Size = new System.Drawing.Size(150, 28);
			this.referenceTypeExplorerBar.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.VisualStudio2005Toolbox;
			this.referenceTypeExplorerBar.TabIndex = 0;
			this.referenceTypeExplorerBar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.referenceTypeExplorerBar.ItemCheckStateChanged += new Infragistics.Win.UltraWinExplorerBar.ItemCheckStateChangedEventHandler(this.referenceTypeExplorerBar_ItemCheckStateChanged);
			// 
			// parentToolboxTitleLabel
			// 
			this.parentToolboxTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.parentToolboxTitleLabel.Name = "parentToolboxTitleLabel";
			this.parentToolboxTitleLabel.Size = new System.Drawing.Size(35, 13);
			this.parentToolboxTitleLabel.TabIndex = 1;
			this.parentToolboxTitleLabel.Text = "label1";
			// 
			// propertyPanel
			// 
			this.propertyPanel.AutoScroll = true;
			this.propertyPanel.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.propertyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyPanel.Location = new System.Drawing.Point(0, 18);
			this.propertyPanel.Name = "propertyPanel";
			this.propertyPanel.Size = new System.Drawing.Size(471, 392);
			this.propertyPanel.TabIndex = 1;
			// 
			// mainPanel
			// 
			this.mainPanel.BackColor = System.Drawing.Color.White;
			this.mainPanel.Controls.Add(this.infoLabel);
			this.mainPanel.Controls.Add(this.mainFlowLayoutPanel);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(471, 74);
			this.mainPanel.TabIndex = 0;
			// 
			// infoLabel
			// 
			this.infoLabel.AllowDrop = true;
			this.infoLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.infoLabel.AutoSize = false;
			this.infoLabel.Location = new System.Drawing.Point(0, 18);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(471, 52);
			this.infoLabel.TabIndex = 1;
			this.infoLabel.Text = "Ziehen Sie die benötigten Elemente hierher, um die Komponente zu erstellen.";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.infoLabel.Visible = false;
			this.infoLabel.DragDrop += new System.Windows.Forms.DragEventHandler(this.mainFowLayoutPanel_DragDrop);
			this.infoLabel.DragOver += new System.Windows.Forms.DragEventHandler(this.mainFowLayoutPanel_DragOver);
			this.infoLabel.DragLeave += new System.EventHandler(this.infoLabel_DragLeave);
			this.infoLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mainFowLayoutPanel_MouseUp);
			// 
			// mainFlowLayoutPanel
			// 
			this.mainFlowLayoutPanel.AllowDrop = true;
			this.mainFlowLayoutPanel.AutoScroll = true;
			this.mainFlowLayoutPanel.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.mainFlowLayoutPanel.BackColor = System.Drawing.Color.White;
			this.mainFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.mainFlowLayoutPanel.Name = "mainFlowLayoutPanel";
			this.mainFlowLayoutPanel.Padding = new System.Windows.Forms.Padding(10);
			this.mainFlowLayoutPanel.Size = new System.Drawing.Size(471, 74);
			this.mainFlowLayoutPanel.TabIndex = 0;
			this.mainFlowLayoutPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.mainFowLayoutPanel_DragDrop);
			this.mainFlowLayoutPanel.DragOver += new System.Windows.Forms.DragEventHandler(this.mainFowLayoutPanel_DragOver);
			this.mainFlowLayoutPanel.DragLeave += new System.EventHandler(this.mainFlowLayoutPanel_DragLeave);
			this.mainFlowLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.mainFlowLayoutPanel_Paint);
			this.mainFlowLayoutPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mainFowLayoutPanel_MouseUp);
			// 
			// leftPaneSplitContainer
			// 
			this.leftPaneSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.leftPaneSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.leftPaneSplitContainer.Name = "leftPaneSplitContainer";
			this.leftPaneSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.leftPaneSplitContainer.Panel1.Controls.Add(this.toolboxPanel);
			this.leftPaneSplitContainer.Panel1.Controls.Add(this.toolboxTitlePanel);
			this.leftPaneSplitContainer.Panel2.Controls.Add(this.referenceTypePanel);
			this.leftPaneSplitContainer.Panel2.Controls.Add(this.referenceTypeTitlePanel);
			this.leftPaneSplitContainer.Panel2Collapsed = true;
			this.leftPaneSplitContainer.Size = new System.Drawing.Size(237, 488);
			this.leftPaneSplitContainer.SplitterDistance = 244;
			this.leftPaneSplitContainer.TabIndex = 3;
			// 
			// toolboxTitlePanel
			// 
			this.toolboxTitlePanel.Controls.Add(this.toolboxTitleLabel);
			this.toolboxTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolboxTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.toolboxTitlePanel.Name = "toolboxTitlePanel";
			this.toolboxTitlePanel.Size = new System.Drawing.Size(237, 18);
			this.toolboxTitlePanel.TabIndex = 2;
			// 
			// toolboxTitleLabel
			// 
			this.toolboxTitleLabel.Location = new System.Drawing.Point(5, 1);
			this.toolboxTitleLabel.Name = "toolboxTitleLabel";
			this.toolboxTitleLabel.Size = new System.Drawing.Size(51, 13);
			this.toolboxTitleLabel.TabIndex = 3;
			this.toolboxTitleLabel.Text = "Elemente";
			// 
			// referenceTypeTitlePanel
			// 
			this.referenceTypeTitlePanel.Controls.Add(this.referenceTypeTitleLabel);
			this.referenceTypeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.referenceTypeTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.referenceTypeTitlePanel.Name = "referenceTypeTitlePanel";
			this.referenceTypeTitlePanel.Size = new System.Drawing.Size(150, 18);
			this.referenceTypeTitlePanel.TabIndex = 2;
			// 
			// referenceTypeTitleLabel
			// 
			this.referenceTypeTitleLabel.Location = new System.Drawing.Point(5, 2);
			this.referenceTypeTitleLabel.Name = "referenceTypeTitleLabel";
			this.referenceTypeTitleLabel.Size = new System.Drawing.Size(35, 13);
			this.referenceTypeTitleLabel.TabIndex = 3;
			this.referenceTypeTitleLabel.Text = "label2";
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.mainSplitContainer.Name = "mainSplitContainer";
			this.mainSplitContainer.Panel1.Controls.Add(this.leftPaneSplitContainer);
			this.mainSplitContainer.Panel2.Controls.Add(this.centerPaneSplitContainer);
			this.mainSplitContainer.Size = new System.Drawing.Size(712, 488);
			this.mainSplitContainer.SplitterDistance = 237;
			this.mainSplitContainer.TabIndex = 4;
			// 
			// centerPaneSplitContainer
			// 
			this.centerPaneSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.centerPaneSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.centerPaneSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.centerPaneSplitContainer.Name = "centerPaneSplitContainer";
			this.centerPaneSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.centerPaneSplitContainer.Panel1.Controls.Add(this.mainPanel);
			this.centerPaneSplitContainer.Panel2.Controls.Add(this.propertyPanel);
			this.centerPaneSplitContainer.Panel2.Controls.Add(this.propertyTitlePanel);
			this.centerPaneSplitContainer.Size = new System.Drawing.Size(471, 488);
			this.centerPaneSplitContainer.SplitterDistance = 74;
			this.centerPaneSplitContainer.TabIndex = 0;
			// 
			// propertyTitlePanel
			// 
			this.propertyTitlePanel.Controls.Add(this.propertyTitleLabel);
			this.propertyTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.propertyTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.propertyTitlePanel.Name = "propertyTitlePanel";
			this.propertyTitlePanel.Size = new System.Drawing.Size(471, 18);
			this.propertyTitlePanel.TabIndex = 2;
			// 
			// propertyTitleLabel
			// 
			this.propertyTitleLabel.Location = new System.Drawing.Point(5, 1);
			this.propertyTitleLabel.Name = "propertyTitleLabel";
			this.propertyTitleLabel.Size = new System.Drawing.Size(35, 13);
			this.propertyTitleLabel.TabIndex = 3;
			this.propertyTitleLabel.Text = "label2";
			// 
			// ComponentPartEditorControl
			// 
			this.Controls.Add(this.mainSplitContainer);
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "ComponentPartEditorControl";
			this.Size = new System.Drawing.Size(712, 488);
			this.toolboxPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolboxExplorerBar)).EndInit();
			this.referenceTypePanel.ResumeLayout(false);
			this.referenceTypePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.referenceTypeExplorerBar)).EndInit();
			this.mainPanel.ResumeLayout(false);
			this.leftPaneSplitContainer.Panel1.ResumeLayout(false);
			this.leftPaneSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.leftPaneSplitContainer)).EndInit();
			this.leftPaneSplitContainer.ResumeLayout(false);
			this.toolboxTitlePanel.ResumeLayout(false);
			this.toolboxTitlePanel.PerformLayout();
			this.referenceTypeTitlePanel.ResumeLayout(false);
			this.referenceTypeTitlePanel.PerformLayout();
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
			this.mainSplitContainer.ResumeLayout(false);
			this.centerPaneSplitContainer.Panel1.ResumeLayout(false);
			this.centerPaneSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.centerPaneSplitContainer)).EndInit();
			this.centerPaneSplitContainer.ResumeLayout(false);
			this.propertyTitlePanel.ResumeLayout(false);
			this.propertyTitlePanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
