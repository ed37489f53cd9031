/*
 * A borderless tool-window popup with a single text box for editing a name in place. It starts
 * with the text passed to the constructor and exposes the outcome through Value once closed.
 * Return or a mouse click outside the form's bounds keeps the typed text. Escape sets Value to
 * null. Losing application activation closes the form and leaves the previous value. The form adds
 * itself as an application-wide message filter in OnLoad and removes itself in OnClosing, so
 * clicks anywhere in the application are seen only while it is open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public class RenamingForm : System.Windows.Forms.Form, IMessageFilter
    {
        private TextBox nameTextBox;
        /// <summary>
        /// Holds the initial text until a close path overwrites it. After Escape it is null, so
        /// callers can tell a cancel from a commit.
        /// </summary>
        private string _text;

        protected override void OnClosing(CancelEventArgs e)
        {
            Application.RemoveMessageFilter(this);
            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            Font = Environment.DefaultFont;

            // Sizes the form to the text box plus a small scaled margin, so the single-line editor
            // fills the popup.
            Height = nameTextBox.Height + Control2.ScaleX(2);

            nameTextBox.Text = _text;
            nameTextBox.SelectAll();

            Application.AddMessageFilter(this);
            base.OnLoad(e);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // A zero WParam means the application is being deactivated. Closing here does not
                // touch _text, so Value stays at its earlier value.
                case WM_ACTIVATEAPP:
                    // close, if we lost the focus    
                    if (m.WParam == IntPtr.Zero) Close();
                    break;
            }

            base.WndProc(ref m);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x80; //WS_EX_TOOLWINDOW

                return cp;
            }
        }
        public string Value => _text;
        #region IMessageFilter Member
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_NCLBUTTONDOWN:
                case WM_NCRBUTTONDOWN:
                case WM_NCMBUTTONDOWN:
                case WM_LBUTTONDOWN:
                case WM_RBUTTONDOWN:
                case WM_MBUTTONDOWN:
                    // Bounds and Cursor.Position are both screen coordinates. A click outside
                    // commits the current text. The method still returns false, so the clicked
                    // control receives the click as usual.
                    if (!Bounds.Contains(Cursor.Position))
                    {
                        _text = nameTextBox.Text;
                        Close();
                    }
                    break;
            }
            return false;
        }
        #endregion


        private System.ComponentModel.IContainer components = null;
        public RenamingForm(string text)
        {
            _text = text;
            InitializeComponent();
        }

        private void nameTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                case Keys.Escape:
                    // Return and Escape are suppressed on KeyDown so the text box does not process
                    // them as input. The closing itself happens in the KeyUp handler.
                    e.SuppressKeyPress = true;
                    break;
                default:
                    return;
            }
        }

        private void nameTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    _text = null;
                    Close();
                    break;

                case Keys.Return:
                    e.Handled = true;
                    _text = nameTextBox.Text;
                    Close();
                    break;
                default:
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private const int WM_ACTIVATEAPP = 0x1C;
        // mouse clicks
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int WM_NCRBUTTONDOWN = 0xA4;
        private const int WM_NCMBUTTONDOWN = 0xA7;
        // all mouse clicks inside the window
        private const int WM_LBUTTONDOWN = 513;
        private const int WM_RBUTTONDOWN = 516;
        private const int WM_MBUTTONDOWN = 519;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.nameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nameTextBox.Location = new System.Drawing.Point(1, 1);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(209, 20);
            this.nameTextBox.TabIndex = 0;
            this.nameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nameTextBox_KeyDown);
            this.nameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nameTextBox_KeyUp);
            // 
            // RenamingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(211, 20);
            this.Controls.Add(this.nameTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RenamingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "RenamingForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
