/*
 * Exception whose only content is the message supplied by the caller.
 */
using System;

namespace ZenlaNia.Citavi;

public class ParentReferenceTypeMismatchException : Exception
{
    #region Constructors

    public ParentReferenceTypeMismatchException(string message) : base(message)
    {
    }
    #endregion
}
