using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Remembered window places of the forms, shutdown and window-state notifications of <see cref="FormBase"/>.
	/// </summary>
	public partial class FormBase
	{
		static FormBase()
		{
			try
			{
				SystemEvents.SessionEnding += (sender, e) => SystemShutdown = true;
			}
			catch (Exception)
			{
				// No session events where there is no session.
			}
		}

		/// <summary>True once the operating system session is ending; forms then close without asking.</summary>
		public static bool SystemShutdown { get; set; }

		/// <summary>Forms appear and disappear at once, without fading.</summary>
		public static bool FadingDisabled { get; set; }

		/// <summary>The remembered places and sizes of the forms; null until loaded at start-up.</summary>
		public static FormSettings FormSettings { get; set; }

		/// <summary>Whether this form's place and size are remembered.</summary>
		protected virtual bool PersistFormSettings
		{
			get { return FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow; }
		}

		/// <summary>The form loads its data in <see cref="LoadAsync"/>; until it is done the form shows a wait cursor.</summary>
		protected virtual bool IsLoadedAsynchronously
		{
			get { return false; }
		}

		/// <summary>The name the form's place is remembered under.</summary>
		protected virtual string FormSettingsKey
		{
			get { return GetType().FullName; }
		}

		void RestoreFormSettings()
		{
			if (!PersistFormSettings || FormSettings == null) return;
			var bounds = FormSettings.GetBounds(FormSettingsKey);
			if (bounds == null) return;
			var rectangle = bounds.Value;
			if (!Screen.AllScreens.Any(screen => screen.WorkingArea.IntersectsWith(rectangle))) return;
			StartPosition = FormStartPosition.Manual;
			Bounds = rectangle;
			if (FormSettings.GetMaximized(FormSettingsKey)) WindowState = FormWindowState.Maximized;
		}

		void StoreFormSettings()
		{
			if (!PersistFormSettings || FormSettings == null || WindowState == FormWindowState.Minimized) return;
			FormSettings.SetBounds(FormSettingsKey, WindowState == FormWindowState.Normal ? Bounds : RestoreBounds, WindowState == FormWindowState.Maximized);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!e.Cancel) StoreFormSettings();
		}

		/// <summary>Updates the controls from the data; the core of <see cref="UpdateGui"/>.</summary>
		protected virtual void UpdateUICore()
		{
		}

		/// <summary>Called when the window returns to normal size from maximized or minimized.</summary>
		protected virtual void OnRestored()
		{
		}
	}

	static class ScreenExtensions
	{
		internal static bool Any(this Screen[] screens, Func<Screen, bool> predicate)
		{
			foreach (var screen in screens) if (predicate(screen)) return true;
			return false;
		}
	}
}
