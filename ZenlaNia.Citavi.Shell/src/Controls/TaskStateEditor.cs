/*
 * Shows a task state as a clickable label whose menu holds one item per TaskState value. Choosing
 * an item goes through the State setter, which writes to the bound TaskItem when there is one,
 * refreshes the label text and check marks, and raises StateChanged. While a TaskItem is set,
 * State is read from it, so _state only matters when none is bound. The constructor calls Localize
 * after building the menu, since Localize fills the item texts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls
{
	/// <summary>
	/// Shows the state of a task as a link-like label; a click opens a menu with the four states.
	/// With a task item set, the chosen state is written to it.
	/// </summary>
	public class TaskStateEditor : CitaviUserControl
	{
		#region Fields

		internal System.Windows.Forms.Label stateLabel;
		private ContextMenuStrip _stateMenu;
		private TaskState _state = TaskState.NotStarted;
		private TaskItem _taskItem;

		#endregion

		#region Constructors

		public TaskStateEditor()
		{
			stateLabel = new System.Windows.Forms.Label();
			stateLabel.Dock = DockStyle.Fill;
			stateLabel.TextAlign = ContentAlignment.MiddleRight;
			stateLabel.Cursor = Cursors.Hand;
			stateLabel.Click += stateLabel_Click;

			_stateMenu = new ContextMenuStrip();
			// Each item keeps its enum value in Tag, so Localize and RefreshLabel can recompute
			// texts and check marks without a lookup table.
			foreach (TaskState state in Enum.GetValues(typeof(TaskState)))
			{
				var item = new ToolStripMenuItem { Tag = state };
				item.Click += stateMenuItem_Click;
				_stateMenu.Items.Add(item);
			}

			Controls.Add(stateLabel);
			Localize();
		}

		#endregion

		#region Events

		public event EventHandler StateChanged;

		#endregion

		#region Properties

		[DefaultValue(TaskState.NotStarted)]
		public TaskState State
		{
			// The bound item wins, so a change made to the item elsewhere shows up on the next
			// read.
			get { return _taskItem != null ? _taskItem.State : _state; }
			set
			{
				// Compared with the effective state (the item's, if bound), so choosing the
				// current state raises no StateChanged.
				if (value == State) return;
				_state = value;
				if (_taskItem != null) _taskItem.State = value;
				RefreshLabel();
				StateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TaskItem TaskItem
		{
			get { return _taskItem; }
			set
			{
				_taskItem = value;
				// Binding copies the item's state and refreshes, but raises no StateChanged; after
				// binding null, the last copied state stays shown.
				if (value != null) _state = value.State;
				RefreshLabel();
			}
		}

		#endregion

		#region Methods

		static string GetText(TaskState state)
		{
			switch (state)
			{
				case TaskState.Started: return Enums.TaskState_Started;
				case TaskState.Advanced: return Enums.TaskState_Advanced;
				case TaskState.Done: return Enums.TaskState_Done;
				// Any value not listed above falls back to the NotStarted text.
				default: return Enums.TaskState_NotStarted;
			}
		}

		public override void Localize()
		{
			base.Localize();
			foreach (ToolStripMenuItem item in _stateMenu.Items) item.Text = GetText((TaskState)item.Tag);
			RefreshLabel();
		}

		void RefreshLabel()
		{
			stateLabel.Text = GetText(State);
			foreach (ToolStripMenuItem item in _stateMenu.Items) item.Checked = (TaskState)item.Tag == State;
		}

		void stateLabel_Click(object sender, EventArgs e)
		{
			if (!Enabled) return;
			// Opens the menu right under the label's bottom-left corner; a disabled editor ignores
			// the click.
			_stateMenu.Show(stateLabel, new Point(0, stateLabel.Height));
		}

		void stateMenuItem_Click(object sender, EventArgs e)
		{
			State = (TaskState)((ToolStripItem)sender).Tag;
		}

		protected override void Dispose(bool disposing)
		{
			// The menu is not in Controls, so base disposal would not reach it.
			if (disposing) _stateMenu.Dispose();
			base.Dispose(disposing);
		}

		#endregion
	}

	/// <summary>
	/// The task state editor as a grid cell's rendering or editing control (ControlContainerEditor):
	/// the cell value goes through <see cref="TaskStateEditor.State"/>.
	/// </summary>
	public class TaskStateGridEditor : TaskStateEditor
	{
	}
}
