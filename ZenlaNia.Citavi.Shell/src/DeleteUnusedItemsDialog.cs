/*
 * Finds project entries that nothing refers to (persons, publishers, periodicals, keywords,
 * categories, groups, libraries, series titles) plus finished tasks, shows each kind as a
 * checkable tree node with its count, and removes the checked kinds on OK. LoadAsync wraps
 * RefreshAsync in a progress dialog. RefreshAsync runs the queries on a worker thread and stores
 * the results in the fields. UpdateTreeView then builds the nodes on the UI thread, and
 * okButton_Click removes exactly those stored lists. Node keys are the only link between a node
 * and its list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using static ZenlaNia.Controls.LocalizationSupport;

namespace ZenlaNia.Citavi.Shell
{
	public class DeleteUnusedItemsDialog : ProjectShellForm
	{
		#region IEnumerable<T> Category.GetParents()
		/// <summary>
		/// Yields the category itself first, then each ancestor in turn, stopping at the one
		/// without a ParentCategory. For example, C under B under A yields C, B, A.
		/// </summary>
		internal static IEnumerable<Category> GetParents(Category category)
		{
			Category lst = category;

			yield return category;

			while (lst.ParentCategory != null)
			{
				yield return lst.ParentCategory;
				lst = lst.ParentCategory;
			}
		}
		#endregion

		#region Fields
		/// <summary>
		/// Set by RefreshAsync as materialized lists, so the counts shown and the items removed
		/// come from the same snapshot.
		/// </summary>
		private IEnumerable<Group> _unusedGroups;
		private IEnumerable<Keyword> _unusedKeywords;
		private IEnumerable<Library> _unusedLibraries;
		private IEnumerable<Periodical> _unusedPeriodicals;
		private IEnumerable<Person> _unusedPersons;
		private IEnumerable<Publisher> _unusedPublishers;
		private IEnumerable<SeriesTitle> _unusedSeriesTitles;
		/// <summary>
		/// Starts empty; RefreshAsync replaces the whole list.
		/// </summary>
		private List<Category> _unusedCategories = new List<Category>();
		private IEnumerable<TaskItem> _doneTasks;

		private ZenlaNia.Controls.Button okButton;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.CheckBoxTreeView mainTree;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		public DeleteUnusedItemsDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
		{
			InitializeComponent();
		}
		#endregion

		#region Properties

		protected override bool IsLoadedAsynchronously => true;

		#endregion

		#region Methods

		/// <summary>
		/// The tree settings are applied before base.OnLoad runs.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			mainTree.Override.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
			mainTree.CreationFilter = new TreeViewCreationFilter();
			base.OnLoad(e);
		}

		protected override async Task LoadAsync()
		{
			await GenericProgressDialog.RunTask(this, () => RefreshAsync());
		}

		/// <summary>
		/// Recurses into all children before judging the parent, so their verdicts are already in
		/// _unusedCategories. A category is added only if every child was added and it holds no
		/// references or knowledge items. For example, with parent P, unused child X and child Y
		/// that has a reference, Y stays out, so P does too.
		/// </summary>
		void FindUnusedCategories(Category category)
		{
			bool deleteParent = true;

			if (category.HasChildren)
			{
				foreach (var child in category.Categories) FindUnusedCategories(child);

				foreach (var child in category.Categories)
				{
					if (!_unusedCategories.Contains(child)) deleteParent = false;
				}
			}

			if (category.References.Any() || category.KnowledgeItems.Any())
			{
				deleteParent = false;
			}

			if (deleteParent && !_unusedCategories.Contains(category))
			{
				_unusedCategories.Add(category);
			}
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, cancelledButton, okButton);
			base.Localize();
		}
		#endregion

		#region Event Handler
		private async Task RefreshAsync()
		{
			// The queries run on a pool thread. ToList fixes each result, so later Count, Any and
			// RemoveRange calls do not re-run the query against collections that may have changed.
			await Task.Run(() =>
			{
				try
				{
					// A person with no references still counts as used if any of its series titles
					// has references.
					_unusedPersons = Project.Persons.Where(p => !p.References.Any() && !p.SeriesTitles.Any(s => s.References.Any())).ToList();
					_unusedPublishers = Project.Publishers.Where(p => !p.References.Any()).ToList();
					_unusedPeriodicals = Project.Periodicals.Where(p => !p.References.Any()).ToList();
					_unusedKeywords = Project.Keywords.Where(k => !k.References.Any() && !k.KnowledgeItems.Any()).ToList();

					// Every category holding a reference or knowledge item, together with all its
					// ancestors, because a parent of a used category must stay. For example, with
					// C under B under A and only C used, A, B and C are all kept, while an empty
					// sibling D under A is unused.
					var tmp = Project.AllCategories.Where(c => c.References.Any() || c.KnowledgeItems.Any()).SelectMany(c => GetParents(c), (c, uc) => uc).Distinct();

					_unusedCategories = Project.AllCategories.Except(tmp).ToList();

					_unusedGroups = Project.Groups.Where(g => !g.References.Any() && !g.KnowledgeItems.Any()).ToList();
					_unusedLibraries = Project.Libraries.Where(l => !l.Locations.Any()).ToList();
					_unusedSeriesTitles = Project.SeriesTitles.Where(s => !s.References.Any()).ToList();
					_doneTasks = Project.AllTaskItems.Where(taskItem => taskItem.State == TaskState.Done).ToList();
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
					throw;
				}
			}).ContinueWith(task =>
			{
				// Rethrows the worker's original exception, so the task returned by ContinueWith
				// faults and RefreshAsync's caller sees that error.
				if (task.IsFaulted) task.GetAwaiter().GetResult();

				if (!task.IsCanceled)
				{
					// A faulted task has rethrown its error above, so the tree is built only
					// from a completed query.
					UpdateTreeView();
				}
				else Close();
			});
		}

		/// <summary>
		/// Each checked top-level node, looked up by the key UpdateTreeView gave it, removes the
		/// list stored at load time. An exception stops the remaining kinds, is logged and is shown
		/// in a message box.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Repaints before the removals start.
				Refresh();

				if (mainTree.Nodes["Persons"].CheckedState == System.Windows.Forms.CheckState.Checked)
				{
					Telemetry.TrackTrace("Deleting unused persons");
					Project.Persons.RemoveRange(_unusedPersons);
				}

				if (mainTree.Nodes["Publishers"].CheckedState == System.Windows.Forms.CheckState.Checked)
				{
					Telemetry.TrackTrace("Deleting unused publishers");
					Project.Publishers.RemoveRange(_unusedPublishers);
				}

				if (mainTree.Nodes["Periodicals"].CheckedState == System.Windows.Forms.CheckState.Checked)
				{
					Telemetry.TrackTrace("Deleting unused periodicals");
					Project.Periodicals.RemoveRange(_unusedPeriodicals);
				}

				if (mainTree.Nodes["Keywords"].CheckedState == System.Windows.Forms.CheckState.Checked)
				{
					Telemetry.TrackTrace("Deleting unused keywords");
					Project.Keywords.RemoveRange(_unusedKeywords);
				}

				if (mainTree.Nodes["Categories"].CheckedState == System.Windows.Forms.CheckState.Checked)
				{
					Telemetry.TrackTrace("Deleting unused categories");

					// Categories are removed from their Parent's Categories collection instead of
					// through a project-level RemoveRange.
					foreach (Category category in _unusedCategories)
					{
						category.Parent.Categories.Remove(category);
					}
				}

				if (mainTree.Nodes["Groups"].CheckedState == System.Windows.Forms.CheckState.Checked)
				{
					Telemetry.TrackTrace("Deleting unused groups");
					Project.Groups.RemoveRange(_unusedGroups);
				}

				if (mainTree.Nodes["Libraries"].CheckedState == System.Windows.Forms.CheckState.Checked)
				{
					Telemetry.TrackTrace("Deleting unused libraries");
					Project.Libraries.RemoveRange(_unusedLibraries);
				}

				if (mainTree.Nodes["SeriesTitles"].CheckedState == System.Windows.Forms.CheckState.Checked)
				{
					Telemetry.TrackTrace("Deleting unused seriestitles");
					Project.SeriesTitles.RemoveRange(_unusedSeriesTitles);
				}

				if (mainTree.Nodes["DoneTasks"].CheckedState == System.Windows.Forms.CheckState.Checked)
				{
					Telemetry.TrackTrace("Deleting unused tasks");
					// A done task that belongs to a reference is removed from that reference's
					// task list; otherwise it is removed from the project's own task list.
					foreach (TaskItem task in _doneTasks)
					{
						if (task.Reference == null)
							Project.Tasks.Remove(task);
						else task.Reference.Tasks.Remove(task);
					}
				}

				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		#endregion

		#region Methods
		protected override void UpdateGui()
		{
			try
			{
				// OK is enabled only while at least one node is checked. A failure here is logged
				// as a warning, and base.UpdateGui still runs.
				okButton.Enabled = mainTree.CheckedNodes.Count != 0;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}

			base.UpdateGui();
		}

		void UpdateTreeView()
		{
			// Can be reached from the continuation's thread. BeginInvoke reposts the call to the
			// UI thread and returns at once.
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate { UpdateTreeView(); });
			}
			else
			{
				Refresh();
				mainTree.BeginUpdate();

				// The key must match the one okButton_Click looks up. The text is formatted with
				// the count, and a node with nothing to delete is disabled.
				var node = mainTree.Nodes.Add("Persons", string.Format(Strings.DeleteUnusedItems_Persons, _unusedPersons.Count()));
				node.Enabled = _unusedPersons.Any();

				node = mainTree.Nodes.Add("Publishers", string.Format(Strings.DeleteUnusedItems_Publishers, _unusedPublishers.Count()));
				node.Enabled = _unusedPublishers.Any();

				node = mainTree.Nodes.Add("Periodicals", string.Format(Strings.DeleteUnusedItems_Periodicals, _unusedPeriodicals.Count()));
				node.Enabled = _unusedPeriodicals.Any();

				node = mainTree.Nodes.Add("Keywords", string.Format(Strings.DeleteUnusedItems_Keywords, _unusedKeywords.Count()));
				node.Enabled = _unusedKeywords.Any();

				node = mainTree.Nodes.Add("Categories", string.Format(Strings.DeleteUnusedItems_Categories, _unusedCategories.Count()));
				node.Enabled = _unusedCategories.Any();

				node = mainTree.Nodes.Add("Groups", string.Format(Strings.DeleteUnusedItems_Groups, _unusedGroups.Count()));
				node.Enabled = _unusedGroups.Any();

				node = mainTree.Nodes.Add("Libraries", string.Format(Strings.DeleteUnusedItems_Libraries, _unusedLibraries.Count()));
				node.Enabled = _unusedLibraries.Any();

				node = mainTree.Nodes.Add("SeriesTitles", string.Format(Strings.DeleteUnusedItems_SeriesTitles, _unusedSeriesTitles.Count()));
				node.Enabled = _unusedSeriesTitles.Any();

				node = mainTree.Nodes.Add("DoneTasks", string.Format(Strings.DeleteUnusedItems_DoneTasks, _doneTasks.Count()));
				node.Enabled = _doneTasks.Any();

				// Every enabled node starts checked except Categories, which stays unchecked until
				// the user checks it.
				foreach (UltraTreeNode n in mainTree.Nodes)
				{
					if (n.Key.Equals("Categories", StringComparison.Ordinal)) continue;
					n.CheckedState = (n.Enabled) ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
				}

				mainTree.EndUpdate();
			}
		}
		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			// Releases the designer's component container before the base form disposes.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// In the layout, OK starts disabled until UpdateGui enables it. The two buttons carry the
		/// OK and Cancel dialog results and act as the form's Accept and Cancel buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteUnusedItemsDialog));
			Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
			this.okButton = new ZenlaNia.Controls.Button();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.mainTree = new ZenlaNia.Controls.CheckBoxTreeView();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTree)).BeginInit();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Enabled = false;
			this.okButton.Location = new System.Drawing.Point(84, 253);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.mainTree);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(269, 288);
			this.contentPanel.TabIndex = 0;
			// 
			// mainTree
			// 
			this.mainTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.mainTree.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
			this.mainTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
			this.mainTree.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
			this.mainTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
			this.mainTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
			this.mainTree.Location = new System.Drawing.Point(10, 10);
			this.mainTree.Name = "mainTree";
			override1.NodeSpacingAfter = 5;
			override1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.Standard;
			override1.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
			this.mainTree.Override = override1;
			this.mainTree.Size = new System.Drawing.Size(249, 233);
			this.mainTree.TabIndex = 0;
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(175, 253);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 2;
			this.cancelledButton.Text = "Cancel";
			// 
			// DeleteUnusedItemsDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(269, 288);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeleteUnusedItemsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Unbenutzte Einträge löschen";
			this.contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainTree)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
