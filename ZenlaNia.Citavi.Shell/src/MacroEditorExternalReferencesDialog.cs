/*
 * Lets the user edit the non-standard assembly references held in a CompilerParameters object. The
 * constructor drops the standard references by name and keeps the rest in
 * _referencedCustomerAssemblies, and the list box is refilled from that list on load and after
 * each add or remove. Add and remove clicks change only that list and the pending add and remove
 * lists, and they set _dirty. Only the OK click writes the pending changes into the shared
 * CompilerParameters; until then it stays as it was passed in.
 */
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class MacroEditorExternalReferencesDialog : FormBase
	{
		#region Variables

		/// <summary>
		/// Shared with the caller and changed only in okButton_Click.
		/// </summary>
		private CompilerParameters _compilerParameters;
		/// <summary>
		/// The references shown in the list box. Entries are full paths or names as the caller
		/// supplied them.
		/// </summary>
		private List<string> _referencedCustomerAssemblies = new List<string>();
		private List<string> _referencedAssembliesToAdd = new List<string>();
		private List<string> _referencedAssembliesToRemove = new List<string>();
		/// <summary>
		/// Set by any add or remove; if it is never set, OK leaves the parameters untouched.
		/// </summary>
		private bool _dirty;

		private ZenlaNia.Controls.Button removeButton;
		private ZenlaNia.Controls.Button addButton;
		private ListBox mainListBox;
		private Panel contentPanel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;

		#endregion

		protected override void OnLoad(EventArgs e)
		{
			// The list box only exists after InitializeComponent, so it is filled here rather than
			// during the filtering loop.
			UpdateReferencesList();
			base.OnLoad(e);
		}

		public MacroEditorExternalReferencesDialog(Form dialogOwner, CompilerParameters compilerParameters) : base(dialogOwner)
		{
			_compilerParameters = compilerParameters;

			// Matching is by case-insensitive substring anywhere in the entry. Both a full path
			// and a bare file name are therefore hidden if they contain one of these names.
			foreach (string item in compilerParameters.ReferencedAssemblies)
			{
				if (item.Contains("mscorlib", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("System.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("System.Core.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("System.Xml.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("System.Windows.Forms.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("System.Data.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("System.Threading.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("System.Threading.Tasks.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("ZenlaNia.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("ZenlaNia.Citavi.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("ZenlaNia.Controls.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("ZenlaNia.Resources.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("ZenlaNia.WordProcessing.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("Citavi.exe", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("Microsoft.WindowsAPICodePack.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				else if (item.Contains("Microsoft.WindowsAPICodePack.Shell.dll", StringComparison.OrdinalIgnoreCase))
					continue;

				_referencedCustomerAssemblies.Add(item);
			}

			InitializeComponent();
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, okButton, cancelledButton);
			addButton.Text = ZenlaNia.Resources.ControlTexts.AddButtonEllipsis;
			removeButton.Text = ZenlaNia.Resources.ControlTexts.RemoveButtonEllipsis;

			base.Localize();
		}

		protected override void UpdateGui()
		{
			// Remove is usable only while an item is selected; SelectedIndex is -1 otherwise.
			removeButton.Enabled = mainListBox.SelectedIndex != -1;
			base.UpdateGui();
		}

		private void UpdateReferencesList()
		{
			mainListBox.BeginUpdate();
			mainListBox.Items.Clear();
			// Each item is the path string itself, so removeButton_Click can use
			// SelectedItem.ToString() to find the same entry in the lists.
			mainListBox.Items.AddRange(_referencedCustomerAssemblies.ToArray());
			mainListBox.EndUpdate();
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				// The folder is remembered per context in the settings.
				openFileDialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(
					InitialDirectoryContext.MacroEditorReferences);
				openFileDialog.Filter = ".NET assembly (*.dll;*.exe)|*.dll;*.exe";

				if (openFileDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				// The folder is stored back only after a file was chosen, so a cancelled pick
				// keeps the old folder.
				Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.MacroEditorReferences, openFileDialog);

				if (!_dirty) _dirty = true;

				// A path not yet listed (ignoring case) goes into both the visible list and the
				// pending additions. Choosing an already listed path adds no duplicate and only
				// drops it from the pending removals.
				if (!_referencedCustomerAssemblies.Any(item => item.Equals(openFileDialog.FileName, StringComparison.OrdinalIgnoreCase)))
				{
					_referencedCustomerAssemblies.Add(openFileDialog.FileName);
					_referencedAssembliesToAdd.Add(openFileDialog.FileName);
				}
				else
				{
					_referencedAssembliesToRemove.Remove(openFileDialog.FileName);
				}

				UpdateReferencesList();
			}
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			if (mainListBox.SelectedIndex != -1)
			{
				if (!_dirty) _dirty = true;

				// The selected entry leaves the visible list and is queued for removal. Any
				// pending addition of it is cancelled, so a reference added and removed in one
				// session ends in the removal list only.
				_referencedCustomerAssemblies.Remove(mainListBox.SelectedItem.ToString());
				_referencedAssembliesToRemove.Add(mainListBox.SelectedItem.ToString());
				_referencedAssembliesToAdd.Remove(mainListBox.SelectedItem.ToString());

				UpdateReferencesList();
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (_dirty)
			{
				// Pending additions that name a standard assembly are skipped here, so they are
				// never added to the parameters.
				foreach (string item in _referencedAssembliesToAdd)
				{
					if (item.Contains("mscorlib", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("System.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("System.Drawing.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("System.Xml.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("System.Windows.Forms.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("System.Data.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("ZenlaNia.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("ZenlaNia.Citavi.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("ZenlaNia.Controls.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("ZenlaNia.Resources.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("ZenlaNia.Wordprocessing.dll", StringComparison.OrdinalIgnoreCase))
						continue;

					else if (item.Contains("Citavi.exe", StringComparison.OrdinalIgnoreCase))
						continue;

					_compilerParameters.ReferencedAssemblies.Add(item);
				}

				// Removals run after additions, so a path that is in both lists ends up removed.
				// Removing a path that the collection does not contain has no effect.
				foreach (string item in _referencedAssembliesToRemove)
				{
					_compilerParameters.ReferencedAssemblies.Remove(item);
				}
			}

			// Setting DialogResult closes the modal dialog and reports OK to the caller.
			DialogResult = DialogResult.OK;
		}

		private void cancelledButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void InitializeComponent()
		{
			removeButton = new ZenlaNia.Controls.Button();
			addButton = new ZenlaNia.Controls.Button();
			mainListBox = new ListBox();
			contentPanel = new Panel();
			cancelledButton = new ZenlaNia.Controls.Button();
			okButton = new ZenlaNia.Controls.Button();
			contentPanel.SuspendLayout();
			SuspendLayout();
			// 
			// removeButton
			// 
			removeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			removeButton.Location = new System.Drawing.Point(588, 29);
			removeButton.Margin = new Padding(0, 6, 0, 0);
			removeButton.Name = "removeButton";
			removeButton.Size = new System.Drawing.Size(95, 23);
			removeButton.TabIndex = 2;
			removeButton.Tag = "";
			removeButton.Text = "Remove";
			removeButton.Click += new EventHandler(removeButton_Click);
			// 
			// addButton
			// 
			addButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			addButton.Location = new System.Drawing.Point(588, 0);
			addButton.Margin = new Padding(0);
			addButton.Name = "addButton";
			addButton.Size = new System.Drawing.Size(95, 23);
			addButton.TabIndex = 1;
			addButton.Tag = "";
			addButton.Text = "Hinzufügen...";
			addButton.Click += new EventHandler(addButton_Click);
			// 
			// mainListBox
			// 
			mainListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			mainListBox.FormattingEnabled = true;
			mainListBox.ItemHeight = 20;
			mainListBox.Location = new System.Drawing.Point(0, 0);
			mainListBox.Margin = new Padding(0);
			mainListBox.Name = "mainListBox";
			mainListBox.Size = new System.Drawing.Size(576, 344);
			mainListBox.TabIndex = 0;
			// 
			// contentPanel
			// 
			contentPanel.Controls.Add(cancelledButton);
			contentPanel.Controls.Add(okButton);
			contentPanel.Controls.Add(addButton);
			contentPanel.Controls.Add(removeButton);
			contentPanel.Controls.Add(mainListBox);
			contentPanel.Cursor = Cursors.Default;
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new System.Drawing.Point(20, 20);
			contentPanel.Margin = new Padding(0);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new System.Drawing.Size(683, 397);
			contentPanel.TabIndex = 0;
			// 
			// cancelledButton
			// 
			cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new System.Drawing.Point(598, 374);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new System.Drawing.Size(85, 23);
			cancelledButton.TabIndex = 4;
			cancelledButton.Text = "Cancel";
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new System.Drawing.Point(507, 374);
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(85, 23);
			okButton.TabIndex = 3;
			okButton.Text = "OK";
			okButton.Click += new EventHandler(okButton_Click);
			// 
			// MacroEditorExternalReferencesDialog
			// 
			ClientSize = new System.Drawing.Size(723, 427);
			Controls.Add(contentPanel);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(350, 300);
			Name = "MacroEditorExternalReferencesDialog";
			Padding = new Padding(20, 20, 20, 10);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Verweise";
			contentPanel.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
