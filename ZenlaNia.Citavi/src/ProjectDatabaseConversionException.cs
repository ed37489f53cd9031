/*
 * Exception type derived from ApplicationException that carries a message and, in its second
 * constructor, the exception that caused it.
 */
using System;

namespace ZenlaNia.Citavi
{
    public class ProjectDatabaseConversionException : ApplicationException
    {
        #region Constructors

        public ProjectDatabaseConversionException(string message) : base(message)
        {
        }

        public ProjectDatabaseConversionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        #endregion Constructors
    }
}
