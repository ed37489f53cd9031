/*
 * Shows a borderless logo window while another program starts, and closes it again. OnShown starts
 * the process from the given start info and starts a 100 ms timer. Each tick refreshes the process
 * and closes the window once the process has ended, has a main window, or 30 seconds have passed.
 * If the start throws, the exception is traced and shown, and the window closes without waiting.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Fenvano.Citavi.StartSwitch
{
	/// <summary>
	/// Shows the logo drawn with CitaviGDI, starts the given process and closes once that process
	/// shows its main window or has ended.
	/// </summary>
	public class SplashScreen : Form
	{
		const int MaximumDisplayMilliseconds = 30000;

		readonly ProcessStartInfo _processStartInfo;
		readonly Timer _timer;
		Process _process;
		DateTime _startedAt;

		public SplashScreen(ProcessStartInfo processStartInfo)
		{
			_processStartInfo = processStartInfo;

			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			BackColor = Color.White;
			ClientSize = new Size(385, 175);
			DoubleBuffered = true;
			Text = "Citavi";

			_timer = new Timer { Interval = 100 };
			_timer.Tick += Timer_Tick;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Paints the logo right away, before the process start runs on this thread.
			Refresh();

			try
			{
				Diagnostics.Trace(_processStartInfo.FileName, "SplashScreen starts");
				_process = Process.Start(_processStartInfo);
				_startedAt = DateTime.Now;
				_timer.Start();
			}
			catch (Exception exception)
			{
				Diagnostics.Trace(exception);
				// Hides the logo first so that only the message box is left on screen.
				Hide();
				MessageBox.Show(exception.Message, "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}

		void Timer_Tick(object sender, EventArgs e)
		{
			// Drops the cached process data; without it MainWindowHandle would keep its first
			// value.
			_process.Refresh();

			// A process that keeps running without ever showing a window ends the wait after 30000
			// ms, which is about 300 ticks.
			if (_process.HasExited || _process.MainWindowHandle != IntPtr.Zero || (DateTime.Now - _startedAt).TotalMilliseconds > MaximumDisplayMilliseconds)
			{
				Diagnostics.Trace(_process.HasExited, "SplashScreen closes, process has exited");
				_timer.Stop();
				Close();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (var path in new[] { CitaviGDI.C, CitaviGDI.I, CitaviGDI.T, CitaviGDI.A, CitaviGDI.V, CitaviGDI.IReverse })
			{
				e.Graphics.FillPath(CitaviGDI.BlueBrush, path);
			}
			// The two red apostrophes are filled last, so they lie over the blue letters.
			e.Graphics.FillPath(CitaviGDI.RedBrush, CitaviGDI.Apostroph);
			e.Graphics.FillPath(CitaviGDI.RedBrush, CitaviGDI.ApostrophReverse);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_timer.Dispose();
				// _process is still null if Process.Start threw.
				_process?.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
