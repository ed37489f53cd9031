/*
 * Two unrelated exceptions: an internal one for a live map that changes while it is being saved,
 * with a default message, and a public one for a syntax error in a full-text search condition.
 */
using System;


namespace ZenlaNia.Citavi;

internal class LiveMapModifiedWhileSavingException : ApplicationException
{
    #region Constructors

    public LiveMapModifiedWhileSavingException() : base("LiveMap modified while saving")
    {
    }

    public LiveMapModifiedWhileSavingException(string message) : base(message)
    {
    }

    public LiveMapModifiedWhileSavingException(string message, Exception innerException) : base(message, innerException)
    {
    }
    #endregion Constructors
}

public class SyntaxErrorInFullTexSearchConditionException : Exception
{
    public SyntaxErrorInFullTexSearchConditionException() { }

    /// <summary>
    /// The message is taken from the inner exception; a null inner exception gives a null message,
    /// so Exception falls back to its default text.
    /// </summary>
    public SyntaxErrorInFullTexSearchConditionException(Exception innerException) : base(innerException?.Message, innerException) { }
}
