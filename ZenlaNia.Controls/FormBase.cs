using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Base of the program's forms and dialogs. On load it localizes the form, scales it, sets its start
	/// location and size, applies the colour scheme, updates the GUI and then runs <see cref="LoadAsync"/>.
	/// While the application is idle it keeps the GUI up to date. A dialog opened with an owner is centred
	/// on that owner.
	/// </summary>
	public partial class FormBase : Form
	{
		#region Constructors

		public FormBase() : this(null)
		{
		}

		public FormBase(Form dialogOwner)
		{
			_dialogOwner = dialogOwner;
			KeyPreview = true;
			AutoScaleMode = AutoScaleMode.Font;
			Font = Control.DefaultFont;
			if (dialogOwner != null)
			{
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.CenterParent;
			}
		}

		#endregion

		#region Scaling

		/// <summary>The value in pixels for the screen's scaling.</summary>
		protected int ScaleX(int value) => Control2.ScaleX(value);

		protected int ScaleY(int value) => Control2.ScaleY(value);

		/// <summary>A horizontal position or length in pixels for the screen's scaling.</summary>
		protected int ScalePositionValueX(int value) => Control2.ScaleX(value);

		#endregion

		#region Fade and invoke

		/// <summary>
		/// Changes the opacity of the form in <paramref name="steps"/> steps to <paramref name="targetOpacity"/>
		/// (0 transparent … 1 opaque); a form faded out to 0 is hidden.
		/// </summary>
		public void Fade(int steps = 10, decimal targetOpacity = 1)
		{
			_fadeTimer?.Stop();
			if (steps < 1) steps = 1;
			var target = (double)Math.Max(0, Math.Min(1, targetOpacity));
			var step = (target - Opacity) / steps;
			if (step == 0) return;

			if (_fadeTimer == null)
			{
				_fadeTimer = new Timer { Interval = 15 };
				Disposed += (sender, e) => _fadeTimer.Dispose();
			}
			_fadeTimer.Tick -= FadeTimer_Tick;
			_fadeTimer.Tag = Tuple.Create(target, step);
			_fadeTimer.Tick += FadeTimer_Tick;
			_fadeTimer.Start();
		}

		void FadeTimer_Tick(object sender, EventArgs e)
		{
			var fade = (Tuple<double, double>)_fadeTimer.Tag;
			var next = Opacity + fade.Item2;
			if (fade.Item2 > 0 ? next >= fade.Item1 : next <= fade.Item1)
			{
				_fadeTimer.Stop();
				next = fade.Item1;
				if (next <= 0) Hide();
			}
			Opacity = next;
		}

		/// <summary>Stops a running <see cref="Fade"/> and sets the opacity to <paramref name="opacity"/> at once.</summary>
		public void CancelFading(decimal opacity)
		{
			_fadeTimer?.Stop();
			Opacity = (double)Math.Max(0, Math.Min(1, opacity));
		}

		/// <summary>Runs the action on the form's thread; nothing happens once the form is disposed.</summary>
		public void InvokeSafe(Action action)
		{
			if (IsDisposed || Disposing) return;
			if (!InvokeRequired)
			{
				action();
				return;
			}
			try
			{
				Invoke(action);
			}
			catch (ObjectDisposedException)
			{
			}
		}

		#endregion

		#region Properties

		readonly Form _dialogOwner;
		Timer _fadeTimer;

		/// <summary>Identifies the window among the program's windows (menus of open windows keep it as the tag).</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Guid Id { get; } = Guid.NewGuid();

		/// <summary>The form that opened this one as a dialog, or null.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Form DialogOwner
		{
			get { return _dialogOwner; }
		}

		/// <summary>The active control, followed down through nested containers to the one that has the focus.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control ActiveControlResolved
		{
			get
			{
				Control control = ActiveControl;
				while (control is ContainerControl container && container.ActiveControl != null) control = container.ActiveControl;
				return control;
			}
		}

		/// <summary>True once OnLoad has localized and laid out the form.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsLoaded { get; private set; }

		/// <summary>True while the mouse is over the form or one of its controls.</summary>
		[Browsable(false)]
		public virtual bool ContainsCursor
		{
			get { return !IsDisposed && IsHandleCreated && Visible && RectangleToScreen(ClientRectangle).Contains(Cursor.Position); }
		}

		#endregion

		partial void OnColorSchemeLoad();

		#region Load and layout

		protected override void OnLoad(EventArgs e)
		{
			if (!DesignMode)
			{
				RegisterToolbarsManagers();
				Localize();
				ApplyScaling();
				SetStartLocationAndSize();
				RestoreFormSettings();
				OnColorSchemeLoad();
				IsLoaded = true;
				UpdateGui();
				Application.Idle += Application_Idle;
			}

			base.OnLoad(e);

			if (!DesignMode) RunLoadAsync();
		}

		async void RunLoadAsync()
		{
			var waiting = IsLoadedAsynchronously;
			if (waiting) UseWaitCursor = true;
			try
			{
				await LoadAsync();
			}
			catch (ObjectDisposedException)
			{
				// The form was closed while it was still loading.
			}
			if (IsDisposed) return;
			if (waiting) UseWaitCursor = false;
			UpdateGui();
		}

		/// <summary>Finds the toolbars managers the form's designer code created, so that their tools are its commands.</summary>
		void RegisterToolbarsManagers()
		{
			for (var type = GetType(); type != null && type != typeof(FormBase); type = type.BaseType)
				foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
					if (typeof(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager).IsAssignableFrom(field.FieldType) && field.GetValue(this) is Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager)
						RegisterToolbarsManager(manager);
		}

		/// <summary>Loads data after the form is shown. Subclasses override it and await the base.</summary>
		protected virtual Task LoadAsync()
		{
			return Task.FromResult(true);
		}

		/// <summary>Lets scaled forms adjust their layout; it ends with <see cref="PolishScaling"/>.</summary>
		protected virtual void ApplyScaling()
		{
			PolishScaling();
		}

		/// <summary>Fine adjustments a form makes after scaling. The base does nothing.</summary>
		protected virtual void PolishScaling()
		{
		}

		/// <summary>
		/// Evens out text editors after scaling: the single-line ones among <paramref name="textEditors"/> get the
		/// height of the tallest of them, so editors placed side by side or in a column line up.
		/// </summary>
		protected void PolishScaling(System.Collections.Generic.List<TextEditor> textEditors)
		{
			var height = 0;
			foreach (var editor in textEditors)
				if (editor != null && !editor.Multiline) height = Math.Max(height, editor.Height);

			foreach (var editor in textEditors)
				if (editor != null && !editor.Multiline) editor.Height = height;
		}

		/// <summary>
		/// Places the form. A dialog is centred on its owner; a form larger than the working area of its
		/// screen is shrunk to fit.
		/// </summary>
		protected virtual void SetStartLocationAndSize(bool ignoreOriginalStartPosition = false)
		{
			var screen = Screen.FromPoint(_dialogOwner != null ? _dialogOwner.Location : Location).WorkingArea;
			if (Width > screen.Width) Width = screen.Width;
			if (Height > screen.Height) Height = screen.Height;

			if (_dialogOwner != null && (ignoreOriginalStartPosition || StartPosition == FormStartPosition.CenterParent))
			{
				StartPosition = FormStartPosition.Manual;
				var owner = _dialogOwner.Bounds;
				var location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
				location.X = Math.Max(screen.Left, Math.Min(location.X, screen.Right - Width));
				location.Y = Math.Max(screen.Top, Math.Min(location.Y, screen.Bottom - Height));
				Location = location;
			}
			else if (!screen.IntersectsWith(Bounds))
			{
				StartPosition = FormStartPosition.Manual;
				Location = new Point(screen.Left + (screen.Width - Width) / 2, screen.Top + (screen.Height - Height) / 2);
			}
		}

		FormWindowState _lastWindowState = FormWindowState.Normal;

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (WindowState == FormWindowState.Maximized && _lastWindowState != FormWindowState.Maximized) OnMaximized();
			else if (WindowState == FormWindowState.Normal && _lastWindowState != FormWindowState.Normal) OnRestored();
			_lastWindowState = WindowState;
		}

		/// <summary>Called when the window becomes maximized.</summary>
		protected virtual void OnMaximized()
		{
		}

		#endregion

		#region Localization

		/// <summary>Sets the texts of the form and its controls for the current culture.</summary>
		public virtual void Localize()
		{
			LocalizeFormText();
			LocalizeToolbars();
		}

		/// <summary>Sets the caption of the form.</summary>
		public virtual void LocalizeFormText()
		{
		}

		/// <summary>Sets the texts of the form's toolbars (see <see cref="LocalizationSupport.LocalizeToolbar"/>).</summary>
		protected virtual void LocalizeToolbars()
		{
			LocalizeRegisteredToolbars();
		}

		void LocalizeRegisteredToolbars()
		{
			foreach (var toolbarsManager in _toolbarsManagers)
				LocalizationSupport.LocalizeToolbar(this, toolbarsManager);
		}

		#endregion

		#region GUI updates

		/// <summary>Brings enabled states and texts up to date. Called after load and while idle.</summary>
		protected virtual void UpdateGui()
		{
			UpdateUICore();
			UpdateToolbars();
			UpdateStatusBar();
		}

		/// <summary>Brings the tools of the form's toolbars up to date.</summary>
		protected virtual void UpdateToolbars()
		{
		}

		/// <summary>Brings the status bar up to date.</summary>
		protected virtual void UpdateStatusBar()
		{
		}

		Control _lastActiveControl;

		void Application_Idle(object sender, EventArgs e)
		{
			if (IsDisposed || !IsHandleCreated || !Visible) return;
			var active = ActiveControlResolved;
			if (active != _lastActiveControl)
			{
				_lastActiveControl = active;
				OnActiveControlChanged();
			}
			OnApplicationIdle();
		}

		/// <summary>Called when the focused control of the form changes.</summary>
		protected virtual void OnActiveControlChanged()
		{
		}

		/// <summary>Called whenever the application goes idle while the form is shown.</summary>
		protected virtual void OnApplicationIdle()
		{
			if (Form.ActiveForm == this) UpdateGui();
		}

		#endregion

		#region Closing

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			Application.Idle -= Application_Idle;
			base.OnFormClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			Application.Idle -= Application_Idle;
			base.Dispose(disposing);
		}

		#endregion
	}
}
