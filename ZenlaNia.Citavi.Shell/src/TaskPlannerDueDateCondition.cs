/*
 * Grid condition that matches a date value earlier than the current local time, treating null and
 * DBNull as no match.
 */
using System;
using Infragistics.Win;

namespace ZenlaNia.Citavi.Shell
{
    class TaskPlannerDueDateCondition : ICondition, ICloneable
    {
        EventHandler _propertyChanged;

        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value == null || value == DBNull.Value) return false;

            // DateTime.Now is read on each call, so a value's match changes as time passes; a
            // non-DateTime value throws on the cast.
            return (DateTime)value < DateTime.Now;
        }

        event EventHandler ICondition.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }

        object ICloneable.Clone()
        {

            return new TaskPlannerDueDateCondition();
        }
    }
}
