/*
 * Tests grid cell values for task planner rows whose task has no Reference, which marks
 * project-level tasks. Anything it cannot resolve counts as no match: a null or DBNull value, a
 * missing context, a context that is not an UltraGridCell, or a row without a TaskItem. The
 * condition holds no state, so a clone is simply a new instance.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    internal class TaskPlannerProjectTaskCondition : ICondition, ICloneable
    {
        #region Events

        private event EventHandler _propertyChanged;
        /// <summary>
        /// Subscriptions are kept in the private event field behind the ICondition interface.
        /// </summary>
        event EventHandler ICondition.PropertyChanged
        {
            add
            {
                this._propertyChanged += value;
            }
            remove
            {
                this._propertyChanged -= value;
            }
        }

        #endregion

        #region Methods

        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value is null || value is DBNull)
            {
                return false;
            }
            if (contextProvider is null || contextProvider.Context is null)
            {
                return false;
            }
            if (!(contextProvider.Context is UltraGridCell context))
            {
                return false;
            }

            // The cell itself is ignored, and the decision rests on the task behind the cell's
            // row.
            var task = context.Row.GetSourceItem<TaskItem, TaskPlannerDisplayItem>();
            if (task is null)
            {
                return false;
            }

            return task.Reference is null;
        }

        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            // A fresh instance is an equivalent copy because the class keeps no matching state.
            return new TaskPlannerProjectTaskCondition();
        }

        #endregion
    }
}
