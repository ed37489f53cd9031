/*
 * Exception with a fixed message telling the caller to refresh recycle-bin information and retry.
 */
using System;

namespace ZenlaNia.Citavi
{
    public class RecycleBinVersionConstraintException : Exception
    {
        public override string Message => "RecycleBin Version is out of date. Please refresh the RecycleBin information and try again.";
    }
}
