using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.Scripting
{
    public class ErrorListControl : UserControl
    {
        private CompilerErrorCollection _compilerErrors;


        private ZenlaNia.Controls.UltraGrid mainGrid;

        public event ErrorListEventHandler ErrorDoubleClick;

        private void OnErrorDoubleClick(ErrorListEventArgs e)
		{
			if (this.ErrorDoubleClick != null) ErrorDoubleClick(this, e);
		}

		public ErrorListControl()
		{
            InitializeComponent();
        }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private ColumnsCollection Columns
		{
            get 
            { 
                return mainGrid.DisplayLayout.Bands[0].Columns; 
            }
		}

		/// <summary>
		///  Contains a collection of CompilerError objects, each representing a compiler warning or error.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CompilerErrorCollection CompilerErrors
		{
			get { return this._compilerErrors; }
			set
			{
				this._compilerErrors = value;

				this.mainGrid.DataSource = new CompilerErrorProxyCollection(value);
			}
		}
		
		public void ChangeColorScheme(Drawing.ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				this.ErrorDoubleClick = null;
			}

			base.Dispose(disposing);
		}

		#region Mainform Event Handler

		private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			this.Columns["Icon"].Header.VisiblePosition = 0;
			this.Columns["Icon"].Header.Caption = string.Empty;
			this.Columns["Icon"].Width = 25;
			this.Columns["Icon"].LockedWidth = true;

			this.Columns["Line"].Header.VisiblePosition = 1;
			this.Columns["Line"].Header.Caption = "Zeile";
			this.Columns["Line"].Width = 60;
			this.Columns["Line"].LockedWidth = true;

			this.Columns["Column"].Header.VisiblePosition = 2;
			this.Columns["Column"].Header.Caption = "Spalte";
			this.Columns["Column"].Width = 60;
			this.Columns["Column"].LockedWidth = true;

			this.Columns["ErrorText"].Header.VisiblePosition = 3;
			this.Columns["ErrorText"].Header.Caption = "Fehlertext";
		}

		private void mainGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ZenlaNia.Controls.UltraGrid mainGrid = (ZenlaNia.Controls.UltraGrid)sender;

			UltraGridRow row = mainGrid.GetRowFromPoint(e.Location);

			if (row == null) return;

			OnErrorDoubleClick(new ErrorListEventArgs(((CompilerErrorProxy)row.ListObject).InnerError));
		}

		private void mainGrid_Resize(object sender, System.EventArgs e)
		{
			if (Columns.Exists("ErrorText"))
			{
				int width = mainGrid.Width - Columns["Icon"].Width - Columns["Line"].Width - Columns["Column"].Width - 2;

				if (width > 40)
					Columns["ErrorText"].Width = width;
			}
		}


        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.mainGrid = new ZenlaNia.Controls.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mainGrid
            // 
            this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BorderColor = System.Drawing.Color.LightGray;
            this.mainGrid.DisplayLayout.Override.CellAppearance = appearance3;
            this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.mainGrid.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            this.mainGrid.DisplayLayout.Override.DefaultRowHeight = 25;
            this.mainGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.Button;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance1.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance1;
            this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.TextVAlignAsString = "Middle";
            this.mainGrid.DisplayLayout.Override.RowAppearance = appearance2;
            this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.RowSelectorWidth = 20;
            this.mainGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this.mainGrid.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
            this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.mainGrid.DisplayLayout.UseFixedHeaders = true;
            this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGrid.Location = new System.Drawing.Point(0, 0);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.Size = new System.Drawing.Size(443, 344);
            this.mainGrid.TabIndex = 0;
            this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.mainGrid_InitializeLayout);
            this.mainGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mainGrid_MouseDoubleClick);
            this.mainGrid.Resize += new System.EventHandler(this.mainGrid_Resize);
            // 
            // ErrorListControl
            // 
            this.Controls.Add(this.mainGrid);
            this.Name = "ErrorListControl";
            this.Size = new System.Drawing.Size(443, 344);
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
