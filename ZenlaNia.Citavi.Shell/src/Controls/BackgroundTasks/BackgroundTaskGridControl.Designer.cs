using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Windows.Forms;
using ZenlaNia.Resources;
using System.Drawing;

namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks
{
  partial class BackgroundTaskGridControl : CitaviUserControl
  {
    #region Variable

    private const int Height2Actions = 72;

    private BackgroundTask _backgroundTask;
    private ProjectShell _projectShell;
    private BackgroundTaskGridControlContext _context;
    private Tuple<Action<BackgroundTask>, String> _action1;
    private Tuple<Action<BackgroundTask>, String> _action2;
    
    #endregion

    #region Constructor
    public BackgroundTaskGridControl(BackgroundTaskGridControlContext context, BackgroundTask backgroundTask, ProjectShell projectShell, Tuple<Action<BackgroundTask>, string> action1 = null, Tuple<Action<BackgroundTask>, string> action2 = null)
    {
      InitializeComponent();
      this.Scale(Control2.AutoScaleSize);
      _context = context;
      _backgroundTask = backgroundTask;
      taskFaultedLabel.Text = backgroundTask.LongName;

      _projectShell = projectShell;
      
      _action1 = action1;
      _action2 = action2;
      taskFaultedLabel.AutoEllipsis = true;
      goToLabel.Visible = (_projectShell != null && _backgroundTask.NavigationTarget != null);
      int actionCounter = 0;
      if (_action1 == null)
        action1Label.Visible = false;
      else
      {
        action1Label.Text = action1.Item2;
        actionCounter++;
      }
      
      if (_action2 == null)
        action2Label.Visible = false;
      else
      {
        action2Label.Text = action2.Item2;
        actionCounter++;
      }
      this.Height = GetHeight(actionCounter);

      switch (context)
      {
        case BackgroundTaskGridControlContext.Succeeded:
          imagePictureBox.Image = Control2.ScaleBitmap(Properties.Resources.StatusOK_16x);
          break;
        case BackgroundTaskGridControlContext.Faulted:
          imagePictureBox.Image = Control2.ScaleBitmap(Properties.Resources.StatusFaulted_16x);
          break;
      }
    }

    private void goToLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (!_backgroundTask.NavigationTarget.IsBound)
        return;

      Program.SetActiveProjectShell(_projectShell);
      _projectShell.ShowCitaviEntity(_backgroundTask.NavigationTarget);
    }

    private void Action1LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      _action1.Item1.Invoke(_backgroundTask);
    }

    private void Action2LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      _action2.Item1.Invoke(_backgroundTask);
    }

    private int GetHeight(int actionCounter)
    {
      switch (actionCounter)
      {
        case 0:
          return Control2.ScaleY(Height2Actions) - Control2.ScaleY(30);
        case 1:
          return Control2.ScaleY(Height2Actions) - Control2.ScaleY(15);
        case 2:
          return Control2.ScaleY(Height2Actions);
        default:
          throw new InvalidOperationException();
      }

    }

    #endregion

    #region ILocalizable Members

    public void Localize()
    {
      goToLabel.Text = Strings.GoToTitle;
    }
    #endregion
  }
}
