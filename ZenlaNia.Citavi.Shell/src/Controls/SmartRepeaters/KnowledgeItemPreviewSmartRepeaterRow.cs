/*
 * Shows one knowledge item as a row in a repeater list: a stack of read-only panels with labels,
 * editors, a file preview and two small buttons, each created only on first access. Refresh lays
 * the visible blocks out top to bottom, carrying a left column x and a running y from block to
 * block, and reloads their content only when the ReloadData flag is set. Mouse enter, mouse leave
 * and selection changes start a short timer, and its tick decides whether the open-in-window
 * button is shown. The inplace-editor interface members give an editor the bounds of the row's
 * controls in row client coordinates, plus the field and caret position taken from the click that
 * opened it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using BorderStyle = ZenlaNia.Controls.BorderStyle;
using Cursor = System.Windows.Forms.Cursor;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using Label = ZenlaNia.Controls.Label;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using SelectionMode = ZenlaNia.Controls.SelectionMode;
using ToolTip = System.Windows.Forms.ToolTip;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	class KnowledgeItemPreviewSmartRepeaterRow : SmartRepeaterRowWithControls<KnowledgeItem>, IKnowledgeItemTextInplaceEditorParent
	{
		/// <summary>
		/// These three indexes start at -1 and change only in SetInitialFocusInfo. A TextEditor
		/// click sets the char index, and a WordProcessorControl click sets the line and column, so
		/// the index not touched by a click keeps its earlier value.
		/// </summary>
		int _initiallyFocusedFieldPropertyCharIndex = -1;
		int _initiallyFocusedFieldPropertyColumnIndex = -1;
		int _initiallyFocusedFieldPropertyLineIndex = -1;
		/// <summary>
		/// Property of the control that was last clicked into. It stays null until
		/// SetInitialFocusInfo finds a control context for that control.
		/// </summary>
		KnowledgeItemPropertyDescriptor _initiallyFocusedFieldProperty;

		/// <summary>
		/// Records whether the Tick handler is attached, so that ObserveOpenInWindowTimer can be
		/// called repeatedly without attaching the handler twice or detaching one that was never
		/// attached.
		/// </summary>
		bool _observingOpenInWindowTimer;
		/// <summary>
		/// Created on the first call to RefreshOpenInWindowButton and reused after that. It is
		/// unhooked and disposed in Dispose.
		/// </summary>
		System.Windows.Forms.Timer _openInWindowTimer;
		/// <summary>
		/// One tooltip serves both the open-in-window and the chain button. CreateToolTip creates
		/// it lazily, and Dispose releases it.
		/// </summary>
		ToolTip _toolTip;

		#region Controls

		/// <summary>
		/// Has the same read-only defaults as CreateTextEditor, but is a category editor. Refresh
		/// later fills it by assigning the entity rather than text.
		/// </summary>
		public CitaviCategoryTextEditor CategoriesEditor
		{
			get
			{
				if (_categoriesEditor is null)
				{
					_categoriesEditor = new CitaviCategoryTextEditor
					{
						AllowContextMenu = false,
						AllowCut = false,
						AllowPaste = false,
						AmbientBackColor = true,
						AutoHeight = true,
						BorderStyle = BorderStyle.None,
						Location = new Point(Control2.ScaleX(130), 0),
						Multiline = true,
						ReadOnly = true,
						SelectionMode = SelectionMode.MultiExtended,
						TabStop = false
					};
					ObserveControl(_categoriesEditor, true);
					// Reading CategoriesPanel here also creates that panel and adds it to
					// ContentPanel if it does not exist yet, so reading this editor is enough to
					// build the whole categories block.
					CategoriesPanel.Controls.Add(_categoriesEditor);
				}

				return _categoriesEditor;
			}
		}
		CitaviCategoryTextEditor _categoriesEditor;

		public Label CategoriesLabel
		{
			get
			{
				// The label is created inside the categories panel and localized at once through
				// the two-argument CreateLabel overload.
				if (_categoriesLabel is null) _categoriesLabel = CreateLabel(CategoriesPanel, KnowledgeItemPropertyDescriptor.Categories);
				return _categoriesLabel;
			}
		}
		Label _categoriesLabel;

		public Panel CategoriesPanel
		{
			get
			{
				if (_categoriesPanel is null) _categoriesPanel = CreatePanel();
				return _categoriesPanel;
			}
		}
		Panel _categoriesPanel;

		/// <summary>
		/// The chain button sits directly in ContentPanel rather than in a panel. Its Click handler
		/// is attached once here and detached in Dispose.
		/// </summary>
		public MenuButton3 ChainMenuButton
		{
			get
			{
				if (_chainMenuButton is null)
				{
					_chainMenuButton = new MenuButton3
					{
						Size = Control2.GetSize(24, false)
					};
					// Attached before the button is added, so the handler is in place as soon as
					// the button can be clicked.
					ObserveChainMenuButton(true);
					ContentPanel.Controls.Add(_chainMenuButton);
				}

				return _chainMenuButton;
			}
		}
		MenuButton3 _chainMenuButton;

		/// <summary>
		/// Shares CoreStatementPanel with PageRangeEditor and IconBox. Refresh sizes that panel to
		/// whichever of the page range and core statement editors reaches lower.
		/// </summary>
		public TextEditor CoreStatementEditor
		{
			get
			{
				if (_coreStatementEditor is null)
				{
					_coreStatementEditor = CreateTextEditor(CoreStatementPanel);
					_coreStatementEditor.BorderStyle = BorderStyle.FixedSingle;
					_coreStatementEditor.ForeColor = KnownColors.TitleBlue;
				}

				return _coreStatementEditor;
			}
		}
		TextEditor _coreStatementEditor;

		public Panel CoreStatementPanel
		{
			get
			{
				if (_coreStatementPanel is null) _coreStatementPanel = CreatePanel();
				return _coreStatementPanel;
			}
		}
		Panel _coreStatementPanel;

		public Label CreatedByLabel
		{
			get
			{
				if (_createdByLabel is null) _createdByLabel = CreateLabel(CreatedByPanel, KnowledgeItemPropertyDescriptor.CreatedBy);
				return _createdByLabel;
			}
		}
		Label _createdByLabel;

		public TextEditor CreatedByEditor
		{
			get
			{
				if (_createdByEditor is null) _createdByEditor = CreateTextEditor(CreatedByPanel);
				return _createdByEditor;
			}
		}
		TextEditor _createdByEditor;

		public Panel CreatedByPanel
		{
			get
			{
				if (_createdByPanel is null) _createdByPanel = CreatePanel();
				return _createdByPanel;
			}
		}
		Panel _createdByPanel;

		public PictureBox IconBox
		{
			get
			{
				if (_iconBox is null)
				{
					// The icon goes into the core statement panel, so its bounds are relative to
					// that panel and not to the row.
					_iconBox = CreatePictureBox(CoreStatementPanel);
				}

				return _iconBox;
			}
		}
		PictureBox _iconBox;

		public TextEditor ImageDescriptionEditor
		{
			get
			{
				if (_imageDescriptionEditor is null)
				{
					_imageDescriptionEditor = CreateTextEditor(ImageDescriptionPanel);
				}

				return _imageDescriptionEditor;
			}
		}
		TextEditor _imageDescriptionEditor;

		public Panel ImageDescriptionPanel
		{
			get
			{
				if (_imageDescriptionPanel is null) _imageDescriptionPanel = CreatePanel();
				return _imageDescriptionPanel;
			}
		}
		Panel _imageDescriptionPanel;

		public Label GroupsLabel
		{
			get
			{
				if (_groupsLabel is null) _groupsLabel = CreateLabel(GroupsPanel, KnowledgeItemPropertyDescriptor.Groups);
				return _groupsLabel;
			}
		}
		Label _groupsLabel;

		public TextEditor GroupsEditor
		{
			get
			{
				if (_groupsEditor is null) _groupsEditor = CreateTextEditor(GroupsPanel);
				return _groupsEditor;
			}
		}
		TextEditor _groupsEditor;

		public Panel GroupsPanel
		{
			get
			{
				if (_groupsPanel is null) _groupsPanel = CreatePanel();
				return _groupsPanel;
			}
		}
		Panel _groupsPanel;

		public Label KeywordsLabel
		{
			get
			{
				if (_keywordsLabel is null) _keywordsLabel = CreateLabel(KeywordsPanel, KnowledgeItemPropertyDescriptor.Keywords);
				return _keywordsLabel;
			}
		}
		Label _keywordsLabel;

		public TextEditor KeywordsEditor
		{
			get
			{
				if (_keywordsEditor is null) _keywordsEditor = CreateTextEditor(KeywordsPanel);
				return _keywordsEditor;
			}
		}
		TextEditor _keywordsEditor;

		public Panel KeywordsPanel
		{
			get
			{
				if (_keywordsPanel is null) _keywordsPanel = CreatePanel();
				return _keywordsPanel;
			}
		}
		Panel _keywordsPanel;

		public Label ModifiedByLabel
		{
			get
			{
				if (_modifiedByLabel is null) _modifiedByLabel = CreateLabel(ModifiedByPanel, KnowledgeItemPropertyDescriptor.ModifiedBy);
				return _modifiedByLabel;
			}
		}
		Label _modifiedByLabel;

		public TextEditor ModifiedByEditor
		{
			get
			{
				if (_modifiedByEditor is null) _modifiedByEditor = CreateTextEditor(ModifiedByPanel);
				return _modifiedByEditor;
			}
		}
		TextEditor _modifiedByEditor;

		public Panel ModifiedByPanel
		{
			get
			{
				if (_modifiedByPanel is null) _modifiedByPanel = CreatePanel();
				return _modifiedByPanel;
			}
		}
		Panel _modifiedByPanel;

		/// <summary>
		/// Starts hidden. Only _openInWindowTimer_Tick sets it visible, and only when the row is
		/// selected or under the mouse.
		/// </summary>
		public MenuButton3 OpenInWindowMenuButton
		{
			get
			{
				if (_openInWindowMenuButton is null)
				{
					_openInWindowMenuButton = new MenuButton3
					{
						Visible = false,
						Size = Control2.GetSize(24, false),
						Image = Properties.Resources.OpenInWindow
					};

					// The button can be created by Refresh before OnCreateControl runs, so the
					// tooltip is made sure of here before it is used.
					CreateToolTip();
					_toolTip.SetToolTip(_openInWindowMenuButton, ControlTexts.KnowledgeItemSmartRepeaterRow_OpenInWindow_ToolTipTextWithShortcut);

					ObserveOpenInWindowMenuButton(true);
					ContentPanel.Controls.Add(_openInWindowMenuButton);
				}

				return _openInWindowMenuButton;
			}
		}
		MenuButton3 _openInWindowMenuButton;

		/// <summary>
		/// The width is fixed at 60 scaled pixels. When the page-range column is shown, Refresh
		/// starts the icon 10 scaled pixels to the right of this editor.
		/// </summary>
		public TextEditor PageRangeEditor
		{
			get
			{
				if (_pageRangeEditor is null)
				{
					_pageRangeEditor = CreateTextEditor(CoreStatementPanel);
					_pageRangeEditor.BorderStyle = BorderStyle.FixedSingle;
					_pageRangeEditor.Width = Control2.ScaleX(60);
				}

				return _pageRangeEditor;
			}
		}
		TextEditor _pageRangeEditor;

		public Panel PreviewPanel
		{
			get
			{
				if (_previewPanel is null) _previewPanel = CreatePanel();
				return _previewPanel;
			}
		}
		Panel _previewPanel;

		public PreviewControl PreviewControl
		{
			get
			{
				if (_previewControl is null)
				{
					_previewControl = new PreviewControl
					{
						BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle,
						Location = new Point(Control2.ScaleX(130), 0),
						Style = PreviewControlStyle.KnowledgeItemPreviewSmartRepeater,
						TabStop = false
					};

					// Localized straight away. Later calls to Localize repeat this only if the
					// control has been created.
					_previewControl.Localize();
					ObserveControl(_previewControl, true);
					PreviewPanel.Controls.Add(_previewControl);
				}

				return _previewControl;
			}
		}
		PreviewControl _previewControl;

		public TextEditor ReferenceEditor
		{
			get
			{
				if (_referenceEditor is null)
				{
					_referenceEditor = CreateTextEditor(ReferencePanel);
					_referenceEditor.ForeColor = KnownColors.LinkBlue;
					// Blue text with a hand cursor makes the reference read as a link. Only the
					// look is set here.
					_referenceEditor.Cursor = KnownCursors.Hand;
				}

				return _referenceEditor;
			}
		}
		TextEditor _referenceEditor;

		public Panel ReferencePanel
		{
			get
			{
				if (_referencePanel is null) _referencePanel = CreatePanel();
				return _referencePanel;
			}
		}
		Panel _referencePanel;

		/// <summary>
		/// Convenience overload that always localizes the label text.
		/// </summary>
		Label CreateLabel(Panel parentPanel, KnowledgeItemPropertyDescriptor property)
		{
			return CreateLabel(parentPanel, property, true);
		}

		/// <summary>
		/// The label is 100 by 17 scaled pixels and starts 2 scaled pixels left of its parent's
		/// edge. A null panel places it straight in ContentPanel, although every caller here passes
		/// a panel.
		/// </summary>
		Label CreateLabel(Panel parentPanel, KnowledgeItemPropertyDescriptor property, bool localize)
		{
			var lbl = new Label
			{
				AutoSize = false,
				Location = new Point(Control2.ScaleX(-2), 0),
				Size = new Size(Control2.ScaleX(100), Control2.ScaleY(17))
			};

			if (localize) LocalizeLabel(lbl, property);

			if (parentPanel == null) ContentPanel.Controls.Add(lbl);
			else parentPanel.Controls.Add(lbl);

			ObserveControl(lbl, true);

			return lbl;
		}

		/// <summary>
		/// Every panel starts at the origin and goes directly into ContentPanel. Refresh sets its
		/// real location, width and height.
		/// </summary>
		Panel CreatePanel()
		{
			var panel = new Panel {Location = new Point(0, 0)};

			ContentPanel.Controls.Add(panel);

			ObserveControl(panel, true);

			return panel;
		}

		/// <summary>
		/// Position and size are given in unscaled pixels and then scaled by AutoScaleSize. Zoom
		/// keeps the icon image inside the resulting box.
		/// </summary>
		PictureBox CreatePictureBox(Panel parentPanel)
		{
			var pictureBox = new PictureBox
			{
				Location = new Point(3, 0),
				Size = new Size(16, 16)
			};
			pictureBox.Scale(Control2.AutoScaleSize);
			pictureBox.SizeMode = PictureBoxSizeMode.Zoom;

			if (parentPanel == null) ContentPanel.Controls.Add(pictureBox);
			else parentPanel.Controls.Add(pictureBox);

			ObserveControl(pictureBox, true);

			return pictureBox;
		}

		/// <summary>
		/// Shared defaults for the read-only field editors: multiline with automatic height, no
		/// border, no tab stop, and no context menu, cut or paste. The 130 scaled pixel x is only a
		/// starting point, because Refresh moves every editor.
		/// </summary>
		TextEditor CreateTextEditor(Panel parentPanel)
		{
			var edt = new TextEditor
			{
				AllowContextMenu = false,
				AllowCut = false,
				AllowPaste = false,
				AmbientBackColor = true,
				AutoHeight = true,
				BorderStyle = BorderStyle.None,
				Location = new Point(Control2.ScaleX(130), 0),
				Multiline = true,
				ReadOnly = true,
				SelectionMode = SelectionMode.MultiExtended,
				TabStop = false
			};
			ObserveControl(edt, true);

			if (parentPanel == null) ContentPanel.Controls.Add(edt);
			else parentPanel.Controls.Add(edt);

			return edt;
		}

		public Panel KnowledgeItemTextPanel
		{
			get
			{
				if (_knowledgeItemTextPanel is null) _knowledgeItemTextPanel = CreatePanel();
				return _knowledgeItemTextPanel;
			}
		}
		Panel _knowledgeItemTextPanel;

		public WordProcessorControl KnowledgeItemTextEditor
		{
			get
			{
				if (_knowlegeItemTextEditor is null)
				{
					// Created and configured inside BeginInit/EndInit. Its handle is then created
					// before it is added to the panel and before the default font is set.
					_knowlegeItemTextEditor = new WordProcessorControl();

					((System.ComponentModel.ISupportInitialize)(_knowlegeItemTextEditor)).BeginInit();
					_knowlegeItemTextEditor.AmbientBackColor = true;
					_knowlegeItemTextEditor.PageMode = false;
					_knowlegeItemTextEditor.FittedView = true;
					_knowlegeItemTextEditor.BorderMargin = true;
					_knowlegeItemTextEditor.BorderStyle = BorderStyle.FixedSingle;
					_knowlegeItemTextEditor.ReadOnlyMode = true;
					_knowlegeItemTextEditor.RTFOutput = true;
					_knowlegeItemTextEditor.TabStop = false;
					_knowlegeItemTextEditor.UseWindow = true;
					_knowlegeItemTextEditor.WordWrap = true;
					_knowlegeItemTextEditor.TerSetFlags3(true, 1 << 30);
					_knowlegeItemTextEditor.TerSetFlags5(true, 1 << 19);
					((System.ComponentModel.ISupportInitialize)(_knowlegeItemTextEditor)).EndInit();
					_knowlegeItemTextEditor.CreateControl();

					KnowledgeItemTextPanel.Controls.Add(_knowlegeItemTextEditor);

					// The RTF default font size is converted from points to twips before
					// being passed on, negated, as the font height.
					var size = Convert.ToInt32(MeasurementUnit.Points.ConvertValue(Environment.DefaultFontForRtf.SizeInPoints, MeasurementUnitType.Twips));
					// A 10 point default font, for example, is 200 twips and is passed as -200.
					// The spell-check culture comes from the proofing settings.
					_knowlegeItemTextEditor.SetTerDefaultFont(Environment.DefaultFontForRtf.Name, -size, 0, Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture, false);

					ObserveControl(_knowlegeItemTextEditor, true);
				}

				return _knowlegeItemTextEditor;
			}
		}
		WordProcessorControl _knowlegeItemTextEditor;

		#endregion // Controls

		#region Construction

		internal KnowledgeItemPreviewSmartRepeaterRow(KnowledgeItemPreviewSmartRepeater smartRepeater) : base(smartRepeater) { }

		/// <summary>
		/// Narrows the base repeater to the concrete type. The constructor accepts only a
		/// KnowledgeItemPreviewSmartRepeater, so the cast matches what was passed in.
		/// </summary>
		public new KnowledgeItemPreviewSmartRepeater SmartRepeater => (KnowledgeItemPreviewSmartRepeater)base.SmartRepeater;

		/// <summary>
		/// Idempotent: when a tooltip already exists, it is kept.
		/// </summary>
		void CreateToolTip()
		{
			if (_toolTip != null) return;

			_toolTip = new ToolTip { Active = true };
		}

		/// <summary>
		/// Event handlers on the buttons and the timer are detached before the timer and tooltip
		/// are disposed. Null checks skip anything that was never created.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_chainMenuButton != null) ObserveChainMenuButton(false);
				if (_openInWindowMenuButton != null) ObserveOpenInWindowMenuButton(false);
				if (_openInWindowTimer != null)
				{
					ObserveOpenInWindowTimer(false);
					_openInWindowTimer.Dispose();
				}
				if (_toolTip != null) _toolTip.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Maps a control of this row to the knowledge-item property it shows, so callers can tell
		/// which field was clicked or hovered. The comparisons use the backing fields rather than
		/// the properties, so no control is created here. Fields that were never created are null
		/// and cannot match a non-null control. The chain and open-in-window buttons, and anything
		/// else, go to the base implementation.
		/// </summary>
		public override ISmartRepeaterRowControlContext<KnowledgeItem> GetControlContext(Control control)
		{
			if (control == null) return null;

			if (control == _categoriesEditor || control == _categoriesLabel || control == _categoriesPanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.Categories);
			}
			else if (control == _coreStatementEditor || control == _coreStatementPanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.CoreStatement);
			}
			else if (control == _iconBox)
			{
				// The icon box is the one mapped control that has no property.
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, null, false, true);
			}
			else if (control == _imageDescriptionEditor || control == _imageDescriptionPanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.ImageDescription);
			}
			else if (control == _groupsEditor || control == _groupsLabel || control == _groupsPanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.Groups);
			}
			else if (control == _keywordsEditor || control == _keywordsLabel || control == _keywordsPanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.Keywords);
			}
			else if (control == _createdByEditor || control == _createdByLabel || control == _createdByPanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.CreatedBy);
			}
			else if (control == _modifiedByEditor || control == _modifiedByLabel || control == _modifiedByPanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.ModifiedBy);
			}
			else if (control == _pageRangeEditor)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.PageRange);
			}
			else if (control == _previewControl || control == _previewPanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.Address);
			}
			else if (control == _referenceEditor || control == _referencePanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.Reference);
			}
			else if (control == _knowlegeItemTextEditor || control == _knowledgeItemTextPanel)
			{
				return new SmartRepeaterRowControlContext<KnowledgeItem>(control, KnowledgeItemPropertyDescriptor.Text);
			}

			return base.GetControlContext(control);
		}

		#endregion Construction

		#region Events

		/// <summary>
		/// Symmetric attach and detach. The button must already exist, which is why Dispose checks
		/// for null before calling this.
		/// </summary>
		void ObserveChainMenuButton(bool start)
		{
			if (start) _chainMenuButton.Click += chainMenuButton_Click;
			else _chainMenuButton.Click -= chainMenuButton_Click;
		}

		void ObserveOpenInWindowMenuButton(bool start)
		{
			if (start) _openInWindowMenuButton.Click += _openInWindowMenuButton_Click;
			else _openInWindowMenuButton.Click -= _openInWindowMenuButton_Click;
		}

		/// <summary>
		/// Returns early when the requested state already holds, which keeps the handler attached
		/// at most once.
		/// </summary>
		void ObserveOpenInWindowTimer(bool start)
		{
			if (start == _observingOpenInWindowTimer) return;

			_observingOpenInWindowTimer = start;

			if (start) _openInWindowTimer.Tick += _openInWindowTimer_Tick;
			else _openInWindowTimer.Tick -= _openInWindowTimer_Tick;
		}

		/// <summary>
		/// Enter and leave do not change visibility directly. They only start the timer, and the
		/// tick reads the mouse position at that moment. A leave quickly followed by an enter
		/// therefore ends in a single decision.
		/// </summary>
		protected override void OnControlMouseEnter(SmartRepeaterRowEventArgs<KnowledgeItem> e)
		{
			RefreshOpenInWindowButton();

			base.OnControlMouseEnter(e);
		}

		protected override void OnControlMouseLeave(SmartRepeaterRowEventArgs<KnowledgeItem> e)
		{
			RefreshOpenInWindowButton();

			base.OnControlMouseLeave(e);
		}

		/// <summary>
		/// Makes sure the tooltip exists once the control is created, so the Localize and Refresh
		/// code paths find one.
		/// </summary>
		protected override void OnCreateControl()
		{
			CreateToolTip();
			base.OnCreateControl();
		}

		/// <summary>
		/// Selection changes also go through the timer, because the tick shows the button for
		/// selected rows.
		/// </summary>
		protected internal override void OnSelectionChanged()
		{
			RefreshOpenInWindowButton();
			base.OnSelectionChanged();
		}

		#endregion // Events

		#region Overrides

		/// <summary>
		/// Relocalizes only the controls that already exist; every block checks its backing field
		/// first. When the item has no core statement, the editor shows a localized placeholder for
		/// the item's type instead.
		/// </summary>
		internal override void Localize()
		{
			if (_coreStatementEditor != null && string.IsNullOrEmpty(this.ListItem.CoreStatement))
			{
				_coreStatementEditor.Text = ResourceHelper.CoreStatementMissing(this.ListItem.KnowledgeItemType.ToString());
			}

			if (_categoriesLabel != null) LocalizeLabel(_categoriesLabel, KnowledgeItemPropertyDescriptor.Categories);
			if (_groupsLabel != null) LocalizeLabel(_groupsLabel, KnowledgeItemPropertyDescriptor.Groups);
			if (_keywordsLabel != null) LocalizeLabel(_keywordsLabel, KnowledgeItemPropertyDescriptor.Keywords);
			if (_createdByLabel != null) LocalizeLabel(_createdByLabel, KnowledgeItemPropertyDescriptor.CreatedBy);
			if (_modifiedByLabel != null) LocalizeLabel(_modifiedByLabel, KnowledgeItemPropertyDescriptor.ModifiedBy);

			if (_previewControl != null) _previewControl.Localize();

			if (_toolTip != null)
			{
				if (_openInWindowMenuButton != null)
				{
					_toolTip.SetToolTip(_openInWindowMenuButton, ControlTexts.KnowledgeItemSmartRepeaterRow_OpenInWindow_ToolTipTextWithShortcut);
				}

				if (_chainMenuButton != null)
				{
					// A link exists when some project entity link has this item as its source and
					// the indication "PdfKnowledgeItem", compared ordinally and so
					// case-sensitively.
					var hasLink = ListItem.Project.EntityLinks.Where(entityLink => entityLink.Source == ListItem && entityLink.Indication.Equals("PdfKnowledgeItem", StringComparison.Ordinal)).Any();

					var canCreateLink = false;
					if (!hasLink)
					{
						// A row not hosted directly in a MainForm cannot create a link.
						var mainForm = TopLevelControl as MainForm;
						// A link can only be offered while the main form's right pane shows the
						// Preview tab with a PDF preview. This needs a MainForm to be the
						// top-level control.
						if (mainForm != null && mainForm.ActiveRightPaneTab == RightPaneTab.Preview && mainForm.PreviewControl.ActivePreviewType == PreviewType.Pdf)
						{
							canCreateLink = true;
						}
					}

					// When there is neither a link nor the chance to make one, the tooltip is left
					// as it was. Refresh hides the button in that case.
					if (hasLink)
					{
						_toolTip.SetToolTip(ChainMenuButton, ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText);
					}
					else if (canCreateLink)
					{
						_toolTip.SetToolTip(ChainMenuButton, ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButtonBroken_ToolTipText);
					}
				}
			}
		}

		/// <summary>
		/// Lays out every visible block and, when the ReloadData bit is set, also reloads its
		/// content. Without that bit only locations and sizes are recomputed and the current texts
		/// are kept. StartLayout and EndLayout bracket the whole pass. A row without an item is
		/// left untouched.
		/// </summary>
		internal override void Refresh(SmartRepeaterRefresh action)
		{
			if (ListItem is null) return;

			StartLayout();

			var x = 0;
			// x becomes the left edge of the text column once the icon is placed. y is the running
			// top of the next block.
			var y = Control2.ScaleY(3);

			// Subheadings get 12 extra scaled pixels above them, so they stand apart from the item
			// before.
			if (ListItem.KnowledgeItemType == KnowledgeItemType.Subheading) y += Control2.ScaleY(12);

			// The page-range column appears only for items other than subheadings, when page
			// numbers are not appended to the reference and the composition shows the PageRange
			// row. Otherwise x stays 0. At 100% scaling, the editor at x 0 with width 60 gives x =
			// 70 for the icon.
			if (ListItem.KnowledgeItemType != KnowledgeItemType.Subheading && SmartRepeater.KnowledgeItemComposition.AppendPageNumbersToReference == false && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.PageRange))
			{
				PageRangeEditor.Location = new Point(x, y);
				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					PageRangeEditor.Text = this.ListItem.PageRange.ToString();
				}

				x = PageRangeEditor.Right + Control2.ScaleX(10);
			}

			if (IsDummy == false)
			{
				// The icon sits 3 scaled pixels lower than the core statement text.
				IconBox.Location = new Point(x, y + Control2.ScaleY(3));
				// Subheadings get no icon image from this step.
				if (ListItem.KnowledgeItemType != KnowledgeItemType.Subheading && (action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					IconBox.Image = ListItem.GetIcon();
				}
			}

			// IconBox is read here even for dummy rows, which creates it at its default spot, so x
			// is always derived from it. With no page range, at 100% scaling: 3 + 16 + 8 = 27.
			x = IconBox.Right + Control2.ScaleX(8);

			if (!IsDummy)
			{
				// The chain button sits 24 scaled pixels from the right edge and the
				// open-in-window button 50 pixels from it. Both are placed 3 scaled pixels above
				// y.
				ChainMenuButton.Location = new Point(ContentPanel.Width - Control2.ScaleX(24), y - Control2.ScaleY(3));
				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					var hasLink = ListItem.Project.EntityLinks.Where(entityLink => entityLink.Source == ListItem && entityLink.Indication.Equals("PdfKnowledgeItem", StringComparison.Ordinal)).Any();

					var canCreateLink = false;
					if (!hasLink)
					{
						var mainForm = TopLevelControl as MainForm;
						if (mainForm != null && mainForm.ActiveRightPaneTab == RightPaneTab.Preview && mainForm.PreviewControl.ActivePreviewType == PreviewType.Pdf)
						{
							canCreateLink = true;
						}
					}

					// Three states: an existing link shows the chain image, a link that could be
					// created shows the broken-chain image, and otherwise the button is hidden.
					if (hasLink)
					{
						ChainMenuButton.Visible = true;
						ChainMenuButton.Image = Control2.ScaleBitmap(Properties.Resources.Chain);
						CreateToolTip();
						_toolTip.SetToolTip(ChainMenuButton, ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText);
					}
					else if (canCreateLink)
					{
						ChainMenuButton.Visible = true;
						ChainMenuButton.Image = Control2.ScaleBitmap(Properties.Resources.ChainBroken);
						CreateToolTip();
						_toolTip.SetToolTip(ChainMenuButton, ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButtonBroken_ToolTipText);
					}
					else
					{
						ChainMenuButton.Visible = false;
					}
				}
			}

			if (!IsDummy)
			{
				OpenInWindowMenuButton.Location = new Point(ContentPanel.Width - Control2.ScaleX(50), y - Control2.ScaleY(3));
			}

			// Leaves 54 scaled pixels on the right for the two buttons. With ContentPanel 600 wide
			// at 100% scaling, the panel is 546 wide, and an editor at x 27 gets 519.
			CoreStatementPanel.Width = ContentPanel.Width - Control2.ScaleX(54);
			CoreStatementEditor.Location = new Point(x, y);
			if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
			{
				// Dummy rows skip ResetText. Subheadings are then drawn bold in the title color,
				// and the text is always the item's ToString.
				if (!IsDummy) CoreStatementEditor.ResetText();

				if (ListItem.KnowledgeItemType == KnowledgeItemType.Subheading)
				{
					CoreStatementEditor.ForeColor = KnownColors.TitleBlue;
					CoreStatementEditor.Font = Environment.DefaultFontBold;
				}

				CoreStatementEditor.Text = ListItem.ToString();
			}

			CoreStatementEditor.Width = CoreStatementPanel.Width - CoreStatementEditor.Left;

			// Reading PageRangeEditor here creates it even when the page-range block above was
			// skipped. Its Bottom then still counts toward the panel height.
			CoreStatementPanel.Height = Math.Max(PageRangeEditor.Bottom, CoreStatementEditor.Bottom);
			y = CoreStatementPanel.Bottom;

			// The rich text block is only for text items whose composition shows the Text row.
			if (ListItem.KnowledgeItemType == KnowledgeItemType.Text && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Text))
			{
				KnowledgeItemTextPanel.Location = new Point(0, y);
				KnowledgeItemTextPanel.Width = ContentPanel.Width - 26;

				KnowledgeItemTextEditor.Location = new Point(x, 0);
				KnowledgeItemTextEditor.Width = KnowledgeItemTextPanel.Width - KnowledgeItemTextEditor.Left;

				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					// The handle must exist before Rtf is assigned. Afterwards the height is
					// recalculated and the panel is fitted to the editor's bottom.
					if (!KnowledgeItemTextEditor.Created) KnowledgeItemTextEditor.CreateControl();
					KnowledgeItemTextEditor.Rtf = ListItem.TextRtf;
				}

				KnowledgeItemTextEditor.RecalculateHeight();
				KnowledgeItemTextPanel.Height = KnowledgeItemTextEditor.Bottom;
				y = KnowledgeItemTextPanel.Bottom;
			}

			// For a file item, a dummy row only reserves 370 scaled pixels. That is the 10 + 350 +
			// 10 the real preview uses, so no preview control is built.
			if (ListItem.KnowledgeItemType == KnowledgeItemType.File && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Address))
			{
				if (IsDummy)
				{
					y += Control2.ScaleY(370);
				}
				else
				{
					PreviewPanel.Location = new Point(0, y + Control2.ScaleY(10));
					PreviewPanel.Width = ContentPanel.Width - 26;

					PreviewControl.Location = new Point(x, 0);
					if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
					{
						// The file preview is loaded only on ReloadData. Plain layout passes
						// merely resize it.
						PreviewControl.ShowKnowledgeItemFilePreview(this.ListItem);
					}

					PreviewControl.Size = new Size(PreviewPanel.Width - PreviewControl.Left, Control2.ScaleY(350));
					PreviewPanel.Height = PreviewControl.Height;

					y = PreviewPanel.Bottom + Control2.ScaleY(10);
				}
			}

			// The image description block is shown only for file items whose description is not
			// empty and whose composition shows that row.
			if (ListItem.KnowledgeItemType == KnowledgeItemType.File && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.ImageDescription) && string.IsNullOrEmpty(ListItem.ImageDescription) == false)
			{
				ImageDescriptionPanel.Location = new Point(0, y);
				ImageDescriptionPanel.Width = ContentPanel.Width;

				ImageDescriptionEditor.Location = new Point(x, 0);

				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					ImageDescriptionEditor.Text = ListItem.ImageDescription;
				}

				ImageDescriptionEditor.Width = ImageDescriptionPanel.Width - ImageDescriptionEditor.Left;

				ImageDescriptionPanel.Height = ImageDescriptionEditor.Height;

				y = ImageDescriptionPanel.Bottom + Control2.ScaleY(10);
			}

			// Shown for an item of any type that has a reference and whose composition shows the
			// Reference row.
			if (this.ListItem.Reference != null && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Reference))
			{
				ReferencePanel.Location = new Point(0, y);
				ReferencePanel.Width = ContentPanel.Width;

				ReferenceEditor.Location = new Point(x, 0);

				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					// In bibliography mode the reference is composed as a formatted preview
					// document with blue link styling and the page-range appendix. Otherwise its
					// plain ToString is used, followed by the appendix when that is not empty.
					if (SmartRepeater.KnowledgeItemComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.Bibliography)
					{
						PreviewCompositionOptions options = PreviewCompositionOptions.CreateSimplePreviewOptions();
						options.MakeLinkBlue = true;
						options.PageRangeAppendix = ListItem?.GetPageRangeAppendix();

						var document = CitationManager.ComposePreviewDocument(references: new Reference[] {ListItem?.Reference }, options);

						ReferenceEditor.SetDocumentTextDirect(document, null);
					}
					else
					{
						var text = this.ListItem.Reference.ToString();
						var pageRangeAppendix = ListItem.GetPageRangeAppendix();
						if (!string.IsNullOrEmpty(pageRangeAppendix))
							text += pageRangeAppendix;

						ReferenceEditor.Text = text;
					}
				}

				ReferenceEditor.Width = ReferencePanel.Width - ReferenceEditor.Left;
				ReferencePanel.Height = ReferenceEditor.Height;

				y = ReferencePanel.Bottom + Control2.ScaleY(5);
			}

			// The four labeled blocks below follow one pattern. The panel starts 2 scaled pixels
			// above y, the label sits at x - 2, and the editor is 100 scaled pixels to the right
			// of the label. The editor then fills the remaining width, and the panel takes the
			// editor's height. With x 27 at 100% scaling, the label is at 25 and the editor at 125
			// in panel coordinates.
			if (ListItem.KnowledgeItemType != KnowledgeItemType.Subheading && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Keywords))
			{
				KeywordsPanel.Location = new Point(0, y - Control2.ScaleY(2));
				KeywordsPanel.Width = ContentPanel.Width - 26;

				KeywordsLabel.Location = new Point(x - Control2.ScaleX(2), Control2.ScaleY(2));
				KeywordsEditor.Location = new Point(KeywordsLabel.Left + Control2.ScaleX(100), Control2.ScaleY(2));

				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					KeywordsEditor.Text = ListItem.Keywords.ToString();
				}

				KeywordsEditor.Width = KeywordsPanel.Width - KeywordsEditor.Left;
				KeywordsPanel.Height = KeywordsEditor.Height;

				y = KeywordsPanel.Bottom;
			}

			if (ListItem.KnowledgeItemType != KnowledgeItemType.Subheading && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Categories))
			{
				CategoriesPanel.Location = new Point(0, y - Control2.ScaleY(2));
				CategoriesPanel.Width = ContentPanel.Width - 26;

				CategoriesLabel.Location = new Point(x - Control2.ScaleX(2), Control2.ScaleY(2));
				CategoriesEditor.Location = new Point(CategoriesLabel.Left + Control2.ScaleX(100), Control2.ScaleY(2));

				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					// Categories are bound through the entity rather than set as text; the editor
					// works out the text itself.
					CategoriesEditor.CategorizableEntity = ListItem;
				}

				CategoriesEditor.Width = CategoriesPanel.Width - CategoriesEditor.Left;
				CategoriesPanel.Height = CategoriesEditor.Height;

				y = CategoriesPanel.Bottom;
			}

			if (ListItem.KnowledgeItemType != KnowledgeItemType.Subheading && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Groups))
			{
				GroupsPanel.Location = new Point(0, y - Control2.ScaleY(2));
				GroupsPanel.Width = ContentPanel.Width - 26;

				GroupsLabel.Location = new Point(x - Control2.ScaleX(2), Control2.ScaleY(2));
				GroupsEditor.Location = new Point(GroupsLabel.Left + Control2.ScaleX(100), Control2.ScaleY(2));

				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					GroupsEditor.Text = ListItem.Groups.ToString();
				}

				GroupsEditor.Width = GroupsPanel.Width - GroupsEditor.Left;
				GroupsPanel.Height = GroupsEditor.Height;

				y = GroupsPanel.Bottom;
			}

			if (ListItem.KnowledgeItemType != KnowledgeItemType.Subheading && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.CreatedBy))
			{
				CreatedByPanel.Location = new Point(0, y - Control2.ScaleY(2));
				CreatedByPanel.Width = ContentPanel.Width - 26;

				CreatedByLabel.Location = new Point(x - Control2.ScaleX(2), Control2.ScaleY(2));
				CreatedByEditor.Location = new Point(CreatedByLabel.Left + Control2.ScaleX(100), Control2.ScaleY(2));

				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					CreatedByEditor.Text = ListItem.GetCreationText();
				}

				CreatedByEditor.Width = CreatedByPanel.Width - CreatedByEditor.Left;
				CreatedByPanel.Height = CreatedByEditor.Height;

				y = CreatedByPanel.Bottom;
			}

			if (ListItem.KnowledgeItemType != KnowledgeItemType.Subheading && SmartRepeater.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.ModifiedBy))
			{
				ModifiedByPanel.Location = new Point(0, y - Control2.ScaleY(2));
				ModifiedByPanel.Width = ContentPanel.Width - 26;

				ModifiedByLabel.Location = new Point(x - Control2.ScaleX(2), Control2.ScaleY(2));
				ModifiedByEditor.Location = new Point(ModifiedByLabel.Left + Control2.ScaleX(100), Control2.ScaleY(2));

				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					ModifiedByEditor.Text = ListItem.GetModificationText();
				}

				ModifiedByEditor.Width = ModifiedByPanel.Width - ModifiedByEditor.Left;
				ModifiedByPanel.Height = ModifiedByEditor.Height;

				y = ModifiedByPanel.Bottom;
			}

			// A bottom margin of 3 scaled pixels, matching the 3 at the top.
			ContentPanel.Height = y + Control2.ScaleY(3);

			EndLayout();
		}

		#endregion // Overrides

		#region Helpers

		/// <summary>
		/// Creates the 250 ms timer once, then makes sure its handler is attached and that it is
		/// running. Calling Start on a timer that is already running does not restart it.
		/// </summary>
		void RefreshOpenInWindowButton()
		{
			if (_openInWindowTimer == null)
			{
				_openInWindowTimer = new System.Windows.Forms.Timer { Interval = 250 };
			}

			ObserveOpenInWindowTimer(true);
			_openInWindowTimer.Start();
		}

		#endregion // Helpers

		#region Event Handler

		/// <summary>
		/// Only acts when the row is hosted in a MainForm. The item is selected and activated
		/// first, then a PDF link is created or shown with the quotations tab. The cursor is
		/// restored in finally, once the awaited call has finished or thrown.
		/// </summary>
		async void chainMenuButton_Click(object sender, EventArgs e)
		{
			if (TopLevelControl is not MainForm mainForm) return;

			var oldCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				SmartRepeater.SelectAndActivate(ListItem);
				await mainForm.CreateOrShowPdfLinkAsync(ListItem, true, MainFormReferencesTabPage.Quotations);
			}
			finally
			{
				Cursor = oldCursor;
			}
		}

		void _openInWindowMenuButton_Click(object sender, EventArgs e)
		{
			// Needs both a MainForm and a ProjectShellForm as the top-level control. The early
			// return inside try still runs finally, so the cursor is restored.
			if (!(TopLevelControl is MainForm mainForm)) return;

			var oldCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				if (!(TopLevelControl is ProjectShellForm form)) return;

				SmartRepeater.SelectAndActivate(ListItem);
				// Opens the existing item in its own window through the project shell, with the
				// form as owner.
				form.ProjectShell.ShowKnowledgeItemFormForExistingItem(form, ListItem);
			}
			finally
			{
				Cursor = oldCursor;
			}
		}
		/// <summary>
		/// Acts once: the handler detaches and stops the timer on its first tick, so each hover or
		/// selection event leads to a single visibility check.
		/// </summary>
		void _openInWindowTimer_Tick(object sender, EventArgs e)
		{
			ObserveOpenInWindowTimer(false);
			_openInWindowTimer.Stop();

			if (_openInWindowMenuButton != null)
			{
				// ContentPanel.Bounds is relative to its parent, so the parent converts it to
				// screen coordinates before it is compared with the mouse position.
				_openInWindowMenuButton.Visible = Selected || ContentPanel.Parent.RectangleToScreen(ContentPanel.Bounds).Contains(Control.MousePosition);
			}
		}

		#endregion // Event Handler

		#region IKnowledgeItemTextInplaceEditorParent

		/// <summary>
		/// The bounds of child controls are converted to screen coordinates and back into this
		/// row's client coordinates. Reading them creates the controls if they do not exist yet.
		/// </summary>
		Rectangle IKnowledgeItemTextInplaceEditorParent.CoreStatementEditorBounds => RectangleToClient(CoreStatementEditor.Parent.RectangleToScreen(CoreStatementEditor.Bounds));
		Rectangle IKnowledgeItemTextInplaceEditorParent.IconBoxBounds => RectangleToClient(IconBox.Parent.RectangleToScreen(IconBox.Bounds));
		PropertyDescriptor<KnowledgeItem> IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldProperty => _initiallyFocusedFieldProperty;
		int IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldPropertyCharIndex => _initiallyFocusedFieldPropertyCharIndex;
		int IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldPropertyColumnIndex => _initiallyFocusedFieldPropertyColumnIndex;
		int IInplaceEditorParent<KnowledgeItem>.InitiallyFocusedFieldPropertyLineIndex => _initiallyFocusedFieldPropertyLineIndex;
		bool IKnowledgeItemTextInplaceEditorParent.IsKnowledgeItemTextEditorAutoHeight => true;
		KnowledgeItem IInplaceEditorParent<KnowledgeItem>.Item => ListItem;
		KnowledgeItemComposition IKnowledgeItemTextInplaceEditorParent.KnowledgeItemComposition => SmartRepeater.KnowledgeItemComposition;
		Rectangle IKnowledgeItemTextInplaceEditorParent.KnowledgeItemTextEditorBounds => RectangleToClient(KnowledgeItemTextEditor.Parent.RectangleToScreen(KnowledgeItemTextEditor.Bounds));
		/// <summary>
		/// The screen y of the repeater's bottom edge, used as the lowest point an editor may
		/// reach.
		/// </summary>
		int IInplaceEditorParent<KnowledgeItem>.MaxBottom => SmartRepeater.Parent.PointToScreen(new Point(SmartRepeater.Left, SmartRepeater.Bottom)).Y;
		int IInplaceEditorParent<KnowledgeItem>.MaxHeight => SmartRepeater.ClientRectangle.Height;
		Rectangle IKnowledgeItemTextInplaceEditorParent.PageRangeEditorBounds => RectangleToClient(PageRangeEditor.Parent.RectangleToScreen(PageRangeEditor.Bounds));
		/// <summary>
		/// The cast assumes the repeater's form is a ProjectShellForm.
		/// </summary>
		ProjectShellForm IInplaceEditorParent<KnowledgeItem>.ProjectShellForm => (ProjectShellForm)SmartRepeater.FindForm();
		Point IInplaceEditorParent<KnowledgeItem>.ScreenLocation => Parent.PointToScreen(Location);
		/// <summary>
		/// The usable width: client width, minus the scroll bar when it is visible, minus 2 scaled
		/// pixels for a Fixed3D border. A client width of 500 with a 17-pixel scroll bar and
		/// Fixed3D at 100% scaling gives 481.
		/// </summary>
		int IInplaceEditorParent<KnowledgeItem>.Width => (SmartRepeater.mainScrollBar.Visible ? ClientRectangle.Width - SmartRepeater.mainScrollBar.Width : ClientRectangle.Width) - (SmartRepeater.BorderStyle == BorderStyle.Fixed3D ? Control2.ScaleX(2) : 0);
		/// <summary>
		/// Records which field was clicked and where, so an inplace editor can open at that place.
		/// Null input, or a control without a context, leaves the earlier values unchanged. The
		/// icon box yields a null property.
		/// </summary>
		void IInplaceEditorParent<KnowledgeItem>.SetInitialFocusInfo(Control control, MouseEventArgs e)
		{
			if (control == null || e == null) return;
			var controlContext = GetControlContext(control);
			if (controlContext == null) return;

			_initiallyFocusedFieldProperty = (KnowledgeItemPropertyDescriptor)controlContext.Property;

			if (control is TextEditor tbl)
			{
				// For plain editors, only the character index under the click is stored.
				_initiallyFocusedFieldPropertyCharIndex = tbl.GetCharIndexFromPosition(e.Location);
			}
			else if (control is WordProcessorControl txt)
			{
				// For the word processor, the click pixel is converted to a line and column and
				// written straight into the fields.
				txt.TerPixToTextPos(2, e.X, e.Y, out _initiallyFocusedFieldPropertyLineIndex, ref _initiallyFocusedFieldPropertyColumnIndex);
			}
		}

		#endregion
	}
}
