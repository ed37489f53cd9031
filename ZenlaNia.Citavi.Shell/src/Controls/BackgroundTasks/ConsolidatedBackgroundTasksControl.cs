/*
 * Shows one ConsolidatedBackgroundTask as a single row: a name link, a progress control, a running
 * count, a succeeded count with its icon, and a faulted icon. The constructor picks the progress
 * control once, from the task's type. It then subscribes to the task's PropertyChanged and
 * BackgroundTaskRestarted events, and each of them leads to an Update method that marshals onto
 * the UI thread with BeginInvoke before touching controls. OnLoad runs every Update method once so
 * the row matches the task at load. Clicking the name raises ConsolidatedBackgroundTaskSelected;
 * IsSelected is not set inside this class and only restyles the name.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using System;
using System.Windows.Forms;
using Label = ZenlaNia.Controls.Label;
using ProgressBar = ZenlaNia.Controls.ProgressBar;

namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks
{
    internal partial class ConsolidatedBackgroundTasksControl : CitaviUserControl
    {
        public event EventHandler<ConsolidatedBackgroundTaskEventArgs> ConsolidatedBackgroundTaskSelected;

        public ConsolidatedBackgroundTask ConsolidatedBackgroundTask { get; private set; }

        /// <summary>
        /// Compares the Name of the task's Type with the two class names: those two get an activity
        /// indicator, and any other name gets a percentage bar. It reads
        /// ConsolidatedBackgroundTask, so that must already be set.
        /// </summary>
        public bool HasPercentageInfo
        {
            get
            {
                switch (ConsolidatedBackgroundTask.Type.Name)
                {
                    case nameof(SaveProjectBackgroundTask):
                    case nameof(CreateProjectArchiveTask):
                        return false;
                    default:
                        return true;
                }
            }
        }

        private Control _progressControl;

        /// <summary>
        /// Creates the progress control on first access and caches it, so the choice between bar
        /// and indicator is made once, during the constructor, and later reads return the same
        /// instance.
        /// </summary>
        private Control ProgressControl
        {
            get
            {
                if (_progressControl != null)
                    return _progressControl;

                if (HasPercentageInfo)
                {
                    _progressControl = new ProgressBar()
                    {
                        Height = Control2.ScaleY(18),
                        Width = Control2.ScaleX(100),
                        DrawFilter = new ProgressBarDrawFilter()
                        {
                            PullDown = false
                        }
                    };
                }
                else
                {
                    _progressControl = new ActivityIndicator()
                    {
                        Dock = DockStyle.Fill,
                        UseFlatMode = Infragistics.Win.DefaultableBoolean.True
                    };

                    // These lines read _progressControl through the cast property, so they work
                    // only because the field is assigned just above.
                    ProgressControlActivityIndicator.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
                    ProgressControlActivityIndicator.Appearance.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
                    ProgressControlActivityIndicator.MarqueeFillAppearance.BackColor = System.Drawing.Color.FromArgb(0, 115, 206);
                }

                return _progressControl;
            }
        }

        /// <summary>
        /// Null when the indicator was chosen; UpdateProgressBar uses this cast and the next one to
        /// tell which kind is in place.
        /// </summary>
        private ProgressBar ProgressControlProgressBar => _progressControl as ProgressBar;

        private ActivityIndicator ProgressControlActivityIndicator => _progressControl as ActivityIndicator;

        private bool _isSelected;
        /// <summary>
        /// The setter does nothing when the value is unchanged; selected shows the name as plain
        /// black text, and unselected restores the link style in link blue.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    if(_isSelected)
                    {
                        taskNameLabel.ForeColor = System.Drawing.Color.Black;
                        taskNameLabel.Style = LabelStyle.TextBox;
                    }
                    else
                    {
                        taskNameLabel.Style = LabelStyle.Link;
                        taskNameLabel.ForeColor = Drawing.KnownColors.LinkBlue;
                    }
                }
            }
        }

        public ConsolidatedBackgroundTasksControl(ConsolidatedBackgroundTask consolidatedBackgroundTask)
        {
            InitializeComponent();

            Scale(Control2.AutoScaleSize);
            // The designer images are replaced with scaled copies so the icons match the scale
            // applied above.
            faultedPictureBox.Image = Control2.ScaleBitmap(Properties.Resources.StatusFaulted_16x);
            suceededPictureBox.Image = Control2.ScaleBitmap(Properties.Resources.StatusOK_16x);

            // Must come before ProgressControl is read on the next lines, because
            // HasPercentageInfo dereferences the task.
            ConsolidatedBackgroundTask = consolidatedBackgroundTask ?? throw new ArgumentException(nameof(consolidatedBackgroundTask));

            progressIndicatorPanel.ClientArea.Controls.Add(ProgressControl);
            // Either event may fire off the UI thread; the handlers reach Update methods that
            // marshal themselves with BeginInvoke.
            ConsolidatedBackgroundTask.PropertyChanged += ConsolidatedBackgroundTaskPropertyChanged;
            ConsolidatedBackgroundTask.BackgroundTaskRestarted += ConsolidatedBackgroundTaskBackgroundTaskRestarted;

            Localize();
        }

        /// <summary>
        /// Count and Percentage both go to UpdateProgressBar, which also refreshes the running
        /// count; any other property name is ignored.
        /// </summary>
        void ConsolidatedBackgroundTaskPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ConsolidatedBackgroundTask.Count):
                case nameof(ConsolidatedBackgroundTask.Percentage):
                    UpdateProgressBar();
                    break;
                case nameof(ConsolidatedBackgroundTask.SucceededCount):
                    UpdateSucceededCount();
                    break;
                case nameof(ConsolidatedBackgroundTask.FaultedCount):
                    UpdateFaultedCount();
                    break;
            }
        }

        /// <summary>
        /// After a restart the faulted icon and the running count are refreshed; the succeeded
        /// count and the bar wait for their own property changes.
        /// </summary>
        void ConsolidatedBackgroundTaskBackgroundTaskRestarted(object sender, BackgroundTaskEventArgs e)
        {
            UpdateFaultedCount();
            UpdateRunningCount();
        }
        private void TaskNameLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnConsolidatedBackgroundTaskSelected();
        }

        /// <summary>
        /// Raises only when a handler is attached at click time, and hands the raise to
        /// Environment.SendEvent as a callback that ignores its argument; the args carry this row's
        /// task.
        /// </summary>
        protected virtual void OnConsolidatedBackgroundTaskSelected()
        {
            if (ConsolidatedBackgroundTaskSelected != null)
                ZenlaNia.Environment.SendEvent((m) => ConsolidatedBackgroundTaskSelected(this, new ConsolidatedBackgroundTaskEventArgs(ConsolidatedBackgroundTask)));
        }

        /// <summary>
        /// Syncs every label, icon and the progress control with the task's state at load,
        /// replacing designer placeholders such as the "(100000)" texts.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            UpdateSucceededCount();
            UpdateFaultedCount();
            UpdateRunningCount();
            UpdateProgressBar();
        }

        /// <summary>
        /// Sets the name label from the task's Name, replacing the designer placeholder text.
        /// </summary>
        public void Localize()
        {
            taskNameLabel.Text = ConsolidatedBackgroundTask.Name;
        }


        /// <summary>
        /// Marshals first and reads SucceededCount on the UI thread, so the value shown is the one
        /// current when the queued call runs.
        /// </summary>
        private void UpdateSucceededCount()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => { UpdateSucceededCount(); }));
                return;
            }

            UpdateCountLabel(succeededCountLabel, ConsolidatedBackgroundTask.SucceededCount, suceededPictureBox);
        }

        /// <summary>
        /// Faulted tasks show only as an icon, visible while FaultedCount is above zero; there is
        /// no faulted count label.
        /// </summary>
        private void UpdateFaultedCount()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => { UpdateFaultedCount(); }));
                return;
            }

            if (ConsolidatedBackgroundTask.FaultedCount > 0)
                faultedPictureBox.Visible = true;
            else
                faultedPictureBox.Visible = false;
        }

        /// <summary>
        /// Reads Count on the calling thread; UpdateCountLabel then marshals with that captured
        /// value, so a queued update shows the count read at call time.
        /// </summary>
        private void UpdateRunningCount()
        {
            UpdateCountLabel(runningCountLabel, ConsolidatedBackgroundTask.Count);
        }

        /// <summary>
        /// Writes the count in parentheses, for example 3 as "(3)", and hides the label at zero; an
        /// optional picture box is shown or hidden by the same rule.
        /// </summary>
        private void UpdateCountLabel(Label label, int count, PictureBox pictureBox = null)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => { UpdateCountLabel(label, count, pictureBox); }));
                return;
            }

            label.Text = $"({count})";

            if (count == 0)
                label.Visible = false;
            else
                label.Visible = true;

            if (pictureBox != null)
            {
                if (count == 0)
                    pictureBox.Visible = false;
                else
                    pictureBox.Visible = true;
            }
        }

        /// <summary>
        /// At Count 0 the bar is set to 100 or the indicator's animation stops; otherwise the bar
        /// takes Percentage, or a stopped animation is restarted.
        /// </summary>
        private void UpdateProgressBar()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => { UpdateProgressBar(); }));
                return;
            }

            if (ConsolidatedBackgroundTask.Count == 0)
            {
                if (ProgressControlProgressBar != null)
                    ProgressControlProgressBar.Value = 100;
                else if (ProgressControlActivityIndicator != null)
                    ProgressControlActivityIndicator.AnimationEnabled = false;
            }
            else
            {
                if (ProgressControlProgressBar != null)
                    ProgressControlProgressBar.Value = ConsolidatedBackgroundTask.Percentage;
                else if (ProgressControlActivityIndicator != null && !ProgressControlActivityIndicator.AnimationEnabled)
                    ProgressControlActivityIndicator.AnimationEnabled = true;
            }

            // Runs after either branch so the running count label follows every Count change
            // routed here.
            UpdateRunningCount();
        }
    }
}
