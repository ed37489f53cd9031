namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    partial class BibliographyCompositionEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dragDropLine = new System.Windows.Forms.Panel();
            this.dragDropTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // dragDropLine
            // 
            this.dragDropLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.dragDropLine.Enabled = false;
            this.dragDropLine.Location = new System.Drawing.Point(34, 111);
            this.dragDropLine.Name = "dragDropLine";
            this.dragDropLine.Size = new System.Drawing.Size(5, 1);
            this.dragDropLine.TabIndex = 1;
            this.dragDropLine.Visible = false;
            // 
            // dragDropTimer
            // 
            this.dragDropTimer.Interval = 200;
            this.dragDropTimer.Tick += new System.EventHandler(this.dragDropTimer_Tick);
            // 
            // BibliographyCompositionEditor
            // 
            this.AllowDrop = true;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dragDropLine);
            this.Name = "ReferenceSmartRepeaterLayoutEditor";
            this.Size = new System.Drawing.Size(408, 314);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel dragDropLine;
        private System.Windows.Forms.Timer dragDropTimer;
    }
}
