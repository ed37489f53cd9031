/*
 * Term holding a date and time, read by casting the base Value, plus the date variable it came
 * from; ToString prints the date, or @CurrentDate for that one variable, in the same form as
 * DateTimeQuery.
 */
using System;

namespace ZenlaNia.Citavi.Search
{
    public class DateTimeTerm : Term
    {
        #region Constructors

        internal DateTimeTerm(string field, string defaultField, RelationalOperator relationalOperator, DateTime dateTime, DateTimeVariable variable, string originalString) : base(field, defaultField, relationalOperator, dateTime, originalString)
        {
            Variable = variable;
        }

        #endregion

        #region Properties

        public DateTime DateTime => (DateTime)Value;

        /// <summary>
        /// Set only by the constructor in this code.
        /// </summary>
        public DateTimeVariable Variable { get; private set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            if (Variable != DateTimeVariable.CurrentDate)
                return DateTime.Hour != 0 || DateTime.Minute != 0 ? DateTime.ToString("yyyy-MM-ddTHH-mm") : DateTime.ToString("yyyy-MM-dd");

            return "@" + Variable.ToString();
        }

        #endregion
    }
}
