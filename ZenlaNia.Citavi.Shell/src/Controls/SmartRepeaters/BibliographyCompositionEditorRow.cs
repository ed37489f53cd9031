/*
 * Edits one row of a bibliography composition. The check box writes the row's Visible flag, and
 * the label shows the property's localized name. Only in the Overview context, and only for list
 * or long-text properties, a track bar from 1 to 13 writes TruncateAfter, with 13 stored as 0.
 * OnLoad copies the row's current state into the controls while _eventsEnabled is false, so that
 * setup does not write back into the row, and then sets _initialized so track bar tool tips may
 * appear. Label mouse events are raised again on the row itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using ZenlaNia.Drawing;
using Infragistics.Win.UltraWinToolTip;
using ZenlaNia.Citavi.Composition;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	internal class BibliographyCompositionEditorRow : UserControl
	{
		/// <summary>
		/// The editor supplies the context and the project, which OnLoad and Localize read later.
		/// Both are stored before InitializeComponent, but the controls are filled only in OnLoad.
		/// </summary>
		internal BibliographyCompositionEditorRow(BibliographyCompositionEditor compositionEditor, BibliographyCompositionRow compositionRow)
		{
			CompositionRow = compositionRow;
			CompositionEditor = compositionEditor;

			InitializeComponent();
		}

		#region Fields

		/// <summary>
		/// Cleared during OnLoad so that setting the check box and track bar from the row does not
		/// fire handlers that write the same values back into the row.
		/// </summary>
		private bool _eventsEnabled = true;
		/// <summary>
		/// Stays false until the end of OnLoad. ShowTrackbarToolTip checks it so the value set
		/// during load does not pop up a tool tip.
		/// </summary>
		private bool _initialized = false;
		private bool _showTopLine = true;

		#endregion

		#region Properties

		public BibliographyCompositionEditor CompositionEditor { get; private set; }
		public BibliographyCompositionRow CompositionRow { get; private set; }
		/// <summary>
		/// Toggles the one-pixel panel docked along the top edge, which separates stacked rows; an
		/// unchanged value is ignored.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(true)]
		internal bool ShowTopLine
		{
			get { return _showTopLine; }
			set
			{
				if (value == _showTopLine) return;
				_showTopLine = value;
				topLine.Visible = _showTopLine;
			}
		}

		#endregion

		#region Methods

		internal void ChangeColorScheme(ColorScheme colorScheme)
		{
			topLine.BackColor = colorScheme.Middle;
		}

		/// <summary>
		/// Sets the label text from the property id. Created by and modified by get short names in
		/// the Overview context and full names elsewhere; other properties use their localized
		/// names.
		/// </summary>
		private void Localize()
		{
			switch (CompositionRow.Property.PropertyId)
			{
				case ReferencePropertyId.Cover:
					rowLabel.Text = Entities.Reference_Cover;
					break;
				case ReferencePropertyId.CreatedBy:
					if (CompositionEditor.Context == BibliographyCompositionEditorContext.Overview)
						rowLabel.Text = Entities.CommonProperty_CreatedBy_Short;
					else
						rowLabel.Text = CompositionRow.Property.GetNameLocalized(false);
					break;
				case ReferencePropertyId.CustomField1:
				case ReferencePropertyId.CustomField2:
				case ReferencePropertyId.CustomField3:
				case ReferencePropertyId.CustomField4:
				case ReferencePropertyId.CustomField5:
				case ReferencePropertyId.CustomField6:
				case ReferencePropertyId.CustomField7:
				case ReferencePropertyId.CustomField8:
				case ReferencePropertyId.CustomField9:
					// Custom field names are resolved against a project, taken from the top-level
					// form when it is a ProjectShellForm; otherwise null is passed.
					Project project = null;
					var shellForm = TopLevelControl as ProjectShellForm;
					if (shellForm != null) project = shellForm.Project;
					rowLabel.Text = CompositionRow.Property.GetNameLocalized(project, false);
					break;
				case ReferencePropertyId.Labels:
					rowLabel.Text = ControlTexts.BibliographyCompositionEditorRow_Labels;
					break;
				case ReferencePropertyId.ModifiedBy:
					if (CompositionEditor.Context == BibliographyCompositionEditorContext.Overview)
						rowLabel.Text = Entities.CommonProperty_ModifiedBy_Short;
					else
						rowLabel.Text = CompositionRow.Property.GetNameLocalized(false);
					break;
				default:
					rowLabel.Text = CompositionRow.Property.GetNameLocalized(false);
					break;
			}
		}
		/// <summary>
		/// Builds the tool tip that describes the current track bar value and shows it at the track
		/// bar. A value of 1 names the first item only, 2 to 12 are formatted as a count (for
		/// example 4 gives the four-items text), and MaxValue (13) names all items or the complete
		/// text. Properties without a track bar return before anything is shown.
		/// </summary>
		private void ShowTrackbarToolTip()
		{
			if (!_initialized) return;

			string text;
			switch (CompositionRow.Property.PropertyId)
			{
				case ReferencePropertyId.LocationsInLibrary:
					text = linesTrackBar.Value == 1 ? Strings.BibliographyCompositionEditorRowToolTip_ShowFirstLocationOnly
					: linesTrackBar.Value != linesTrackBar.MaxValue ? string.Format(Strings.BibliographyCompositionEditorRowToolTip_ShowLocationsNumber, linesTrackBar.Value)
					: Strings.BibliographyCompositionEditorRowToolTip_ShowAllLocations;
					toolTipManager.SetUltraToolTip(linesTrackBar, new UltraToolTipInfo(text, ToolTipImage.Info, null, DefaultableBoolean.Default));
					break;
				case ReferencePropertyId.Quotations:
					text = linesTrackBar.Value == 1 ? Strings.BibliographyCompositionEditorRowToolTip_ShowFirstQuotationOnly
					: linesTrackBar.Value != linesTrackBar.MaxValue ? string.Format(Strings.BibliographyCompositionEditorRowToolTip_ShowQuotationsNumber, linesTrackBar.Value)
					: Strings.BibliographyCompositionEditorRowToolTip_ShowAllQuotations;
					toolTipManager.SetUltraToolTip(linesTrackBar, new UltraToolTipInfo(text, ToolTipImage.Info, null, DefaultableBoolean.Default));
					break;
				case ReferencePropertyId.Tasks:
					text = linesTrackBar.Value == 1 ? Strings.BibliographyCompositionEditorRowToolTip_ShowFirstTaskOnly
					: linesTrackBar.Value != linesTrackBar.MaxValue ? string.Format(Strings.BibliographyCompositionEditorRowToolTip_ShowTasksNumber, linesTrackBar.Value)
					: Strings.BibliographyCompositionEditorRowToolTip_ShowAllTasks;
					toolTipManager.SetUltraToolTip(linesTrackBar, new UltraToolTipInfo(text, ToolTipImage.Info, null, DefaultableBoolean.Default));
					break;
				case ReferencePropertyId.Abstract:
				case ReferencePropertyId.Additions:
				case ReferencePropertyId.OriginalPublication:
				case ReferencePropertyId.TableOfContents:
				case ReferencePropertyId.AbstractNotes:
				case ReferencePropertyId.BibliographyNotes:
					text = linesTrackBar.Value == 1 ? Strings.BibliographyCompositionEditorRowToolTip_ShowFirstTextLineOnly
					: linesTrackBar.Value != linesTrackBar.MaxValue ? string.Format(Strings.BibliographyCompositionEditorRowToolTip_ShowTextLinesNumber, linesTrackBar.Value)
					: Strings.BibliographyCompositionEditorRowToolTip_ShowCompleteText;
					toolTipManager.SetUltraToolTip(linesTrackBar, new UltraToolTipInfo(text, ToolTipImage.Info, null, DefaultableBoolean.Default));
					break;
				default:
					return;
			}
			// PointToScreen converts the track bar's location inside this row to screen
			// coordinates for the tool tip.
			toolTipManager.ShowToolTip(linesTrackBar, true, PointToScreen(linesTrackBar.Location));
		}

		#endregion

		#region Event Handlers



		/// <summary>
		/// The three label handlers raise the row's own mouse events, so code listening on the row
		/// also sees presses, moves and releases made over the label.
		/// </summary>
		private void rowLabel_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void rowLabel_MouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove(e);
		}

		private void rowLabel_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		/// <summary>
		/// Writes straight into the composition row; skipped while OnLoad is setting the initial
		/// state.
		/// </summary>
		private void visibleCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (!_eventsEnabled) return;
			CompositionRow.Visible = visibleCheckBox.Checked;
		}

		#endregion

		/// <summary>
		/// Commits the value when the mouse button is released after a drag. The maximum, 13, is
		/// stored as 0, which OnLoad reads back as the show-all position; 1 to 12 are stored
		/// unchanged.
		/// </summary>
		private void linesTrackBar_MouseUp(object sender, MouseEventArgs e)
		{
			if (!_eventsEnabled) return;
			ShowTrackbarToolTip();
			CompositionRow.TruncateAfter = linesTrackBar.Value == 13 ? 0 : linesTrackBar.Value;
		}

		private void linesTrackBar_ValueChanged(object sender, EventArgs e)
		{
			// The tool tip is refreshed on every change, including during a drag, before the
			// events check; until load finishes ShowTrackbarToolTip returns at once.
			ShowTrackbarToolTip();
			if (!_eventsEnabled) return;
			// While the left button is held the value is not written, so a drag writes only once,
			// in linesTrackBar_MouseUp. Keyboard and other changes are written here at once.
			if (!(MouseButtons == MouseButtons.Left))
			{
				CompositionRow.TruncateAfter = linesTrackBar.Value == 13 ? 0 : linesTrackBar.Value;
			}
		}

		/// <summary>
		/// Copies the row's state into the controls with handlers muted. Some property labels are
		/// grayed in the Overview context. List and long-text properties show the track bar only in
		/// that context and get an initial tool tip derived from TruncateAfter.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			_eventsEnabled = false;
			visibleCheckBox.Checked = CompositionRow.Visible;
			switch (CompositionRow.Property.PropertyId)
			{
				case ReferencePropertyId.Cover:
				case ReferencePropertyId.CreatedOn:
				case ReferencePropertyId.ModifiedOn:
				case ReferencePropertyId.Notes:
					if (CompositionEditor.Context == BibliographyCompositionEditorContext.Overview)
						rowLabel.ForeColor = KnownColors.FontGray;
					break;
				case ReferencePropertyId.LocationsInLibrary:
					linesTrackBar.Visible = CompositionEditor.Context == BibliographyCompositionEditorContext.Overview;
					if (CompositionEditor.Context == BibliographyCompositionEditorContext.Overview)
					{
						// TruncateAfter of 0 or less means no limit and gives the all text, 1
						// gives the first-only text, and any larger number is formatted as a
						// count.
						string toolTipText = CompositionRow.TruncateAfter > 0 ? CompositionRow.TruncateAfter == 1 ?
							Strings.BibliographyCompositionEditorRowToolTip_ShowFirstLocationOnly
							: string.Format(Strings.BibliographyCompositionEditorRowToolTip_ShowLocationsNumber, CompositionRow.TruncateAfter)
							: Strings.BibliographyCompositionEditorRowToolTip_ShowAllLocations;
						toolTipManager.SetUltraToolTip(linesTrackBar, new UltraToolTipInfo(toolTipText, ToolTipImage.Info, null, DefaultableBoolean.Default));
					}
					break;
				case ReferencePropertyId.Quotations:
					linesTrackBar.Visible = CompositionEditor.Context == BibliographyCompositionEditorContext.Overview;
					if (CompositionEditor.Context == BibliographyCompositionEditorContext.Overview)
					{
						string toolTipText = CompositionRow.TruncateAfter > 0 ? CompositionRow.TruncateAfter == 1 ?
							Strings.BibliographyCompositionEditorRowToolTip_ShowFirstQuotationOnly
							: string.Format(Strings.BibliographyCompositionEditorRowToolTip_ShowQuotationsNumber, CompositionRow.TruncateAfter)
							: Strings.BibliographyCompositionEditorRowToolTip_ShowAllQuotations;
						toolTipManager.SetUltraToolTip(linesTrackBar, new UltraToolTipInfo(toolTipText, ToolTipImage.Info, null, DefaultableBoolean.Default));
					}
					break;
				case ReferencePropertyId.Tasks:
					linesTrackBar.Visible = CompositionEditor.Context == BibliographyCompositionEditorContext.Overview;
					if (CompositionEditor.Context == BibliographyCompositionEditorContext.Overview)
					{
						string toolTipText = CompositionRow.TruncateAfter > 0 ? CompositionRow.TruncateAfter == 1 ?
							Strings.BibliographyCompositionEditorRowToolTip_ShowFirstTaskOnly
							: string.Format(Strings.BibliographyCompositionEditorRowToolTip_ShowTasksNumber, CompositionRow.TruncateAfter)
							: Strings.BibliographyCompositionEditorRowToolTip_ShowAllTasks;
						toolTipManager.SetUltraToolTip(linesTrackBar, new UltraToolTipInfo(toolTipText, ToolTipImage.Info, null, DefaultableBoolean.Default));
					}
					break;
				case ReferencePropertyId.Abstract:
				case ReferencePropertyId.Additions:
				case ReferencePropertyId.OriginalPublication:
				case ReferencePropertyId.TableOfContents:
				case ReferencePropertyId.AbstractNotes:
				case ReferencePropertyId.BibliographyNotes:
					linesTrackBar.Visible = CompositionEditor.Context == BibliographyCompositionEditorContext.Overview;
					if (CompositionEditor.Context == BibliographyCompositionEditorContext.Overview)
					{
						string toolTipText = CompositionRow.TruncateAfter > 0 ? CompositionRow.TruncateAfter == 1 ?
							Strings.BibliographyCompositionEditorRowToolTip_ShowFirstTextLineOnly
							: string.Format(Strings.BibliographyCompositionEditorRowToolTip_ShowTextLinesNumber, CompositionRow.TruncateAfter)
							: Strings.BibliographyCompositionEditorRowToolTip_ShowCompleteText;
						toolTipManager.SetUltraToolTip(linesTrackBar, new UltraToolTipInfo(toolTipText, ToolTipImage.Info, null, DefaultableBoolean.Default));
					}
					break;
			}

			// Maps TruncateAfter to a track bar position: a positive value is clamped to 1..12
			// (for example 20 becomes 12), and 0 or less selects 13, the show-all position. This
			// raises ValueChanged, which writes nothing because events are still off.
			if (CompositionEditor.Context == BibliographyCompositionEditorContext.Overview)
			{
				if (CompositionRow.TruncateAfter > 0) linesTrackBar.Value = Math.Max(1, Math.Min(12, CompositionRow.TruncateAfter));
				else linesTrackBar.Value = 13;
			}
			
			// Places the label one pixel above the check box's top edge so that the two line up.
			rowLabel.Top = visibleCheckBox.Top - 1;
			// Without a project the separator keeps its designer color.
			if (CompositionEditor.Project != null) ChangeColorScheme(CompositionEditor.Project.ProjectSettings.ColorScheme);
			
			Localize();
			// Handlers are re-enabled only after every initial value is set; from here on, user
			// changes write into the row.
			_eventsEnabled = true;
			_initialized = true;
			base.OnLoad(e);
		}

		#region Component Designer

		private System.ComponentModel.IContainer components = null;

		private Panel topLine;
		private ZenlaNia.Controls.Label rowLabel;
		internal ZenlaNia.Controls.CheckBox visibleCheckBox;
		internal Infragistics.Win.UltraWinEditors.UltraTrackBar linesTrackBar;
		internal UltraToolTipManager toolTipManager;

		/// <summary>
		/// components holds the tool tip manager, so disposing it releases that as well.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.visibleCheckBox = new ZenlaNia.Controls.CheckBox();
			this.topLine = new System.Windows.Forms.Panel();
			this.rowLabel = new ZenlaNia.Controls.Label();
			this.linesTrackBar = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
			this.toolTipManager = new UltraToolTipManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.linesTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// visibleCheckBox
			// 
			this.visibleCheckBox.AutoSize = true;
			this.visibleCheckBox.Location = new System.Drawing.Point(10, 7);
			this.visibleCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.visibleCheckBox.Name = "visibleCheckBox";
			this.visibleCheckBox.Size = new System.Drawing.Size(15, 14);
			this.visibleCheckBox.TabIndex = 0;
			this.visibleCheckBox.CheckedChanged += new System.EventHandler(this.visibleCheckBox_CheckedChanged);
			// 
			// topLine
			// 
			this.topLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.topLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.topLine.Location = new System.Drawing.Point(0, 0);
			this.topLine.Name = "topLine";
			this.topLine.Size = new System.Drawing.Size(420, 1);
			this.topLine.TabIndex = 0;
			// 
			// rowLabel
			// 
			this.rowLabel.Location = new System.Drawing.Point(30, 7);
			this.rowLabel.Name = "rowLabel";
			this.rowLabel.Size = new System.Drawing.Size(35, 13);
			this.rowLabel.TabIndex = 1;
			this.rowLabel.Text = "label1";
			this.rowLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rowLabel_MouseDown);
			this.rowLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rowLabel_MouseMove);
			this.rowLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rowLabel_MouseUp);
			// 
			// linesTrackBar
			// 
			this.linesTrackBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			appearance1.BackColor = System.Drawing.Color.Transparent;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.linesTrackBar.Appearance = appearance1;
			this.linesTrackBar.BackColor = System.Drawing.Color.Transparent;
			this.linesTrackBar.BackColorInternal = System.Drawing.Color.Transparent;
			this.linesTrackBar.ButtonSettings.ShowIncrementButtons = Infragistics.Win.DefaultableBoolean.False;
			this.linesTrackBar.ButtonSettings.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.False;
			this.linesTrackBar.LargeChange = 4;
			this.linesTrackBar.Location = new System.Drawing.Point(267, 5);
			this.linesTrackBar.MaxValue = 13;
			this.linesTrackBar.MidpointSettings.Visible = Infragistics.Win.DefaultableBoolean.False;
			this.linesTrackBar.MinValue = 1;
			this.linesTrackBar.Name = "linesTrackBar";
			this.linesTrackBar.Size = new System.Drawing.Size(150, 19);
			this.linesTrackBar.TabIndex = 3;
			this.linesTrackBar.TickmarkSettingsMajor.Extent = 6;
			this.linesTrackBar.TickmarkSettingsMajor.TrackOffset = 3;
			this.linesTrackBar.TickmarkSettingsMajor.Visible = Infragistics.Win.DefaultableBoolean.False;
			this.linesTrackBar.TickmarkSettingsMinor.TrackOffset = 3;
			this.linesTrackBar.TickmarkSettingsMinor.Visible = Infragistics.Win.DefaultableBoolean.False;
			this.linesTrackBar.Value = 1;
			this.linesTrackBar.ValueObject = 1;
			this.linesTrackBar.ViewStyle = Infragistics.Win.UltraWinEditors.TrackBarViewStyle.Standard;
			this.linesTrackBar.Visible = false;
			this.linesTrackBar.ValueChanged += new System.EventHandler(this.linesTrackBar_ValueChanged);
			this.linesTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.linesTrackBar_MouseUp);
			// 
			// toolTipManager
			// 
			this.toolTipManager.ContainingControl = this;
			this.toolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Default;
			this.toolTipManager.InitialDelay = 100;
			// 
			// BibliographyCompositionEditorRow
			// 
			this.Controls.Add(this.linesTrackBar);
			this.Controls.Add(this.rowLabel);
			this.Controls.Add(this.topLine);
			this.Controls.Add(this.visibleCheckBox);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "BibliographyCompositionEditorRow";
			this.Size = new System.Drawing.Size(420, 25);
			((System.ComponentModel.ISupportInitialize)(this.linesTrackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
