namespace ZenlaNia.Citavi.Shell
{
	using Microsoft.Data.SqlClient;
	using ZenlaNia.Controls;
	using System;
	using System.Data;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;
	using DataGridView = System.Windows.Forms.DataGridView;
	using Panel = System.Windows.Forms.Panel;

	public class DbServerCurrentUsersDialog : FormBase
	{
		private BindingSource _bindingSource = new BindingSource();
		private string _connectionString;
		private Panel contentPanel;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.Button refreshButton;
		private ZenlaNia.Controls.Button closeButton;
		private bool _firstGetData = true;
		private DataGridView currentUsersDataGridView;

		protected override void OnLoad(EventArgs e)
		{
			currentUsersDataGridView.DataSource = _bindingSource;
			GetData();
			base.OnLoad(e);
		}

		internal DbServerCurrentUsersDialog(Form dialogOwner, string connectionString) : base(dialogOwner)
		{
			InitializeComponent();
			_connectionString = connectionString;
		}
		
		private void GetData()
		{
			var dataAdapter = new SqlDataAdapter(@"select UserId, ProjectName from Citavi6.[ProjectUser]
                                                   where LastAccess > DATEADD(mi, -2, SysDateTime())
                                                   order by UserId, ProjectName", _connectionString);
			var data = new DataTable
			{
				Locale = System.Globalization.CultureInfo.InvariantCulture
			};
			dataAdapter.Fill(data);
			_bindingSource.DataSource = data;
			currentUsersDataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

			if(_firstGetData)
			{
				_firstGetData = false;

				currentUsersDataGridView.Columns[0].HeaderText = ZenlaNia.Resources.ControlTexts.DbServerCurrentUsersDialog_UserIdColumnHeaderText;
				currentUsersDataGridView.Columns[1].HeaderText = ZenlaNia.Resources.ControlTexts.DbServerCurrentUsersDialog_ProjectColumnHeaderText;
			}
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, titleLabel,
													   closeButton);

			refreshButton.Text = ZenlaNia.Resources.ControlTexts.ProjectPropertiesDialog_refreshPathsButton;

			base.Localize();
		}

		private void DbServerCurrentUsersDialog_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F5)
				GetData();
		}

		private void refreshButton_Click(object sender, EventArgs e)
		{
			GetData();
		}

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.contentPanel = new System.Windows.Forms.Panel();
			this.currentUsersDataGridView = new System.Windows.Forms.DataGridView();
			this.refreshButton = new ZenlaNia.Controls.Button();
			this.closeButton = new ZenlaNia.Controls.Button();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.currentUsersDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.currentUsersDataGridView);
			this.contentPanel.Controls.Add(this.refreshButton);
			this.contentPanel.Controls.Add(this.closeButton);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 40, 0, 40);
			this.contentPanel.Size = new System.Drawing.Size(801, 563);
			this.contentPanel.TabIndex = 0;
			// 
			// currentUsersDataGridView
			// 
			this.currentUsersDataGridView.AllowUserToAddRows = false;
			this.currentUsersDataGridView.AllowUserToDeleteRows = false;
			this.currentUsersDataGridView.AllowUserToResizeRows = false;
			this.currentUsersDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.currentUsersDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.currentUsersDataGridView.Location = new System.Drawing.Point(0, 40);
			this.currentUsersDataGridView.Name = "currentUsersDataGridView";
			this.currentUsersDataGridView.ReadOnly = true;
			this.currentUsersDataGridView.RowHeadersVisible = false;
			this.currentUsersDataGridView.RowTemplate.Height = 33;
			this.currentUsersDataGridView.Size = new System.Drawing.Size(801, 483);
			this.currentUsersDataGridView.TabIndex = 1;
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.refreshButton.Location = new System.Drawing.Point(0, 540);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(105, 23);
			this.refreshButton.TabIndex = 2;
			this.refreshButton.Text = "Aktualisieren";
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(716, 540);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(85, 23);
			this.closeButton.TabIndex = 3;
			this.closeButton.Text = "Schließen";
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(120, 21);
			this.titleLabel.Style = ((ZenlaNia.Controls.LabelStyle)(5));
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Projektbenutzer";
			// 
			// DbServerCurrentUsersDialog
			// 
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(841, 593);
			this.Controls.Add(this.contentPanel);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DbServerCurrentUsersDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Projektbenutzer";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DbServerCurrentUsersDialog_KeyUp);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.currentUsersDataGridView)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
