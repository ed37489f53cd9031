/*
 * Lets the user pick one or more references from the project by typing a filter into a search box
 * above a grid of short titles. Each keystroke restarts a timer; when it fires, any running query
 * is cancelled and awaited, the filter is run against the project's references, and the results
 * replace the contents of the grid's bound collection. Selecting a row refreshes a preview of the
 * formatted reference with the filter matches highlighted, or shows the first matching property in
 * an extra editor when the formatted text has no match. The fields _runningQuery and _cts are
 * shared between ticks, and only the tick that created _cts clears them. The OK button is enabled
 * only while a row is selected, and SelectedReferences maps the selected rows back to references.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell
{
	public class ChooseReferenceDialog : ProjectShellForm
	{
		#region Variables

		/// <summary>
		/// Chooses the instruction text in OnLoad; AssignTaskToReference also switches the grid to
		/// multi-row selection.
		/// </summary>
		private ChooseReferenceContext _context;
		private KnowledgeItemType _knowledgeItemType;
		private QuotationType _quotationType;
		/// <summary>
		/// The filter of the last query run, or null while the box is empty. A tick skips the query
		/// when the filter is unchanged, and the preview uses it to find hits.
		/// </summary>
		private string _lastFilter;
		private ReferenceGoToDisplayCollection _displayCollection;
		/// <summary>
		/// The collect task started by the current tick and its cancellation source. A later tick
		/// cancels this task and waits for it to finish before starting its own.
		/// </summary>
		private Task<object> _runningQuery;
		private CancellationTokenSource _cts;

		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.TextEditor shortTitleEditor;
		private ZenlaNia.Controls.UltraGrid shortTitleGrid;
		private System.Windows.Forms.Panel contentPanel;
		private System.Windows.Forms.Timer timer;
		private ZenlaNia.Controls.TextEditor referencePreviewTextEditor;
		private ZenlaNia.Controls.Label editEquivalentCharactersLabel;
		private System.ComponentModel.IContainer components;
		private ZenlaNia.Controls.Label instructionLabel;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private UltraToolbarsDockArea _ChooseReferenceDialog_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _ChooseReferenceDialog_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _ChooseReferenceDialog_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _ChooseReferenceDialog_Toolbars_Dock_Area_Bottom;
		/// <summary>
		/// Hidden at first. RefreshPreviewAsync shows it when the filter matches a property that
		/// does not appear in the formatted reference.
		/// </summary>
		private ZenlaNia.Controls.TextEditor invisiblePropertyHitEditor;
		private ZenlaNia.Controls.Label invisiblePropertyHitLabel;

		#endregion

		#region Overridden Methods

		/// <summary>
		/// Cancelling shortcut processing while the grid has focus keeps the Up/Down tool shortcuts
		/// from firing twice with the grid's own arrow-key handling. They act only while focus is
		/// elsewhere, such as in the filter box.
		/// </summary>
		protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			if (shortTitleGrid.Focused)
				e.Cancel = true;

			base.OnBeforeShortcutKeyProcessed(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// For AssignQuotationToReference, a File knowledge item takes precedence over the
			// quotation type. Any quotation type other than Comment, IndirectQuotation or Summary
			// gets the direct-quotation text. Contexts not listed keep the designer text.
			switch (_context)
			{
				case ChooseReferenceContext.AssignEntityLinkToReference:
					instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignEntityLinkToReference;
					break;

				case ChooseReferenceContext.AssignLocationToReference:
					instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignLocationToReference;
					break;

				case ChooseReferenceContext.AssignPastedQuotationsToReference:
					instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignPastedQuotationToReference;
					break;

				case ChooseReferenceContext.AssignPastedTasksToReference:
					instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignPastedTasksToReference;
					break;

				case ChooseReferenceContext.AssignQuotationToReference:

					if (_knowledgeItemType == KnowledgeItemType.File)
					{
						instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignFileQuotationToReference;
					}
					else
					{
						switch (_quotationType)
						{
							case QuotationType.Comment:
								instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignCommentToReference;
								break;
							case QuotationType.IndirectQuotation:
								instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignIndirectQuotationToReference;
								break;
							case QuotationType.Summary:
								instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignSummaryToReference;
								break;
							default:
								instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignDirectQuotationToReference;
								break;
						}
					}
				break;

				case ChooseReferenceContext.AssignTaskToReference:
					instructionLabel.Text = ZenlaNia.Resources.ControlTexts.ChooseReferenceDialog_instructionLabel_AssignTaskToReference;
					break;
			}

			// Binds the arrow keys as toolbar shortcuts so the user can move through the grid
			// while typing; PerformCommand turns them into grid row actions.
			toolbarsManager.Tools["Down"].SharedProps.Shortcut = (Shortcut)Keys.Down;
			toolbarsManager.Tools["Up"].SharedProps.Shortcut = (Shortcut)Keys.Up;


			shortTitleGrid.DisplayLayout.Appearance.BorderColor = KnownColors.LineGray;

			shortTitleEditor.DefaultText = ZenlaNia.Resources.Strings.ChooseReferenceDialog_PlaceholderText;

			// Replaces the designer's 500 ms with the configured interval, which sets how long
			// typing must pause before a query runs.
			timer.Interval = Program.Settings.General.KeyboardSearchTimerInterval;

			// Ticks later replace the contents of SourceCollection instead of rebinding the grid.
			var observableCollection = new NotificationCollection<Reference>(Project.References);
			observableCollection.AutoSort = true;

			_displayCollection = new ReferenceGoToDisplayCollection(shortTitleGrid, observableCollection);
			shortTitleGrid.DataSource = _displayCollection;

			base.OnLoad(e);
		}

		#endregion

		#region Constructors

		internal ChooseReferenceDialog(ProjectShell projectShell, ChooseReferenceContext context, KnowledgeItemType knowledgeItemType = KnowledgeItemType.Text, QuotationType quotationType = QuotationType.DirectQuotation)
			: base(projectShell)
		{
			InitializeComponent();

			_context = context;
			_quotationType = quotationType;
			_knowledgeItemType = knowledgeItemType;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Reads the selected rows, not the active row. Under Extended selection this list can hold
		/// several references.
		/// </summary>
		public List<Reference> SelectedReferences
		{ get { return shortTitleGrid.Selected.Rows.GetSourceItems<Reference, ReferenceGoToDisplayItem>(); } }

		#endregion

		#region Methods

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			shortTitleGrid.ChangeColorScheme(colorScheme);
			referencePreviewTextEditor.BackColor = colorScheme.ReadOnly;

			base.ChangeColorScheme(colorScheme);
		}

		/// <summary>
		/// The result is typed as object; timer_Tick casts it to List&lt;Reference&gt;.
		/// </summary>
		private async Task<object> CollectResultsAsync(Query query, CancellationToken cancellationToken)
		{
			return await QueryEngine.CollectAsync(this.Project.References, query, null, cancellationToken);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Stopping the timer keeps a pending tick from starting after disposal. A tick
				// that is already awaiting a query checks IsDisposed itself.
				timer.Stop();

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Paints the background of every regex match in the hit for the given property, and does
		/// nothing when that property has no hit. The selection start is shifted back by the number
		/// of '\n' characters before the match: a match at index 10 with two line feeds before it
		/// is selected from 8.
		/// </summary>
		private void HighlightPropertyHits(PropertyHitCollection propertyHits, ReferencePropertyDescriptor property, TextEditor textEditor)
		{
			var propertyHit = propertyHits.FirstOrDefault(item => item.Property == property);

			if (propertyHit == null) return;

			string text = textEditor.Text;

			foreach (Match match in propertyHit.RegexMatches)
			{
				int index = match.Index;
				int break1 = text.Count(c => c == '\n', 0, index);

				textEditor.Select(index - break1, match.Length);

				// Dark schemes (DarkGray, Black) get a dark blue highlight; all other schemes get
				// yellow.
				switch (base.ColorScheme.Identifier)
				{
					case ColorSchemeIdentifier.DarkGray:
					case ColorSchemeIdentifier.Black:
						textEditor.SelectionBackColor = KnownColors.DarkBlue;
						break;
					default:
						textEditor.SelectionBackColor = KnownColors.HighlightYellow;
						break;
				}
			}

			// With HideSelection off, moving the caret to position 0 lets ScrollToCaret scroll to
			// the top. The selection is then removed so that only the painted backgrounds remain.
			textEditor.HideSelection = false;
			textEditor.Select(0, 0);
			textEditor.ScrollToCaret();
			textEditor.HideSelection = true;
			textEditor.DeselectAll();
		}

		public override void Localize()
		{
			this.LocalizeControls(titleLabel, editEquivalentCharactersLabel, cancelledButton, okButton);
			base.Localize();
		}

		/// <summary>
		/// Rebuilds the preview for the grid's active row, and leaves it empty when there is none.
		/// Any exception is logged as a warning and also leaves the preview empty.
		/// </summary>
		private async Task RefreshPreviewAsync()
		{
			try
			{
				referencePreviewTextEditor.ResetText();

				var reference = this.shortTitleGrid.ActiveRow == null ? null : this.shortTitleGrid.ActiveRow.GetSourceItem<Reference, ReferenceGoToDisplayItem>();

				if (reference != null)
				{
					referencePreviewTextEditor.SetDocumentTextDirect(CitationManager.ComposePreviewDocument(new[] { reference },
						PreviewCompositionOptions.CreateSimplePreviewOptions()));

					// Selecting all text applies the right indent to the whole document.
					referencePreviewTextEditor.SelectAll();
					referencePreviewTextEditor.SelectionRightIndent = 10;
					referencePreviewTextEditor.DeselectAll();

					// Hits are searched only while a filter is active. The first query covers all
					// fields. A hit in the formatted reference is highlighted in the preview
					// itself, and the extra editor is collapsed.
					if (_lastFilter != null)
					{
						var querySettings = QueryEngine.GetDefaultSettings(Program.Engine);
						var query = Query.Create(VirtualSearchFieldType.AllFields, _lastFilter, true);

						var propertyHits = await QueryEngine.GetPropertyHitsAsync(reference, query, querySettings);

						if (propertyHits.Any(item => item.Property == ReferencePropertyDescriptor.FormattedReference))
						{
							if (invisiblePropertyHitEditor.Visible)
							{
								invisiblePropertyHitLabel.Visible = false;
								invisiblePropertyHitEditor.Visible = false;

								// Gives the freed space back to the preview, ending it 10 scaled
								// pixels above the OK button.
								referencePreviewTextEditor.Height = okButton.Top - referencePreviewTextEditor.Top - Control2.ScaleY(10);
							}

							HighlightPropertyHits(propertyHits, ReferencePropertyDescriptor.FormattedReference, referencePreviewTextEditor);
						}
						else
						{
							// The formatted text has no hit, so a DynamicToken query finds where
							// the filter matched. The first hit's property name and value are then
							// shown in the extra editor, and the preview shrinks to end 10 scaled
							// pixels above it.
							query = Query.Create(VirtualSearchFieldType.DynamicToken, _lastFilter, true);
							propertyHits = await QueryEngine.GetPropertyHitsAsync(reference, query, querySettings);

							if (!invisiblePropertyHitEditor.Visible)
							{
								referencePreviewTextEditor.Height = invisiblePropertyHitEditor.Top - referencePreviewTextEditor.Top - Control2.ScaleY(10);

								invisiblePropertyHitLabel.Visible = true;
								invisiblePropertyHitEditor.Visible = true;
							}

							invisiblePropertyHitLabel.Text = $"{propertyHits[0].Property.GetNameLocalized(true)}:";
							invisiblePropertyHitEditor.ResetText();
							invisiblePropertyHitEditor.Text = await propertyHits[0].Property.GetValueAsStringAsync(reference);

							HighlightPropertyHits(propertyHits, (ReferencePropertyDescriptor)propertyHits[0].Property, invisiblePropertyHitEditor);
						}
					}
				}
			}
			catch (Exception ignored)
			{
				Telemetry.TrackException(ignored, SeverityLevel.Warning, ExceptionFlow.Eat);
				referencePreviewTextEditor.ResetText();
			}
		}

		protected override void UpdateGui()
		{
			// Because of Extended selection in the task context, more than one row can be selected
			// when OK is pressed.
			okButton.Enabled = shortTitleGrid.Selected.Rows.Count > 0;

			base.UpdateGui();
		}

		#endregion

		#region Command Handling

		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				// Down and Up move the grid's active row, and the base handling runs after either
				// of them.
				switch (key)
				{
					case "Down":
						shortTitleGrid.PerformAction(UltraGridAction.NextRow);
						break;
					case "Up":
						shortTitleGrid.PerformAction(UltraGridAction.PrevRow);
						break;
					default:
						this.HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}

				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception exception)
			{
				this.HandlePerformCommandException(exception, key, tool, listToolItem);
			}
		}

		#endregion

		#region Event Handling

		private void editEquivalentCharactersLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ProjectShell.ShowEquivalentCharactersListDialog(this);
		}

		/// <summary>
		/// RefreshPreviewAsync catches its own exceptions, so this async void handler does not
		/// throw.
		/// </summary>
		private async void shortTitleGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			await RefreshPreviewAsync();
		}

		private void shortTitleGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// Only the ShortTitle column stays visible, with a localized caption. It also provides
			// the scroll tip.
			foreach (var column in e.Layout.Bands[0].Columns)
			{
				if (column.Key.Equals("ShortTitle", StringComparison.Ordinal))
					column.Header.Caption = ReferencePropertyDescriptor.ShortTitle.GetNameLocalized(false);
				else
					column.Hidden = true;
			}

			shortTitleGrid.DisplayLayout.Bands[0].ScrollTipField = "ShortTitle";

			if (_context == ChooseReferenceContext.AssignTaskToReference)
				shortTitleGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
		}

		private void shortTitleGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			// Double-clicking a row confirms the dialog at once, with no need for the OK button.
			DialogResult = DialogResult.OK;
		}

		private async void timer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each debounced input produce a single tick.
			timer.Stop();

			if (this.Disposing || this.IsDisposed)
				return;

			CancellationTokenSource cts = null;

			try
			{
				if (_runningQuery != null)
				{
					// Requests cancellation of the earlier query, then polls every 50 ms until
					// that task is finished. The loop also ends once the earlier tick's finally
					// block has cleared _runningQuery.
					while (_runningQuery != null && _runningQuery.Status != TaskStatus.Canceled && _runningQuery.Status != TaskStatus.Faulted && _runningQuery.Status != TaskStatus.RanToCompletion)
					{
						if (!_cts.IsCancellationRequested)
							_cts.Cancel();

						await Task.Delay(50);
					}
				}

				// The local copy lets the finally block tell whether this tick still owns the
				// shared fields.
				_cts = cts = new CancellationTokenSource();

				Cursor = Cursors.WaitCursor;

				// Quotes are stripped from the filter. An empty filter restores the full reference
				// list and clears _lastFilter.
				var filter = shortTitleEditor.Text.Replace("\"", string.Empty);

				if (string.IsNullOrEmpty(filter))
				{
					if (_displayCollection != null && _displayCollection.SourceCollection != null)
					{
						_displayCollection.SourceCollection.ReplaceBy(this.Project.References);
						await RefreshPreviewAsync();
					}

					_lastFilter = null;
				}
				else if (filter.Equals(_lastFilter, StringComparison.Ordinal) == false && (filter.Length == 0 || filter.Length >= 2))
				{
					// A query runs only when the filter has changed and has at least two
					// characters. Typing "a" leaves the list as it was, while "ab" runs a query.
					_lastFilter = filter;

					var query = Query.Create(VirtualSearchFieldType.DynamicToken, _lastFilter, true);

					_runningQuery = CollectResultsAsync(query, _cts.Token);
					var queryResult = await _runningQuery;

					// The form may have been disposed while the query was awaited.
					if (this.Disposing || this.IsDisposed)
						return;

					_displayCollection.SourceCollection.ReplaceBy((List<Reference>)queryResult);

					// The preview is refreshed explicitly when there are no results, or when the
					// first row is already active. Otherwise, activating and selecting the first
					// row leaves the refresh to shortTitleGrid_AfterSelectChange.
					if (shortTitleGrid.Rows.Any() == false)
					{
						await RefreshPreviewAsync();
					}
					else
					{
						var firstRow = shortTitleGrid.Rows[0];

						if (shortTitleGrid.ActiveRow != null && firstRow.ListObject == shortTitleGrid.ActiveRow.ListObject)
						{
							shortTitleGrid.ActiveRow.Selected = true;
							await RefreshPreviewAsync();
						}
						else
						{
							shortTitleGrid.ActiveRow = firstRow;
							firstRow.Selected = true;
						}
					}
				}
			}
			catch (OperationCanceledException exception)
			{
				// Cancellation is logged as verbose and any other failure as an error. Both are
				// swallowed, because this is an async void handler.
				Telemetry.TrackException(exception, SeverityLevel.Verbose, ExceptionFlow.Eat);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
			}
			finally
			{
				// Both fields are cleared on every exit, including cancellation and errors, unless a
				// later tick has already replaced them, so the next tick does not wait on a finished
				// query or cancel a disposed-of token source.
				if (_cts == cts)
				{
					_runningQuery = null;
					_cts = null;
				}

				Cursor = Cursors.Default;
			}
		}

		private void shortTitleEditor_UserInputChanged(object sender, EventArgs e)
		{
			// Restarting the timer on each keystroke delays the query until input pauses for the
			// full interval.
			timer.Stop();
			timer.Start();
		}

		#endregion

		#region Designer

		/// <summary>
		/// Builds the layout with placeholder German texts: OnLoad replaces the instruction text
		/// and Localize sets the captions. The OK button starts disabled and the extra property-hit
		/// controls start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			UltraGridBand ultraGridBand1 = new UltraGridBand("", -1);
			Infragistics.Win.Appearance cellAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance rowAppearance = new Infragistics.Win.Appearance();
			ButtonTool downButtonTool = new ButtonTool("Down");
			ButtonTool upButtonTool = new ButtonTool("Up");
			shortTitleEditor = new ZenlaNia.Controls.TextEditor();
			shortTitleGrid = new ZenlaNia.Controls.UltraGrid();
			cancelledButton = new ZenlaNia.Controls.Button();
			okButton = new ZenlaNia.Controls.Button();
			contentPanel = new System.Windows.Forms.Panel();
			invisiblePropertyHitEditor = new ZenlaNia.Controls.TextEditor();
			invisiblePropertyHitLabel = new ZenlaNia.Controls.Label();
			instructionLabel = new ZenlaNia.Controls.Label();
			titleLabel = new ZenlaNia.Controls.Label();
			editEquivalentCharactersLabel = new ZenlaNia.Controls.Label();
			referencePreviewTextEditor = new ZenlaNia.Controls.TextEditor();
			timer = new System.Windows.Forms.Timer(components);
			toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(components);
			_ChooseReferenceDialog_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			_ChooseReferenceDialog_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			_ChooseReferenceDialog_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)shortTitleGrid).BeginInit();
			contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)toolbarsManager).BeginInit();
			SuspendLayout();
			// 
			// shortTitleEditor
			// 
			shortTitleEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			shortTitleEditor.Location = new System.Drawing.Point(0, 66);
			shortTitleEditor.Margin = new Padding(0, 20, 0, 10);
			shortTitleEditor.Name = "shortTitleEditor";
			shortTitleEditor.Size = new System.Drawing.Size(457, 21);
			shortTitleEditor.TabIndex = 2;
			shortTitleEditor.UserInputChanged += new EventHandler(shortTitleEditor_UserInputChanged);
			// 
			// shortTitleGrid
			// 
			shortTitleGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			shortTitleGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridBand1.Override.TipStyleScroll = TipStyle.Hide;
			shortTitleGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			shortTitleGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			shortTitleGrid.DisplayLayout.GroupByBox.Hidden = true;
			shortTitleGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			shortTitleGrid.DisplayLayout.MaxBandDepth = 1;
			shortTitleGrid.DisplayLayout.MaxRowScrollRegions = 1;
			shortTitleGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
			shortTitleGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			shortTitleGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			shortTitleGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			shortTitleGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			cellAppearance.TextTrimming = Infragistics.Win.TextTrimming.Word;
			shortTitleGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
			shortTitleGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
			shortTitleGrid.DisplayLayout.Override.FixedHeaderIndicator = FixedHeaderIndicator.Button;
			rowAppearance.TextVAlignAsString = "Middle";
			shortTitleGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
			shortTitleGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			shortTitleGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
			shortTitleGrid.DisplayLayout.Override.TipStyleScroll = TipStyle.Show;
			shortTitleGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
			shortTitleGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
			shortTitleGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
			shortTitleGrid.Location = new System.Drawing.Point(0, 97);
			shortTitleGrid.Margin = new Padding(0, 0, 0, 5);
			shortTitleGrid.Name = "shortTitleGrid";
			shortTitleGrid.Size = new System.Drawing.Size(457, 209);
			shortTitleGrid.TabIndex = 3;
			shortTitleGrid.InitializeLayout += new InitializeLayoutEventHandler(shortTitleGrid_InitializeLayout);
			shortTitleGrid.AfterSelectChange += new AfterSelectChangeEventHandler(shortTitleGrid_AfterSelectChange);
			shortTitleGrid.DoubleClickRow += new DoubleClickRowEventHandler(shortTitleGrid_DoubleClickRow);
			// 
			// cancelledButton
			// 
			cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new System.Drawing.Point(372, 436);
			cancelledButton.Margin = new Padding(6, 10, 0, 10);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new System.Drawing.Size(85, 23);
			cancelledButton.TabIndex = 7;
			cancelledButton.Text = "Cancel";
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Enabled = false;
			okButton.Location = new System.Drawing.Point(281, 436);
			okButton.Margin = new Padding(0, 10, 0, 10);
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(85, 23);
			okButton.TabIndex = 6;
			okButton.Text = "OK";
			// 
			// contentPanel
			// 
			contentPanel.Controls.Add(invisiblePropertyHitEditor);
			contentPanel.Controls.Add(invisiblePropertyHitLabel);
			contentPanel.Controls.Add(instructionLabel);
			contentPanel.Controls.Add(titleLabel);
			contentPanel.Controls.Add(editEquivalentCharactersLabel);
			contentPanel.Controls.Add(referencePreviewTextEditor);
			contentPanel.Controls.Add(shortTitleEditor);
			contentPanel.Controls.Add(shortTitleGrid);
			contentPanel.Controls.Add(okButton);
			contentPanel.Controls.Add(cancelledButton);
			contentPanel.Cursor = Cursors.Default;
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new System.Drawing.Point(20, 20);
			contentPanel.Margin = new Padding(0);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new System.Drawing.Size(457, 459);
			contentPanel.TabIndex = 0;
			// 
			// invisiblePropertyHitEditor
			// 
			invisiblePropertyHitEditor.AllowCut = false;
			invisiblePropertyHitEditor.AllowPaste = false;
			invisiblePropertyHitEditor.AmbientBackColor = true;
			invisiblePropertyHitEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			invisiblePropertyHitEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			invisiblePropertyHitEditor.Location = new System.Drawing.Point(105, 385);
			invisiblePropertyHitEditor.Margin = new Padding(0, 0, 10, 0);
			invisiblePropertyHitEditor.Multiline = true;
			invisiblePropertyHitEditor.Name = "invisiblePropertyHitEditor";
			invisiblePropertyHitEditor.ReadOnly = true;
			invisiblePropertyHitEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
			invisiblePropertyHitEditor.Size = new System.Drawing.Size(352, 36);
			invisiblePropertyHitEditor.TabIndex = 9;
			invisiblePropertyHitEditor.Visible = false;
			// 
			// invisiblePropertyHitLabel
			// 
			invisiblePropertyHitLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			invisiblePropertyHitLabel.AutoSize = false;
			invisiblePropertyHitLabel.Location = new System.Drawing.Point(0, 388);
			invisiblePropertyHitLabel.Name = "invisiblePropertyHitLabel";
			invisiblePropertyHitLabel.Size = new System.Drawing.Size(100, 17);
			invisiblePropertyHitLabel.TabIndex = 8;
			invisiblePropertyHitLabel.Text = "invisiblePropertyHitLabel";
			invisiblePropertyHitLabel.Visible = false;
			// 
			// instructionLabel
			// 
			instructionLabel.Location = new System.Drawing.Point(1, 31);
			instructionLabel.Name = "instructionLabel";
			instructionLabel.Size = new System.Drawing.Size(355, 15);
			instructionLabel.TabIndex = 1;
			instructionLabel.Text = "Ordnen Sie die neue Aufgabe einem Titel oder mehreren Titeln zu.";
			// 
			// titleLabel
			// 
			titleLabel.Location = new System.Drawing.Point(0, 0);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new System.Drawing.Size(93, 21);
			titleLabel.Style = LabelStyle.Title;
			titleLabel.TabIndex = 0;
			titleLabel.Text = "Titel wählen";
			// 
			// editEquivalentCharactersLabel
			// 
			editEquivalentCharactersLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			editEquivalentCharactersLabel.Location = new System.Drawing.Point(0, 441);
			editEquivalentCharactersLabel.Margin = new Padding(0);
			editEquivalentCharactersLabel.Name = "editEquivalentCharactersLabel";
			editEquivalentCharactersLabel.Size = new System.Drawing.Size(114, 15);
			editEquivalentCharactersLabel.Style = LabelStyle.Link;
			editEquivalentCharactersLabel.TabIndex = 5;
			editEquivalentCharactersLabel.Text = "Zeichenäquivalenz...";
			editEquivalentCharactersLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(editEquivalentCharactersLabel_LinkClicked);
			// 
			// referencePreviewTextEditor
			// 
			referencePreviewTextEditor.AllowCut = false;
			referencePreviewTextEditor.AllowPaste = false;
			referencePreviewTextEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			referencePreviewTextEditor.Location = new System.Drawing.Point(0, 316);
			referencePreviewTextEditor.Margin = new Padding(5);
			referencePreviewTextEditor.Multiline = true;
			referencePreviewTextEditor.Name = "referencePreviewTextEditor";
			referencePreviewTextEditor.ReadOnly = true;
			referencePreviewTextEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
			referencePreviewTextEditor.Size = new System.Drawing.Size(457, 105);
			referencePreviewTextEditor.TabIndex = 4;
			// 
			// timer
			// 
			timer.Interval = 500;
			timer.Tick += new EventHandler(timer_Tick);
			// 
			// toolbarsManager
			// 
			toolbarsManager.DesignerFlags = 1;
			toolbarsManager.DockWithinContainer = this;
			toolbarsManager.DockWithinContainerBaseType = typeof(ProjectShellForm);
			toolbarsManager.ShowFullMenusDelay = 500;
			downButtonTool.SharedPropsInternal.Caption = "Down";
			upButtonTool.SharedPropsInternal.Caption = "Up";
			toolbarsManager.Tools.AddRange(new ToolBase[] { downButtonTool, upButtonTool });
			// 
			// _ChooseReferenceDialog_Toolbars_Dock_Area_Left
			// 
			_ChooseReferenceDialog_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(20, 20);
			_ChooseReferenceDialog_Toolbars_Dock_Area_Left.Name = "_ChooseReferenceDialog_Toolbars_Dock_Area_Left";
			_ChooseReferenceDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 459);
			_ChooseReferenceDialog_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
			// 
			// _ChooseReferenceDialog_Toolbars_Dock_Area_Right
			// 
			_ChooseReferenceDialog_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(477, 20);
			_ChooseReferenceDialog_Toolbars_Dock_Area_Right.Name = "_ChooseReferenceDialog_Toolbars_Dock_Area_Right";
			_ChooseReferenceDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 459);
			_ChooseReferenceDialog_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
			// 
			// _ChooseReferenceDialog_Toolbars_Dock_Area_Top
			// 
			_ChooseReferenceDialog_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(20, 20);
			_ChooseReferenceDialog_Toolbars_Dock_Area_Top.Name = "_ChooseReferenceDialog_Toolbars_Dock_Area_Top";
			_ChooseReferenceDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(457, 0);
			_ChooseReferenceDialog_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
			// 
			// _ChooseReferenceDialog_Toolbars_Dock_Area_Bottom
			// 
			_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(20, 479);
			_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom.Name = "_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom";
			_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(457, 0);
			_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
			// 
			// ChooseReferenceDialog
			// 
			AcceptButton = okButton;
			CancelButton = cancelledButton;
			ClientSize = new System.Drawing.Size(497, 489);
			Controls.Add(contentPanel);
			Controls.Add(_ChooseReferenceDialog_Toolbars_Dock_Area_Left);
			Controls.Add(_ChooseReferenceDialog_Toolbars_Dock_Area_Right);
			Controls.Add(_ChooseReferenceDialog_Toolbars_Dock_Area_Top);
			Controls.Add(_ChooseReferenceDialog_Toolbars_Dock_Area_Bottom);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(508, 450);
			Name = "ChooseReferenceDialog";
			Padding = new Padding(20, 20, 20, 10);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Titel wählen";
			((System.ComponentModel.ISupportInitialize)shortTitleGrid).EndInit();
			contentPanel.ResumeLayout(false);
			contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)toolbarsManager).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
