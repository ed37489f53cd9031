/*
 * Wraps a DateTimeTerm as a term query and gives the search code two things. One is whether a
 * required range clause should narrow the clause before it. The other is a text form that rebuilds
 * the query as an optional field prefix, an operator symbol, and a date or variable.
 */
using System;
using System.Text;

namespace ZenlaNia.Citavi.Search
{
    public class DateTimeQuery : TermQuery
    {
        #region Private fields

        /// <summary>
        /// Caches the answer of TreatAsRestrictionOfPreviousQuery; null means not yet computed, and
        /// once set the value is reused, so later changes to the clause list are not reflected.
        /// </summary>
        private bool? _treatAsRestrictionOfPreviousQuery;

        #endregion

        #region Constructors

        internal DateTimeQuery(DateTimeTerm dateTimeTerm) : base(dateTimeTerm) { }

        #endregion

        #region Properties

        public DateTimeTerm DateTimeTerm => (DateTimeTerm)Term;

        public override QueryType QueryType => QueryType.DateTime;

        public override bool TreatAsRestrictionOfPreviousQuery
        {
            get
            {
                if(_treatAsRestrictionOfPreviousQuery is null)
                {
                    // True only for a required clause that is not the first one and uses one of
                    // the four range operators; Equals and None never restrict.
                    var result = Clause.Required && Clause.Index > 0 && (DateTimeTerm.RelationalOperator == RelationalOperator.GreaterThan || DateTimeTerm.RelationalOperator == RelationalOperator.GreaterThanOrEqual || DateTimeTerm.RelationalOperator == RelationalOperator.LessThan || DateTimeTerm.RelationalOperator == RelationalOperator.LessThanOrEqual);

                    if(result)
                    {
                        // Index > 0 above guarantees a previous clause exists; a date-time query
                        // before it always qualifies, a number query only when its term is a year.
                        var previousQuery = Clause.Clauses[Clause.Index - 1].Query;

                        result = previousQuery.QueryType switch
                        {
                            QueryType.DateTime => true,
                            QueryType.Number => ((NumberQuery)previousQuery).NumberTerm.IsYear,
                            _ => false
                        };
                    }

                    _treatAsRestrictionOfPreviousQuery = result;
                }

                return (bool)_treatAsRestrictionOfPreviousQuery;
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();

            // Prepend the virtual search field name, e.g. createdon: or editedon:.
            if (!Term.IsDefaultField)
            {
                var virtualSearchField = Term.VirtualSearchField.ToString();

                // Wrap multiple words in double quotes.
                if (virtualSearchField.Contains(" "))
                    virtualSearchField = $"\"{virtualSearchField}\"";
                
                stringBuilder.Append(virtualSearchField);
                stringBuilder.Append(": ");
            }

            // RelationalOperator.None matches no case and prints nothing, leaving the bare date.
            switch (Term.RelationalOperator)
            {
                case RelationalOperator.Equals:
                    stringBuilder.Append("= ");

                    break;
                case RelationalOperator.GreaterThan:
                    stringBuilder.Append("> ");

                    break;
                case RelationalOperator.GreaterThanOrEqual:
                    stringBuilder.Append(">= ");

                    break;
                case RelationalOperator.LessThan:
                    stringBuilder.Append("< ");

                    break;
                case RelationalOperator.LessThanOrEqual:
                    stringBuilder.Append("<= ");

                    break;
            }

            // Only the CurrentDate variable prints as @CurrentDate; other variables print their
            // resolved date. Seconds are dropped, and the time appears only when hour or minute is
            // nonzero, so a midnight value prints as a plain date.
            if (DateTimeTerm.Variable != DateTimeVariable.CurrentDate)
                stringBuilder.Append(DateTimeTerm.DateTime.Hour != 0 || DateTimeTerm.DateTime.Minute != 0 ? DateTimeTerm.DateTime.ToString("yyyy-MM-ddTHH-mm") : DateTimeTerm.DateTime.ToString("yyyy-MM-dd"));
            else
                stringBuilder.Append("@" + DateTimeTerm.Variable.ToString());

            return stringBuilder.ToString();
        }

        #endregion
    }
}
