/*
 * Lets the user pick a single day from a two-month calendar, or "any" for no date. Clicking a day,
 * pressing Return or the any button closes the form with OK, while Escape or the cancel button
 * close it with Cancel. The caller sets and reads SelectedDateTime, which is null when no date
 * range is selected. While code changes the selection, _eventsSuspended is true, and the mouse-up
 * and any-button handlers then return without acting.
 */
using Infragistics.Win.UltraWinSchedule;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
    public class TaskCreatedModifiedDropDownForm : DropDownForm
    {
        #region Variables

        private bool _eventsSuspended = false;
        private Button anyButton;
        private Button cancelledButton;
        private System.Windows.Forms.Panel buttonsPanel;
        private UltraMonthViewMulti monthView;
        private UltraCalendarLook calendarLook;
        private UltraCalendarInfo calendarInfo;

        #endregion

        /// <summary>
        /// Keys already handled elsewhere go straight to the base; otherwise Escape and Return are
        /// marked handled and close the form before the base runs.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.Handled)
            {
                base.OnKeyUp(e);
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    Close();
                    break;
                case Keys.Return:
                    e.Handled = true;
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                    break;
            }

            base.OnKeyUp(e);
        }

        #region Components
        private System.ComponentModel.IContainer components = null;
        #endregion

        public TaskCreatedModifiedDropDownForm() : base(null)
        {
            InitializeComponent();
        }

        #region Properties

        public DateTime? SelectedDateTime
        {
            get
            {
                // The value comes from the active day, not from the range; with no range selected
                // the result is null even if an active day exists.
                if (calendarInfo.SelectedDateRanges.Count == 0)
                    return null;

                return calendarInfo.ActiveDay.Date;
            }
            set
            {
                _eventsSuspended = true;

                calendarInfo.SelectedDateRanges.Clear();

                if (value.HasValue)
                {
                    calendarInfo.SelectedDateRanges.Add(value.Value);
                    // Setting a date also moves the active day to it, so the getter, which returns
                    // ActiveDay.Date, reads back that day; setting null only clears the selection.
                    calendarInfo.ActiveDay = calendarInfo.SelectedDateRanges[0].FirstDay;
                }

                _eventsSuspended = false;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The any button's text is set here from resources, since LocalizeControls is given only
        /// the cancel button.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, cancelledButton);

            anyButton.Text = Resources.Strings.TaskPlannerFilter_Any;

            base.Localize();
        }

        #endregion

        #region Events

        private void monthView_MouseUp(object sender, MouseEventArgs e)
        {
            if (_eventsSuspended)
                return;

            // When no day lies under the pointer, nothing happens and the form stays open.
            var day = monthView.GetDayFromPoint(e.Location);

            if (day != null)
            {
                _eventsSuspended = true;

                calendarInfo.SelectedDateRanges.Clear();
                calendarInfo.SelectedDateRanges.Add(day.Date);

                _eventsSuspended = false;

                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void anyButton_Click(object sender, EventArgs e)
        {
            if (_eventsSuspended)
                return;

            _eventsSuspended = true;

            // Clearing every range makes SelectedDateTime return null, which is how "any" is
            // reported together with an OK result.
            calendarInfo.SelectedDateRanges.Clear();

            _eventsSuspended = false;

            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// calendarInfo allows only one selected day (MaxSelectedDays = 1) and no day before its
        /// MinDate; the month view fills the form and shows two months side by side, with the
        /// buttons panel anchored to the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.anyButton = new Button();
            this.cancelledButton = new Button();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.monthView = new Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti();
            this.calendarInfo = new Infragistics.Win.UltraWinSchedule.UltraCalendarInfo(this.components);
            this.calendarLook = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            this.buttonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.monthView)).BeginInit();
            this.SuspendLayout();
            // 
            // anyButton
            // 
            this.anyButton.Location = new System.Drawing.Point(0, 0);
            this.anyButton.Name = "anyButton";
            this.anyButton.Size = new System.Drawing.Size(105, 23);
            this.anyButton.TabIndex = 0;
            this.anyButton.Text = "Beliebig";
            this.anyButton.Click += new System.EventHandler(this.anyButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Location = new System.Drawing.Point(111, 0);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(105, 23);
            this.cancelledButton.TabIndex = 1;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonsPanel.Controls.Add(this.cancelledButton);
            this.buttonsPanel.Controls.Add(this.anyButton);
            this.buttonsPanel.Location = new System.Drawing.Point(51, 172);
            this.buttonsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(216, 23);
            this.buttonsPanel.TabIndex = 1;
            // 
            // monthView
            // 
            this.monthView.BackColor = System.Drawing.SystemColors.Window;
            this.monthView.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.monthView.CalendarInfo = this.calendarInfo;
            this.monthView.CalendarLook = this.calendarLook;
            this.monthView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monthView.Location = new System.Drawing.Point(1, 1);
            this.monthView.MonthDimensions = new System.Drawing.Size(2, 1);
            this.monthView.Name = "monthView";
            this.monthView.Size = new System.Drawing.Size(316, 156);
            this.monthView.TabIndex = 0;
            this.monthView.YearScrollButtonsVisible = Infragistics.Win.DefaultableBoolean.False;
            this.monthView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.monthView_MouseUp);
            // 
            // calendarInfo
            // 
            this.calendarInfo.DataBindingsForAppointments.BindingContextControl = this;
            this.calendarInfo.DataBindingsForOwners.BindingContextControl = this;
            this.calendarInfo.MaxSelectedDays = 1;
            this.calendarInfo.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.calendarInfo.SelectTypeDay = Infragistics.Win.UltraWinSchedule.SelectType.Default;
            // 
            // calendarLook
            // 
            this.calendarLook.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2013;
            // 
            // TaskCreatedModifiedDropDownForm
            // 
            this.ClientSize = new System.Drawing.Size(318, 204);
            this.Controls.Add(this.buttonsPanel);
            this.Controls.Add(this.monthView);
            this.Name = "TaskCreatedModifiedDropDownForm";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.buttonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.monthView)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
