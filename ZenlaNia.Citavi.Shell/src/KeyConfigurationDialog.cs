/*
 * A dialog for editing key templates per reference type, in BibTeX-key or citation-key mode,
 * chosen once by a constructor flag. OnLoad picks the live KeyAssistant (the project's, or one
 * built from engine settings when there is no project) and clones it into _tempKeyAssistant; every
 * edit, import, reset and removal works on that clone. Each non-default template is shown as a row
 * in keyPanel: a label link, a read-only editor and a remove button, stacked by _refTypeCounter.
 * Accept copies the clone's templates into the live assistant and the settings and saves them;
 * HandleKeyGeneration may then regenerate keys for the project's references.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
	public class KeyConfigurationDialog : FormBase
	{
		/// <summary>
		/// The mode flag is stored before InitializeComponent and never changes, so every later
		/// mode branch sees the same value.
		/// </summary>
		internal KeyConfigurationDialog(Form dialogOwner, bool bibTeXKeyConfiguration) : base(dialogOwner)
		{
			_isBibTeXKeyConfiguration = bibTeXKeyConfiguration;

			this.InitializeComponent();
			this.okButton.Top -= 1;
			this.cancelledButton.Top -= 1;
			this.applyButton.Top -= 1;
		}

		/// <summary>
		/// When null the dialog edits only the settings templates: there is no preview, no
		/// per-reference update and no key generation.
		/// </summary>
		internal Project Project { get; set; }
		/// <summary>
		/// Set by Accept when a project's templates changed, the project has references and the
		/// owner is not a BibTeXKeyDialog; HandleKeyGeneration reads it to decide whether to
		/// prompt.
		/// </summary>
		internal bool ShowMessageBoxBeforeClose { get; private set; }

		private readonly bool _isBibTeXKeyConfiguration;
		/// <summary>
		/// The committed assistant; only Accept writes to its templates.
		/// </summary>
		private ZenlaNia.Citavi.BibTeXCitationKey.KeyAssistant _keyAssistant;
		/// <summary>
		/// The working copy that all edits touch, so Cancel leaves _keyAssistant unchanged.
		/// </summary>
		private ZenlaNia.Citavi.BibTeXCitationKey.KeyAssistant _tempKeyAssistant;
		/// <summary>
		/// Editor whose template the preview shows and into which ShowKeyItemConfigurationDialog
		/// writes the edited template text.
		/// </summary>
		private ZenlaNia.Controls.TextEditor _selectedEditor = null;
		/// <summary>
		/// Reference types that currently have a row; the add-template popup disables their entries
		/// so a type cannot be added twice.
		/// </summary>
		private readonly List<ReferenceType> _referenceTypes = new List<ReferenceType>();
		/// <summary>
		/// Row index for the next template row; row 0 is the default editor, so it starts at 1.
		/// </summary>
		private int _refTypeCounter = 1;
		/// <summary>
		/// Stays false until Initialize has run, so editor Enter events fired earlier do not
		/// compute a preview.
		/// </summary>
		private bool _isInit = false;

		#region PulicMethods

		/// <summary>
		/// Builds one template row. Callers add the type to _referenceTypes themselves. If the
		/// working set has no template for the type, a new one is created and added, so every row
		/// has a backing template.
		/// </summary>
		public void AddReferenceTypeTemplate(ReferenceType referenceType)
		{
			var textEditor = new TextEditor();
			textEditor.ReadOnly = true;
			textEditor.Size = this.defaultTextEditor.Size;
			// Rows sit 20 scaled pixels apart below the default editor; at 100 % scaling with the
			// default editor at y 10, counter 2 gives y 50.
			textEditor.Location = new System.Drawing.Point(this.defaultTextEditor.Location.X, this._refTypeCounter * Control2.ScaleY(20) + this.defaultTextEditor.Location.Y);
			textEditor.Tag = referenceType;
			textEditor.BackColor = this.defaultTextEditor.BackColor;
			textEditor.Enter += new EventHandler(this.templateTextEditor_Enter);
			if (_tempKeyAssistant.KeyTemplates.Contains(referenceType.ReferenceTypeId))
			{
				textEditor.Text = _tempKeyAssistant.KeyTemplates[referenceType.ReferenceTypeId].ToString(this.Project);
			}
			else
			{
				KeyTemplate template = _tempKeyAssistant.KeyTemplates.CreateTemplate(referenceType.ReferenceTypeId);
				_tempKeyAssistant.KeyTemplates.Add(template);
				textEditor.Text = template.ToString(this.Project);
			}
			ZenlaNia.Controls.Label label = new ZenlaNia.Controls.Label();
			label.Style = LabelStyle.Native;
			label.LinkClicked += this.referenceTypeKeyLabel_LinkClicked;
			label.Tag = referenceType;
			// The label is placed 3 scaled pixels below the editor top, so only the remove button
			// shares the editor's exact Y; removeButton_Click relies on this and on the Tag to
			// find the whole row.
			label.Location = new System.Drawing.Point(Control2.ScaleX(10), textEditor.Top + Control2.ScaleY(3));
			label.Text = ResourceHelper.AppendColon(referenceType.NameLocalizedAsChild);
			label.Size = new Size(Control2.ScaleX(200), Control2.ScaleY(17));
			MenuButton3 removeButton = new MenuButton3();
			removeButton.MouseEnter += removeButton_MouseEnter;
			removeButton.Location = new System.Drawing.Point(textEditor.Location.X + textEditor.Width + Control2.ScaleX(5), textEditor.Location.Y);
			removeButton.Size = new Size(Control2.ScaleX(22), Control2.ScaleY(22));
			removeButton.Click += removeButton_Click;
			removeButton.Image = Properties.Resources.Delete;
			// The button's Tag carries the reference type, which removeButton_Click uses to remove
			// the template and the row.
			removeButton.Tag = referenceType;
			this.keyPanel.Controls.Add(removeButton);
			this.keyPanel.Controls.Add(textEditor);
			this.keyPanel.Controls.Add(label);
			this.contentPanel.Width = helpBox.Left - this.contentPanel.Left;
			this._refTypeCounter++;
			// The add-template link moves down 21 scaled pixels per added row; Initialize resets
			// it to ScaleY(34) before rows are rebuilt.
			this.addReferenceTypeTemplateLabel.Location = new System.Drawing.Point(this.addReferenceTypeTemplateLabel.Location.X, this.addReferenceTypeTemplateLabel.Location.Y + Control2.ScaleY(21));
		}

		#endregion PulicMethods
		#region ProtectedMethods

		/// <summary>
		/// Gives every TextEditor in keyPanel the read-only background, including rows added at run
		/// time. The icon follows the color scheme only when a project is set.
		/// </summary>
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			this.helpBox.ChangeColorScheme(colorScheme);
			this.defaultTextEditor.BackColor = colorScheme.ReadOnly;
			this.previewTextEditor.BackColor = colorScheme.ReadOnly;

			foreach (Control control in this.keyPanel.Controls)
			{
				var textEditor = control as TextEditor;

				if (textEditor != null) textEditor.BackColor = colorScheme.ReadOnly;
			}

			if (this.Project != null)
			{
				this.Icon = ColorSchemeUtility.GetIcon(this.ColorScheme.Identifier, false);
			}
			else
			{
				this.Icon = Properties.Resources.CitaviProgramIcon;
			}


			base.ChangeColorScheme(colorScheme);
		}
		/// <summary>
		/// The assistant must be chosen and cloned before Initialize, because Initialize and
		/// AddReferenceTypeTemplate read _tempKeyAssistant.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			this.ChangeColorScheme(this.ColorScheme);

			base.OnLoad(e);

			if (this.Project == null)
			{
				if (_isBibTeXKeyConfiguration)
				{
					// Without a project the assistant gets an empty reference list plus the
					// templates stored in settings.
					_keyAssistant = new BibTeXKeyAssistant(new List<Reference>(), Program.Engine.Settings.BibTeXCitationKey.BibTeXKeyTemplates);
				}
				else
				{
					_keyAssistant = new CitationKeyAssistant(new List<Reference>(), Program.Engine.Settings.BibTeXCitationKey.CitationKeyTemplates);
				}
			}
			else
			{
				_keyAssistant = _isBibTeXKeyConfiguration ? this.Project.BibTeXKeyAssistant : this.Project.CitationKeyAssistant;
			}

			// All later edits go to the clone. Accept copies them back.
			_tempKeyAssistant = _keyAssistant.Clone();
			this.Initialize();

			this.defaultTextEditor.Select();

			if (this._isBibTeXKeyConfiguration)
			{
				this.helpBox.ShowHelp(HelpContext.BibTeXKeyDialogKeyManager);
				this.autoUpdateCheckBox.Visible = false;
				// In BibTeX mode the auto-update checkbox is hidden, and the key panel gets 40
				// scaled pixels more height.
				this.keyPanel.Height += Control2.ScaleY(40);
			}
			else
			{
				this.helpBox.ShowHelp(HelpContext.CitationKeyConfiguration);
				this.autoUpdateCheckBox.Visible = true;
				this.autoUpdateCheckBox.Checked = _keyAssistant.KeyTemplates.AutoUpdate;
			}

			// The popup starts empty. addReferenceTypeTemplateLabel_LinkClicked fills it, and
			// OnToolClick recognises its items by this key.
			var referenceTypeTools = new PopupMenuTool("ReferenceType");

			this.toolbarsManager.Tools.Add(referenceTypeTools);

			// Ensure minimum size with scaling
			this.MaximumSize = new Size(Control2.ScaleX(1200), Control2.ScaleY(1200));
			this.MinimumSize = new Size(Control2.ScaleX(788), Control2.ScaleY(546));
		}
		/// <summary>
		/// Items of the ReferenceType popup carry their ReferenceType in SharedProps.Tag; clicking
		/// one adds a row for it. All other tools go to the base handler, which routes to
		/// PerformCommand.
		/// </summary>
		protected override void OnToolClick(ToolClickEventArgs e)
		{
			if (e.Tool.Owner is PopupMenuTool ownerMenu && ownerMenu.Key == "ReferenceType")
			{
				this._referenceTypes.Add((ReferenceType)e.Tool.SharedProps.Tag);
				this.AddReferenceTypeTemplate((ReferenceType)e.Tool.SharedProps.Tag);
			}
			else
			{
				base.OnToolClick(e);
			}
		}

		/// <summary>
		/// Ctrl+F12 runs the help box's Info command and Ctrl+Shift+F12 its Edit command. Keys
		/// already handled, and all other keys, go straight to the base class.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.Handled)
			{
				base.OnKeyDown(e);
				return;
			}
			Keys key = e.KeyCode;
			if (key == Keys.F12)
			{
				if (e.Control && !e.Shift)
				{
					e.Handled = true;
					if (helpBox != null)
					{
						helpBox.PerformCommand("Info", null);
					}
				}
				else if (e.Control && e.Shift)
				{
					e.Handled = true;
					if (helpBox != null)
					{
						helpBox.PerformCommand("Edit", null);
					}
				}
			}
			base.OnKeyDown(e);
		}

		#endregion ProtectedMethods
		#region PrivateMethods

		/// <summary>
		/// Commits the working templates to the live assistant and to engine settings, then saves
		/// the settings synchronously. OK and Apply both call it before HandleKeyGeneration.
		/// </summary>
		void Accept()
		{
			if (this.Project == null)
			{
				this.ShowMessageBoxBeforeClose = false;
			}
			else
			{
				// Resetting _applyHandledKeyGeneration here lets a later change after an Apply
				// trigger the generation prompt again.
				if (!this._keyAssistant.KeyTemplates.Equals(this._tempKeyAssistant.KeyTemplates))
				{
					this.ShowMessageBoxBeforeClose = this.Project.References.Any() && !(DialogOwner is BibTeXKeyDialog);
					this._applyHandledKeyGeneration = false;
				}

				// This must run before the AutoUpdate assignment below, since it compares the
				// checkbox with the old AutoUpdate value. When they differ, every reference's
				// citation-key update type is rewritten to match the checkbox.
				if (!_isBibTeXKeyConfiguration && _keyAssistant.KeyTemplates.AutoUpdate != this.autoUpdateCheckBox.Checked)
				{
					foreach (Reference reference in this.Project.References.ToList())
					{
						reference.CitationKeyUpdateType = this.autoUpdateCheckBox.Checked ? UpdateType.Automatic : UpdateType.Manual;
					}
				}
			}

			// The live assistant takes the working templates. applyButton_Click then gives the
			// working assistant a fresh clone, so edits made after Apply start from the committed
			// state.
			this._keyAssistant.KeyTemplates = this._tempKeyAssistant.KeyTemplates;
			this._keyAssistant.KeyTemplates.AutoUpdate = this.autoUpdateCheckBox.Checked;

			if (_isBibTeXKeyConfiguration)
			{
				Program.Engine.Settings.BibTeXCitationKey.BibTeXKeyTemplates = this._keyAssistant.KeyTemplates;
			}
			else
			{
				Program.Engine.Settings.BibTeXCitationKey.CitationKeyTemplates = this._keyAssistant.KeyTemplates;
			}

            // Blocks the UI thread until the settings save finishes.
            global::System.AsyncHelper.RunSync(() => Program.Engine.Settings.BibTeXCitationKey.SaveAsync(true, System.Threading.CancellationToken.None));
		}

		/// <summary>
		/// Exports the working templates, including unsaved edits, to the chosen file. Exceptions
		/// go to telemetry and are not rethrown, and the form repaints in every case.
		/// </summary>
		private void Export()
		{
			try
			{
				using (SaveFileDialog sfd = new SaveFileDialog())
				{
					sfd.Filter = Strings.KeyFilter;
					if (sfd.ShowDialog(this) == DialogResult.OK)
					{
						if (_tempKeyAssistant.KeyTemplates.Export(sfd.FileName))
						{
							MessageBox.Show(this, Strings.ExportSuccessful, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							MessageBox.Show(this, Strings.ExportFailed, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				}
			}
			catch (Exception Exception)
			{
				Telemetry.TrackException(Exception);
			}
			finally
			{
				Refresh();
			}
		}

		/// <summary>
		/// After a successful import, every row except the default label, the default editor and
		/// the add link is removed, and the rows are rebuilt from the imported templates. The title
		/// then shows the file name.
		/// </summary>
		private void Import()
		{
			try
			{
				var hasImported = false;
				var fileName = string.Empty;

				using (var ofd = new OpenFileDialog())
				{
					ofd.Filter = Strings.KeyFilter;
					if (ofd.ShowDialog(this) == DialogResult.OK)
					{
						if (!_tempKeyAssistant.KeyTemplates.Import(ofd.FileName))
						{
							MessageBox.Show(this, Strings.ImportFailed2, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							fileName = ofd.FileName;
							MessageBox.Show(this, Strings.ImportSuccessful, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							hasImported = true;
						}
					}
				}

				if (hasImported)
				{
					var controlToRemove = new List<Control>();

					foreach (Control control in this.keyPanel.Controls)
					{
						if (control != this.addReferenceTypeTemplateLabel && control != this.defaultKeyLabel && control != this.defaultTextEditor)
						{
							controlToRemove.Add(control);
						}
					}

					foreach (Control control in controlToRemove)
					{
						this.keyPanel.Controls.Remove(control);
					}

					this._refTypeCounter = 0;

					this.Initialize();

					try
					{
						// FileInfo is used only to strip the directory from the path; if it fails,
						// the title gets an empty name.
						var file = new System.IO.FileInfo(fileName);
						fileName = file.Name;
					}
					catch (Exception exception)
					{
						fileName = string.Empty;
						Telemetry.TrackException(exception);
					}

					this.Text = _isBibTeXKeyConfiguration ? String.Format(FormTexts.KeyConfiguration_BibTeXKey, fileName) : String.Format(FormTexts.KeyConfiguration_CitationKey, fileName);
				}
			}
			catch (Exception Exception)
			{
				Telemetry.TrackException(Exception);
			}
			finally
			{
				Refresh();
			}
		}

		/// <summary>
		/// Rebuilds the rows from the working templates and restores the toolbar states. The label
		/// position and the counter are reset, so callers must first remove the old dynamic
		/// controls, as Import and Reset do.
		/// </summary>
		private void Initialize()
		{
			this.addReferenceTypeTemplateLabel.Location = new Point(this.defaultTextEditor.Location.X, Control2.ScaleY(34));
			this._referenceTypes.Clear();
			this._refTypeCounter = 1;
			foreach (KeyTemplate template in _tempKeyAssistant.KeyTemplates)
			{
				// The template with id 0 is the default template: it fills defaultTextEditor and
				// gets no row.
				if (template.ReferenceTypeId == 0)
				{
					defaultTextEditor.Text = _tempKeyAssistant.KeyTemplates[ReferenceTypeId.None].ToString(this.Project);
					continue;
				}

				var referenceType = ReferenceType.GetReferenceType(template.ReferenceTypeId);
				this.AddReferenceTypeTemplate(referenceType);
				this._referenceTypes.Add(referenceType);
			}

			// In citation mode the auto-update tool is shown and the normalize tool is hidden. In
			// BibTeX mode only the normalize state is set.
			if (_isBibTeXKeyConfiguration == false)
			{
				this.toolbarsManager.Tools["ToolsKeysNormalize"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["ToolsKeysAuto"].SharedProps.Visible = true;
				((StateButtonTool)this.toolbarsManager.Tools["ToolsKeysAuto"]).Checked = _tempKeyAssistant.KeyTemplates.AutoUpdate;
				this.autoUpdateCheckBox.Checked = _tempKeyAssistant.KeyTemplates.AutoUpdate;
				this.Text = Strings.CitationKeyDialog_Name;
			}
			else
			{
				((StateButtonTool)this.toolbarsManager.Tools["ToolsKeysNormalize"]).Checked = _tempKeyAssistant.KeyTemplates.NormalizeKeys;
			}

			if (_isBibTeXKeyConfiguration)
			{
				((StateButtonTool)this.toolbarsManager.Tools["ToolsOverrideImportedKeys"]).Checked = Program.Engine.Settings.BibTeXCitationKey.OverrideImportedBibTeXKeys;
			}
			else
			{
				((StateButtonTool)this.toolbarsManager.Tools["ToolsOverrideImportedKeys"]).Checked = Program.Engine.Settings.BibTeXCitationKey.OverrideImportedCitationKeys;
			}

			// The flag is set before UpdatePreview, so the preview is computed for the default
			// editor.
			this._isInit = true;
			this._selectedEditor = this.defaultTextEditor;
			this.UpdatePreview(this._selectedEditor);
			this._selectedEditor.Focus();
		}

		/// <summary>
		/// Clears the working templates through Reset, removes the dynamic rows and rebuilds them.
		/// Nothing is committed until Accept.
		/// </summary>
		private void Reset()
		{
			this._tempKeyAssistant.KeyTemplates.Reset();
			var controlToRemove = new List<Control>();

			foreach (Control control in this.keyPanel.Controls)
			{
				if (control != this.defaultKeyLabel && control != this.defaultTextEditor && control != this.addReferenceTypeTemplateLabel)
				{
					controlToRemove.Add(control);
				}
			}

			foreach (Control control in controlToRemove)
			{
				this.keyPanel.Controls.Remove(control);
			}

			this._refTypeCounter = 1;

			this.Initialize();
		}

		#endregion PrivateMethods

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, this.defaultKeyLabel, this.addReferenceTypeTemplateLabel, this.autoUpdateCheckBox, this.previewLabel, this.applyButton, this.okButton, this.cancelledButton);

			this.helpBox.Localize();

			if (_isBibTeXKeyConfiguration)
			{
				this.toolbarsManager.Tools["ToolsOverrideImportedKeys"].SharedProps.Caption = Strings.OverrideImportedBibTeXKeys;
			}
			else
			{
				this.toolbarsManager.Tools["ToolsOverrideImportedKeys"].SharedProps.Caption = Strings.OverrideImportedCitationKeys;
			}

			base.Localize();
		}

		/// <summary>
		/// Picks the title resource for the current mode.
		/// </summary>
		public override void LocalizeFormText()
		{
			var cardStackFormText = _isBibTeXKeyConfiguration ? FormTexts.KeyConfiguration_BibTeXKey : FormTexts.KeyConfiguration_CitationKey;

			this.Text = cardStackFormText;
		}

		/// <summary>
		/// Dispatches toolbar and menu commands by tool key. Keys not listed here go to the base
		/// class.
		/// </summary>
		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			switch (key)
			{
				case "Import":
					this.Import();
					break;
				case "Export":
					this.Export();
					break;
				case "ToolsKeysNormalize":
					// The tool's Checked state after the click becomes the working NormalizeKeys
					// flag, and the default editor's preview is recomputed.
					this._tempKeyAssistant.KeyTemplates.NormalizeKeys = ((StateButtonTool)this.toolbarsManager.Tools[key]).Checked;
					this.UpdatePreview(this.defaultTextEditor);
					break;
				case "ToolsReset":
					var message = _isBibTeXKeyConfiguration ? Strings.ResetBibTeXKeyTemplates : Strings.ResetCitationKeyTemplates;

					// Resets only after OK; Cancel leaves the templates unchanged.
					var result = MessageBox.Show(this, message, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);

					if (result == DialogResult.OK)
					{
						this.Reset();
						this.UpdatePreview(this.defaultTextEditor);
					}
					break;
				case "ToolsRemoveChars":

					using (KeyReplacementDialog dialog = new KeyReplacementDialog(this))
					{
						dialog.ColorScheme = this.ColorScheme;
						// The replacement dialog edits a copy of CharsToRemove. The working set
						// changes only when that dialog returns OK.
						dialog.CharsToRemove = this._tempKeyAssistant.KeyTemplates.CharsToRemove;

						if (dialog.ShowDialog(this) == DialogResult.OK)
						{
							this._tempKeyAssistant.KeyTemplates.CharsToRemove = dialog.CharsToRemove;
							this.UpdatePreview(this._selectedEditor);
						}
					}
					break;
				case "ToolsOverrideImportedKeys":
					// This writes to engine settings directly, bypassing the working assistant, so
					// Cancel does not undo it; Accept's save persists it.
					if(_isBibTeXKeyConfiguration)
					{
						Program.Engine.Settings.BibTeXCitationKey.OverrideImportedBibTeXKeys = ((StateButtonTool)tool).Checked;
					}
					else
					{
						Program.Engine.Settings.BibTeXCitationKey.OverrideImportedCitationKeys = ((StateButtonTool)tool).Checked;
					}
					break;
				default:
					base.PerformCommand(key, tool, listToolItem, tag);
					break;
			}
		}

		/// <summary>
		/// sender must be a TextEditor. A null Tag means the default template, which is previewed
		/// against references of every type; a tagged row previews only references of its type.
		/// </summary>
		private void UpdatePreview(object sender)
		{
			if (_isInit)
			{
				StringBuilder sb = new StringBuilder();

				var referenceTypeId = ReferenceTypeId.None;

				if (((TextEditor)sender).Tag != null)
				{
					var refType = (ReferenceType)((TextEditor)sender).Tag;
					referenceTypeId = refType.ReferenceTypeId;
				}

				var keyTemplate = _tempKeyAssistant.KeyTemplates[referenceTypeId];

				int count = 0;

				if (this.Project != null)
				{
					foreach (var reference in this.Project.References.ToList())
					{
						if (reference.ReferenceType.ReferenceTypeId == referenceTypeId || referenceTypeId == ReferenceTypeId.None)
						{
							sb.AppendLine(this._tempKeyAssistant.GenerateTemplatePreview(keyTemplate, reference));
							count++;

							// The preview stops at 13 lines. For example, 20 matching references
							// give 13 lines, and a type with no references gives the no-preview
							// message.
							if (count == 13) break;
						}
					}

					if (count == 0)
					{
						this.previewTextEditor.Text = Strings.NoBibTeXKeyOrCitationKeyPreviewAvailable;
					}
					else
					{
						this.previewTextEditor.Text = sb.ToString().Trim();
					}
				}
				else
				{
					this.previewTextEditor.Text = Strings.NoBibTeXKeyOrCitationKeyPreviewAvailable;
				}
			}
		}

		/// <summary>
		/// Opens the single-template editor on a clone of the template for the type, or of the
		/// default template when the type is null. On OK the cleaned-up result is added to the
		/// working set and written into _selectedEditor.
		/// </summary>
		public void ShowKeyItemConfigurationDialog(ReferenceType referenceType, KeyAssistant keyAssistantFromExportToZip = null, KeyAssistant tempKeyAssistantFromExportToZip = null)
		{
			KeyTemplate keyTemplate;

			if (keyAssistantFromExportToZip != null)
			{
				// When a KeyAssistant from the zip export is passed, the given temp assistant
				// replaces _tempKeyAssistant for the rest of this dialog's life.
				this._tempKeyAssistant = tempKeyAssistantFromExportToZip;
				keyTemplate = referenceType == null ? this._tempKeyAssistant.KeyTemplates[ReferenceTypeId.None].Clone(keyAssistantFromExportToZip.KeyTemplates) : this._tempKeyAssistant.KeyTemplates[referenceType.ReferenceTypeId].Clone(keyAssistantFromExportToZip.KeyTemplates);
			}
			else
			{
				keyTemplate = referenceType == null ? this._tempKeyAssistant.KeyTemplates[ReferenceTypeId.None].Clone(this._keyAssistant.KeyTemplates) : this._tempKeyAssistant.KeyTemplates[referenceType.ReferenceTypeId].Clone(this._keyAssistant.KeyTemplates);
			}

			using (KeyItemConfigurationDialog keyItemConfigurationDialog = new KeyItemConfigurationDialog(this, referenceType, keyTemplate))
			{
				keyItemConfigurationDialog.ColorScheme = this.ColorScheme;
				keyItemConfigurationDialog.Project = this.Project;
				keyItemConfigurationDialog.KeyAssistant = this._tempKeyAssistant;

				if (keyItemConfigurationDialog.ShowDialog(this) == DialogResult.OK)
				{
					keyItemConfigurationDialog.Template.CleanUp();
					this._tempKeyAssistant.KeyTemplates.Add(keyItemConfigurationDialog.Template);

					if (this._selectedEditor != null)
					{
						this._selectedEditor.Focus();
						this._selectedEditor.Text = keyItemConfigurationDialog.Template.ToString(this.Project);
						this.UpdatePreview(this._selectedEditor);
					}
				}
			}
		}

		#region Eventhandler

		/// <summary>
		/// Commits like OK but keeps the dialog open. The working assistant gets a fresh clone of
		/// the committed templates before the generation prompt.
		/// </summary>
		private void applyButton_Click(object sender, EventArgs e)
		{
			this.Accept();
			this._tempKeyAssistant.KeyTemplates = this._keyAssistant.KeyTemplates.Clone();
			this.HandleKeyGeneration();
		}

		/// <summary>
		/// Fills the popup on demand, sorted by localized name in the current culture. Tools are
		/// keyed by that name and reused on later clicks. Each entry is enabled only when its type
		/// has no row yet.
		/// </summary>
		private void addReferenceTypeTemplateLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.toolbarsManager.BeginUpdate();

			List<ReferenceType> referenceTypes = new List<ReferenceType>(ReferenceType.GetReferenceTypes());
			referenceTypes.Sort((x, y) => StringComparer.CurrentCulture.Compare(x.NameLocalizedAsChild, y.NameLocalizedAsChild));

			for (int i = 0; i < referenceTypes.Count; i++)
			{
				string toolKey = referenceTypes[i].NameLocalizedAsChild;
				ToolBase tool;

				if (!this.toolbarsManager.Tools.Exists(toolKey))
				{
					tool = new ButtonTool(toolKey);
					tool.SharedProps.Caption = toolKey;
					tool.SharedProps.Tag = referenceTypes[i];

					this.toolbarsManager.Tools.Add(tool);

					((PopupMenuTool)this.toolbarsManager.Tools["ReferenceType"]).Tools.Add(tool);
				}
				else
				{
					tool = this.toolbarsManager.Tools[toolKey];
				}

				if (this._referenceTypes.IndexOf(referenceTypes[i]) != -1)
				{
					tool.SharedProps.Enabled = false;
				}
				else
				{
					tool.SharedProps.Enabled = true;
				}
			}

			this.toolbarsManager.EndUpdate();
			this.toolbarsManager.ShowPopup("ReferenceType");
		}

		/// <summary>
		/// Shows the help topic for the control the pointer or focus entered: auto-update, preview,
		/// or the general key manager for the current mode.
		/// </summary>
		private void Control_Enter(object sender, EventArgs e)
		{
			if (sender == this.autoUpdateCheckBox)
			{
				this.helpBox.ShowHelp(HelpContext.CitationKeyConfigurationAutoUpdate);
			}
			else if (sender == this.previewTextEditor)
			{
				if (_isBibTeXKeyConfiguration)
				{
					this.helpBox.ShowHelp(HelpContext.BibTeXKeyConfigurationPreview);
				}
				else
				{
					this.helpBox.ShowHelp(HelpContext.CitationKeyConfigurationPreview);
				}
			}
			else
			{
				if (_isBibTeXKeyConfiguration)
				{
					this.helpBox.ShowHelp(HelpContext.BibTeXKeyDialogKeyManager);
				}
				else
				{
					this.helpBox.ShowHelp(HelpContext.CitationKeyConfiguration);
				}
			}
		}

		/// <summary>
		/// okButton has DialogResult OK, so the form closes after this handler has committed and
		/// prompted.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			this.Accept();
			this.HandleKeyGeneration();
		}

		/// <summary>
		/// Becomes true once the generation prompt has run after a commit, so OK following Apply
		/// does not prompt again unless Accept saw a new change.
		/// </summary>
		bool _applyHandledKeyGeneration = false;
		/// <summary>
		/// Asks how keys should be generated, then runs generation on the project's references and
		/// reports the counts. BibTeX mode uses a radio message box; citation mode uses
		/// CreateCitationKeyDialog.
		/// </summary>
		private void HandleKeyGeneration()
		{
			if (this.Project == null) ShowMessageBoxBeforeClose = false;
			if (!ShowMessageBoxBeforeClose || this._applyHandledKeyGeneration) return;

			var createKeyType = CreateKeyType.None;

			if (_isBibTeXKeyConfiguration)
			{
				using (CitaviMessageBox messageBox = new CitaviMessageBox(this))
				{
					messageBox.CancelledButton.Visible = false;
					messageBox.Description = Strings.BibTeXKeyDialog_GenerateKey;
					messageBox.AddRadioButton(Strings.BibTeXKeyDialog_GenerateAllReferenceOverwrite);
					messageBox.AddRadioButton(Strings.BibTeXKeyDialog_GenerateAllReferenceComplete).CheckedState = CheckState.Checked;
					messageBox.AddRadioButton(Strings.BibTeXKeyDialog_NoGenerateKey);
					messageBox.Icon = MessageBoxIcon.Information;

					if (messageBox.ShowDialog(this) == DialogResult.OK)
					{
						// Radio index 0 means Overwrite and 1 means Complete; index 2, or closing
						// the box another way, leaves None. Complete is checked by default.
						if (messageBox.Result == 0)
						{
							createKeyType = CreateKeyType.Overwrite;
						}
						else if (messageBox.Result == 1)
						{
							createKeyType = CreateKeyType.Complete;
						}
					}
				}
			}
			else
			{
				using (CreateCitationKeyDialog createCitationKeyDialog = new CreateCitationKeyDialog(this))
				{
					createCitationKeyDialog.ColorScheme = this.ColorScheme;

					if (createCitationKeyDialog.ShowDialog(this) == DialogResult.OK)
					{
						createKeyType = createCitationKeyDialog.CreateKeyType;
					}
				}
			}
			// Set even when the user chooses None, so the prompt is not shown twice for one
			// commit.
			this._applyHandledKeyGeneration = true;

			if (createKeyType == CreateKeyType.None) return;

			var countReferences = this.Project.References.Count();
			var countReferencesWithUpdatedKeys = 0;
			var generationPerformed = false;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				if (!_isBibTeXKeyConfiguration && !this.Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
				{
					Telemetry.TrackTrace("HandleKeyGeneration: citation key generation skipped, IsCitationKeyEnabled is false");
				}
				else if (_isBibTeXKeyConfiguration)
				{
					// Counted before GenerateAll so the numbers reflect the keys as they were.
					// Overwrite counts every reference; otherwise only references without a key
					// count, plus, for OverwriteOnlyAuto, those set to automatic update.
					countReferencesWithUpdatedKeys = createKeyType == CreateKeyType.Overwrite
						? countReferences
						: this.Project.BibTeXKeyAssistant.References.Count(r => string.IsNullOrEmpty(r.BibTeXKey));

					this.Project.BibTeXKeyAssistant.GenerateAll(createKeyType, false);

					generationPerformed = true;
				}
				else
				{
					countReferencesWithUpdatedKeys = createKeyType == CreateKeyType.Overwrite
						? countReferences
						: this.Project.CitationKeyAssistant.References.Count(r => createKeyType == CreateKeyType.OverwriteOnlyAuto
							? string.IsNullOrEmpty(r.CitationKey) || r.CitationKeyUpdateType == UpdateType.Automatic
							: string.IsNullOrEmpty(r.CitationKey));

					this.Project.CitationKeyAssistant.GenerateAll(createKeyType);

					generationPerformed = true;
				}

				// refresh references grid after key update
                (this.Owner?.Owner as MainForm)?.RefreshReferenceNavigationGrid();
            }
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
			}
			finally
			{
				this.Cursor = Cursors.Default;
				this.Refresh();
			}

			if (generationPerformed)
			{
				using (CitaviMessageBox messageBox = new CitaviMessageBox(this))
				{
					messageBox.CancelledButton.Visible = false;
					messageBox.Caption = Strings.KeyGenerationResult_Title;
					// With 50 references of which 12 had no key and Complete chosen, the message
					// shows 50, 12 and 38. If generation was skipped or threw, no result box
					// appears.
					messageBox.Description = string.Format(Strings.KeyGenerationResult_Message, countReferences, countReferencesWithUpdatedKeys, countReferences - countReferencesWithUpdatedKeys);
					messageBox.Icon = MessageBoxIcon.Information;

					messageBox.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// After confirmation, removes the row's template and type, then removes every control at
		/// the button's Y or tagged with that type. That covers the editor and button at the same Y
		/// and the label, which is 3 px lower, through its Tag.
		/// </summary>
		private void removeButton_Click(object sender, EventArgs e)
		{
			var dialogResult = MessageBox.Show(this, Strings.DeleteKeyTemplate, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);

			if (dialogResult == DialogResult.OK)
			{
				this.SuspendLayout();
				try
				{
					var yPosition = ((Control)sender).Location.Y;
					var referenceType = (ReferenceType)((Control)sender).Tag;
					this._tempKeyAssistant.KeyTemplates.Remove(referenceType.ReferenceTypeId);
					this._referenceTypes.Remove(referenceType);

					bool foundRowToRemove = false;
					var controlToRemove = new List<Control>();

					foreach (Control control in this.keyPanel.Controls)
					{
						if (control.Location.Y == yPosition || (control.Tag is ReferenceType && (ReferenceType)control.Tag == referenceType))
						{
							controlToRemove.Add(control);
							foundRowToRemove = true;
						}
						else if (foundRowToRemove && control.Location.Y > yPosition)
						{
							// Once a row control has been found, controls enumerated after it that
							// lie lower move up one 20-scaled-pixel row, the add link among them.
							control.Location = new Point(control.Location.X, control.Location.Y - Control2.ScaleY(20));
						}
					}

					foreach (Control control in controlToRemove)
					{
						this.keyPanel.Controls.Remove(control);
					}

					// Decremented so the next added row takes the freed slot at the bottom.
					this._refTypeCounter--;
				}
				finally
				{
					this.ResumeLayout();
				}
			}
		}

		/// <summary>
		/// Brings the hovered remove button above any overlapping sibling control.
		/// </summary>
		private void removeButton_MouseEnter(object sender, EventArgs e)
		{
			((MenuButton3)sender).BringToFront();
		}

		/// <summary>
		/// The default label opens the default template. Any other label finds the row editor whose
		/// Tag is the same ReferenceType object, makes it the selected editor, and opens that
		/// type's template.
		/// </summary>
		private void referenceTypeKeyLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (sender == this.defaultKeyLabel)
			{
				this._selectedEditor = this.defaultTextEditor;
				this.ShowKeyItemConfigurationDialog(null, null);
			}
			else
			{
				foreach (Control control in this.keyPanel.Controls)
				{
					if (control is TextEditor && ((TextEditor)control).Tag == ((ZenlaNia.Controls.Label)sender).Tag)
					{
						this._selectedEditor = (TextEditor)control;
						break;
					}
				}

				this.ShowKeyItemConfigurationDialog((ReferenceType)((ZenlaNia.Controls.Label)sender).Tag);
			}
		}

		/// <summary>
		/// Entering any template editor makes it the selected editor and previews its template.
		/// </summary>
		private void templateTextEditor_Enter(object sender, EventArgs e)
		{
			this._selectedEditor = sender as TextEditor;
			this.UpdatePreview(sender);
		}

		#endregion Eventhandler

		#region Designer

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel paddingPanel;
		private System.Windows.Forms.Panel contentPanel;
		private System.Windows.Forms.Panel keyPanel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button applyButton;
		private CitaviHelpBox helpBox;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private UltraToolbarsDockArea _TextBasedFilterDialog_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _TextBasedFilterDialog_Toolbars_Dock_Area_Bottom;
		private UltraToolbarsDockArea _TextBasedFilterDialog_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _TextBasedFilterDialog_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _KeyConfigurationDialog_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _KeyConfigurationDialog_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _KeyConfigurationDialog_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _KeyConfigurationDialog_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.Label addReferenceTypeTemplateLabel;
		private ZenlaNia.Controls.Label defaultKeyLabel;
		private ZenlaNia.Controls.TextEditor defaultTextEditor;
		private ZenlaNia.Controls.Label previewLabel;
		private ZenlaNia.Controls.TextEditor previewTextEditor;
		private ZenlaNia.Controls.CheckBox autoUpdateCheckBox;

		/// <summary>
		/// Designer layout; the tool keys created here are the ones PerformCommand, Initialize and
		/// Localize look up.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			UltraToolbar standardToolbar = new UltraToolbar("Standard");
			ButtonTool importToolbarTool = new ButtonTool("Import");
			ButtonTool exportToolbarTool = new ButtonTool("Export");
			PopupMenuTool toolsMenuToolbarTool = new PopupMenuTool("ToolsMenu");
			ButtonTool importTool = new ButtonTool("Import");
			ButtonTool exportTool = new ButtonTool("Export");
			PopupMenuTool toolsMenuTool = new PopupMenuTool("ToolsMenu");
			Infragistics.Win.Appearance toolsMenuAppearance = new Infragistics.Win.Appearance();
			StateButtonTool keysNormalizeMenuTool = new StateButtonTool("ToolsKeysNormalize", "");
			StateButtonTool overrideImportedKeysMenuTool = new StateButtonTool("ToolsOverrideImportedKeys", "");
			ButtonTool resetMenuTool = new ButtonTool("ToolsReset");
			ButtonTool removeCharsMenuTool = new ButtonTool("ToolsRemoveChars");
			StateButtonTool keysNormalizeTool = new StateButtonTool("ToolsKeysNormalize", "");
			ButtonTool resetTool = new ButtonTool("ToolsReset");
			StateButtonTool keysAutoTool = new StateButtonTool("ToolsKeysAuto", "");
			ButtonTool removeCharsTool = new ButtonTool("ToolsRemoveChars");
			StateButtonTool overrideImportedKeysTool = new StateButtonTool("ToolsOverrideImportedKeys", "");
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.autoUpdateCheckBox = new ZenlaNia.Controls.CheckBox();
			this.keyPanel = new System.Windows.Forms.Panel();
			this.addReferenceTypeTemplateLabel = new ZenlaNia.Controls.Label();
			this.defaultKeyLabel = new ZenlaNia.Controls.Label();
			this.defaultTextEditor = new ZenlaNia.Controls.TextEditor();
			this.previewLabel = new ZenlaNia.Controls.Label();
			this.previewTextEditor = new ZenlaNia.Controls.TextEditor();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.applyButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			this.helpBox = new CitaviHelpBox();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			this.paddingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.keyPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Controls.Add(this._TextBasedFilterDialog_Toolbars_Dock_Area_Top);
			this.paddingPanel.Controls.Add(this._TextBasedFilterDialog_Toolbars_Dock_Area_Bottom);
			this.paddingPanel.Controls.Add(this._TextBasedFilterDialog_Toolbars_Dock_Area_Left);
			this.paddingPanel.Controls.Add(this._TextBasedFilterDialog_Toolbars_Dock_Area_Right);
			this.paddingPanel.Cursor = Cursors.Default;
			this.paddingPanel.Dock = DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 25);
			this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(580, 486);
			this.paddingPanel.TabIndex = 0;
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.autoUpdateCheckBox);
			this.contentPanel.Controls.Add(this.keyPanel);
			this.contentPanel.Controls.Add(this.previewLabel);
			this.contentPanel.Controls.Add(this.previewTextEditor);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.applyButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Dock = DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(540, 456);
			this.contentPanel.TabIndex = 5;
			this.contentPanel.Enter += new EventHandler(this.Control_Enter);
			this.contentPanel.MouseEnter += new EventHandler(this.Control_Enter);
			// 
			// autoUpdateCheckBox
			// 
			this.autoUpdateCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.autoUpdateCheckBox.AutoSize = true;
			this.autoUpdateCheckBox.Location = new System.Drawing.Point(0, 160);
			this.autoUpdateCheckBox.Margin = new System.Windows.Forms.Padding(10);
			this.autoUpdateCheckBox.Name = "autoUpdateCheckBox";
			this.autoUpdateCheckBox.Size = new System.Drawing.Size(163, 19);
			this.autoUpdateCheckBox.TabIndex = 1;
			this.autoUpdateCheckBox.Text = "Automatisch aktualisieren";
			this.autoUpdateCheckBox.Visible = false;
			this.autoUpdateCheckBox.Enter += new EventHandler(this.Control_Enter);
			this.autoUpdateCheckBox.MouseEnter += new EventHandler(this.Control_Enter);
			// 
			// keyPanel
			// 
			this.keyPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.keyPanel.AutoScroll = true;
			this.keyPanel.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.keyPanel.Controls.Add(this.addReferenceTypeTemplateLabel);
			this.keyPanel.Controls.Add(this.defaultKeyLabel);
			this.keyPanel.Controls.Add(this.defaultTextEditor);
			this.keyPanel.Location = new System.Drawing.Point(0, 0);
			this.keyPanel.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
			this.keyPanel.Name = "keyPanel";
			this.keyPanel.Size = new System.Drawing.Size(540, 150);
			this.keyPanel.TabIndex = 5;
			this.keyPanel.Enter += new EventHandler(this.Control_Enter);
			this.keyPanel.MouseEnter += new EventHandler(this.Control_Enter);
			// 
			// addReferenceTypeTemplateLabel
			// 
			this.addReferenceTypeTemplateLabel.Location = new System.Drawing.Point(207, 42);
			this.addReferenceTypeTemplateLabel.Name = "addReferenceTypeTemplateLabel";
			this.addReferenceTypeTemplateLabel.Size = new System.Drawing.Size(264, 15);
			this.addReferenceTypeTemplateLabel.Style = LabelStyle.Native;
			this.addReferenceTypeTemplateLabel.TabIndex = 2;
			this.addReferenceTypeTemplateLabel.TabStop = true;
			this.addReferenceTypeTemplateLabel.Text = "Vorlage für weiteren Dokumententyp hinzufügen";
			this.addReferenceTypeTemplateLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.addReferenceTypeTemplateLabel_LinkClicked);
			// 
			// defaultKeyLabel
			// 
			this.defaultKeyLabel.Location = new System.Drawing.Point(10, 11);
			this.defaultKeyLabel.Name = "defaultKeyLabel";
			this.defaultKeyLabel.Size = new System.Drawing.Size(57, 15);
			this.defaultKeyLabel.Style = LabelStyle.Native;
			this.defaultKeyLabel.TabIndex = 0;
			this.defaultKeyLabel.TabStop = true;
			this.defaultKeyLabel.Text = "Standard:";
			this.defaultKeyLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.referenceTypeKeyLabel_LinkClicked);
			// 
			// defaultTextEditor
			// 
			this.defaultTextEditor.AllowCut = false;
			this.defaultTextEditor.AllowPaste = false;
			this.defaultTextEditor.Location = new System.Drawing.Point(203, 10);
			this.defaultTextEditor.Name = "defaultTextEditor";
			this.defaultTextEditor.ReadOnly = true;
			this.defaultTextEditor.Size = new System.Drawing.Size(290, 21);
			this.defaultTextEditor.TabIndex = 1;
			this.defaultTextEditor.Enter += new EventHandler(this.templateTextEditor_Enter);
			// 
			// previewLabel
			// 
			this.previewLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.previewLabel.Location = new System.Drawing.Point(0, 189);
			this.previewLabel.Name = "previewLabel";
			this.previewLabel.Size = new System.Drawing.Size(58, 15);
			this.previewLabel.TabIndex = 2;
			this.previewLabel.Text = "Vorschau:";
			// 
			// previewTextEditor
			// 
			this.previewTextEditor.AllowCut = false;
			this.previewTextEditor.AllowPaste = false;
			this.previewTextEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.previewTextEditor.Location = new System.Drawing.Point(0, 210);
			this.previewTextEditor.Multiline = true;
			this.previewTextEditor.Name = "previewTextEditor";
			this.previewTextEditor.ReadOnly = true;
			this.previewTextEditor.Size = new System.Drawing.Size(539, 213);
			this.previewTextEditor.TabIndex = 3;
			this.previewTextEditor.Enter += new EventHandler(this.Control_Enter);
			this.previewTextEditor.MouseEnter += new EventHandler(this.Control_Enter);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelledButton.DialogResult = DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(450, 433);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(90, 23);
			this.cancelledButton.TabIndex = 2;
			this.cancelledButton.Text = "Cancel";
			// 
			// applyButton
			// 
			this.applyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.applyButton.Location = new System.Drawing.Point(258, 433);
			this.applyButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(90, 23);
			this.applyButton.TabIndex = 0;
			this.applyButton.Text = "Übernehmen";
			this.applyButton.Click += new EventHandler(this.applyButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(354, 433);
			this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(90, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// _TextBasedFilterDialog_Toolbars_Dock_Area_Top
			// 
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(20, 20);
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Top.Name = "_TextBasedFilterDialog_Toolbars_Dock_Area_Top";
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(540, 0);
			// 
			// _TextBasedFilterDialog_Toolbars_Dock_Area_Bottom
			// 
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(20, 476);
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Bottom.Name = "_TextBasedFilterDialog_Toolbars_Dock_Area_Bottom";
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(540, 0);
			// 
			// _TextBasedFilterDialog_Toolbars_Dock_Area_Left
			// 
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(20, 20);
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Left.Name = "_TextBasedFilterDialog_Toolbars_Dock_Area_Left";
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 456);
			// 
			// _TextBasedFilterDialog_Toolbars_Dock_Area_Right
			// 
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(560, 20);
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Right.Name = "_TextBasedFilterDialog_Toolbars_Dock_Area_Right";
			this._TextBasedFilterDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 456);
			// 
			// helpBox
			// 
			this.helpBox.Dock = DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(580, 25);
			this.helpBox.Margin = new System.Windows.Forms.Padding(10);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 486);
			this.helpBox.TabIndex = 4;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ProjectShellForm);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			standardToolbar.DockedColumn = 0;
			standardToolbar.DockedRow = 0;
			toolsMenuToolbarTool.InstanceProps.IsFirstInGroup = true;
			standardToolbar.NonInheritedTools.AddRange(new ToolBase[] { importToolbarTool, exportToolbarTool, toolsMenuToolbarTool });
			standardToolbar.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new UltraToolbar[] { standardToolbar });
			importTool.SharedPropsInternal.Caption = "Import";
			importTool.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
			exportTool.SharedPropsInternal.Caption = "Export";
			exportTool.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
			toolsMenuTool.DropDownArrowStyle = DropDownArrowStyle.None;
			toolsMenuAppearance.Image = Properties.Resources.Gear;
			toolsMenuTool.SharedPropsInternal.AppearancesSmall.Appearance = toolsMenuAppearance;
			toolsMenuTool.SharedPropsInternal.Caption = "ToolsMenu";
			toolsMenuTool.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			keysNormalizeMenuTool.InstanceProps.IsFirstInGroup = true;
			keysNormalizeMenuTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
			resetMenuTool.InstanceProps.IsFirstInGroup = true;
			removeCharsMenuTool.InstanceProps.IsFirstInGroup = true;
			toolsMenuTool.Tools.AddRange(new ToolBase[] { keysNormalizeMenuTool, overrideImportedKeysMenuTool, resetMenuTool, removeCharsMenuTool });
			keysNormalizeTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
			keysNormalizeTool.SharedPropsInternal.Caption = "ToolsKeysNormalize";
			resetTool.SharedPropsInternal.Caption = "ToolsReset";
			keysAutoTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
			keysAutoTool.SharedPropsInternal.Caption = "ToolsKeysAuto";
			removeCharsTool.SharedPropsInternal.Caption = "ToolsRemoveChars";
			overrideImportedKeysTool.SharedPropsInternal.Caption = "ToolsOverrideImportedKeys";
			this.toolbarsManager.Tools.AddRange(new ToolBase[] { importTool, exportTool, toolsMenuTool, keysNormalizeTool, resetTool, keysAutoTool, removeCharsTool, overrideImportedKeysTool });
			// 
			// _KeyConfigurationDialog_Toolbars_Dock_Area_Left
			// 
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Left.Name = "_KeyConfigurationDialog_Toolbars_Dock_Area_Left";
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 486);
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// _KeyConfigurationDialog_Toolbars_Dock_Area_Right
			// 
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(780, 25);
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Right.Name = "_KeyConfigurationDialog_Toolbars_Dock_Area_Right";
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 486);
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _KeyConfigurationDialog_Toolbars_Dock_Area_Top
			// 
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Top.Name = "_KeyConfigurationDialog_Toolbars_Dock_Area_Top";
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(780, 25);
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _KeyConfigurationDialog_Toolbars_Dock_Area_Bottom
			// 
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 511);
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom.Name = "_KeyConfigurationDialog_Toolbars_Dock_Area_Bottom";
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(780, 0);
			this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// KeyConfigurationDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(780, 511);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._KeyConfigurationDialog_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._KeyConfigurationDialog_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._KeyConfigurationDialog_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._KeyConfigurationDialog_Toolbars_Dock_Area_Top);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "KeyConfigurationDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "BibTeX-Key Einstellungen";
			this.paddingPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.keyPanel.ResumeLayout(false);
			this.keyPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Designer
	}
}
