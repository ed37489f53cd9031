/*
 * Shows one citation template as a wrapping row of component-part controls under a name label,
 * inside a parent use-case panel that tracks which template panels are selected. Every edit
 * (drag-drop, paste, delete) changes Template.ComponentParts first and then calls RefreshInternal.
 * RefreshInternal rebuilds all part controls from that list and clears the selection and the
 * active control, so index-based work must finish before the refresh. Drags carry a
 * ComponentPartDragDropTransport: DragOver computes its InsertAtIndex and DragDrop uses it. Focus
 * and structure changes are reported through TemplateChanged, and a placeholder label stands in
 * while the template has no parts.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    /// <summary>
    /// Panel for a single template. Its own children are the name label, which has a flow break so
    /// the parts start on the next row, and, only while the template is empty, a placeholder label;
    /// NumberOfAdditionalControls counts these non-part children.
    /// </summary>
    internal class TemplatePanel : FlowLayoutPanel
    {
        #region Fields
        /// <summary>
        /// Built with this panel as its owner and refilled by RefreshInternal from
        /// Template.ComponentParts, so control positions follow the template's part order.
        /// </summary>
        private ComponentPartControlCollection _componentPartControls;
        /// <summary>
        /// Set only when DragEnter tinted the panel for a drag coming from another panel; it tells
        /// DragLeave that the normal colour has to be restored.
        /// </summary>
        private bool _dragBackColorChanged;
        /// <summary>
        /// Drag threshold box centred on the left mouse-down point and sized by
        /// SystemInformation.DragSize; Rectangle.Empty means no drag is pending. Example: a 4x4
        /// drag size and a mouse-down at (10,10) give the box (8,8,4,4), so a move to x = 12 leaves
        /// it and starts the drag.
        /// </summary>
        private Rectangle _dragBoxFromMouseDown;
        /// <summary>
        /// Insertion mark currently painted during drag-over, in client coordinates, or
        /// Rectangle.Empty when none is shown; the old area is invalidated before a new mark
        /// replaces it so the old bar gets erased.
        /// </summary>
        private Rectangle _dragOverInsertionMark;
        private Label _nameLabel;
        /// <summary>
        /// Present only while the template has no parts; RefreshPlaceholderLabel creates it and
        /// RemovePlaceholderLabel detaches it.
        /// </summary>
        private Label _placeholderLabel;
        private TemplateUseCasePanel _templateUseCasePanel;
        /// <summary>
        /// Backing field for Selected, whose setter keeps the background colour and the parent's
        /// SelectedTemplatePanels list in step with it.
        /// </summary>
        private bool _selected;
        private SelectedComponentPartControlCollection _selectedComponentPartControls;
        private ComponentPartControl _activeComponentPartControl;
        private Citations.Template _template;
        #endregion
        #region Events

        /// <summary>
        /// Raised for Enter, Leave and active-part changes through BeginInvoke, and directly, with
        /// TemplateStructureChanged, after Delete or Paste has actually changed the part list.
        /// </summary>
        public event TemplateChangedEventHandler TemplateChanged;

        #endregion
        #region Methods
        /// <summary>
        /// Applies a drop whose position EvaluateDragOver prepared. A transport with ComponentPart
        /// inserts that single new part; a transport with ActiveControl moves or copies the dragged
        /// selection from this or another panel. Afterwards only this panel stays selected and the
        /// property panel shows either the single selected part or the whole template.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            try
            {
                // Paired with EndUpdate in the finally block, so drawing stays suspended while
                // controls are removed and rebuilt, even if the drop throws.
                ControlUtility.BeginUpdate(this);
                if ((drgevent.Effect & DragDropEffects.Move) == DragDropEffects.Move || (drgevent.Effect & DragDropEffects.Copy) == DragDropEffects.Copy)
                {
                    // A drop into an empty template must remove the placeholder before the first
                    // part controls appear.
                    if (this.PlaceholderLabel != null)
                        this.RemovePlaceholderLabel();
                    // Clearing the part selection of every sibling panel first keeps all selected
                    // parts inside the target panel.
                    foreach (TemplatePanel templatePanel in this.TemplateUseCasePanel.TemplatePanels)
                    {
                        templatePanel.SelectedComponentPartControls.Clear();
                        if (templatePanel != this)
                            templatePanel.Selected = false;
                    }
                    this.Selected = true;
                    var transport = (ComponentPartDragDropTransport)drgevent.Data.GetData(typeof(ComponentPartDragDropTransport));
                    // An out-of-range index falls back to appending. Example: with 3 parts, an
                    // InsertAtIndex of 7 or -1 becomes 3.
                    if (transport.InsertAtIndex < 0 || transport.InsertAtIndex > this.ComponentPartControls.Count)
                        transport.InsertAtIndex = this.ComponentPartControls.Count;
                    // RefreshInternal rebuilds the controls, so the new part's control is selected
                    // only after the refresh, at the insertion index.
                    if (transport.ComponentPart != null)
                    {
                        this.Template.ComponentParts.Insert(transport.InsertAtIndex, transport.ComponentPart);
                        this.RefreshInternal();
                        this.ComponentPartControls[transport.InsertAtIndex].Selected = true;
                    }
                    else if (transport.ActiveControl != null)
                    {
                        // A move removes the parts from the source template before inserting them
                        // here; a copy only inserts.
                        if ((drgevent.Effect & DragDropEffects.Move) == DragDropEffects.Move)
                        {
                            if (transport.ActiveControl.TemplatePanel == this)
                            {
                                // When the move stays inside this panel, every dragged position
                                // before the insertion point moves the target one step left once
                                // it is removed. Example: parts A B C D E, dragged keys 0 and 1,
                                // drop at 4: the index becomes 2; after removal C D E remain and
                                // inserting at 2 gives C D A B E.
                                foreach (int key in transport.ComponentPartControls.Keys)
                                {
                                    if (key < transport.InsertAtIndex)
                                        transport.InsertAtIndex--;
                                }
                            }
                            // Removes from the last dragged entry to the first, so removing a
                            // higher position leaves the lower positions still to be removed
                            // unchanged.
                            for (var i = transport.ComponentPartControls.Values.Count - 1; i >= 0; i--)
                                transport.ActiveControl.TemplatePanel.Template.ComponentParts.RemoveAt(transport.ComponentPartControls.Values[i].Index);
                            // Inserting every part at the same index in reverse order keeps their
                            // original order. Example: X then Y at index 2: Y is inserted at 2,
                            // then X at 2, giving X Y.
                            for (var i = transport.ComponentPartControls.Values.Count - 1; i >= 0; i--)
                                this.Template.ComponentParts.Insert(transport.InsertAtIndex, transport.ComponentPartControls.Values[i].ComponentPart);
                        }
                        else
                        {
                            for (var i = transport.ComponentPartControls.Values.Count - 1; i >= 0; i--)
                                this.Template.ComponentParts.Insert(transport.InsertAtIndex, transport.ComponentPartControls.Values[i].ComponentPart);
                        }
                        // On a move between panels the source template lost parts too, so its
                        // controls are rebuilt as well.
                        this.RefreshInternal();
                        if (transport.ActiveControl.TemplatePanel != this)
                            transport.ActiveControl.TemplatePanel.RefreshInternal();
                        // The rebuild cleared the selection, so the inserted range, one control
                        // per dragged control starting at the insertion index, is selected again.
                        for (var i = transport.InsertAtIndex; i < transport.InsertAtIndex + transport.ComponentPartControls.Count; i++)
                            this.SelectedComponentPartControls.Add(this.ComponentPartControls[i]);
                    }
                    // Erases the insertion bar that drag-over painted directly onto the panel.
                    if (_dragOverInsertionMark != Rectangle.Empty)
                    {
                        this.Invalidate(_dragOverInsertionMark);
                        _dragOverInsertionMark = Rectangle.Empty;
                    }
                    this.ComponentPartControls[transport.InsertAtIndex].Select();
                }
                // Runs for every drop, including one whose effect was neither Move nor Copy.
                if (this.SelectedComponentPartControls.Count == 1)
                    this.TemplateUseCasePanel.StyleEditor.RefreshPropertyPanel(this.SelectedComponentPartControls[0].ComponentPart);
                else
                    this.TemplateUseCasePanel.StyleEditor.RefreshPropertyPanel(this.Template);
            }
            catch (Exception ex)
            {
                // Any error is logged and swallowed so it does not escape the drag-and-drop loop;
                // the finally block still ends the update.
                Telemetry.TrackException(ex);
            }
            finally
            {
                ControlUtility.EndUpdate(this);
                base.OnDragDrop(drgevent);
            }
        }
        /// <summary>
        /// Tints the panel only for drags of existing part controls from another panel; drags
        /// inside this panel and drags of new parts (no ActiveControl) leave the colour unchanged.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(typeof(ComponentPartDragDropTransport)))
            {
                ComponentPartDragDropTransport transport = (ComponentPartDragDropTransport)drgevent.Data.GetData(typeof(ComponentPartDragDropTransport));
                if (transport.ActiveControl != null && transport.ActiveControl.TemplatePanel != this)
                {
                    BackColor = this.TemplateUseCasePanel.StyleEditor.ColorScheme.Middle;
                    _dragBackColorChanged = true;
                }
            }
            base.OnDragEnter(drgevent);
        }
        /// <summary>
        /// Restores the colour that matches the Selected state and erases any insertion mark when
        /// the drag leaves without dropping.
        /// </summary>
        protected override void OnDragLeave(EventArgs e)
        {
            if (this._dragBackColorChanged)
            {
                if (Selected)
                    BackColor = this.TemplateUseCasePanel.StyleEditor.ColorScheme.Middle;
                else
                    BackColor = this.TemplateUseCasePanel.StyleEditor.ColorScheme.Light;
                _dragBackColorChanged = false;
            }
            if (_dragOverInsertionMark != Rectangle.Empty)
            {
                this.Invalidate(_dragOverInsertionMark);
                _dragOverInsertionMark = Rectangle.Empty;
            }
            base.OnDragLeave(e);
        }
        /// <summary>
        /// For inherited templates the method returns before setting Effect and skips the base
        /// handler; other panels accept only ComponentPartDragDropTransport data.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if (Inherited)
                return;
            if (drgevent.Data.GetDataPresent(typeof(ComponentPartDragDropTransport)))
                drgevent.Effect = EvaluateDragOver(drgevent);
            else
                drgevent.Effect = DragDropEffects.None;
            base.OnDragOver(drgevent);
        }
        /// <summary>
        /// Works out the effect of the pending drop and paints the insertion bar. It returns None
        /// when the transport's citation style differs from the template's, when the position is
        /// refused, or when an InvalidOperationException occurs; otherwise it returns Move or Copy.
        /// </summary>
        private DragDropEffects EvaluateDragOver(DragEventArgs e)
        {
            try
            {
                var transport = (ComponentPartDragDropTransport)e.Data.GetData(typeof(ComponentPartDragDropTransport));
                if (transport.CitationStyle != this.Template.CitationStyle)
                    return DragDropEffects.None;
                // Set more detailed DragEffect based on user input, where the DragDropEffect.Move can be overwritten with DragDropEffects.Copy, if the ctrl key is pressed.
                DragDropEffects droppedDataEffect;
                // Copy needs a drag of existing controls and Copy among the allowed effects, so a
                // drag of a new part is always a Move.
                if (transport.ActiveControl != null && (e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                    droppedDataEffect = DragDropEffects.Copy;
                else
                    droppedDataEffect = DragDropEffects.Move;
                Rectangle r;
                // An empty template has no controls to measure, so a fixed bar goes near the left
                // edge below the name label; InsertAtIndex is left as it is, and OnDragDrop clamps
                // it to the end.
                if (this.PlaceholderLabel != null)
                {
                    r = new Rectangle(2.ScaleX(), 25.ScaleY(), 2.ScaleX(), 30.ScaleY());
                    if (r != this._dragOverInsertionMark)
                    {
                        this.Invalidate(this._dragOverInsertionMark);
                        this._dragOverInsertionMark = r;
                    }
                    // The bar is drawn straight onto the panel through CreateGraphics, not in
                    // OnPaint, so invalidating its rectangle is what erases it on the next
                    // repaint.
                    using (Graphics graphics = this.CreateGraphics())
                        graphics.FillRectangle(KnownBrushes.DarkLineGray, this._dragOverInsertionMark);
                    return droppedDataEffect;
                }
                // Writes the target position into transport.InsertAtIndex; -1 marks a position
                // where the drop is refused.
                GetNearestControlChildIndex(e, transport, droppedDataEffect);
                if (transport.InsertAtIndex == -1)
                {
                    if (this._dragOverInsertionMark != Rectangle.Empty)
                    {
                        this.Invalidate(this._dragOverInsertionMark);
                        this._dragOverInsertionMark = Rectangle.Empty;
                    }
                    return DragDropEffects.None;
                }
                ComponentPartControl componentPartControl;
                int left;
                // An index equal to Count means appending: the bar sits 2 scaled pixels right of
                // the last control. Otherwise it sits 4 scaled pixels left of the control at that
                // index, with that control's top and height and a width of 2.
                if (transport.InsertAtIndex == this.ComponentPartControls.Count)
                {
                    componentPartControl = this.ComponentPartControls[this.ComponentPartControls.Count - 1];
                    left = componentPartControl.Right + 2.ScaleX();
                }
                else
                {
                    componentPartControl = this.ComponentPartControls[transport.InsertAtIndex];
                    left = componentPartControl.Left - 4.ScaleX();
                }
                Rectangle rectangle = new Rectangle(left, componentPartControl.Top, 2.ScaleX(), componentPartControl.Height);
                if (rectangle != this._dragOverInsertionMark)
                {
                    this.Invalidate(this._dragOverInsertionMark);
                    this._dragOverInsertionMark = rectangle;
                }
                using (Graphics graphics = this.CreateGraphics())
                    graphics.FillRectangle(KnownBrushes.DarkLineGray, this._dragOverInsertionMark);
                return droppedDataEffect;
            }
            catch (InvalidOperationException ex)
            {
                // Logs the failure and refuses the drop for this position.
                Telemetry.TrackException(ex);
                return DragDropEffects.None;
            }
        }
        /// <summary>
        /// Finds the part control nearest the pointer and from it derives InsertAtIndex. Each
        /// control is scored by the product of the horizontal and vertical distances to each of its
        /// four corners; the lowest product wins, and on a tie the earlier control stays. Example:
        /// pointer (50,20), control Left 40, Top 10, Right 90, Bottom 30: the left corners give
        /// 10*10 = 100 and the right ones 40*10 = 400, so the score is 100.
        /// </summary>
        private void GetNearestControlChildIndex(DragEventArgs e, ComponentPartDragDropTransport transport, DragDropEffects userInputEffect)
        {
            ComponentPartControl nearestControl = null;
            // Starts at int.MaxValue so the first candidate always wins. A product of zero occurs
            // whenever the pointer shares an x or y with a corner, however far away the other axis
            // is.
            int nearestProduct = int.MaxValue;
            Point point = this.PointToClient(new Point(e.X, e.Y));
            foreach (ComponentPartControl candidate in this.ComponentPartControls)
            {
                int leftDistance = Math.Abs(candidate.Left - point.X);
                int topDistance = Math.Abs(candidate.Top - point.Y);
                if (leftDistance * topDistance < nearestProduct)
                {
                    nearestProduct = leftDistance * topDistance;
                    nearestControl = candidate;
                }
                int bottomDistance = Math.Abs(candidate.Bottom - point.Y);
                if (leftDistance * bottomDistance < nearestProduct)
                {
                    nearestProduct = leftDistance * bottomDistance;
                    nearestControl = candidate;
                }
                int rightDistance = Math.Abs(candidate.Right - point.X);
                if (rightDistance * bottomDistance < nearestProduct)
                {
                    nearestProduct = rightDistance * bottomDistance;
                    nearestControl = candidate;
                }
                int topDistanceAtRight = Math.Abs(candidate.Top - point.Y);
                if (rightDistance * topDistanceAtRight < nearestProduct)
                {
                    nearestProduct = rightDistance * topDistanceAtRight;
                    nearestControl = candidate;
                }
            }
            // For a move, a drop onto one of the dragged controls is refused.
            if (userInputEffect != DragDropEffects.Copy && transport.ActiveControl != null && transport.ComponentPartControls.ContainsValue(nearestControl))
            {
                transport.InsertAtIndex = -1;
            }
            else if (nearestControl.Left + nearestControl.Width / 2 > point.X)
            {
                // The pointer is in the left half of the nearest control, so the part goes before
                // it. For a move, a drop right after a dragged control (the left neighbour) is
                // refused; a copy or a new part just takes the control's position.
                if (userInputEffect != DragDropEffects.Copy && transport.ActiveControl != null)
                {
                    if (nearestControl.Index == 0)
                    {
                        if (transport.ComponentPartControls.ContainsValue(nearestControl))
                            transport.InsertAtIndex = -1;
                        else
                            transport.InsertAtIndex = nearestControl.Index;
                    }
                    else
                    {
                        ComponentPartControl neighbour = this.ComponentPartControls[nearestControl.Index - 1];
                        if (transport.ComponentPartControls.ContainsValue(neighbour))
                            transport.InsertAtIndex = -1;
                        else
                            transport.InsertAtIndex = nearestControl.Index;
                    }
                }
                else
                    transport.InsertAtIndex = this.ComponentPartControls.IndexOf(nearestControl);
            }
            else
            {
                // The pointer is in the right half, so the part goes after the nearest control.
                // Example: with 4 controls, the right half of the one at index 3 gives 4, the
                // append case. For a move, a drop right before a dragged right neighbour is
                // refused.
                if (userInputEffect != DragDropEffects.Copy && transport.ActiveControl != null)
                {
                    if (nearestControl.Index == this.ComponentPartControls.Count - 1)
                    {
                        if (transport.ComponentPartControls.ContainsValue(nearestControl))
                            transport.InsertAtIndex = -1;
                        else
                            transport.InsertAtIndex = nearestControl.Index + 1;
                    }
                    else
                    {
                        ComponentPartControl neighbour = this.ComponentPartControls[nearestControl.Index + 1];
                        if (transport.ComponentPartControls.ContainsValue(neighbour))
                            transport.InsertAtIndex = -1;
                        else
                            transport.InsertAtIndex = nearestControl.Index + 1;
                    }
                }
                else
                    transport.InsertAtIndex = nearestControl.Index + 1;
            }
        }
        /// <summary>
        /// Makes this the parent's active template panel and clears the active part before the
        /// Enter notification is posted.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            this.TemplateUseCasePanel.ActiveTemplatePanel = this;
            this.ActiveComponentPartControl = null;
            base.OnEnter(e);
            if (this.TemplateChanged != null)
            {
                var args = new TemplateChangedEventArgs(TemplateChangedEventType.Enter, null, Template, null);
                // BeginInvoke runs the handler later on the UI thread, after the current focus
                // change has been processed.
                BeginInvoke(new Action(() =>
                {
                    TemplateChanged(this, args);
                }));
            }
        }
        /// <summary>
        /// Reports Leave the same deferred way, after the base handler has run.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (this.TemplateChanged != null)
            {
                var args = new TemplateChangedEventArgs(TemplateChangedEventType.Leave, null, Template, null);
                BeginInvoke(new Action(() =>
               {
                   TemplateChanged(this, args);
               }));
            }
        }
        /// <summary>
        /// A click on empty panel space clears the active part, marks this panel active and takes
        /// focus, which raises Enter when focus came from outside.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.ActiveComponentPartControl = null;
            this.TemplateUseCasePanel.ActiveTemplatePanel = this;
            this.Select();
            base.OnMouseDown(e);
        }
        /// <summary>
        /// Return is reported as handled, so it is not processed further; every other key goes
        /// through normal handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return:
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// The fields are assigned first because Inherited, the colour scheme and ObserveTemplate
        /// read them. The name label is added before RefreshInternal creates the part controls, and
        /// ResumeLayout in finally lays everything out once.
        /// </summary>
        internal TemplatePanel(TemplateUseCasePanel referenceTypePanel, Citations.Template template)
        {
            try
            {
                SuspendLayout();
                this._templateUseCasePanel = referenceTypePanel;
                this._template = template;
                // Subscribes to Template.PropertyChanged; Dispose removes this subscription again.
                ObserveTemplate(true);
                _componentPartControls = new ComponentPartControlCollection(this);
                _selectedComponentPartControls = new SelectedComponentPartControlCollection(this);
                // Inherited templates get a gray, borderless look; their drag-over is refused.
                if (!this.Inherited)
                {
                    BackColor = this.TemplateUseCasePanel.StyleEditor.ColorScheme.Light;
                    BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                }
                else
                {
                    BackColor = Color.LightGray;
                    BorderStyle = System.Windows.Forms.BorderStyle.None;
                }
                AllowDrop = true;
                this._nameLabel = new Label();
                this._nameLabel.Padding = new Padding(20, 0, 0, 0);
                this._nameLabel.Margin = new Padding(0, 0, 0, 5);
                this._nameLabel.Scale(Control2.AutoScaleSize);
                RefreshNameLabelText();
                ObserveNameLabel(true);
                Controls.Add(_nameLabel);
                // The flow break makes the part controls start on the row below the name label.
                SetFlowBreak(_nameLabel, true);
                RefreshInternal();
                // GrowAndShrink lets the panel's size follow the wrapped rows as parts are added
                // or removed.
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                Margin = new Padding(10.ScaleX(), 5.ScaleY(), 10.ScaleX(), 5.ScaleY());
                Padding = new Padding(6.ScaleX(), 6.ScaleY(), 6.ScaleX(), 0);
                WrapContents = true;
            }
            finally
            {
                ResumeLayout();
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Set to null on Enter, mouse-down, refresh and SelectAll; the setter ignores a value
        /// equal to the current one.
        /// </summary>
        public ComponentPartControl ActiveComponentPartControl
        {
            get
            {
                try
                {
                    return _activeComponentPartControl;
                }
                catch 
                {
                    return null;
                }
            }
            internal set
            {
                if (value == _activeComponentPartControl)
                    return;
                _activeComponentPartControl = value;
            }
        }
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        /// <summary>
        /// Copy and Cut are possible as soon as at least one part control is selected.
        /// </summary>
        public bool CanCopy
        {
            get
            {
                return SelectedComponentPartControls.Any();
            }
        }
        public bool CanCut
        {
            get
            {
                return SelectedComponentPartControls.Any();
            }
        }
        /// <summary>
        /// Checks for the clipboard format named after the full type name of
        /// List&lt;ComponentPart&gt;, the same type that Paste reads.
        /// </summary>
        public bool CanPaste
        {
            get
            {
                return Clipboard.ContainsData(typeof(List<ComponentPart>).FullName);
            }
        }
        internal ComponentPartControlCollection ComponentPartControls
        {
            get
            {
                return _componentPartControls;
            }
        }
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                return;
            }
        }
        /// <summary>
        /// True only when the template's use case has an InheritFrom source; a null template or use
        /// case gives false.
        /// </summary>
        public bool Inherited
        {
            get
            {
                if (Template == null || Template.TemplateUseCase == null)
                    return false;
                return Template.TemplateUseCase.InheritFrom != null;
            }
        }
        public Label NameLabel
        {
            get
            {
                return _nameLabel;
            }
        }
        /// <summary>
        /// 1 for the name label alone, 2 while the placeholder label is also present.
        /// </summary>
        internal int NumberOfAdditionalControls
        {
            get
            {
                if (_placeholderLabel == null)
                    return 1;
                return 2;
            }
        }
        public Label PlaceholderLabel
        {
            get
            {
                return _placeholderLabel;
            }
        }
        /// <summary>
        /// The setter works only on a real change. Selecting tints the panel and adds it to the
        /// parent's SelectedTemplatePanels at most once; deselecting also clears this panel's part
        /// selection, restores the light colour and removes the panel from that list.
        /// </summary>
        internal bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (value != _selected)
                {
                    _selected = value;
                    if (_selected)
                    {
                        BackColor = Inherited ? Color.DarkGray : this.TemplateUseCasePanel.StyleEditor.ColorScheme.Middle;
                        if (!this.TemplateUseCasePanel.SelectedTemplatePanels.Contains(this))
                            this.TemplateUseCasePanel.SelectedTemplatePanels.Add(this);
                    }
                    else
                    {
                        // Part selection is kept only in a selected panel.
                        this.SelectedComponentPartControls.Clear();
                        BackColor = Inherited ? Color.LightGray : this.TemplateUseCasePanel.StyleEditor.ColorScheme.Light;
                        if (this.TemplateUseCasePanel.SelectedTemplatePanels.Contains(this))
                            this.TemplateUseCasePanel.SelectedTemplatePanels.Remove(this);
                    }
                }
            }
        }
        internal SelectedComponentPartControlCollection SelectedComponentPartControls
        {
            get { return this._selectedComponentPartControls; }
        }
        public Citations.Template Template
        {
            get
            {
                return _template;
            }
        }
        internal TemplateUseCasePanel TemplateUseCasePanel
        {
            get
            {
                return _templateUseCasePanel;
            }
        }
        /// <summary>
        /// Setting Text also sets the name label's text, so this is how the visible title is
        /// changed.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                NameLabel.Text = value;
            }
        }
        /// <summary>
        /// German only when the engine's configured UI language has the two-letter code "de";
        /// English at design time, without an engine and for every other language.
        /// </summary>
        private System.Globalization.CultureInfo UICulture
        {
            get
            {
                if (!Environment.DesignTime)
                {
                    if (Program.Engine == null)
                        return System.Globalization.CultureInfo.GetCultureInfo("en");
                    else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    {
                        return System.Globalization.CultureInfo.GetCultureInfo("de");
                    }
                    else
                    {
                        return System.Globalization.CultureInfo.GetCultureInfo("en");
                    }
                }
                return System.Globalization.CultureInfo.GetCultureInfo("en");
            }
        }
        #endregion
        #region Auto Generated Methods
        /// <summary>
        /// Called only while the template is empty, so the label follows the name label; the GUID
        /// name gives each placeholder a distinct control name.
        /// </summary>
        private void AddPlaceholderLabel()
        {
            this._placeholderLabel = new Label();
            this._placeholderLabel.Name = Guid.NewGuid().ToString();
            this._placeholderLabel.Margin = new Padding(0, 0, 0, 6);
            this._placeholderLabel.Padding = new Padding(0);
            this._placeholderLabel.AutoSize = true;
            this._placeholderLabel.ForeColor = KnownColors.FontBlack;
            this._placeholderLabel.Scale(Control2.AutoScaleSize);
            this.ObservePlaceholderLabel(true);
            this.Controls.Add(this._placeholderLabel);
        }
        /// <summary>
        /// Re-applies the scheme colour unless the template is inherited, then invalidates every
        /// part control so it repaints with the new scheme.
        /// </summary>
        internal void ChangeColorScheme()
        {
            if (!Inherited)
            {
                if (Selected)
                    BackColor = this.TemplateUseCasePanel.StyleEditor.ColorScheme.Middle;
                else
                    BackColor = this.TemplateUseCasePanel.StyleEditor.ColorScheme.Light;
            }
            foreach (ComponentPartControl componentControl in ComponentPartControls)
            {
                componentControl.Invalidate();
            }
        }
        /// <summary>
        /// Puts the selected parts on the clipboard as a List&lt;ComponentPart&gt;; nothing happens
        /// when no part is selected.
        /// </summary>
        public void Copy()
        {
            if (!this.SelectedComponentPartControls.Any())
                return;
            var copiedParts = new List<ComponentPart>();
            // The parts are listed in this collection's Values order rather than in the order they
            // were selected.
            var collection = new SortedComponentPartControlCollection(this.SelectedComponentPartControls);
            foreach (ComponentPartControl componentPartControl in collection.Values)
                copiedParts.Add(componentPartControl.ComponentPart);
            try
            {
                // A clipboard ExternalException is logged and shown as a warning box instead of
                // being thrown.
                Clipboard2.SetDataObject(copiedParts, false);
            }
            catch (ExternalException ex)
            {
                Telemetry.TrackException(ex);
                MessageBox.Show(this, Strings.ExternalClipboardError, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Copy handles clipboard errors itself, so Delete runs in every case.
        /// </summary>
        public void Cut()
        {
            Copy();
            Delete();
        }
        /// <summary>
        /// Removes the selected parts from the template, then rebuilds the controls in finally;
        /// TemplateStructureChanged is raised directly and only if at least one part was removed.
        /// </summary>
        public void Delete()
        {
            if (!SelectedComponentPartControls.Any())
                return;
            bool templateHasChanged = false;
            try
            {
                // One selected part is removed by its index without building a sorted copy.
                if (SelectedComponentPartControls.Count == 1)
                {
                    Template.ComponentParts.RemoveAt(SelectedComponentPartControls[0].Index);
                    templateHasChanged = true;
                }
                else
                {
                    // With several parts, removing from the last entry to the first keeps the
                    // positions of the entries still to be removed valid.
                    SortedComponentPartControlCollection clonedComponentPartControls = new SortedComponentPartControlCollection(SelectedComponentPartControls);
                    for (int i = clonedComponentPartControls.Count - 1; i >= 0; i--)
                    {
                        Template.ComponentParts.RemoveAt(clonedComponentPartControls.Values[i].Index);
                        templateHasChanged = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the failure with the template's localized name; the finally block still
                // rebuilds the controls.
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, ("Template", Template.FullNameLocalized.EscapeCurlyBraces()));
            }
            finally
            {
                this.RefreshInternal();
                if (templateHasChanged && this.TemplateChanged != null)
                {
                    TemplateChangedEventArgs eventArgs = new TemplateChangedEventArgs(TemplateChangedEventType.TemplateStructureChanged, null, this.Template, null);
                    this.TemplateChanged(this, eventArgs);
                }
            }
        }
        /// <summary>
        /// Detaches every handler this panel added to part controls, the name label, the
        /// placeholder and the template, so the template's PropertyChanged no longer refers to this
        /// panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (ComponentPartControl componentControl in ComponentPartControls)
                {
                    ObserveComponentPartControl(componentControl, false);
                }
                ObserveNameLabel(false);
                RemovePlaceholderLabel();
                ObserveTemplate(false);
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Each true call must be matched by one false call, since subscribing twice would run
        /// every handler twice.
        /// </summary>
        internal void ObserveComponentPartControl(ComponentPartControl componentPartControl, bool start)
        {
            if (start)
            {
                componentPartControl.MouseDown += ComponentPartControl_MouseDown;
                componentPartControl.MouseMove += ComponentPartControl_MouseMove;
                componentPartControl.MouseUp += ComponentPartControl_MouseUp;
                componentPartControl.Enter += ComponentPartControl_Enter;
                componentPartControl.Leave += ComponentPartControl_Leave;
            }
            else
            {
                componentPartControl.MouseDown -= ComponentPartControl_MouseDown;
                componentPartControl.MouseMove -= ComponentPartControl_MouseMove;
                componentPartControl.MouseUp -= ComponentPartControl_MouseUp;
                componentPartControl.Enter -= ComponentPartControl_Enter;
                componentPartControl.Leave -= ComponentPartControl_Leave;
            }
        }
        private void ObserveNameLabel(bool start)
        {
            if (start)
            {
                this._nameLabel.DoubleClick += NameLabel_DoubleClick;
                this._nameLabel.MouseDown += NameLabel_MouseDown;
                this._nameLabel.MouseUp += NameLabel_MouseUp;
                this._nameLabel.Paint += NameLabel_Paint;
            }
            else
            {
                this._nameLabel.DoubleClick -= NameLabel_DoubleClick;
                this._nameLabel.MouseDown -= NameLabel_MouseDown;
                this._nameLabel.MouseUp -= NameLabel_MouseUp;
                this._nameLabel.Paint -= NameLabel_Paint;
            }
        }
        private void ObservePlaceholderLabel(Boolean start)
        {
            if (start)
            {
                this._placeholderLabel.DoubleClick += this.PlaceholderLabel_DoubleClick;
                this._placeholderLabel.MouseDown += this.PlaceholderLabel_MouseDown;
                this._placeholderLabel.MouseUp += this.PlaceholderLabel_MouseUp;
            }
            else
            {
                this._placeholderLabel.DoubleClick -= this.PlaceholderLabel_DoubleClick;
                this._placeholderLabel.MouseDown -= this.PlaceholderLabel_MouseDown;
                this._placeholderLabel.MouseUp -= this.PlaceholderLabel_MouseUp;
            }
        }
        /// <summary>
        /// Does nothing without a template; Template_PropertyChanged is the only handler attached
        /// here.
        /// </summary>
        private void ObserveTemplate(bool start)
        {
            if (this.Template == null)
                return;
            if (start)
            {
                this.Template.PropertyChanged += Template_PropertyChanged;
            }
            else
            {
                this.Template.PropertyChanged -= Template_PropertyChanged;
            }
        }
        /// <summary>
        /// Re-applies the current UI culture to the placeholder, the title and every part control,
        /// then repaints.
        /// </summary>
        internal void Localize()
        {
            System.Globalization.CultureInfo ci = this.UICulture;
            this.RefreshPlaceholderLabel();
            this.Text = this.Template.GetFullNameLocalized(ci);
            foreach (ComponentPartControl componentControl in this.ComponentPartControls)
                componentControl.RefreshInternal();
            Refresh();
        }
        /// <summary>
        /// Inserts parts from the clipboard. The list must come from the same citation style,
        /// judged by its first entry. Each part is resolved by Id to the style's own instance, and
        /// parts that fail the scope and visibility checks are skipped. With no selection the parts
        /// are appended; otherwise they go before the first selected control.
        /// </summary>
        public void Paste()
        {
            if (Template == null || Template.TemplateUseCase == null)
                return;
            if (!Clipboard.GetDataObject().GetDataPresent(typeof(System.Collections.Generic.List<ZenlaNia.Citavi.Citations.ComponentPart>)))
                return;
            var pastedParts = (List<ComponentPart>)Clipboard.GetDataObject().GetData(typeof(System.Collections.Generic.List<ZenlaNia.Citavi.Citations.ComponentPart>));
            if (pastedParts == null)
                return;
            // Only the first pasted part's style Id is compared; this check decides for the whole
            // list.
            if (pastedParts[0].CitationStyle.Id != Template.CitationStyle.Id)
                return;
            var templateHasChanged = false;
            var orderedComponentParts = new List<ComponentPart>(pastedParts.Count);
            foreach (var componentPart in pastedParts)
            {
                // Looks up the Id in the style's ComponentParts first, then in
                // ParentComponentParts; parts found in neither are dropped.
                var foundComponentPart = Template.CitationStyle.ComponentParts.FindId(componentPart.Id);
                if (foundComponentPart == null)
                {
                    foundComponentPart = Template.CitationStyle.ParentComponentParts.FindId(componentPart.Id);
                }
                if (foundComponentPart != null)
                {
                    orderedComponentParts.Add(foundComponentPart);
                }
            }
            var folderReferenceType = this.Template.TemplateUseCase.ReferenceType;
            var parentReferenceType = this.Template.TemplateUseCase.ParentReferenceType;
            // Parts with Reference scope need parentReferenceType and every other scope needs
            // folderReferenceType; a specific part must also be visible for that type, otherwise
            // it is skipped.
            if (!this.SelectedComponentPartControls.Any())
            {
                foreach (var componentPart in orderedComponentParts)
                {
                    if (componentPart.Scope == ComponentPartScope.Reference)
                    {
                        if (parentReferenceType == null)
                        {
                            continue;
                        }

                        if (componentPart.IsSpecific && !componentPart.ShouldBeVisibleFor(parentReferenceType))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (folderReferenceType == null)
                        {
                            continue;
                        }
                        if (componentPart.IsSpecific && !componentPart.ShouldBeVisibleFor(folderReferenceType))
                            continue;
                    }
                    this.Template.ComponentParts.Add(componentPart);
                    templateHasChanged = true;
                }
            }
            else
            {
                // The insertion point is the index of the first entry in this collection's Values.
                var ComponentPartControls = new SortedComponentPartControlCollection(this.SelectedComponentPartControls);
                var index = ComponentPartControls.Values[0].Index;
                // Inserting from the end at a fixed index keeps the pasted order. Example: pasting
                // A, B at index 1 into X Y inserts B, then A, giving X A B Y.
                for (var i = orderedComponentParts.Count - 1; i >= 0; i--)
                {
                    if (orderedComponentParts[i].Scope == ComponentPartScope.Reference)
                    {
                        if (parentReferenceType == null)
                        {
                            continue;
                        }

                        if (orderedComponentParts[i].IsSpecific && !orderedComponentParts[i].ShouldBeVisibleFor(parentReferenceType))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (folderReferenceType == null)
                        {
                            continue;
                        }

                        if (orderedComponentParts[i].IsSpecific && !orderedComponentParts[i].ShouldBeVisibleFor(folderReferenceType))
                            continue;
                    }
                    this.Template.ComponentParts.Insert(index, orderedComponentParts[i]);
                    templateHasChanged = true;
                }
            }
            // The rebuild always runs, while the event fires only when at least one part was
            // actually added.
            this.RefreshInternal();
            if (templateHasChanged && this.TemplateChanged != null)
            {
                TemplateChangedEventArgs eventArgs = new TemplateChangedEventArgs(TemplateChangedEventType.TemplateStructureChanged, null, this.Template, null);
                this.TemplateChanged(this, eventArgs);
            }
        }
        internal void RequestActivate(ComponentPartControl componentPartControl, bool value)
        {
        }
        internal void RequestActivateNext(ComponentPartControl componentPartControl, bool forward)
        {
        }
        /// <summary>
        /// Throws away all part controls and creates one per template part in list order, then adds
        /// or removes the placeholder to match. Callers that need a selection must set it after
        /// this call.
        /// </summary>
        internal void RefreshInternal()
        {
            try
            {
                SuspendLayout();
                // The active control and the selection refer to controls that are about to be
                // discarded, so they are cleared first.
                this.ActiveComponentPartControl = null;
                this.SelectedComponentPartControls.Clear();
                this.ComponentPartControls.Clear();
                foreach (ComponentPart componentPart in Template.ComponentParts)
                {
                    this.ComponentPartControls.Add(componentPart);
                }
                RefreshPlaceholderLabel();
            }
            finally
            {
                ResumeLayout();
            }
        }
        /// <summary>
        /// Sets the title from the template's localized full name and colours it red for a
        /// conditional template with a custom condition whose assembly creation failed.
        /// </summary>
        public void RefreshNameLabelText()
        {
            if (Template == null)
                return;
            Text = Template.GetFullNameLocalized(this.UICulture);
            // Only a ConditionalTemplate can turn red; any other template keeps the normal control
            // text colour.
            if (Template is ConditionalTemplate ct && ct.Conditions.Any(item => item is CustomTemplateCondition && (item as CustomTemplateCondition).AssemblyCreationFailed == true))
            {
                NameLabel.ForeColor = Color.FromKnownColor(KnownColor.Red);
            }
            else
            {
                NameLabel.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
            }
        }
        /// <summary>
        /// Keeps the placeholder in step with the part count. An empty template gets a placeholder,
        /// created once and then reused, and a template with parts loses it.
        /// </summary>
        internal void RefreshPlaceholderLabel()
        {
            if (!ComponentPartControls.Any())
            {
                if (this._placeholderLabel == null)
                    this.AddPlaceholderLabel();
                // An inherited use case shows, in bold, which use case it inherits from; otherwise
                // the generic placeholder text appears in the regular font.
                if (this.Template.TemplateUseCase.InheritFrom != null)
                {
                    this._placeholderLabel.Text = string.Format(ZenlaNia.Resources.StyleEditor.TemplatePanelInheritsFromLabel, this.Template.TemplateUseCase.InheritFrom.GetNameLocalized(this.UICulture));
                    this._placeholderLabel.Font = Environment.DefaultFontBold;
                }
                else
                {
                    this._placeholderLabel.Text = ZenlaNia.Resources.StyleEditor.TemplatePanelPlaceholderText;
                    this._placeholderLabel.Font = Environment.DefaultFont;
                }
            }
            else
            {
                if (this._placeholderLabel != null)
                    this.RemovePlaceholderLabel();
            }
        }
        /// <summary>
        /// Does nothing when no placeholder exists; handlers are detached before the label leaves
        /// Controls.
        /// </summary>
        private void RemovePlaceholderLabel()
        {
            if (this._placeholderLabel != null)
            {
                ObservePlaceholderLabel(false);
                this.Controls.Remove(this._placeholderLabel);
                this._placeholderLabel = null;
            }
        }
        /// <summary>
        /// Selects every part control in order and clears the active control.
        /// </summary>
        internal void SelectAll()
        {
            this.SelectedComponentPartControls.Clear();
            foreach (ComponentPartControl componentPartControl in this.ComponentPartControls)
            {
                SelectedComponentPartControls.Add(componentPartControl);
            }
            this.ActiveComponentPartControl = null;
        }
        /// <summary>
        /// Reports the focused part as ActiveComponentPartChanged; controls without a part raise
        /// nothing.
        /// </summary>
        private void ComponentPartControl_Enter(object sender, EventArgs e)
        {
            ComponentPartControl control = sender as ComponentPartControl;
            if (control == null)
                return;
            ComponentPart newComponentPart = control.ComponentPart;
            if (newComponentPart == null)
                return;
            if (this.TemplateChanged != null)
            {
                var args = new TemplateChangedEventArgs(TemplateChangedEventType.ActiveComponentPartChanged, null, Template, newComponentPart);
                BeginInvoke(new Action(() =>
                {
                    TemplateChanged(this, args);
                }));
            }
        }
        private void ComponentPartControl_Leave(object sender, EventArgs e)
        {
            ComponentPartControl control = sender as ComponentPartControl;
            if (control == null)
                return;
            ComponentPart oldComponentPart = control.ComponentPart;
            if (oldComponentPart == null) { };
        }
        /// <summary>
        /// Records the threshold box for a possible drag only for the left button, centred on the
        /// press point in the control's coordinates.
        /// </summary>
        private void ComponentPartControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Size dragSize = SystemInformation.DragSize;
                this._dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
        }
        /// <summary>
        /// Starts a drag once the pointer leaves the threshold box while the left button is held.
        /// DoDragDrop does not return until the drop or cancel has finished.
        /// </summary>
        private void ComponentPartControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this._dragBoxFromMouseDown != Rectangle.Empty && !this._dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    ComponentPartControl senderControl = (ComponentPartControl)sender;
                    // Dragging an unselected part first makes this the only selected panel and
                    // that part the only selected control, so only that part is dragged.
                    if (!senderControl.Selected)
                    {
                        if (this.TemplateUseCasePanel.SelectedTemplatePanels.Count != 1 || this.TemplateUseCasePanel.SelectedTemplatePanels[0] != this)
                        {
                            this.TemplateUseCasePanel.SelectedTemplatePanels.Clear();
                            this.TemplateUseCasePanel.SelectedTemplatePanels.Add(this);
                        }
                        this.SelectedComponentPartControls.Clear();
                        if (!senderControl.Selected)
                            senderControl.Selected = true;
                    }
                    // The transport carries the citation style, which EvaluateDragOver compares,
                    // the control under the pointer, and a snapshot of the selected controls taken
                    // before the drag starts.
                    ComponentPartDragDropTransport transport = new ComponentPartDragDropTransport(this.Template.CitationStyle, senderControl);
                    transport.ComponentPartControls = new SortedComponentPartControlCollection(this.SelectedComponentPartControls);
                    DoDragDrop(transport, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
        }
        /// <summary>
        /// Clears the pending drag box and, for the left button, updates the selection within this
        /// panel. Ctrl toggles the clicked part, Shift extends a range, and a plain click selects
        /// only the clicked part. The property panel is refreshed for every button.
        /// </summary>
        private void ComponentPartControl_MouseUp(object sender, MouseEventArgs e)
        {
            this._dragBoxFromMouseDown = Rectangle.Empty;
            ComponentPartControl componentPartControl = (ComponentPartControl)sender;
            if (e.Button == MouseButtons.Left)
            {
                if (this.TemplateUseCasePanel.SelectedTemplatePanels.Count != 1 || this.TemplateUseCasePanel.SelectedTemplatePanels[0] != this)
                {
                    this.TemplateUseCasePanel.SelectedTemplatePanels.Clear();
                    this.TemplateUseCasePanel.SelectedTemplatePanels.Add(this);
                }
                // Any left click also makes this the only selected panel before the part selection
                // changes.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    componentPartControl.Selected = !componentPartControl.Selected;
                else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    if (!componentPartControl.Selected)
                    {
                        if (!this.SelectedComponentPartControls.Any())
                        {
                            componentPartControl.Selected = true;
                        }
                        else
                        {
                            // The anchor is the position of the first entry in the current
                            // selection. Entries on the far side of the anchor are deselected and
                            // every control from the anchor to the clicked one is selected.
                            // Example: selection {2}, Shift-click on 5 selects 2, 3, 4 and 5. A
                            // Shift-click on an already selected control changes nothing.
                            int anchorIndex = this.ComponentPartControls.IndexOf(this.SelectedComponentPartControls[0]);
                            List<ComponentPartControl> list = new List<ComponentPartControl>(this.SelectedComponentPartControls);
                            if (anchorIndex < this.ComponentPartControls.IndexOf(componentPartControl))
                            {
                                foreach (ComponentPartControl componentPartControl2 in list)
                                {
                                    if (this.ComponentPartControls.IndexOf(componentPartControl2) < anchorIndex)
                                    {
                                        componentPartControl2.Selected = false;
                                    }
                                }
                                // The clicked control's position is looked up again on each pass;
                                // selecting controls does not change their positions.
                                for (int index = anchorIndex; index <= this.ComponentPartControls.IndexOf(componentPartControl); ++index)
                                {
                                    this.ComponentPartControls[index].Selected = true;
                                }
                            }
                            else
                            {
                                foreach (ComponentPartControl componentPartControl2 in list)
                                {
                                    if (this.ComponentPartControls.IndexOf(componentPartControl2) > anchorIndex)
                                    {
                                        componentPartControl2.Selected = false;
                                    }
                                }
                                for (int index = anchorIndex; index >= this.ComponentPartControls.IndexOf(componentPartControl); --index)
                                {
                                    this.ComponentPartControls[index].Selected = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    this.SelectedComponentPartControls.Clear();
                    if (!componentPartControl.Selected)
                        componentPartControl.Selected = true;
                }
            }
            // The property panel shows the part when exactly one is selected and the template
            // otherwise, including when nothing is selected.
            if (this.SelectedComponentPartControls.Count == 1)
            {
                this.TemplateUseCasePanel.StyleEditor.RefreshPropertyPanel(this.SelectedComponentPartControls[0].ComponentPart);
            }
            else
            {
                this.TemplateUseCasePanel.StyleEditor.RefreshPropertyPanel(this.Template);
            }
        }
        /// <summary>
        /// The name label forwards double clicks so that the panel raises DoubleClick.
        /// </summary>
        private void NameLabel_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }
        private void NameLabel_MouseDown(object sender, MouseEventArgs e)
        {
            Select();
        }
        /// <summary>
        /// Converts the label's mouse position to panel coordinates through screen coordinates
        /// before raising the panel's MouseUp.
        /// </summary>
        private void NameLabel_MouseUp(object sender, MouseEventArgs e)
        {
            var p = new Point(e.X, e.Y);
            p = this._nameLabel.PointToScreen(p);
            p = PointToClient(p);
            var args = new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
            OnMouseUp(args);
        }
        /// <summary>
        /// Draws a rule-set icon at the label's top-left corner, in the 20-pixel left padding the
        /// constructor gives the label.
        /// </summary>
        private void NameLabel_Paint(object sender, PaintEventArgs e)
        {
            Image image;
            // Only bibliography, footnote and placeholder rule sets have an icon; every other type
            // returns without drawing.
            switch (_template.TemplateUseCase.RuleSet.RuleSetType)
            {
                case RuleSetType.BibliographyItemStart:
                    image = Properties.Resources.RuleSetBibliography.ScaleBitmap();
                    break;
                case RuleSetType.Footnote:
                    image = Properties.Resources.InsertFootnote.ScaleBitmap();
                    break;
                case RuleSetType.Placeholder:
                    image = Properties.Resources.InsertPlaceholder.ScaleBitmap();
                    break;
                default:
                    return;
            }
            e.Graphics.DrawImage(image, 0, 0);
        }
        private void PlaceholderLabel_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }
        private void PlaceholderLabel_MouseDown(object sender, MouseEventArgs e)
        {
            Select();
        }
        private void PlaceholderLabel_MouseUp(object sender, MouseEventArgs e)
        {
            var p = new Point(e.X, e.Y);
            p = this._placeholderLabel.PointToScreen(p);
            p = PointToClient(p);
            var args = new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
            OnMouseUp(args);
        }
        /// <summary>
        /// Only a change of Conditions is handled, because that can switch the title to or from
        /// red.
        /// </summary>
        private void Template_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ConditionalTemplate.Conditions):
                    this.RefreshNameLabelText();
                    break;
            }
        }
        #endregion
    }
}
