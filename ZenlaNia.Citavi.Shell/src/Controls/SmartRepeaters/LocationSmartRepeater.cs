/*
 * Shows a list of locations, one row per location, with each row's controls created lazily and
 * placed by Refresh according to the location's linked-resource status. While a location is
 * attaching, the row hides its name panel and shows a progress bar fed by the location's attaching
 * BackgroundTask. Otherwise the row lays out an icon, an optional prefix label, the full name,
 * optional notes, and a retry button that appears after a retryable error. Retry clicks pass from
 * the row to the repeater, which raises RetryButtonClicked through Environment.SendEvent. Stopping
 * observation of the progress bar also unsubscribes from the task and disposes the bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using BorderStyle = ZenlaNia.Controls.BorderStyle;
using Control = ZenlaNia.Controls.Control2;
using Environment = ZenlaNia.Environment;
using Label = ZenlaNia.Controls.Label;
using MenuButton3 = ZenlaNia.Controls.MenuButton3;
using ProgressBar = ZenlaNia.Controls.ProgressBar;
using SelectionMode = ZenlaNia.Controls.SelectionMode;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	public class LocationSmartRepeater : SmartRepeater<Location>
	{
		#region Events
		public event SmartRepeaterRowEventHandler<Location> RetryButtonClicked;
		#endregion

		#region Constructors

		public LocationSmartRepeater() { }

		#endregion

		#region Methods

		/// <summary>
		/// Each row the base repeater builds is tied back to this repeater, so the row can call
		/// OnRetryButtonClicked.
		/// </summary>
		internal override SmartRepeaterRow<Location> CreateRow()
		{
			return new LocationSmartRepeaterRow(this);
		}

		#endregion

		internal void OnRetryButtonClicked(LocationSmartRepeaterRow row)
		{
			// The delegate is copied to a local before the null check, so the check and the
			// deferred call use the same subscriber list. The event args carry the row with its
			// RetryButton as the source control.
			var handler = RetryButtonClicked;
			if (handler is not null)
				Environment.SendEvent(_ => handler(this, new SmartRepeaterRowEventArgs<Location>(row, row.RetryButton)));
		}
	}

	#region LocationSmartRepeaterRow

	internal class LocationSmartRepeaterRow : SmartRepeaterRowWithControls<Location>
	{
		#region Variables

		/// <summary>
		/// Each control field stays null until its property getter first runs. GetControlContext,
		/// Localize and Refresh test the fields directly so they don't create controls as a side
		/// effect.
		/// </summary>
		private TextEditor _fullNameEditor;
		private Panel _fullNamePanel;
		private TextEditor _notesEditor;
		private Panel _notesPanel;
		private Label _prefixLabel;
		private ProgressBar _progressBar;
		private PictureBox _iconBox;
		private MenuButton3 _retryButton;

		#endregion

		/// <summary>
		/// The attaching task whose ProgressChanged event is subscribed. It is set only while the
		/// progress bar is observed and is cleared when observation stops.
		/// </summary>
		private BackgroundTask _backgroundTask;

		#region Constructors

		internal LocationSmartRepeaterRow(LocationSmartRepeater smartRepeater) : base(smartRepeater) { }

		#endregion

		#region Properties

		/// <summary>
		/// Rows are not selectable while their location is still attaching; in every other state
		/// single selection is allowed.
		/// </summary>
		internal override SmartRepeaterRowSelectionType SelectionType => ListItem.Address.LinkedResourceStatus == LinkedResourceStatus.Attaching ? SmartRepeaterRowSelectionType.None : SmartRepeaterRowSelectionType.Single;

		/// <summary>
		/// This is always the LocationSmartRepeater that was passed to the constructor, so the cast
		/// holds.
		/// </summary>
		public new LocationSmartRepeater SmartRepeater => (LocationSmartRepeater)base.SmartRepeater;

		#region Go Flexible

		public TextEditor FullNameEditor
		{
			get
			{
				if (_fullNameEditor is null)
				{
					// This uses the shared read-only editor but fixes it to one line of scaled
					// height 21, so Refresh can size FullNamePanel from the editor's Bottom.
					_fullNameEditor = CreateTextEditor(FullNamePanel);
					_fullNameEditor.AutoHeight = false;
					_fullNameEditor.Multiline = false;
					_fullNameEditor.Height = Control.ScaleY(21);
				}
				return _fullNameEditor;
			}
		}

		public Panel FullNamePanel => _fullNamePanel ??= CreatePanel();

		public TextEditor NotesEditor
		{
			get
			{
				if (_notesEditor is null)
				{
					_notesEditor = CreateTextEditor(NotesPanel);
					// The notes editor keeps the default auto height and multiline settings and
					// adds link detection.
					_notesEditor.DetectLinks = true;
				}
				return _notesEditor;
			}
		}

		public Panel NotesPanel => _notesPanel ??= CreatePanel();

		public Label PrefixLabel
		{
			get
			{
				if (_prefixLabel is null)
				{
					// The label is created without localization. Its text comes from the address
					// label, set in Localize or Refresh.
					_prefixLabel = CreateLabel(FullNamePanel, null, false);
					_prefixLabel.ForeColor = KnownColors.FontGray;
				}
				return _prefixLabel;
			}
		}

		/// <summary>
		/// The bar is added straight to ContentPanel rather than FullNamePanel, so it stays visible
		/// while Refresh hides that panel during attaching.
		/// </summary>
		public ProgressBar ProgressBar => _progressBar ??= CreateProgressBar();

		public PictureBox IconBox
		{
			get
			{
				if (_iconBox is null)
				{
					_iconBox = CreatePictureBox(FullNamePanel);
				}
				return _iconBox;
			}
		}

		public MenuButton3 RetryButton => _retryButton ??= CreateMenuButton(FullNamePanel);

		private MenuButton3 CreateMenuButton(Panel parentPanel)
		{
			// The button starts hidden. Refresh moves it to the right of the full name editor and
			// shows it only for retryable errors.
			var menuButton = new MenuButton3
			{
				Location = new Point(Control.ScaleX(3), 0),
				Size = new Size(Control.ScaleX(20), Control.ScaleY(21)),
				Visible = false,
				ImageAlign = ContentAlignment.BottomCenter,
				Image = Control.ScaleBitmap(Properties.Resources.Refresh),
			};
			if (parentPanel is null)
				ContentPanel.Controls.Add(menuButton);
			else
				parentPanel.Controls.Add(menuButton);
			// This goes through the override, which hooks Click to RetryButtonClick for a
			// MenuButton3 instead of using base observation.
			ObserveControl(menuButton);
			return menuButton;
		}

		private Label CreateLabel(Panel parentPanel, LocationPropertyDescriptor property)
		{
			return CreateLabel(parentPanel, property, true);
		}

		private Label CreateLabel(Panel parentPanel, LocationPropertyDescriptor property, bool localize)
		{
			var label = new Label
			{
				AutoSize = false,
				Size = new Size(Control.ScaleX(72), Control.ScaleY(17)),
			};
			if (localize)
				LocalizeLabel(label, property);
			if (parentPanel is null)
				ContentPanel.Controls.Add(label);
			else
				parentPanel.Controls.Add(label);
			ObserveControl(label);
			return label;
		}

		private Panel CreatePanel()
		{
			var panel = new Panel
			{
				Location = new Point(0, 0),
			};
			ContentPanel.Controls.Add(panel);
			ObserveControl(panel);
			return panel;
		}

		private PictureBox CreatePictureBox(Panel parentPanel)
		{
			var pictureBox = new PictureBox
			{
				Location = new Point(3, 0),
				Size = new Size(16, 16)
			};
			// The 16 by 16 box is scaled by the control auto-scale factor as a whole, rather than
			// with ScaleX and ScaleY per dimension.
			pictureBox.Scale(Control.AutoScaleSize);
			pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			if (parentPanel is null)
				ContentPanel.Controls.Add(pictureBox);
			else
				parentPanel.Controls.Add(pictureBox);
			ObserveControl(pictureBox);
			return pictureBox;
		}

		private ProgressBar CreateProgressBar(Panel parentPanel = null)
		{
			var progressBar = new ProgressBar();
			if (parentPanel is null)
				ContentPanel.Controls.Add(progressBar);
			else
				parentPanel.Controls.Add(progressBar);
			return progressBar;
		}

		private TextEditor CreateTextEditor(Panel parentPanel)
		{
			var textEditor = new TextEditor
			{
				AllowContextMenu = false,
				AllowCut = false,
				AllowPaste = false,
				AmbientBackColor = true,
				AutoHeight = true,
				BorderStyle = BorderStyle.None,
				Location = new Point(Control.ScaleX(130), 0),
				ReadOnly = true,
				Multiline = true,
				SelectionMode = SelectionMode.None,
				TabStop = false,
			};
			ObserveControl(textEditor);
			if (parentPanel is null)
				ContentPanel.Controls.Add(textEditor);
			else
				parentPanel.Controls.Add(textEditor);
			return textEditor;
		}

		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// Controls are matched against the fields, so controls not yet created never match. The
		/// icon and the prefix label get contexts with no property, and unknown controls fall back
		/// to the base.
		/// </summary>
		public override ISmartRepeaterRowControlContext<Location> GetControlContext(System.Windows.Forms.Control control)
		{
			if (control is null)
				return null;
			if (control == _fullNameEditor || control == _fullNamePanel)
			{
				return new LocationSmartRepeaterRowControlContext(control, LocationPropertyDescriptor.FullName);
			}
			else if (control == _iconBox)
			{
				return new LocationSmartRepeaterRowControlContext(control, null, false, true);
			}
			else if (control == _notesEditor)
			{
				return new LocationSmartRepeaterRowControlContext(control, LocationPropertyDescriptor.Notes);
			}
			else if (control == _prefixLabel)
			{
				return new LocationSmartRepeaterRowControlContext(control, null, true);
			}
			return base.GetControlContext(control);
		}

		internal override void Localize()
		{
			// Only an existing prefix label is updated, so localizing never creates one.
			if (_prefixLabel is not null)
				PrefixLabel.Text = ListItem.Address.GetLabel();
		}

		protected override void ObserveControl(System.Windows.Forms.Control control, bool start = true)
		{
			// On start, the progress hookup runs and then control falls through to base
			// observation. On stop, this returns, because StopObservingProgressBar has already
			// done the base stop and disposed the bar.
			if (_progressBar is not null && control == _progressBar)
			{
				ObserveProgressBar(start);
				if (!start)
					return;
			}
			// Any MenuButton3, not only the retry button, is wired to the retry click handler.
			if (control is MenuButton3)
			{
				ObserveRetryButton(control, start);
			}
			else
				base.ObserveControl(control, start);
		}

		private void ObserveProgressBar(bool start)
		{
			if (start)
			{
				StartObservingProgressBar();
			}
			else
			{
				StopObservingProgressBar();
			}
		}

		private void StartObservingProgressBar()
		{
			// Refresh calls ObserveControl on the bar on every refresh while attaching. This guard
			// returns once the bar is listed in _observedControls, so ProgressChanged is not
			// subscribed again.
			if (_observedControls is not null && _observedControls.Contains(_progressBar))
			{
				return;
			}

			if (ListItem.Address.LinkedResourceStatus != LinkedResourceStatus.Attaching)
			{
				return;
			}

			// When there is no task there is nothing to subscribe to, and the bar is left without
			// text.
			_backgroundTask = ListItem.Address.GetAttachingTask();
			if (_backgroundTask is null)
			{
				return;
			}

			_backgroundTask.Progress.ProgressChanged += Progress_ProgressChanged;

			// A pending task shows the waiting text. A running task restores the last progress
			// stored on the address.
			if (_backgroundTask.Status == BackgroundTaskStatus.Pending)
			{
				_progressBar.Text = Strings.LinkedResource_Waiting;
			}
			else
			{
				_progressBar.Text = "[Formatted]";
				_progressBar.Value = ListItem.Address.LastProgress;
			}
		}

		private void StopObservingProgressBar()
		{
			if (_backgroundTask is not null)
			{
				_backgroundTask.Progress.ProgressChanged -= Progress_ProgressChanged;
				_backgroundTask = null;
			}

			// The base stop runs first. The bar is then disposed, removed from ContentPanel and
			// the field cleared, so the next ProgressBar access builds a fresh bar. Callers check
			// that _progressBar is not null before calling.
			base.ObserveControl(_progressBar, false);
			_progressBar.Dispose();
			ContentPanel.Controls.Remove(_progressBar);
			_progressBar = null;
		}

		private void ObserveRetryButton(System.Windows.Forms.Control control, bool start)
		{
			if (start)
			{
				control.Click += RetryButtonClick;
			}
			else
			{
				control.Click -= RetryButtonClick;
			}
		}
		private void RetryButtonClick(object sender, EventArgs e)
		{
			SmartRepeater.OnRetryButtonClicked(this);
		}

		private void Progress_ProgressChanged(object sender, System.Threading.Tasks.PercentageAndTextProgressInfo e)
		{
			// The event can fire off the UI thread. In that case the handler re-posts itself with
			// BeginInvoke and touches the bar only on the UI thread.
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)(() =>
				{
					Progress_ProgressChanged(sender, e);
				}));
			}
			else
			{
				// While the bar is still at 0, the first report replaces the waiting text.
				if (ProgressBar.Value == 0)
				{
					ProgressBar.Text = "[Formatted]";
				}
				ProgressBar.Value = e.Percentage;
			}
		}

		internal override void Refresh(SmartRepeaterRefresh action)
		{
			// A row without an item releases its progress bar and task subscription and lays out
			// nothing.
			if (ListItem is null)
			{
				if (_progressBar is not null)
					ObserveControl(_progressBar, false);
				return;
			}

			StartLayout();

			// The default left edge is scaled 27, which leaves room for the icon at x 2. Library
			// locations move it to scaled 100, after the prefix label.
			var left = Control.ScaleX(27);
			int top = 0;

			switch (ListItem.Address.LinkedResourceStatus)
			{
				// While attaching, only the progress bar shows: it sits at scaled y 3, spans the
				// content width minus 1 and is scaled 13 high. The row is scaled 21 tall, and
				// layout ends early.
				case LinkedResourceStatus.Attaching:
					FullNamePanel.Visible = false;
					ProgressBar.Location = new Point(0, Control.ScaleY(3));
					ProgressBar.Size = new Size(ContentPanel.Width - 1, Control.ScaleY(13));
					top = Control.ScaleY(21);
					ObserveControl(ProgressBar);
					ContentPanel.Height = top;
					EndLayout();
					return;
				default:
					FullNamePanel.Visible = true;
					// The first item of the data source gets a scaled top offset of 2; every other
					// row starts at 0.
					top = ListItem == SmartRepeater.DataSource[0] ? Control.ScaleY(2) : 0;
					if (_progressBar is not null)
						ObserveControl(_progressBar, false);
					// Dummy rows get no icon. The image is reloaded only when the action equals
					// ReloadData exactly, unlike the flag test used later for the text.
					if (!IsDummy)
					{
						// icon
						IconBox.Location = new Point(Control.ScaleX(2), top);
						if (action == SmartRepeaterRefresh.ReloadData)
						{
							IconBox.Image = ListItem.GetIcon();
						}
					}
					break;
			}

			// FullNamePanel

			FullNamePanel.Location = new Point(0, 0);
			FullNamePanel.Width = ContentPanel.Width;

			// Go Flexible

			if (ListItem.LocationType == LocationType.Library)
			{
				PrefixLabel.Visible = true;
				// The prefix label starts scaled 2 left of the default edge, so it sits just right
				// of the icon.
				PrefixLabel.Location = new Point(left - Control.ScaleX(2), top);
				if (action == SmartRepeaterRefresh.ReloadData)
					PrefixLabel.Text = ListItem.Address.GetLabel();
				left = Control.ScaleX(100);
			}
			else if (_prefixLabel is not null)
			{
				_prefixLabel.Visible = false;
			}

			FullNameEditor.Location = new Point(left, top);
			// This reserves the retry button width plus a scaled 5 gap, even when the button is
			// hidden. Reading RetryButton here creates the button on first layout. For example,
			// panel 400, left 27 and button 20 give 400 - 27 - 20 - 5 = 348 at 100% scale.
			FullNameEditor.Width = (FullNamePanel.Width - FullNameEditor.Left) - RetryButton.Width - Control.ScaleX(5);
			if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
			{
				FullNameEditor.Text = ListItem.FullName;
			}
			// The panel height follows the editor, and top moves past the panel for the notes.
			FullNamePanel.Height = FullNameEditor.Bottom;
			top = FullNamePanel.Bottom; // Jump to last line

			// Notes

			if (!string.IsNullOrEmpty(ListItem.Notes))
			{
				// Notes are laid out only when non-empty. The editor uses the same left edge as
				// the name, so the notes line up under it.
				NotesPanel.Location = new Point(0, top);
				NotesPanel.Width = ContentPanel.Width;
				NotesEditor.Location = new Point(left, 0);
				NotesEditor.Width = NotesPanel.Width - NotesEditor.Left;
				if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
				{
					NotesEditor.Text = ListItem.Notes;
				}
				NotesPanel.Height = NotesEditor.Bottom;
				top = NotesPanel.Bottom; // Jump to last line
			}

			// The button needs both the Error flag and IsRetryPossible. It sits a scaled 5 right
			// of the editor, at the top of FullNamePanel.
			if (ListItem.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error) && ListItem.Address.IsRetryPossible)
			{
				RetryButton.Location = new Point(FullNameEditor.Width + FullNameEditor.Location.X + Control.ScaleX(5), 0);
				RetryButton.Visible = true;
			}
			else
				RetryButton.Visible = false;
			// The row height is whatever top has reached: the name panel bottom, or the notes
			// bottom when notes are shown.
			ContentPanel.Height = top;
			EndLayout();
		}

		#endregion
	}

	#endregion
}
