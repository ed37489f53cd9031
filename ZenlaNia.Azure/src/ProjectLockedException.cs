/*
 * Exception without message or data, signalling that a project is locked.
 */
using System;

namespace ZenlaNia.Azure
{
    public class ProjectLockedException : Exception
    {
        public ProjectLockedException() { }
    }
}
