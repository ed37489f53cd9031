/*
 * Defines an application exception for a changeset mismatch with the usual three constructors; the
 * parameterless one supplies a fixed default message.
 */
using System;

namespace ZenlaNia.Azure
{
    public class ChangesetMismatchException : ApplicationException
    {
        public ChangesetMismatchException() : base("Changeset mismatch") { }
        public ChangesetMismatchException(string message): base(message) { }
        public ChangesetMismatchException(string message, Exception innerException): base(message, innerException) { }
    }
}
