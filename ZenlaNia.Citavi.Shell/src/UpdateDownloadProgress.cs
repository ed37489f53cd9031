/*
 * Event data: download percentage and the update's State when reported.
 */
using System;

namespace ZenlaNia.Citavi.Shell
{
    public class UpdateDownloadProgress : EventArgs
    {
        public int Percent;
        public object State;
    }
}
