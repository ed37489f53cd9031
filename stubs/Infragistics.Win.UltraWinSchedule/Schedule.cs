// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinSchedule): calendar info, look and the month view, shown with a WinForms MonthCalendar.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	public enum SelectType { Default = 0, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
	public enum ViewStyle { Default = 0, Standard, Office2003, Office2007, Office2010, Office2013 }

	/// <summary>Texts of the calendar controls that an application may replace.</summary>
	public static class Resources
	{
		public static ResourceCustomizer Customizer { get; } = new ResourceCustomizer();
	}

	/// <summary>A day of the calendar.</summary>
	public class Day
	{
		internal Day(DateTime date) { Date = date.Date; }
		public DateTime Date { get; }
		public override string ToString() => Date.ToShortDateString();
	}

	/// <summary>A range of selected days.</summary>
	public class DateRange
	{
		internal DateRange(DateTime start, DateTime end)
		{
			StartDate = start.Date;
			EndDate = end.Date;
		}

		public DateTime StartDate { get; }
		public DateTime EndDate { get; }
		public Day FirstDay => new Day(StartDate);
	}

	public class SelectedDateRanges : IEnumerable<DateRange>
	{
		private readonly List<DateRange> ranges = new List<DateRange>();
		internal event EventHandler Changed;

		public int Count => ranges.Count;
		public DateRange this[int index] => ranges[index];

		public DateRange Add(DateTime date) => Add(date, date);

		public DateRange Add(DateTime start, DateTime end)
		{
			var range = new DateRange(start, end);
			ranges.Add(range);
			Changed?.Invoke(this, EventArgs.Empty);
			return range;
		}

		public void Clear()
		{
			if (ranges.Count == 0)
				return;
			ranges.Clear();
			Changed?.Invoke(this, EventArgs.Empty);
		}

		public bool Contains(DateTime date) => ranges.Any(r => date.Date >= r.StartDate && date.Date <= r.EndDate);

		public IEnumerator<DateRange> GetEnumerator() => ranges.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => ranges.GetEnumerator();
	}

	public class CalendarDataBindings
	{
		public Control BindingContextControl { get; set; }
	}

	/// <summary>The calendar's data: the selected days and the active day.</summary>
	public class UltraCalendarInfo : Component
	{
		private Day activeDay = new Day(DateTime.Today);

		public UltraCalendarInfo()
		{
			SelectedDateRanges.Changed += (s, e) => { Changed?.Invoke(this, EventArgs.Empty); AfterSelectedDateRangeChange?.Invoke(this, EventArgs.Empty); };
		}

		public UltraCalendarInfo(IContainer container) : this() { container?.Add(this); }

		public SelectedDateRanges SelectedDateRanges { get; } = new SelectedDateRanges();
		public SelectType SelectTypeDay { get; set; }
		public int MaxSelectedDays { get; set; }
		public DateTime MinDate { get; set; } = DateTime.MinValue;
		public CalendarDataBindings DataBindingsForAppointments { get; } = new CalendarDataBindings();
		public CalendarDataBindings DataBindingsForOwners { get; } = new CalendarDataBindings();
		public event EventHandler AfterSelectedDateRangeChange;
		internal event EventHandler Changed;

		public Day ActiveDay
		{
			get { return activeDay; }
			set { activeDay = value ?? new Day(DateTime.Today); Changed?.Invoke(this, EventArgs.Empty); }
		}
	}

	/// <summary>The calendar's look.</summary>
	public class UltraCalendarLook : Component
	{
		public UltraCalendarLook() { }
		public UltraCalendarLook(IContainer container) : this() { container?.Add(this); }
		public ViewStyle ViewStyle { get; set; }
	}

	/// <summary>One or more months side by side; choosing days fills the calendar info's selected ranges.</summary>
	public class UltraMonthViewMulti : UltraControlBase
	{
		private readonly MonthCalendar calendar = new MonthCalendar { Dock = DockStyle.Fill, MaxSelectionCount = 1 };
		private UltraCalendarInfo calendarInfo;
		private bool syncing;

		public UltraMonthViewMulti()
		{
			Controls.Add(calendar);
			calendar.DateSelected += Calendar_DateSelected;
			calendar.MouseUp += (s, e) => OnMouseUp(e);
			calendar.MouseDown += (s, e) => OnMouseDown(e);
		}

		/// <summary>
		/// The look's ViewStyle is never read in this stub, so the control keeps the
		/// MonthCalendar's own drawing instead of the chosen Infragistics style.
		/// YearScrollButtonsVisible is likewise only stored.
		/// </summary>
		public UltraCalendarLook CalendarLook { get; set; }
		public DefaultableBoolean YearScrollButtonsVisible { get; set; }

		public Size MonthDimensions
		{
			get { return calendar.CalendarDimensions; }
			set { calendar.CalendarDimensions = value; }
		}

		public UltraCalendarInfo CalendarInfo
		{
			get { return calendarInfo; }
			set
			{
				if (calendarInfo != null)
					calendarInfo.Changed -= CalendarInfo_Changed;
				calendarInfo = value;
				if (calendarInfo != null)
				{
					calendarInfo.Changed += CalendarInfo_Changed;
					calendar.MaxSelectionCount = calendarInfo.MaxSelectedDays > 0 ? calendarInfo.MaxSelectedDays : (calendarInfo.SelectTypeDay == SelectType.Single ? 1 : 7);
					if (calendarInfo.MinDate > calendar.MinDate) calendar.MinDate = calendarInfo.MinDate;
					CalendarInfo_Changed(this, EventArgs.Empty);
				}
			}
		}

		private void CalendarInfo_Changed(object sender, EventArgs e)
		{
			if (syncing || calendarInfo == null)
				return;
			syncing = true;
			try
			{
				if (calendarInfo.SelectedDateRanges.Count > 0)
				{
					var range = calendarInfo.SelectedDateRanges[0];
					// Only the first selected range reaches the MonthCalendar, which holds one
					// contiguous selection. The Infragistics month view can show several selected
					// ranges at once.
					calendar.SelectionRange = new SelectionRange(range.StartDate, range.EndDate);
				}
				else
					calendar.SetDate(calendarInfo.ActiveDay.Date);
			}
			finally { syncing = false; }
		}

		private void Calendar_DateSelected(object sender, DateRangeEventArgs e)
		{
			if (syncing || calendarInfo == null)
				return;
			syncing = true;
			try
			{
				calendarInfo.SelectedDateRanges.Clear();
				calendarInfo.SelectedDateRanges.Add(e.Start, e.End);
				calendarInfo.ActiveDay = new Day(e.Start);
			}
			finally { syncing = false; }
		}

		/// <summary>The day under a point, null where no day is shown.</summary>
		public Day GetDayFromPoint(Point clientPoint)
		{
			var hit = calendar.HitTest(clientPoint.X - calendar.Left, clientPoint.Y - calendar.Top);
			return hit.HitArea == MonthCalendar.HitArea.Date ? new Day(hit.Time) : null;
		}
	}
}
