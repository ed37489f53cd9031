/*
 * Mirrors a list of KnownProjectControl instances into a Panel, keeping list order and on-screen
 * order the same. Load rebuilds both from known projects, dropping DesktopCloud entries when the
 * account is disabled and DesktopSqlServer entries when there is no database server configuration.
 * A control is removed again when it raises Deleted or when the global KnownProjects settings
 * collection reports its removal. Without auto-scroll, only as many controls as fit the panel
 * height are shown, and SelectNextControl cycles ActiveControl within that range. Clicks on any
 * control are re-raised as this collection's Click.
 */
using ZenlaNia.Citavi.Shell.Controls.StartForm;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.StartForm
{
	class KnownProjectControlCollection : List<KnownProjectControl>
	{
		#region Methods

		public KnownProjectControlCollection(Panel panel, bool showScrollbar, bool isKnownProjectsCollection)
		{
			this.IsKnownProjectsCollection = isKnownProjectsCollection;
			this.Panel = panel;
			this.Panel.AutoScroll = showScrollbar;
			this.Observe(true);
			// This subscribes to the application-wide settings collection;
			// ObserveKnownProjects(false) detaches it again.
			this.ObserveKnownProjects(true);
		}

		#endregion

		#region Events

		public event EventHandler<KnownProject> Click;

		#endregion

		#region Properties

		public KnownProjectControl ActiveControl
		{
			get
			{
				return this._activeControl;
			}
			set
			{
				if (value == this._activeControl) return;

				var control = this._activeControl;

				this._activeControl = value;
				this._activeControl?.Focus();

				if(this._activeControl != null) {
					this._activeControl.Invalidate();
				}

				// The previous control is invalidated too, so both the newly active and the
				// previously active control repaint.
				if(control != null) {
					control.Invalidate();
				}
			}
		}

		private int MaxVisibleControlsCount
		{
			// Panel height divided by the scaled row height, rounded to even: 250 / 100 = 2.5
			// gives 2, and 350 / 100 = 3.5 gives 4.
			get { return (int)Math.Round((double)this.Panel.Height / KnownProjectControl.PreferredHeigth.ScaleY(), MidpointRounding.ToEven); }
		}

		bool IsKnownProjectsCollection { get; set; }

		internal Panel Panel { get; private set; }

		int VisibleControlsCount { get; set; }

		private KnownProjectControl _activeControl;

		#endregion

		#region Methods

		/// <summary>
		/// Hides List.Clear, so it only runs when called through this type. It unhooks each control
		/// and empties the panel before clearing the list.
		/// </summary>
		public new void Clear()
		{
			this.ForEach((control) => this.ObserveControl(control, false));
			this.Panel.Controls.Clear();
			this.VisibleControlsCount = 0;
			base.Clear();
		}

		internal void Load(IEnumerable<KnownProject> collection)
		{
			try
			{
				// A disposed panel returns before SuspendDrawing, and the finally block then skips
				// ResumeDrawing as well.
				if (this.Panel.Disposing || this.Panel.IsDisposed)	return;
				this.Panel.SuspendDrawing();

				this.Clear();
				if (collection == null) return;

				var knownProjects = collection.ToList();

				if (AdminSettings.DisableCitaviAccount)
				{
					knownProjects.RemoveAll(knownProject => knownProject.ProjectType == ProjectType.DesktopCloud);
				}

				if(!Program.Engine.HasDbServerConfiguration)
				{
					knownProjects.RemoveAll(knownProject => knownProject.ProjectType == ProjectType.DesktopSqlServer);
				}
				
				
				// Walking backwards with each control docked to Top puts knownProjects[0] at the
				// top of the panel, while Insert(0) keeps this list in the same order as
				// knownProjects.
				for (int i = knownProjects.Count() - 1; i >= 0; i--)
				{
					var knownProject = knownProjects.ElementAt(i);

					var control = new KnownProjectControl(this)
					{
						AllowRemoveFromSettings = this.IsKnownProjectsCollection,
					};
					

					this.ObserveControl(control, true);
					control.Initialize(knownProject);
					control.Scale(ZenlaNia.Controls.Control2.AutoScaleSize);
					control.Dock = DockStyle.Top;
					this.Panel.Controls.Add(control);
					this.Insert(0, control);
				}
				this.UpdateVisiblityState();
			}
			finally
			{
				if(!this.Panel.Disposing && !this.Panel.IsDisposed)
				{
					this.Panel.ResumeDrawing();
				}
				
			}
		}

		void Observe(bool start)
		{
			if (start)
			{
				this.Panel.SizeChanged += this.Panel_SizeChanged;
			}
			else
			{
				this.Panel.SizeChanged -= this.Panel_SizeChanged;
			}
		}

		internal void ObserveKnownProjects(bool start)
		{
			if (start)
			{
				Program.Engine.Settings.General.KnownProjects.CollectionChanged += this.KnownProjects_CollectionChanged;
			}
			else
			{
				Program.Engine.Settings.General.KnownProjects.CollectionChanged -= this.KnownProjects_CollectionChanged;
			}
		}

		private void ObserveControl(KnownProjectControl control, bool start)
		{
			if (start)
			{
				control.Deleted += this.KnownProject_Deleted;
				control.Click += this.Control_Click;
			}
			else
			{
				control.Deleted -= this.KnownProject_Deleted;
				control.Click -= this.Control_Click;
			}
		}

		private void RemoveControl(KnownProjectControl control)
		{
			// Selection moves on before the removal because SelectNextControl needs the control's
			// index in this list.
			var isActiveControl = control == this.ActiveControl;

			this.ObserveControl(control, false);

			if(isActiveControl)
			{
				this.SelectNextControl(true);
			}

			
			this.Panel.Controls.Remove(control);
			this.Remove(control);
			this.UpdateVisiblityState();
		}

		internal bool SelectNextControl(bool forward)
		{
			try
			{
				var count = this.Count;
				if (count == 0) return false;

				int index;

				if (this.ActiveControl == null)
				{
					// With nothing selected, index starts one step outside the list, so
					// forward lands on 0 and backward lands on Count - 1.
					index = forward ? -1 : this.Count;
				}
				else
				{
					index = this.IndexOf(this.ActiveControl);
				}

				if (!forward)
				{
					if (index == 0)
					{
						index = count - 1;
					}
					else
					{
						index--;
					}
				}
				else
				{
					if (index == count - 1)
					{
						index = 0;
					}
					else
					{
						index++;
					}
				}

				// Selection is kept inside the first MaxVisibleControlsCount entries. With 5
				// controls, 3 fitting and index 2 active, forward gives 3 and then 0; backward
				// from 0 gives 4 and then 0.
				if (!(index < this.MaxVisibleControlsCount))
				{
					index = 0;
				}
				this.ActiveControl = this.ElementAt(index);
			}
			catch (Exception ex)
			{
				// Any failure is sent to telemetry and reported as false instead of being thrown.
				ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, ZenlaNia.ApplicationInsights.SeverityLevel.Error, ZenlaNia.ApplicationInsights.ExceptionFlow.Eat);
				return false;
			}

			return true;
		}

		private void UpdateVisiblityState()
		{
			// With auto-scroll on, visibility is left as it is.
			if (this.Panel.AutoScroll) return;

			var maxVisibleControlsCount = this.MaxVisibleControlsCount;
			this.VisibleControlsCount = this.Count((control) => control.Visible);

			// When the number of visible controls already equals what fits, nothing changes;
			// otherwise the first controls up to that number are shown and the rest hidden.
			if (this.VisibleControlsCount == maxVisibleControlsCount) return;

			this.VisibleControlsCount = maxVisibleControlsCount;
			this.Take(this.VisibleControlsCount).ForEach((control) => control.Visible = true);
			this.Skip(this.VisibleControlsCount).ForEach((control) => control.Visible = false);
		}

		#endregion

		#region Event Handlers

		private void Control_Click(object sender, KnownProject e)
		{
			this.Click?.Invoke(sender, e);
		}

		private void KnownProjects_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<KnownProject> e)
		{
			// Only removals are handled; other change types are ignored.
			switch (e.ChangeType)
			{
				case ZenlaNia.Collections.CollectionChangeType.Removed:
				{
					foreach (var deleted in e.Records)
					{
						// Controls are matched by ConnectionIdentifier rather than by instance,
						// and only the first match for each removed record is taken.
						var control = this.Where((i) => i.KnownProject.ConnectionIdentifier == deleted.Item.ConnectionIdentifier).FirstOrDefault();
						if (control == null) continue;

						this.RemoveControl(control);
					}

					this.UpdateVisiblityState();
					break;
				}
			}
		}

		private void KnownProject_Deleted(object sender, ZenlaNia.Citavi.Settings.KnownProject e)
		{
			var control = sender as KnownProjectControl;
			this.RemoveControl(control);
		}

		private void Panel_SizeChanged(object sender, EventArgs e)
		{
			// Resizes that happen before the handle exists or while the panel is empty do not
			// recompute visibility.
			if (this.Panel.IsHandleCreated && this.Panel.Controls.Count > 0)
			{
				this.UpdateVisiblityState();
			}
		}

		#endregion
	}
}
