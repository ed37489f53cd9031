/*
 * Forwards change notifications from one project and from the program-wide settings to empty
 * virtual hooks, which subclasses override to react. Setting Project unsubscribes from the old
 * project, stores the new one and subscribes to it, between the Changing and Changed hooks. At run
 * time, once the handle exists, user settings are watched until the control is disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Environment = ZenlaNia.Environment;

namespace ZenlaNia.Citavi.Shell.Controls
{
	/// <summary>
	/// Base of the program's user controls that show a project. The project is set by the owner or, when
	/// none is set, taken from the <see cref="ProjectShellForm"/> the control is placed on once its handle
	/// is created. Like <see cref="ProjectShellForm"/>, the control hears of project and user settings changes.
	/// </summary>
	public class CitaviUserControl : ZenlaNia.Controls.CitaviUserControl
	{
		#region Fields
		private Project _project;
		private bool _observingUserSettings;
		#endregion

		#region Properties
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Project Project
		{
			get { return _project; }
			set
			{
				// Assigning the current project again calls no hooks and adds no second
				// subscription.
				if (value == _project) return;

				// The Changing hook still sees the old project, and unsubscribing before the swap
				// removes the handlers from the object they were added to.
				OnProjectChanging(EventArgs.Empty);
				ObserveProject(false);
				_project = value;
				ObserveProject(true);
				OnProjectChanged(EventArgs.Empty);
			}
		}
		#endregion

		#region Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Removing the handlers drops the references the project and the program-wide
				// events hold to this control.
				ObserveProject(false);
				ObserveUserSettings(false);
			}
			base.Dispose(disposing);
		}

		private void ObserveProject(bool start)
		{
			// With no project, both subscribing and unsubscribing do nothing.
			if (_project == null) return;

			if (start)
			{
				_project.SettingsChanged += Project_SettingsChanged;
				_project.Disposing += Project_Disposing;
			}
			else if (!_project.IsDisposed)
			{
				_project.SettingsChanged -= Project_SettingsChanged;
				_project.Disposing -= Project_Disposing;
			}
		}

		private void ObserveUserSettings(bool start)
		{
			// The flag keeps one subscription at most: a second start, for example when the handle
			// is recreated, or a stop without a start does nothing.
			if (start == _observingUserSettings || Program.Engine == null) return;
			_observingUserSettings = start;

			if (start)
			{
				Program.Engine.SettingsChanged += UserSettings_SettingsChanged;
				Program.SettingsChanged += UserSettings_SettingsChanged;
			}
			else
			{
				Program.Engine.SettingsChanged -= UserSettings_SettingsChanged;
				Program.SettingsChanged -= UserSettings_SettingsChanged;
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			if (Environment.DesignTime) return;

			// Only fills in a missing project; one set earlier by the owner is kept.
			if (_project == null && FindForm() is ProjectShellForm form) Project = form.Project;
			ObserveUserSettings(true);
		}

		protected virtual void OnProjectChanging(EventArgs e)
		{
		}

		protected virtual void OnProjectChanged(EventArgs e)
		{
		}

		protected virtual void OnProjectDisposing(EventArgs e)
		{
		}

		protected virtual void OnProjectSettingsChanged(ProjectSettingsEventArgs e)
		{
		}

		protected virtual void OnUserSettingsChanged(SettingsEventArgs e)
		{
		}
		#endregion

		#region Event handlers
		private void Project_Disposing(object sender, EventArgs e)
		{
			OnProjectDisposing(e);
		}

		private void Project_SettingsChanged(object sender, ProjectSettingsEventArgs e)
		{
			OnProjectSettingsChanged(e);
		}

		private void UserSettings_SettingsChanged(object sender, SettingsEventArgs e)
		{
			OnUserSettingsChanged(e);
		}
		#endregion
	}
}
