/*
 * Borderless popup filled by an owner-drawn list box, which paints its own one-pixel frame through
 * BorderPaint. WndProc shrinks the client area on WM_NCCALCSIZE and draws the unfocused border on
 * WM_NCPAINT, then passes each message to the default handling. OnResize calls InvalidateNC
 * outside design mode. ShowWithoutActivation lets the popup appear without taking activation from
 * the current window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls
{
	public class DropDownForm : Form
	{
		#region Constructor

		public DropDownForm(TextEditor textEditor)
		{
			_textEditor = textEditor;
			InitializeComponent();

			if (!DesignMode)
			{
				SetStyle(ControlStyles.ResizeRedraw, true);
				Font = textEditor.Font;
			}
		}

		#endregion
		#region Methods

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Size.Empty means no InitialSize was set, so the designer's 150 by 200 client size
			// stays.
			if (InitialSize != Size.Empty)
				Size = InitialSize;
		}

		protected override void OnResize(EventArgs e)
		{
			if (!DesignMode)
				BorderPaint.InvalidateNC(Handle);

			base.OnResize(e);
		}

		[System.Diagnostics.DebuggerStepThrough]
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WmNcCalcSize:                        //calculate sizes of the window
					BorderPaint.CalculateNonClientArea(ref m);
					break;
				case WmNcPaint:                        //paint border
					BorderPaint.DrawNonClientArea(ref m, this, false);
					break;
			}

			base.WndProc(ref m);
		}

		#endregion
		#region Properties

		public System.Drawing.Size InitialSize
		{
			get { return _initialSize; }
			set { _initialSize = value; }
		}

		protected override bool ShowWithoutActivation => true;

		#endregion
		#region Fields

		private const int WmNcCalcSize = 0x0083;
		private const int WmNcPaint = 0x0085;

		private Size _initialSize = Size.Empty;
		private readonly TextEditor _textEditor;
		public System.Windows.Forms.ListBox mainListBox;

		#endregion
		#region Designer stuff

		private void InitializeComponent()
		{
			mainListBox = new System.Windows.Forms.ListBox();
			SuspendLayout();
			// 
			// mainListBox
			// 
			mainListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			mainListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			mainListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			mainListBox.IntegralHeight = false;
			mainListBox.ItemHeight = 18;
			mainListBox.Location = new Point(5, 5);
			mainListBox.Name = "mainListBox";
			mainListBox.Size = new Size(140, 190);
			mainListBox.TabIndex = 0;
			// 
			// DropDownForm
			// 
			BackColor = Color.White;
			CausesValidation = false;
			ClientSize = new Size(150, 200);
			Controls.Add(mainListBox);
			FormBorderStyle = FormBorderStyle.None;
			Name = "DropDownForm";
			Padding = new Padding(5);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "PopupForm";
			ResumeLayout(false);

		}

		#endregion
	}
}
