/*
 * Drop-down for picking a task due-date filter: radio buttons for any, overdue, current, not set
 * and a custom date, plus a two-month calendar that allows one selected day. The property setters
 * check a button and set the calendar while _eventsSuspended is true, so the CheckedChanged and
 * MouseUp handlers ignore those changes instead of closing the form. A user click on a non-custom
 * button or on a calendar day, or the Return key, closes it with OK; Escape closes it with Cancel.
 * The calendar's selection-change handler keeps the selected date in step with the calendar.
 */
using Infragistics.Win.UltraWinSchedule;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public partial class TaskDueDateDropDownForm : DropDownForm
	{
		#region Fields

		/// <summary>
		/// True while code changes buttons or the calendar; the handlers then return at once.
		/// </summary>
		bool _eventsSuspended = false;
		/// <summary>
		/// Written only by calendarInfo_AfterSelectedDateRangeChange, never by the SelectedDateTime
		/// setter.
		/// </summary>
		DateTime? _selectedDateTime = null;

		#endregion

		#region Constructors

		public TaskDueDateDropDownForm() : base(null)
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		public bool All
		{
            get { return allRadioButton.Checked; }
			// The assigned value is not read: assigning false also checks allRadioButton and
			// clears the date.
			set
			{
				try
				{
					_eventsSuspended = true;
                    allRadioButton.Checked = true;
					calendarInfo.SelectedDateRanges.Clear();
				}
				finally
				{
					_eventsSuspended = false;
				}
			}
		}

		public bool Current
		{
            get { return currentRadioButton.Checked; }
			set
			{
				try
				{
					_eventsSuspended = true;
                    currentRadioButton.Checked = true;
					calendarInfo.SelectedDateRanges.Clear();
					// Selects the day seven days from today, for example the following Monday when
					// today is a Monday, and shows it as the active day.
					calendarInfo.SelectedDateRanges.Add(DateTime.Today.AddDays(7));
					calendarInfo.ActiveDay = calendarInfo.SelectedDateRanges[0].FirstDay;
				}
				finally
				{
					_eventsSuspended = false;
				}
			}
		}

		public bool Missing
		{
			get { return missingRadioButton.Checked; }
			set
			{
				try
				{
					_eventsSuspended = true;
					missingRadioButton.Checked = true;
					// No date is selected for "not set".
					calendarInfo.SelectedDateRanges.Clear();
				}
				finally
				{
					_eventsSuspended = false;
				}
			}
		}

		public DateTime? SelectedDateTime
		{
			get { return _selectedDateTime; }
			set
			{
				// Null only clears the calendar and leaves the radio buttons as they are; a date
				// checks the custom button and selects that day.
				_eventsSuspended = true;
				calendarInfo.SelectedDateRanges.Clear();
				if (value != null)
				{
					customDateRadioButton.Checked = true;
					calendarInfo.SelectedDateRanges.Add(value.Value);
					calendarInfo.ActiveDay = calendarInfo.SelectedDateRanges[0].FirstDay;
				}
				_eventsSuspended = false;
			}
		}

		public bool Overdue
		{
			get { return overdueRadioButton.Checked; }
			set
			{
				try
				{
					_eventsSuspended = true;
                    overdueRadioButton.Checked = true;
					calendarInfo.SelectedDateRanges.Clear();
					// Selects yesterday and shows it as the active day.
					calendarInfo.SelectedDateRanges.Add(DateTime.Today.AddDays(-1));
					calendarInfo.ActiveDay = calendarInfo.SelectedDateRanges[0].FirstDay;
				}
				finally
				{
					_eventsSuspended = false;
				}
			}
		}

		#endregion

		#region Methods

		public override void Localize()
		{
            LocalizationSupport.LocalizeControls(this, overdueRadioButton, currentRadioButton, missingRadioButton, customDateRadioButton);
            allRadioButton.Text = Resources.Strings.TaskPlannerFilter_Any;
			base.Localize();
		}

		#endregion

		#region Event Handlers

		private void calendarInfo_AfterSelectedDateRangeChange(object sender, EventArgs e)
		{
			// Takes the first range's start date, or null once nothing is selected.
			_selectedDateTime = calendarInfo.SelectedDateRanges.Count >= 1 ? calendarInfo.SelectedDateRanges[0].StartDate : (DateTime?) null;
		}

		private void monthView_MouseUp(object sender, MouseEventArgs e)
		{
			// Only a click that lands on a day acts; GetDayFromPoint returns null elsewhere.
			if (_eventsSuspended) return;
			var day = monthView.GetDayFromPoint(e.Location);
			if (day == null) return;

			try
			{
				// The flag is set before the custom button changes, so radioButton_CheckedChanged
				// ignores that change while the form closes with OK.
				_eventsSuspended = true;
                customDateRadioButton.Checked = true;
				calendarInfo.SelectedDateRanges.Clear();
				calendarInfo.SelectedDateRanges.Add(day.Date);
				DialogResult = DialogResult.OK;
				Close();
			}
			finally
			{
				_eventsSuspended = false;
			}
		}

		/// <summary>
		/// <see cref="overdueRadioButton"/>
		/// <see cref="currentRadioButton"/>
		/// <see cref="allRadioButton"/>
		/// <see cref="missingRadioButton"/>
		/// <see cref="customDateRadioButton"/>
		/// </summary>
		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Returns for code-driven changes, for the button being unchecked (switching raises
			// the event on both buttons), and for the custom button, which waits for a calendar
			// click; any other newly checked button closes the form with OK.
			if (_eventsSuspended || !((System.Windows.Forms.RadioButton)sender).Checked || sender == customDateRadioButton)
				return;

			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion
	}

	partial class TaskDueDateDropDownForm
	{
		#region Fields

		private IContainer components = null;
		private UltraMonthViewMulti monthView;
		private UltraCalendarInfo calendarInfo;
		private UltraCalendarLook calendarLook;
		private System.Windows.Forms.Panel topPanel;
		private ZenlaNia.Controls.RadioButton currentRadioButton;
		private ZenlaNia.Controls.RadioButton overdueRadioButton;
		private ZenlaNia.Controls.RadioButton allRadioButton;
		private ZenlaNia.Controls.RadioButton missingRadioButton;
		private ZenlaNia.Controls.RadioButton customDateRadioButton;

		#endregion

		#region Overrides

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// A key already handled only goes on to the base class.
			if (e.Handled)
			{
				base.OnKeyUp(e);
				return;
			}

			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					DialogResult = DialogResult.Cancel;
					Close();
					break;
				case Keys.Return:
					e.Handled = true;
					DialogResult = DialogResult.OK;
					Close();
					break;
			}
			base.OnKeyUp(e);
		}


		protected override void Dispose(bool disposing)
		{
			// components holds calendarInfo and calendarLook, so both are released here.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.monthView = new Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti();
			this.calendarInfo = new Infragistics.Win.UltraWinSchedule.UltraCalendarInfo(this.components);
			this.calendarLook = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
			this.topPanel = new System.Windows.Forms.Panel();
			this.customDateRadioButton = new ZenlaNia.Controls.RadioButton();
			this.missingRadioButton = new ZenlaNia.Controls.RadioButton();
			this.currentRadioButton = new ZenlaNia.Controls.RadioButton();
			this.overdueRadioButton = new ZenlaNia.Controls.RadioButton();
			this.allRadioButton = new ZenlaNia.Controls.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.monthView)).BeginInit();
			this.topPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// monthView
			// 
			this.monthView.BackColor = System.Drawing.SystemColors.Window;
			this.monthView.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.monthView.CalendarInfo = this.calendarInfo;
			this.monthView.CalendarLook = this.calendarLook;
			this.monthView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.monthView.Location = new System.Drawing.Point(1, 136);
			this.monthView.MonthDimensions = new System.Drawing.Size(2, 1);
			this.monthView.Name = "monthView";
			this.monthView.Size = new System.Drawing.Size(316, 156);
			this.monthView.TabIndex = 1;
			this.monthView.YearScrollButtonsVisible = Infragistics.Win.DefaultableBoolean.False;
			this.monthView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.monthView_MouseUp);
			// 
			// calendarInfo
			// 
			this.calendarInfo.DataBindingsForAppointments.BindingContextControl = this;
			this.calendarInfo.DataBindingsForOwners.BindingContextControl = this;
			this.calendarInfo.MaxSelectedDays = 1;
			this.calendarInfo.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.calendarInfo.SelectTypeDay = Infragistics.Win.UltraWinSchedule.SelectType.Single;
			this.calendarInfo.AfterSelectedDateRangeChange += new System.EventHandler(this.calendarInfo_AfterSelectedDateRangeChange);
			// 
			// calendarLook
			// 
			this.calendarLook.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2010;
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.customDateRadioButton);
			this.topPanel.Controls.Add(this.missingRadioButton);
			this.topPanel.Controls.Add(this.currentRadioButton);
			this.topPanel.Controls.Add(this.overdueRadioButton);
			this.topPanel.Controls.Add(this.allRadioButton);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(1, 1);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(316, 135);
			this.topPanel.TabIndex = 0;
			// 
			// customDateRadioButton
			// 
			this.customDateRadioButton.AutoSize = true;
			this.customDateRadioButton.Location = new System.Drawing.Point(10, 105);
			this.customDateRadioButton.Name = "customDateRadioButton";
			this.customDateRadioButton.Size = new System.Drawing.Size(159, 19);
			this.customDateRadioButton.TabIndex = 4;
			this.customDateRadioButton.TabStop = true;
			this.customDateRadioButton.Text = "Wählen Sie einen Termin:";
			this.customDateRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// missingRadioButton
			// 
			this.missingRadioButton.AutoSize = true;
			this.missingRadioButton.Location = new System.Drawing.Point(10, 67);
			this.missingRadioButton.Name = "missingRadioButton";
			this.missingRadioButton.Size = new System.Drawing.Size(109, 19);
			this.missingRadioButton.TabIndex = 3;
			this.missingRadioButton.TabStop = true;
			this.missingRadioButton.Text = "Nicht festgelegt";
			this.missingRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// currentRadioButton
			// 
			this.currentRadioButton.AutoSize = true;
			this.currentRadioButton.Location = new System.Drawing.Point(10, 48);
			this.currentRadioButton.Name = "currentRadioButton";
			this.currentRadioButton.Size = new System.Drawing.Size(62, 19);
			this.currentRadioButton.TabIndex = 2;
			this.currentRadioButton.TabStop = true;
			this.currentRadioButton.Text = "Aktuell";
			this.currentRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// overdueRadioButton
			// 
			this.overdueRadioButton.AutoSize = true;
			this.overdueRadioButton.Location = new System.Drawing.Point(10, 29);
			this.overdueRadioButton.Name = "overdueRadioButton";
			this.overdueRadioButton.Size = new System.Drawing.Size(76, 19);
			this.overdueRadioButton.TabIndex = 1;
			this.overdueRadioButton.TabStop = true;
			this.overdueRadioButton.Text = "Überfällig";
			this.overdueRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// allRadioButton
			// 
			this.allRadioButton.AutoSize = true;
			this.allRadioButton.Location = new System.Drawing.Point(10, 10);
			this.allRadioButton.Name = "allRadioButton";
			this.allRadioButton.Size = new System.Drawing.Size(45, 19);
			this.allRadioButton.TabIndex = 0;
			this.allRadioButton.TabStop = true;
			this.allRadioButton.Text = "All";
			this.allRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// TaskDueDateDropDownForm
			// 
			this.ClientSize = new System.Drawing.Size(330, 297);
			this.Controls.Add(this.monthView);
			this.Controls.Add(this.topPanel);
			this.Name = "TaskDueDateDropDownForm";
			this.Padding = new System.Windows.Forms.Padding(1);
			((System.ComponentModel.ISupportInitialize)(this.monthView)).EndInit();
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
