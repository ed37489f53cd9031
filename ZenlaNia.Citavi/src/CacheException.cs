/*
 * Exception type derived from ApplicationException that carries a message and, optionally, the
 * exception that caused it.
 */
using System;

namespace ZenlaNia.Citavi
{
    public class CacheException : ApplicationException
    {
        #region Constructors

        public CacheException(string message) : base(message)
        {
        }

        public CacheException(string message, Exception innerException) : base(message, innerException)
        {
        }

        #endregion Constructors
    }
}
